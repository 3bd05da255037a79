/*
 * Builds a multi-line text report of the operating system version and name, OS and process
 * bitness, runtime version and processor count, using format strings from Resource.
 * TryGetEnvironmentInfo never throws: a failure appends an error line and returns false, and
 * envInfo keeps whatever lines were already appended.
 */
using System;
using System.Globalization;
using System.Management;
using System.Text;

namespace JALVIREX.Common.Utils
{
    public class EnvironmentExtension
    {
        public static bool TryGetEnvironmentInfo(out string envInfo)
        {
            bool retValue = true;
            StringBuilder builder = new StringBuilder(string.Empty);

            try
            {
                // Read first, so a WMI failure aborts before any report line is written.
                string friendlyOSName = GetOSFriendlyName();
                builder.AppendLine(Resource.OperatingSystemInformationString);
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Resource.OperatingSystemVersion, Environment.OSVersion));
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Resource.OperatingSystemName, friendlyOSName));
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Resource.OperatingSystemBitnessInfo, Environment.Is64BitOperatingSystem ? "x64" : "x86"));
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Resource.JALVIREXBitnessInfo, Environment.Is64BitProcess ? "x64" : "x86"));
                // Environment.Version is the common language runtime version.
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Resource.DotNetVersionInfo, Environment.Version));
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Resource.ProcessorCountInfo, Environment.ProcessorCount));
            }
            catch (Exception ex)
            {
                builder.AppendLine(string.Format(Resource.EnvInfoLoggingError, ex.Message));
                retValue = false;
            }

            envInfo = builder.ToString();
            return retValue;
        }

        /// <summary>
        /// Queries WMI for the Caption of Win32_OperatingSystem and takes the first result. Returns
        /// an empty string when nothing comes back, and WMI errors propagate to the caller.
        /// </summary>
        public static string GetOSFriendlyName()
        {
            string result = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
            {
                foreach (ManagementObject os in searcher.Get())
                {
                    result = os["Caption"].ToString();
                    break;
                }
            }
            return result;
        }
    }
}
