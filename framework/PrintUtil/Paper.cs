namespace PrintUtil
{
    /// <summary> A paper of a printer: its name and the printer's own paper number. </summary>
    public class Paper
    {
        private readonly string m_name;
        private readonly int m_number;

        public Paper(string name, int number)
        {
            m_name = name;
            m_number = number;
        }

        public int paperNum()
        {
            return m_number;
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
