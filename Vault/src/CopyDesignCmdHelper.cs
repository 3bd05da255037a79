/*
 * Provides one shared copy-design command and one shared event listener per process. Static
 * initializers create both once, and read-only static properties expose them.
 */
using System.Windows.Forms;
using Connectivity.Common.SharedLibCSharp;

public class CCopyDesignEventListener : VaultCommandsEventListener
{
};

class CCopyDesignHelper
{
    private static CopyDesignCommand m_copyDesignCommandCmd = new CopyDesignCommand();
    private static CCopyDesignEventListener m_listener = new CCopyDesignEventListener();

    public static CopyDesignCommand CopyDesignCmd
    {
        get{ return m_copyDesignCommandCmd;}
    }

    public static CCopyDesignEventListener CopyDesignListener
    {
        get { return m_listener; }
    }

    public CCopyDesignHelper()
    {
    }
};
