/*
 * Fits straight lines to point sets by least squares, evaluates those lines, and computes gutter
 * flow quantities for curb and gutter inlets. Points travel as a List<DataPoint> that the static
 * methods edit in place. Transform can replace X and Y with base-10 logs, SimpleLinearRegression
 * fills a RegressionStatistics and stamps each point's EstimatedY, and ComputeY overwrites each Y
 * with the fitted value in original units. ComputeY needs Stats fitted on points transformed with
 * the same types, and it must be given untransformed points because it applies the X transform
 * itself. The inlet calculations are separate and return results through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Autodesk.SOLLETRO.ZenroVia
{
    /// <summary>
    /// A value type, so a point read from a list is a copy; changing it only takes effect once the
    /// copy is written back to the list.
    /// </summary>
    public struct DataPoint
    {
        public DataPoint(double X, double Y)
        {
            m_X = X;
            m_Y = Y;
            m_bIsEstimated = false;
            m_EstimatedY = 0.0;
        }

        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        /// <summary>
        /// Setting EstimatedY also sets IsEstimated; the two-argument constructor and
        /// default(DataPoint) both leave IsEstimated false.
        /// </summary>
        public double EstimatedY
        {
            get { return m_EstimatedY; }
            set
            {
                m_EstimatedY = value;
                m_bIsEstimated = true;
            }
        }

        public bool IsEstimated
        {
            get { return m_bIsEstimated; }
        }

        /// <summary>
        /// Shows only X and Y, formatted with the current culture; the estimate is left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}", m_X, m_Y);
        }

        private double m_X;
        private double m_Y;
        private bool m_bIsEstimated;
        private double m_EstimatedY;
    }

    /// <summary>
    /// Receives the results of SimpleLinearRegression. Every value is 0 after construction, and the
    /// setters accept any value without checks.
    /// </summary>
    public class RegressionStatistics
    {
        public RegressionStatistics()
        {
            m_AveX = 0.0;
            m_AveY = 0.0;

            m_SumSquaresTotal = 0.0;
            m_SumSquaresError = 0.0;
            m_SumSquaresRegression = 0.0;

            m_Coefficient = 0.0;
            m_Constant = 0.0;

            m_R_Squared = 0.0;
            m_R = 0.0;
            m_StandardError = 0.0;
        }

        public double AveX
        {
            get { return m_AveX; }
            set { m_AveX = value; }
        }

        public double AveY
        {
            get { return m_AveY; }
            set { m_AveY = value; }
        }

        public double SumSquaresTotal
        {
            get { return m_SumSquaresTotal; }
            set { m_SumSquaresTotal = value; }
        }

        public double SumSquaresError
        {
            get { return m_SumSquaresError; }
            set { m_SumSquaresError = value; }
        }

        public double SumSquaresRegression
        {
            get { return m_SumSquaresRegression; }
            set { m_SumSquaresRegression = value; }
        }

        public double Coefficient
        {
            get { return m_Coefficient; }
            set { m_Coefficient = value; }
        }

        public double Constant
        {
            get { return m_Constant; }
            set { m_Constant = value; }
        }

        public double R_Squared
        {
            get { return m_R_Squared; }
            set { m_R_Squared = value; }
        }

        public double R
        {
            get { return m_R; }
            set { m_R = value; }
        }

        public double StandardError
        {
            get { return m_StandardError; }
            set { m_StandardError = value; }
        }

        private double m_AveX;
        private double m_AveY;

        private double m_SumSquaresTotal;
        private double m_SumSquaresError;
        private double m_SumSquaresRegression;

        private double m_Coefficient;
        private double m_Constant;

        private double m_R_Squared;
        private double m_R;
        private double m_StandardError;
    }

    //Contains all of the statistical calculations
    public class BelretecStatisticalCalculations
    {
        public enum eTransformationType { kNoTransformation, kLog }

        public BelretecStatisticalCalculations() { }

        /// <summary>
        /// Example: points (1,2), (2,4), (3,5) give AveX 2, AveY 3.667, Coefficient 3/2 = 1.5,
        /// Constant 0.667, SumSquaresTotal 4.667, SumSquaresError 0.167, R_Squared 0.964 and
        /// StandardError 0.408. Both the list and Stats are modified by the call.
        /// </summary>
        public static bool SimpleLinearRegression(ref List<DataPoint> DataPoints, ref RegressionStatistics Stats)
        {
            bool bSuccessful = false;
            int count = DataPoints.Count;

            // On an empty list the assert reports through the trace listeners; if execution
            // continues, the method returns false and Stats is left as it was.
            Trace.Assert(count > 0, "DataPoints is empty!");
            if (count > 0)
            {
                //Determine the coefficient and constant of the equation y = mx + b using a simple least squares fit.
                double dSumX = 0.0;
                double dSumY = 0.0;
                double dSumCrossProducts, dSumSquaresX, dSign;

                for (int i = 0; i < count; i++)
                {
                    dSumX += DataPoints[i].X;
                    dSumY += DataPoints[i].Y;
                }
                Stats.AveX = dSumX / count;
                Stats.AveY = dSumY / count;

                dSumCrossProducts = 0.0;
                dSumSquaresX = 0.0;
                Stats.SumSquaresTotal = 0.0;

                for (int i = 0; i < count; i++)
                {
                    double dDeviationX = DataPoints[i].X - Stats.AveX;
                    dSumSquaresX += Math.Pow(dDeviationX, 2.0);
                    double dDeviationY = DataPoints[i].Y - Stats.AveY;
                    Stats.SumSquaresTotal += Math.Pow(DataPoints[i].Y - Stats.AveY, 2.0);
                    dSumCrossProducts += dDeviationX * dDeviationY;
                }

                // Slope is the sum of cross products over the sum of squared X deviations. If
                // every X is equal, both sums are 0, so Coefficient becomes NaN and the method
                // still returns true.
                Stats.Coefficient = dSumCrossProducts / dSumSquaresX;
                // Choosing the constant this way puts the fitted line through the mean point
                // (AveX, AveY).
                Stats.Constant = Stats.AveY - Stats.Coefficient * Stats.AveX;

                //Calculate the R squared.
                Stats.SumSquaresError = 0.0;
                for (int i = 0; i < count; i++)
                {
                    // The point is copied, given its estimate, then stored back, because a struct
                    // inside a List cannot be changed through the indexer.
                    DataPoint point = DataPoints[i];
                    point.EstimatedY = Stats.Constant + Stats.Coefficient * DataPoints[i].X;
                    DataPoints[i] = point;
                    Stats.SumSquaresError += Math.Pow(DataPoints[i].Y - DataPoints[i].EstimatedY, 2.0);
                }

                Stats.SumSquaresRegression = Stats.SumSquaresTotal - Stats.SumSquaresError;
                // If every Y is equal, SumSquaresTotal is 0 and R_Squared becomes 0/0 = NaN.
                Stats.R_Squared = Stats.SumSquaresRegression / Stats.SumSquaresTotal;

                dSign = 1.0;
                // A Coefficient of exactly 0 takes the negative sign.
                if (Stats.Coefficient <= 0.0)
                    dSign = -1.0;

                Stats.R = dSign * Math.Sqrt(Stats.R_Squared);
                // count - 2 is 0 for two points, so StandardError is then NaN or infinity.
                Stats.StandardError = Math.Sqrt(Stats.SumSquaresError / (count - 2));
                bSuccessful = true;
            }

            return bSuccessful;
        }

        /// <summary>
        /// Each transformed point is rebuilt with the constructor, which clears any EstimatedY and
        /// IsEstimated. Math.Log10 gives negative infinity for 0 and NaN for negative values.
        /// </summary>
        public static void Transform(ref List<DataPoint> DataPoints, eTransformationType kTransformationTypeX, eTransformationType kTransformationTypeY)
        {
            int iSubCount = DataPoints.Count;
            Trace.Assert(iSubCount > 0, "DataPoints is empty!");

            for (int i = 0; i < iSubCount; i++)
            {
                if (kTransformationTypeX == eTransformationType.kLog)
                {
                    double value = Math.Log10(DataPoints[i].X);
                    DataPoints[i] = new DataPoint(value, DataPoints[i].Y);
                }

                // When both axes are transformed, the X step has already stored its new point, so
                // this step keeps the logged X and replaces only Y.
                if (kTransformationTypeY == eTransformationType.kLog)
                {
                    double value = Math.Log10(DataPoints[i].Y);
                    DataPoints[i] = new DataPoint(DataPoints[i].X, value);
                }
            }
        }

        /// <summary>
        /// Example: Coefficient 2, Constant 1 and kLog on both axes turn X = 100 into log 2, then d
        /// = 5 and Y = 10^5 = 100000, and X is restored to 100. The result is true exactly when the
        /// list has at least one point.
        /// </summary>
        public static bool ComputeY(RegressionStatistics Stats, ref List<DataPoint> DataPoints, eTransformationType kTransformationTypeX, eTransformationType kTransformationTypeY)
        {
            bool bSuccessful = false;
            // Y is not transformed, because every Y is replaced by the fitted value below.
            Transform(ref DataPoints, kTransformationTypeX, eTransformationType.kNoTransformation);

            int count = DataPoints.Count;
            Trace.Assert(count > 0, "DataPoints is empty!");

            double dCoefficient = Stats.Coefficient;
            double dConstant = Stats.Constant;

            for (int i = 0; i < count; i++)
            {
                double d = dCoefficient * DataPoints[i].X + dConstant;
                if (kTransformationTypeY == eTransformationType.kLog)
                    d = Math.Pow(10.0, d);

                double x = DataPoints[i].X;
                // Undoes the X log so the stored X is back in original units, up to rounding.
                if (kTransformationTypeX == eTransformationType.kLog)
                    x = Math.Pow(10.0, x);

                DataPoints[i] = new DataPoint(x, d);
                bSuccessful = true;
            }

            return bSuccessful;
        }
    }

    public static class CurbAndGutterInletCalculations
    {
        /// <summary>
        /// Returns true only when every guard passes, and Emsg is written only on the path that
        /// fails. WW is set to T whenever T &lt; W, even if a guard then fails.
        /// </summary>
        public static bool SupportFunction
        (
            double T,
            double W,
            double S,
            double Sx,
            double Sw,
            double SXX,
            double ManningsN,
            ref double WW,
            ref double Q,
            ref double Velocity,
            ref double F,
            ref double DepthOfFlow,
            ref double Eo,
            ref string Emsg
        )
        {
            bool bRetVal;
            double AA;
            double G;
            double D;
            double E;

            bRetVal = false;
            AA = 0;
            G = 0;
            D = 0;
            E = 0;

            if (T < W)
            {
                WW = T;
            }
            // When T >= W, WW keeps the value the caller passed in, and E is the part of T beyond
            // WW.
            E = T - WW;

            if (Math.Abs(Sx - 0.0) >= 0.0001)
            {
                if (Math.Abs(SXX - 0.0) >= 0.0001)
                {
                    if (Math.Abs(T - 0.0) >= 0.0001)
                    {
                        if (Math.Abs(G - C7()) >= 0.0001)
                        {
                            if (Math.Abs(C7() + F / (C7() / G - C7()) - 0.0) >= 0.0001)
                            {
                                D = WW + E * (Sx / Sx);
                                // Q is computed only when the caller passes a value of 0 or less;
                                // a positive Q is kept as given. Math.Pow(S, C2()) with C2 = 0.5
                                // is the square root of S.
                                if (Q <= 0)
                                {
                                    Q = C1() / ManningsN * (Math.Pow(Sx, C3()) * Math.Pow(E, C4()) + Math.Pow(Sw, C3()) * Math.Pow(D, C4()) - Math.Pow(Sw, C3()) * Math.Pow(D - WW, C4())) * Math.Pow(S, C2());
                                }

                                // Example: T 10, WW 2, Sx 0.02 and Sw 0.06 give E 8 and
                                // DepthOfFlow 0.16 + 0.12 = 0.28.
                                DepthOfFlow = E * Sx + WW * Sw;
                                // With C2 = 0.5 and C6 = 2 this is 0.5·Sx·E² + WW·Sx·E +
                                // 0.5·Sw·WW², the area that Velocity divides Q by.
                                AA = C2() * Sx * Math.Pow(E, C6()) + WW * Sx * E + C2() * Sw * Math.Pow(WW, C6());
                                Velocity = Q / AA;
                                F = Sw / SXX;
                                G = WW / T;
                                if (T < W)
                                {
                                    Eo = 1;
                                }
                                else
                                {
                                    // Example: WW/T = 0.2 and F = 3 give 1/G - 1 = 4 and 1 + 3/4 =
                                    // 1.75. Raised to C4 this is about 4.456, so Eo = 1/(1 +
                                    // 3/3.456) ≈ 0.535. When T < W the result is simply 1.
                                    Eo = C7() / (C7() + F / (Math.Pow(C7() + F / (C7() / G - C7()), C4()) - C7()));
                                }
                                bRetVal = true;
                            }
                            else
                            {
                                Emsg = "(C7() + (F / (C7() / G - C7()))) is at or near 0.0.";
                            }
                        }
                        else
                        {
                            Emsg = "G is at or near C7.";
                        }
                    }
                    else
                    {
                        Emsg = "T is at or near 0.0.";
                    }
                }
                else
                {
                    Emsg = "SXX is at or near 0.0.";
                }
            }
            else
            {
                Emsg = "Sx is at or near 0.0.";
            }

            return bRetVal;
        }

        /// <summary>
        /// This method and the four after it do no calculation: each sets Emsg to the same fixed
        /// message and returns false.
        /// </summary>
        public static bool DesignGrateParameter(ref string Emsg)
        {
            bool bRetVal;
            bRetVal = false;
            Emsg = "Not Implemented Yet!";
            return bRetVal;
        }

        public static bool DesignCurbAndGrate(ref string Emsg)
        {
            bool bRetVal;
            bRetVal = false;
            Emsg = "Not Implemented Yet!";
            return bRetVal;
        }

        public static bool DesignCurbOpening(ref string Emsg)
        {
            bool bRetVal;
            bRetVal = false;
            Emsg = "Not Implemented Yet!";
            return bRetVal;
        }

        public static bool DesignGrateInlet(ref string Emsg)
        {
            bool bRetVal;
            bRetVal = false;
            Emsg = "Not Implemented Yet!";
            return bRetVal;
        }

        public static bool DesignSlottedGrate(ref string Emsg)
        {
            bool bRetVal;
            bRetVal = false;
            Emsg = "Not Implemented Yet!";
            return bRetVal;
        }

        /// <summary>
        /// These methods supply fixed coefficients and exponents to SupportFunction; C7 returns
        /// 1.0, so expressions such as C7() / G compute 1/G.
        /// </summary>
        private static double C1()
        {
            return 0.56;
        }

        private static double C2()
        {
            return 0.5;
        }

        private static double C3()
        {
            return 1.67;
        }

        private static double C4()
        {
            return 2.67;
        }

        private static double C5()
        {
            return 0.375;
        }

        private static double C6()
        {
            return 2.0;
        }

        private static double C7()
        {
            return 1.0;
        }

        private static double C9()
        {
            return 0.1;
        }

        private static double C11()
        {
            return 64.4;
        }
    }
}
