/*
 * Reads a results file line by line and keeps at most one referenced filename per reference kind,
 * using the parser's three keyword checks. The resulting dictionary is keyed by keyword and feeds
 * the reference provider.
 */
using System.Collections.Generic;
using System.IO;

namespace FenviTro
{
    class FileReferenceExtractor
    {
        public FileReferenceExtractor()
        {

        }

        public Dictionary<string, string> extract_references(string results_file)
        {
            var res = new Dictionary<string, string>();
            var parser = new FileReferenceParser();

            string[] txt_lines = File.ReadAllLines(results_file);
            foreach (string line in txt_lines)
            {
                KeyValuePair<string, string> data = new KeyValuePair<string, string>();

                // Because of short-circuit order, a line is tested for CADFILENAME first, then
                // CLDATAFILENAME, then SETTINGSFILENAME, and only the first keyword found on it
                // counts.
                bool have_data = parser.parse_cad_file(line, ref data)
                    || parser.parse_cldata_file(line, ref data)
                    || parser.parse_options_file(line, ref data);

                if (have_data)
                {
                    if (!res.ContainsKey(data.Key))
                    {
                        // For a given file, a unique/distinct key/ref_filename is kept.
                        res.Add(data.Key, data.Value); 
                    }
                }
            }

            return res;
        }
    }
}
