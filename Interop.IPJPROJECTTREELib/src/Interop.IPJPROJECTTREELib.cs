/*
 * Three sealed sink classes implement event interfaces and forward each incoming call to a
 * delegate kept in a public field of the same class. Each method calls its delegate only when that
 * field is non-null, so an event with no handler attached returns without effect. The internal
 * constructors leave every delegate null, so code in this assembly must create a helper and assign
 * the handlers it wants before events arrive. Apart from these delegates, each helper keeps only
 * an integer field that starts at zero.
 */
namespace IPJPROJECTTREELib
{
    /// <summary>
    /// FHidden marks the type as hidden in type library listings, and ClassInterfaceType.None
    /// exposes only the implemented event interface to COM, with no class interface of its own.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IIpjProjectTreeCtrlEvents_SinkHelper : _IIpjProjectTreeCtrlEvents
    {
        public _IIpjProjectTreeCtrlEvents_OnOpenIncludedProjectEventHandler
        m_OnOpenIncludedProjectDelegate;

        public _IIpjProjectTreeCtrlEvents_OnIncludedProjectOpenedEventHandler
        m_OnIncludedProjectOpenedDelegate;

        public _IIpjProjectTreeCtrlEvents_MouseDownEventHandler m_MouseDownDelegate;

        public _IIpjProjectTreeCtrlEvents_DoubleClickEventHandler m_DoubleClickDelegate;

        public _IIpjProjectTreeCtrlEvents_ClickEventHandler m_ClickDelegate;

        /// <summary>
        /// Set to zero by the constructor and not otherwise touched by this class, so any value in
        /// it is written by the code that owns the helper.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The handler can change cancel, and because it is passed by reference the new value goes
        /// back to the caller; with no handler, cancel keeps the value it came in with.
        /// </summary>
        public void OnOpenIncludedProject(ref bool cancel)
        {
            if ((m_OnOpenIncludedProjectDelegate != null))
            {
                m_OnOpenIncludedProjectDelegate(ref cancel);
            }
        }

        public void OnIncludedProjectOpened()
        {
            if ((m_OnIncludedProjectOpenedDelegate != null))
            {
                m_OnIncludedProjectOpenedDelegate();
            }
        }

        /// <summary>
        /// The button, shift and coordinate values go to the handler unchanged, with no range
        /// check.
        /// </summary>
        public void MouseDown(int button, bool shift, int x, int y)
        {
            if ((m_MouseDownDelegate != null))
            {
                m_MouseDownDelegate(button, shift, x, y);
            }
        }

        public void DoubleClick()
        {
            if ((m_DoubleClickDelegate != null))
            {
                m_DoubleClickDelegate();
            }
        }

        public void Click()
        {
            if ((m_ClickDelegate != null))
            {
                m_ClickDelegate();
            }
        }

        /// <summary>
        /// Assigning null and zero here gives the same values as the field defaults, and every
        /// event is ignored until a delegate is set.
        /// </summary>
        internal _IIpjProjectTreeCtrlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnOpenIncludedProjectDelegate = null;
            m_OnIncludedProjectOpenedDelegate = null;
            m_MouseDownDelegate = null;
            m_DoubleClickDelegate = null;
            m_ClickDelegate = null;
        }
    }

    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IIpjFileEvents_SinkHelper : _IIpjFileEvents
    {
        public _IIpjFileEvents_OnFileChangedEventHandler m_OnFileChangedDelegate;

        public _IIpjFileEvents_OnFileUnchangedEventHandler m_OnFileUnchangedDelegate;

        public int m_dwCookie;

        /// <summary>
        /// changeType and record are forwarded exactly as received; this class neither interprets
        /// the change code nor checks record for null.
        /// </summary>
        public void OnFileChanged(int changeType, IpjFileRecord record)
        {
            if ((m_OnFileChangedDelegate != null))
            {
                m_OnFileChangedDelegate(changeType, record);
            }
        }

        public void OnFileUnchanged()
        {
            if ((m_OnFileUnchangedDelegate != null))
            {
                m_OnFileUnchangedDelegate();
            }
        }

        /// <summary>
        /// Both delegates start null, so OnFileChanged and OnFileUnchanged do nothing until a
        /// handler is assigned.
        /// </summary>
        internal _IIpjFileEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnFileChangedDelegate = null;
            m_OnFileUnchangedDelegate = null;
        }
    }

    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IIpjFileListEvents_SinkHelper : _IIpjFileListEvents
    {
        public _IIpjFileListEvents_OnFileAddedEventHandler m_OnFileAddedDelegate;

        public _IIpjFileListEvents_OnFileRemovedEventHandler m_OnFileRemovedDelegate;

        public _IIpjFileListEvents_OnCurrentInventorFileChangedEventHandler
        m_OnCurrentInventorFileChangedDelegate;

        public int m_dwCookie;

        public void OnFileAdded(IpjFile file)
        {
            if ((m_OnFileAddedDelegate != null))
            {
                m_OnFileAddedDelegate(file);
            }
        }

        public void OnFileRemoved(IpjFile file)
        {
            if ((m_OnFileRemovedDelegate != null))
            {
                m_OnFileRemovedDelegate(file);
            }
        }

        /// <summary>
        /// The handler gets the previous file first and the current file second, the same order as
        /// the incoming call.
        /// </summary>
        public void OnCurrentInventorFileChanged(IpjFile previousFile, IpjFile currentFile)
        {
            if ((m_OnCurrentInventorFileChangedDelegate != null))
            {
                m_OnCurrentInventorFileChangedDelegate(previousFile, currentFile);
            }
        }

        /// <summary>
        /// All three file-list delegates start null, so no add, remove or current-file event
        /// reaches a handler until one is assigned.
        /// </summary>
        internal _IIpjFileListEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnFileAddedDelegate = null;
            m_OnFileRemovedDelegate = null;
            m_OnCurrentInventorFileChangedDelegate = null;
        }
    }
}
