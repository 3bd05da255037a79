/*
 * Declares three enumerations naming options for scale factors: how to reduce them, whether to
 * scale or restore, and how to round.
 */
using System.Windows;

namespace Autodesk.Windows
{
    public enum ScaleFactorReduction
    {
        Average,
        Max,
        Min,
        X,
        Y
    }

    public enum ScaleFactorAction
    {
        Scale,
        Restore
    }

    public enum ScaleFactorRounding
    {
        None,
        Ceiling,
        Floor,
        RoundAwayFromZero,
        RoundToEven,
        Truncate
    }
}
