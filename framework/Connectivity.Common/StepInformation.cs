namespace Connectivity.Common
{
    /// <summary> One labelled step of a MultiStepProgressForm. </summary>
    public class StepInformation
    {
        /// <summary> Where the step's work runs; an indeterminate step shows no percentage. </summary>
        public enum StepType
        {
            LocalStep,
            ServerStep,
            Indeterminate,

            // The item commands' names for the same kinds.
            SINGLE = LocalStep,
            VERIFICATION = LocalStep,
            REQUEST = ServerStep,
            DETERMINATE = ServerStep
        }

        public StepInformation(string label, StepType type)
        {
            Label = label;
            Type = type;
        }

        public string Label { get; private set; }

        public StepType Type { get; private set; }
    }
}
