namespace Connectivity.Common
{
    /// <summary>
    /// Splits one step's 0-100 range into equal sub-steps: GetProgress maps the current
    /// sub-step's own percentage onto the whole step.
    /// </summary>
    public class SubStepProgress
    {
        private readonly int m_subStepCount;

        public SubStepProgress(int subStepCount)
        {
            m_subStepCount = subStepCount < 1 ? 1 : subStepCount;
            CurrentSubStep = 1;
        }

        /// <summary> The sub-step under way, from 1. </summary>
        public int CurrentSubStep { get; set; }

        public int GetProgress(int subStepPercent)
        {
            int done = (CurrentSubStep - 1) * 100 + System.Math.Max(0, System.Math.Min(100, subStepPercent));
            return done / m_subStepCount;
        }
    }
}
