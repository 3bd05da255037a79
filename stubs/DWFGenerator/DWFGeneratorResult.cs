// Stand-in for the DWF generator's result (DWFGenerator.DWFGeneratorResult): a status and the files written.
namespace DWFGenerator
{
    public class DWFGeneratorResult
    {
        public DWFGeneratorResult(DWFGeneratorStatusEnum status, params string[] names)
        {
            Status = status;
            Names = names != null && names.Length > 0 ? names : null;
        }

        public DWFGeneratorStatusEnum Status { get; private set; }

        /// <summary>The output files; null when none was written.</summary>
        public string[] Names { get; private set; }
    }
}
