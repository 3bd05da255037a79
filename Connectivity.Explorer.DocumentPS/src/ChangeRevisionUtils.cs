/*
 * Validates a revision label typed by the user against a revision scheme. Callers pass a helper
 * that holds the entity's current and next schemes. The label is split on the scheme's delimiter
 * characters into at most three segments: primary, secondary and tertiary. Two checks are made in
 * turn. IsRevNumberFormatCorrect checks only the label syntax of each segment.
 * IsRevNumberOutOfSchemeFormat checks each segment against the allowed values of the scheme format
 * that matches its position, looked up in a dictionary keyed by format ID.
 */
using System;
using System.Collections.Generic;

using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Document.Currency;
using Connectivity.Common;
using Connectivity.Explorer.DocumentPS.ViewModel;
namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeRevisionUtils
    {
        /// <summary>
        /// The next scheme's delimiter is used when a real next scheme is set; otherwise the
        /// current scheme's is used. An empty or null label counts as correct, so callers must deal
        /// with blank input themselves.
        /// </summary>
        public static bool IsRevNumberFormatCorrect(ChangeRevisionHelper helper, string revisionNumber)
        {
            if (StringUtils.IsNullOrEmpty(revisionNumber))
                return true;

            string strDelimiter = null;
            bool isCorrect = true;
            if (helper.NextRevisionScheme != null && helper.NextRevisionScheme != RevisionScheme.NullRevisionScheme)
            {
                strDelimiter = helper.NextRevisionScheme.Delimiter;
                // Split treats every character of the delimiter as a separator, so "B.2" with
                // delimiter "." gives ["B", "2"].
                isCorrect = ChangeRevisionUtils.IsRevNumberFormatCorrect(revisionNumber.Split(strDelimiter.ToCharArray()));
            }
            else
            {
                strDelimiter = helper.CurrentRevisionScheme.Delimiter;
                isCorrect = ChangeRevisionUtils.IsRevNumberFormatCorrect(revisionNumber.Split(strDelimiter.ToCharArray()));
            }

            return isCorrect;
        }

        /// <summary>
        /// Fails when there are more than three segments, such as "A.1.2.3", or when any segment is
        /// rejected by the sequence label parser; a label with no delimiter is one segment.
        /// </summary>
        private static bool IsRevNumberFormatCorrect(string[] segments)
        {
            if (segments.Length > 3)
                return false;

            foreach (string segment in segments)
            {
                if (!RevisionSequenceParser.ValidateSequenceLabel(segment))
                    return false;
            }

            return true;
        }
        
        /// <summary>
        /// Returns true when the label can't fit the scheme. An empty label returns false and is
        /// never treated as out of scheme. A next scheme equal to NullRevisionScheme returns true,
        /// as does having no next scheme while the current one is NullRevisionScheme.
        /// </summary>
        public static bool IsRevNumberOutOfSchemeFormat(ChangeRevisionHelper helper, string revisionNumber, Dictionary<long, SchemeFormat> allSchemeFormats)
        {
            if (StringUtils.IsNullOrEmpty(revisionNumber))
                return false;

            if (helper.NextRevisionScheme == RevisionScheme.NullRevisionScheme)
                return true;

            if (helper.NextRevisionScheme == null && helper.CurrentRevisionScheme == RevisionScheme.NullRevisionScheme)
                return true;

            string strDelimiter = null;
            string[] revSegments = null;
            bool isOutOfSchemaFormat = false;
            if (helper.NextRevisionScheme != null && helper.NextRevisionScheme != RevisionScheme.NullRevisionScheme)
            {
                strDelimiter = helper.NextRevisionScheme.Delimiter;
                revSegments = revisionNumber.Split(strDelimiter.ToCharArray());
                isOutOfSchemaFormat = IsSegmentOutOfSchemeFormat(helper, helper.NextRevisionScheme, revSegments, allSchemeFormats);
            }
            else if (helper.CurrentRevisionScheme != RevisionScheme.NullRevisionScheme)
            {
                strDelimiter = helper.CurrentRevisionScheme.Delimiter;
                revSegments = revisionNumber.Split(strDelimiter.ToCharArray());
                isOutOfSchemaFormat = IsSegmentOutOfSchemeFormat(helper, helper.CurrentRevisionScheme, revSegments, allSchemeFormats);
            }

            return isOutOfSchemaFormat;
        }

        /// <summary>
        /// Each segment is looked up by position: index 0 uses the primary format ID, 1 the
        /// secondary and 2 the tertiary. Empty segments are skipped, so "A..1" checks only "A" and
        /// "1". Each format ID must be present in allSchemeFormats, or the dictionary indexer
        /// throws KeyNotFoundException.
        /// </summary>
        private static bool IsSegmentOutOfSchemeFormat(ChangeRevisionHelper helper, RevisionScheme revSchm, string[] segments, Dictionary<long, SchemeFormat> allSchemeFormats)
        {
            if (segments.Length != 0)
            {
                if (!StringUtils.IsNullOrEmpty(segments[0]))
                {
                    long revSchmFormatID = revSchm.PrimarySchmFormatID;
                    if (!allSchemeFormats[revSchmFormatID].SequenceValues.Contains(segments[0]))
                        return true;
                }
            }
            if (segments.Length > 1)
            {
                if (!StringUtils.IsNullOrEmpty(segments[1]))
                {
                    long revSchmFormatID = revSchm.SecondarySchmFormatID;
                    if (!allSchemeFormats[revSchmFormatID].SequenceValues.Contains(segments[1]))
                        return true;
                }
            }
            if (segments.Length > 2)
            {
                if (!StringUtils.IsNullOrEmpty(segments[2]))
                {
                    long revSchmFormatID = revSchm.TertiarySchmFormatID;
                    SchemeFormat tertiaryFormat = allSchemeFormats[revSchmFormatID];
                    long tertiaryRevSegmentNumber = -1;
                    // A numeric tertiary segment is accepted without looking at the sequence
                    // values, unless it has a leading zero: "3" passes, while "03" and "0" fail. A
                    // non-numeric segment must be one of the tertiary format's sequence values.
                    if (long.TryParse(segments[2], out tertiaryRevSegmentNumber))
                    {
                        // It is a number.
                        if (segments[2].StartsWith("0"))
                            return true;
                    }
                    else if (!tertiaryFormat.SequenceValues.Contains(segments[2]))
                        return true;
                }
            }

            return false;
        }
    }
}
