/*
 * Lists the kinds of extraction failure, numbered 1 to 4, each written to XML under its own member
 * name.
 */
using System.Xml.Serialization;

namespace Connectivity.Explorer.JobHandler.DuplicateSearchExtractor
{
    public enum ExtractorFailureType
    {
        /// <summary>
        /// No member has value 0, so a default-initialized field matches no named failure.
        /// </summary>
        [XmlEnum(Name = "DownloadFailure")]
        DownloadFailure = 0x1,

        [XmlEnum(Name = "ExtractorFeaturesFailure")]
        ExtractorFeaturesFailure = 0x2,

        [XmlEnum(Name = "StoreFeaturesFailure")]
        StoreFeaturesFailure = 0x3,

        [XmlEnum(Name = "UnknowFailure")]
        UnknowFailure = 0x4
    }
}
