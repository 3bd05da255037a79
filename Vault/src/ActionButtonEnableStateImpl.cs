/*
 * Stores two flags, attachment and revision support, in private fields fixed at construction.
 */
using Autodesk.AutoCAD.DatabaseServices;

public class ActionButtonEnableStateImpl
{
    private bool m_attach;
    private bool m_supportRevision;

    public ActionButtonEnableStateImpl(bool attach, bool supportRevision)
    {
        m_attach = attach;
        m_supportRevision = supportRevision;
    }
};
