/*
 * Recognises lines that name a referenced file after one of three keywords and splits each into
 * the keyword and the trimmed filename that follows it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FenviTro
{
    class FileReferenceParser
    {
        public FileReferenceParser()
        {

        }

        // Parse file with reference e.g. "CLDATAFILENAME file.cldata"
        const string CAD_FILE_REF = "CADFILENAME";
        public bool parse_cad_file(string text, ref KeyValuePair<string, string> data)
        {
            string pattern = CAD_FILE_REF;
            return parse_reference_file(text, pattern, ref data);
        }

        const string CLDATA_FILE_REF = "CLDATAFILENAME";
        public bool parse_cldata_file(string text, ref KeyValuePair<string, string> data)
        {
            string pattern = CLDATA_FILE_REF;
            return parse_reference_file(text, pattern, ref data);
        }

        const string SETTING_FILE_REF = "SETTINGSFILENAME";
        public bool parse_options_file(string text, ref KeyValuePair<string, string> data)
        {
            string pattern = SETTING_FILE_REF;
            return parse_reference_file(text, pattern, ref data);
        }

        bool parse_reference_file(string text, string ref_id, ref KeyValuePair<string, string> data)
        {
            // The match is case-insensitive and greedy, so the keyword may appear anywhere and its
            // last occurrence followed by whitespace is used. A line that is just "CADFILENAME",
            // with nothing after it, does not match.
            Regex reg = new Regex(@"^[\s\S]*" + ref_id + @"(\s+.*)", RegexOptions.IgnoreCase);

            bool match = reg.IsMatch(text);

            if (match)
            {
                // Strips everything up to and including that keyword and its whitespace, so "
                // cadfilename  part01.prt " gives "part01.prt". The stored key is the upper-case
                // constant, not the spelling in the text.
                string ref_filename = Regex.Replace(text, @"^[\s\S]*" + ref_id + @"\s+", "", RegexOptions.IgnoreCase).Trim() ;
                data = new KeyValuePair<string, string>(ref_id, ref_filename);
                return true;
            }

            return false;
        }
    }
}
