/*
 * Holds a filter regex and a name template; IsMatch tests the filter against a file's extension,
 * GetExtraTag lists the template's custom angle-bracket tags, and GenerateName fills the fixed
 * name, extension and underscore placeholders and then any tag values the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

namespace Connectivity.Explorer.JobHandlerBase
{
    public class NamingRule
    {
        public static string FILE_NAME_KEY = "<_name_>";
        public static string FILE_EXT_KEY = "<_ext_>";
        public static string FILE_UNDERSCORE_KEY = "<_underscore_>";

        string _fileFilter;
        string _rule;

        public NamingRule(string regexstr, string filenameFormat)
        {
            _fileFilter = regexstr;
            _rule = filenameFormat;
        }

        public bool IsMatch(string filename)//regular expression
        {
            // Only the extension, with its dot, is tested, so "part.IPT" checks ".IPT"
            // case-insensitively; an unanchored filter such as "ipt" also matches ".ipt".
            return Regex.IsMatch(Path.GetExtension(filename), _fileFilter, RegexOptions.IgnoreCase);
        }

        public List<string> GetExtraTag()
        {
            //find match <*>
            var matchList = Regex.Matches(_rule, @"\<(.*?)\>");
            List<string> tags = new List<string>();

            foreach (Match m in matchList)
            {
                // The three fixed placeholders are skipped, so the rule "<_name_><Rev>" yields
                // ["<Rev>"]; repeated tags are kept.
                if (!m.Value.Equals(NamingRule.FILE_NAME_KEY, StringComparison.OrdinalIgnoreCase) &&
                    !m.Value.Equals(NamingRule.FILE_EXT_KEY, StringComparison.OrdinalIgnoreCase) &&
                    !m.Value.Equals(NamingRule.FILE_UNDERSCORE_KEY, StringComparison.OrdinalIgnoreCase))
                {
                    tags.Add(m.Value);
                }

            }
            return tags;
        }
        public string GenerateName(string fileName)
        {
            if (!string.IsNullOrEmpty(_rule))
            {
                // For example, the rule "<_name_><_underscore_>flat<_ext_>" with "a.ipt" gives
                // "a_flat.ipt".
                return _rule.Replace(NamingRule.FILE_NAME_KEY, Path.GetFileNameWithoutExtension(fileName)).
                            Replace(NamingRule.FILE_EXT_KEY, Path.GetExtension(fileName)).
                            Replace(NamingRule.FILE_UNDERSCORE_KEY, "_");
            }
            else
                return fileName;
        }

        public string GenerateName(string fileName, Dictionary<string, string> tagToVal)
        {
            string desName = string.IsNullOrEmpty(_rule) ?
                                fileName : _rule.Replace(NamingRule.FILE_NAME_KEY, Path.GetFileNameWithoutExtension(fileName)).
                                                Replace(NamingRule.FILE_EXT_KEY, Path.GetExtension(fileName)).
                                                Replace(NamingRule.FILE_UNDERSCORE_KEY, "_");

            // Tag values are replaced after the fixed placeholders, so keys must include the angle
            // brackets as GetExtraTag returns them.
            foreach (var item in tagToVal)
            {
                desName = desName.Replace(item.Key, item.Value);
            }
            return desName;
        }
    }
    }
