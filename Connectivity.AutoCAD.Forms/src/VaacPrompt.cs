/*
 * Holds one prompt's string identifier and whether it is enabled; both fields stay mutable after
 * construction.
 */
namespace Connectivity.AutoCAD.Forms {

    public class VaacPrompt
    {
        private bool m_Status;
        private string m_Id;

        public VaacPrompt(string Name, bool initStatus)
        {
            m_Id = Name;
            m_Status = initStatus;
        }

       
        public bool PromptStatus
        {
	        get { return m_Status; }
	        set { m_Status = value; }
        }

        public string strID
        {
	        get { return m_Id; }
	        set { m_Id = value; }
        }
    }
}
