// Stand-in for the DWF generator's configuration (DWFGenerator.DWFGeneratorConfig): whether it
// publishes through a remote host server rather than a host on this machine. The stand-in's
// generator publishes locally, so UseInventorServer is false unless the application setting
// "DWFGenerator.UseInventorServer" says true.
using System.Configuration;

namespace DWFGenerator
{
    public class DWFGeneratorConfig
    {
        private static readonly DWFGeneratorConfig s_instance = new DWFGeneratorConfig();

        public static DWFGeneratorConfig Instance
        {
            get { return s_instance; }
        }

        public bool UseInventorServer
        {
            get
            {
                bool value;
                return bool.TryParse(ConfigurationManager.AppSettings["DWFGenerator.UseInventorServer"], out value) && value;
            }
        }
    }
}
