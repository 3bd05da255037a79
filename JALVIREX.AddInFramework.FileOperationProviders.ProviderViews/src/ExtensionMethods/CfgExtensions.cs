/*
 * Extension methods on ProviderConfiguration build typed setting descriptors from flat app
 * settings named "<settingName>.ReadOnly", "<settingName>.Default" and, for list types,
 * "<settingName>.Options". Each key is read on its own through GetAppSettingValue, and any missing
 * or unparsable value is replaced by a fixed fallback, so a setting with no entries still yields a
 * complete descriptor.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ExtensionMethods
{
    internal static class CfgExtensions
    {
        /// <summary>
        /// A missing or non-boolean ReadOnly or Default value becomes false.
        /// </summary>
        internal static BoolCfg CreateBoolCfg(this ProviderConfiguration pCfg, string settingName)
        {
            bool readOnly = false;

            if (!bool.TryParse(pCfg.GetAppSettingValue($"{settingName}.ReadOnly"), out readOnly))
            {
                readOnly = false;
            }

            bool defaultOpt = false;

            if (!bool.TryParse(pCfg.GetAppSettingValue($"{settingName}.Default"), out defaultOpt))
            {
                defaultOpt = false;
            }

            List<bool> options = new List<bool>();

            string options_value = pCfg.GetAppSettingValue($"{settingName}.Options");

            // Each comma-separated item that fails to parse becomes false, so "true, yes,true"
            // gives true, false, true, which Distinct at the return reduces to [true, false]. An
            // empty string splits into one empty item, giving [false].
            if(options_value != null)
            {
                foreach(string option in options_value.Split(','))
                {
                    bool addOption = false;

                    if (!bool.TryParse(option, out addOption))
                    {
                        addOption = false;
                    }

                    options.Add(addOption);
                }
            }
            else
            {
                // With no Options key, both values are offered, true first.
                options.AddRange(new List<bool>() { true, false });
            }

            return new BoolCfg(options.Distinct().ToList(), defaultOpt, readOnly, defaultOpt);
        }

        internal static IntegerCfg CreateIntegerCfg(this ProviderConfiguration pCfg, string settingName)
        {
            bool readOnly = false;

            if (!bool.TryParse(pCfg.GetAppSettingValue($"{settingName}.ReadOnly"), out readOnly))
            {
                readOnly = false;
            }

            // Each integer key that is absent or not an int falls back to 1. With only Maximum=10
            // set, the result is min 1, max 10, default 1; no order between min, max and default
            // is enforced here.
            int defaultMin = 1;

            int max = defaultMin;

            if (!int.TryParse(pCfg.GetAppSettingValue($"{settingName}.Maximum"), out max))
            {
                max = defaultMin;
            }

            int min = defaultMin;

            if (!int.TryParse(pCfg.GetAppSettingValue($"{settingName}.Minimum"), out min))
            {
                min = defaultMin;
            }

            int defaultValue = defaultMin;
            
            if (!int.TryParse(pCfg.GetAppSettingValue($"{settingName}.Default"), out defaultValue))
            {
                defaultValue = defaultMin;
            }
            
            return new IntegerCfg(min, max, defaultValue, readOnly, defaultValue);
        }

        internal static EnabledStatusCfg CreateEnableStatusCfg(this ProviderConfiguration pCfg, string settingName)
        {
            bool readOnly = false;

            if (!bool.TryParse(pCfg.GetAppSettingValue($"{settingName}.ReadOnly"), out readOnly))
            {
                readOnly = false;
            }

            EnabledStatus defaultValue = EnabledStatus.True;

            // Parsing ignores case, so "never" gives Never, and numeric text also parses, so "2"
            // gives Never. On failure the default stays True.
            if (!System.Enum.TryParse<EnabledStatus>(pCfg.GetAppSettingValue($"{settingName}.Default"), true, out defaultValue))
            {
                defaultValue = EnabledStatus.True;
            }

            List<EnabledStatus> options = new List<EnabledStatus>();

            string options_value = pCfg.GetAppSettingValue($"{settingName}.Options");

            if (options_value != null)
            {
                foreach (string option in options_value.Split(','))
                {
                    EnabledStatus addOption = EnabledStatus.False;

                    // An unparsable option becomes False, unlike the Default fallback of True.
                    if (!System.Enum.TryParse<EnabledStatus>(option, true, out addOption))
                    {
                        addOption = EnabledStatus.False;
                    }

                    options.Add(addOption);
                }
            }
            else
            {
                // With no Options key, all three statuses are offered.
                options.AddRange(new List<EnabledStatus>() { EnabledStatus.False, EnabledStatus.True, EnabledStatus.Never } );
            }

            return new EnabledStatusCfg(options.Distinct().ToList(), defaultValue, readOnly, defaultValue);
        }
    }
}
