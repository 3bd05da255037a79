/*
 * Declares a parameterless feature extraction, so each implementer must hold its own input.
 */
namespace Connectivity.Explorer.JobHandler.DuplicateSearchExtractor.FeatureExtractor
{
    interface IFeatureExtractor
    {
        DuplicateFeatures ExtractorFeatures();
    }
}
