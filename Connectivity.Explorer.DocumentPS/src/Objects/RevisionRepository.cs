/*
 * Keeps in-memory lists of revision schemes and scheme formats and mirrors into them each add,
 * update, delete and import sent through FoundationRequestWrapper. Each list is filled lazily from
 * GetAllRevisionInfo the first time its property is read. Name lists, IndexOf and
 * FindSchemeFormatByName all go through those properties, so they trigger that load. Every
 * mutating method sends its request before touching a local list, so a request that throws leaves
 * the lists unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;

// ReSharper disable once CheckNamespace

namespace Connectivity.Explorer.DocumentPS.Objects
{
    public class RevisionRepository
    {
        private readonly List<RevisionScheme> m_revisionSchemes = new List<RevisionScheme>();
        private readonly List<SchemeFormat> m_schemeFormats = new List<SchemeFormat>();

        public List<RevisionScheme> AllRevisionSchemes
        {
            get
            {
                // A count of zero is the only sign that nothing is loaded, so an empty server
                // result is requested again on every read.
                if (m_revisionSchemes.Count == 0)
                {
                    m_revisionSchemes.AddRange(FoundationRequestWrapper.GetAllRevisionInfo().RevisionSchemes);
                }

                return m_revisionSchemes;
            }
        }

        public List<SchemeFormat> AllSchemeFormats
        {
            get
            {
                if (m_schemeFormats.Count == 0)
                {
                    m_schemeFormats.AddRange(FoundationRequestWrapper.GetAllRevisionInfo().SchemeFormats);
                }

                return m_schemeFormats;
            }
        }

        /// <summary>
        /// Built fresh on each read in cached-list order, so a name's position matches the index
        /// that IndexOf gives for its format or scheme.
        /// </summary>
        public List<string> AllRevisionNames => AllRevisionSchemes.Select(rs => rs.Name).ToList();

        public List<string> AllSchemeFormatNames => AllSchemeFormats.Select(format => format.Name).ToList();

        public int IndexOf(SchemeFormat schemeFormat)
        {
            return AllSchemeFormats.IndexOf(schemeFormat);
        }

        public SchemeFormat AddSchemeFormat(SchemeFormat schemeFormat)
        {
            var returnedSchemeFormat = FoundationRequestWrapper.AddSchemeFormat(schemeFormat);

            m_schemeFormats.Add(returnedSchemeFormat);

            return returnedSchemeFormat;
        }

        public SchemeFormat UpdateSchemeFormat(SchemeFormat schemeFormat)
        {
            var returnedSchemeFormat = FoundationRequestWrapper.UpdateSchemeFormat(schemeFormat);
            // The returned object replaces the argument at the argument's position; if the
            // argument is not in the list, the index is -1 and the assignment throws
            // ArgumentOutOfRangeException.
            var index = AllSchemeFormats.IndexOf(schemeFormat);
            AllSchemeFormats[index] = returnedSchemeFormat;

            return returnedSchemeFormat;
        }

        public void DeleteSchemeFormats(List<SchemeFormat> schemeFormats)
        {
            FoundationRequestWrapper.DeleteSchemeFormats(schemeFormats);

            // List.Remove returns false and changes nothing for formats that are not cached.
            foreach (SchemeFormat schemeFormat in schemeFormats)
            {
                m_schemeFormats.Remove(schemeFormat);
            }
        }

        public RevisionScheme UpdateRevisionScheme(RevisionScheme revisionScheme)
        {
            var returnedRevisionScheme = FoundationRequestWrapper.UpdateRevisionScheme(revisionScheme);
            // Same in-place replacement as UpdateSchemeFormat, with the same exception when the
            // scheme is not in the list.
            var index = AllRevisionSchemes.IndexOf(revisionScheme);

            AllRevisionSchemes[index] = returnedRevisionScheme;

            return returnedRevisionScheme;
        }

        public SchemeFormat FindSchemeFormatByName(string name)
        {
            // Ordinal, case-sensitive match; returns null when no name matches.
            return AllSchemeFormats.Find(sf => sf.Name.Equals(name));
        }

        /// <summary>
        /// Collects distinct format Ids from the primary, secondary and tertiary slots of every
        /// scheme, skipping -1; for example, schemes (5, -1, -1) and (5, 7, -1) give [5, 7].
        /// </summary>
        public List<long> InUsedSchemeFormatIds()
        {
            List<long> usedSchemeFormatIds = new List<long>();

            foreach (RevisionScheme revisionScheme in AllRevisionSchemes)
            {
                if (-1 != revisionScheme.PrimarySchmFormatID && !usedSchemeFormatIds.Contains(revisionScheme.PrimarySchmFormatID))
                {
                    usedSchemeFormatIds.Add(revisionScheme.PrimarySchmFormatID);
                }

                if (-1 != revisionScheme.SecondarySchmFormatID && !usedSchemeFormatIds.Contains(revisionScheme.SecondarySchmFormatID))
                {
                    usedSchemeFormatIds.Add(revisionScheme.SecondarySchmFormatID);
                }

                if (-1 != revisionScheme.TertiarySchmFormatID && !usedSchemeFormatIds.Contains(revisionScheme.TertiarySchmFormatID))
                {
                    usedSchemeFormatIds.Add(revisionScheme.TertiarySchmFormatID);
                }
            }

            return usedSchemeFormatIds;
        }
        public void DeleteRevisionScheme(RevisionScheme revisionScheme)
        {
            FoundationRequestWrapper.DeleteRevisionScheme(revisionScheme);

            m_revisionSchemes.Remove(revisionScheme);
        }

        public RevisionScheme AddRevisionScheme(RevisionScheme revisionScheme)
        {
            var returnedRevisionScheme = FoundationRequestWrapper.AddRevisionScheme(revisionScheme);

            m_revisionSchemes.Add(returnedRevisionScheme);

            return returnedRevisionScheme;
        }

        public RevisionInfo ImportRevisionDefinition(RevisionScheme revisionScheme, SchemeFormat schemeFormat)
        {
            var returnedRevisionInfo = FoundationRequestWrapper.ImportRevisionDefinition(revisionScheme, schemeFormat);

            // Only the first scheme and the first format of the returned info are cached; either
            // index throws if its list comes back empty.
            m_revisionSchemes.Add(returnedRevisionInfo.RevisionSchemes[0]);
            m_schemeFormats.Add(returnedRevisionInfo.SchemeFormats[0]);

            return returnedRevisionInfo;
        }
    }
}
