/*
 * Reads a revision sequence from a text file, one label per line, and returns the labels as a
 * list. ParseFile trims each line, skips blank lines and checks every remaining line with
 * ValidateSequenceLabel. It throws on an invalid or repeated label, or on a file with no labels.
 * TryParseFile wraps it and reports any failure as false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Connectivity.Explorer.DocumentPS
{
    public class RevisionSequenceParser
    {
        public static List<string> ParseFile(string fullFileName)
        {
            //initialize method results
            List<string> sequenceLabels = new List<string>();

            // Serves as a set for spotting duplicates, and the bool value is never read. Keys
            // compare case-sensitively, so "A" and "a" are both accepted.
            Dictionary<string, bool> dictSeqLabels = new Dictionary<string, bool>();

            // reads from the file
            using (StreamReader sr = new StreamReader(fullFileName, Encoding.Default))
            {
                string line = string.Empty;

                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim();
                    // skip empty lines
                    if (line.Length == 0)
                    {
                        continue;
                    }

                    // The first bad line aborts the whole parse, and no partial list is returned.
                    if (ValidateSequenceLabel(line))
                    {
                        //remove duplicating labels
                        if (!dictSeqLabels.ContainsKey(line))
                        {
                            dictSeqLabels.Add(line, true);
                        }
                        else
                        {
                            // Duplicates are compared after trimming, so " B" and "B" collide.
                            throw new Exception(Connectivity.Explorer.DocumentPS.Resource.ParseSequence_SequenceValuesDuplicateErrorMessage);
                        }
                    }
                    else
                    {
                        throw new Exception(Connectivity.Explorer.DocumentPS.Resource.ParseSequence_InvalidSequenceValuesErrorMessage);
                    }
                }
            }
            // convert dictionary to list of strings
            foreach (string label in dictSeqLabels.Keys)
            {
                sequenceLabels.Add(label);
            }

            // if no labels was found in the method results throw exception
            if (sequenceLabels.Count == 0)
            {
                throw new Exception(Connectivity.Explorer.DocumentPS.Resource.ParseSequence_NoneSequenceVaulesErrorMessage);
            }

            return sequenceLabels;
        }

        public static bool TryParseFile(string fullFileName, out List<string> resultLabels)
        {
            resultLabels = null;
            // Every exception is caught, including file-not-found and read errors from the
            // StreamReader. On false, resultLabels stays null and the reason is lost.
            try
            {
                resultLabels = ParseFile(fullFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ValidateSequenceLabel(string label)
        {
            if (label == null)
            {
                return false;
            }
            label = label.Trim();
            if (label.Length == 0)
            {
                return false;
            }
            foreach (Char c in label)
            {
                // Any character outside these categories fails the label. For example, "A+" is
                // rejected because '+' is a math symbol rather than punctuation, while "A-1"
                // passes because '-' counts as punctuation.
                if (!Char.IsLetterOrDigit(c) && !Char.IsWhiteSpace(c) && !Char.IsPunctuation(c) && !Char.IsSeparator(c))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
