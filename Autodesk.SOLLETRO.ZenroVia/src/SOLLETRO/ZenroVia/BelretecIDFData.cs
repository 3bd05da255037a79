/*
 * Keeps a rainfall table keyed first by return period in years and then by duration in minutes,
 * and fits the intensity curve i = B / (t + D)^E for each period. CalculateDataFromHydro35Data
 * stores six 2- and 100-year depths through SetRainfall. It then derives the 5-, 10-, 25- and
 * 50-year rows and the 10- and 30-minute columns by weighted sums, and finally turns each of those
 * cells into an hourly intensity. CalculateCoefficients must run after that: it reads three cells
 * per period through GetRainfall and stores B, D and E per period. GetB, GetD and GetE only answer
 * once a fit has fully succeeded, which m_bCoefficientsCalculated records.
 */
namespace Autodesk.SOLLETRO.ZenroVia
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;

    public class BelretecIDFData
    {
        /// <summary>
        /// Starts with an empty table, empty coefficient maps and the flag false, so every getter
        /// returns false until data is stored and fitted.
        /// </summary>
        public BelretecIDFData()
        {
            // Rainfall data
            m_RainfallData = new System.Collections.Generic.Dictionary<double, System.Collections.Generic.Dictionary<double, DoubleValue>>();
            // Default is false
            m_bCoefficientsCalculated = false;
            m_Bs = new System.Collections.Generic.Dictionary<double, double>();
            m_Ds = new System.Collections.Generic.Dictionary<double, double>();
            m_Es = new System.Collections.Generic.Dictionary<double, double>();
        }
        /// <summary>
        /// Returns true only when all six inputs were stored and every derived cell was written.
        /// Afterwards the table cells hold per-hour intensities, not the depths that were passed
        /// in.
        /// </summary>
        public bool CalculateDataFromHydro35Data(DoubleValue Rainfall_2_5, DoubleValue Rainfall_2_15, DoubleValue Rainfall_2_60, DoubleValue Rainfall_100_5, DoubleValue Rainfall_100_15, DoubleValue Rainfall_100_60)
        {
            bool rv = false;

            bool bOK_2_5 = false;
            bool bOK_2_15 = false;
            bool bOK_2_60 = false;
            bool bOK_100_5 = false;
            bool bOK_100_15 = false;
            bool bOK_100_60 = false;
            // These six cells must exist before any derivation, because every later step reads
            // them back through GetRainfall.
            bOK_2_5 = SetRainfall(2.0, 5.0, Rainfall_2_5);
            bOK_2_15 = SetRainfall(2.0, 15.0, Rainfall_2_15);
            bOK_2_60 = SetRainfall(2.0, 60.0, Rainfall_2_60);
            bOK_100_5 = SetRainfall(100.0, 5.0, Rainfall_100_5);
            bOK_100_15 = SetRainfall(100.0, 15.0, Rainfall_100_15);
            bOK_100_60 = SetRainfall(100.0, 60.0, Rainfall_100_60);
            Trace.Assert((bOK_2_5 && bOK_2_15 && bOK_2_60 && bOK_100_5 && bOK_100_15 && bOK_100_60));
            // The nested checks mean that a failed store of any one input skips all derivation and
            // leaves rv false.
            if (bOK_2_5)
            {
                if (bOK_2_15)
                {
                    if (bOK_2_60)
                    {
                        if (bOK_100_5)
                        {
                            if (bOK_100_15)
                            {
                                if (bOK_100_60)
                                {

                                    // Calculate Counter
                                    ushort uCounter = 0;
                                    // Calculated counter
                                    ushort uCalculatedCounter = 0;

                                    // Only these four periods are derived here; the 2- and
                                    // 100-year rows are the inputs.
                                    List<double> frequencies = new List<double>();
                                    frequencies.Add(5.0);
                                    frequencies.Add(10.0);
                                    frequencies.Add(25.0);
                                    frequencies.Add(50.0);
                                    List<double> durations = new List<double>();
                                    durations.Add(5.0);
                                    durations.Add(15.0);
                                    durations.Add(60.0);

                                    // Each pass reads the 100- and 2-year depths for one duration
                                    // and writes the four derived periods for that same duration,
                                    // 12 cells in all.
                                    foreach (double duration in durations)
                                    {
                                        Trace.Assert(duration > 0.0);
                                        if (duration > 0.0)
                                        {
                                            // Calculate for 100 year.
                                            DoubleValue rainfall_100 = new DoubleValue();
                                            // Both reads depend on the cells stored at the top; on
                                            // a miss the assert reports it and this duration is
                                            // skipped without counting.
                                            bool bOK_100 = GetRainfall(100.0, duration, ref rainfall_100);
                                            Trace.Assert(bOK_100);
                                            if (bOK_100)
                                            {
                                                // Calculate for 2 year.
                                                DoubleValue rfallValY2 = new DoubleValue();
                                                bool bOK3 = GetRainfall(2.0, duration, ref rfallValY2);
                                                Trace.Assert(bOK3);
                                                if (bOK3)
                                                {

                                                    foreach (double fre in frequencies)
                                                    {
                                                        Trace.Assert(fre > 0);
                                                        if (fre > 0)
                                                        {

                                                            // REF: Hydraulic Engineering Circular No. 12 (HEC-12), Drainage of
                                                            // Highway Pavements
                                                            // https://mutcd.fhwa.dot.gov/resources/hydraulics/hec12/iv.htm
                                                            // Equation (4-47), p. 4-38
                                                            //
                                                            // UPDATED:
                                                            // https://www.fhwa.dot.gov/engineering/hydraulics/pubs/09048/hif09048.pdf
                                                            // Chapter 5 : Design Discharge ( http://mob-docs.colorado.gov/MDRDocs/MDRManual_2017/CAP_05_Design_Discharge.pdf )

                                                            double RS = 0.0;
                                                            double A = 0.0;
                                                            // The cast truncates the period to an integer switch
                                                            // key. With the four listed periods every case
                                                            // matches, so RS is set each time.
                                                            ushort uTemp = (ushort)fre;
                                                            switch (uTemp)
                                                            {
                                                                case 5:
                                                                    uCounter++;
                                                                    RS = 0.278;
                                                                    A = 0.674;
                                                                    break;
                                                                case 10:
                                                                    uCounter++;
                                                                    RS = 0.449;
                                                                    A = 0.496;
                                                                    break;
                                                                case 25:
                                                                    uCounter++;
                                                                    RS = 0.669;
                                                                    A = 0.293;
                                                                    break;
                                                                case 50:
                                                                    uCounter++;
                                                                    RS = 0.835;
                                                                    A = 0.146;
                                                                    break;
                                                            }
                                                            // Guards against a period that matches no case,
                                                            // which would leave RS at 0.0 and produce no cell.
                                                            Trace.Assert(RS > 0.0);
                                                            if (RS > 0.0)
                                                            {

                                                                // P = RS x P100 + A x P2

                                                                DoubleValue NewRainfall = new DoubleValue((RS * rainfall_100.CurValue + A * rfallValY2.CurValue), rainfall_100.Units);
                                                                bool bOK2 = SetRainfall(fre, duration, NewRainfall);
                                                                Trace.Assert(bOK2);
                                                                if (bOK2)
                                                                {
                                                                    // Counts successful stores so that the final check
                                                                    // can compare them with the attempts counted in
                                                                    // uCounter.
                                                                    uCalculatedCounter++;
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Adding 2 and 100 makes the next two loops cover all six
                                    // periods, so the input rows also gain 10- and 30-minute
                                    // cells.
                                    frequencies.Add(2.0);
                                    frequencies.Add(100.0);
                                    List<double> doubleDurations = new List<double>();
                                    doubleDurations.Add(10.0);
                                    doubleDurations.Add(30.0);

                                    // fx = s1 * f(d1) + s2 * f(d2)
                                    //
                                    foreach (double frequency in frequencies)
                                    {
                                        Trace.Assert(frequency > 0);
                                        if (frequency > 0)
                                        {
                                            foreach (double doubleDuration in doubleDurations)
                                            {
                                                double d_d1 = 0.0;
                                                double d_d2 = 0.0;
                                                double s1 = 0.0;
                                                double s2 = 0.0;

                                                // The 10-minute cell is 0.59 of the 15-minute value
                                                // plus 0.41 of the 5-minute value. The 30-minute
                                                // cell is 0.49 of the 60-minute value plus 0.51 of
                                                // the 15-minute value.
                                                ushort uDoubleDuration = (ushort)doubleDuration;
                                                switch (uDoubleDuration)
                                                {
                                                    case 10:
                                                        uCounter++;
                                                        s1 = 0.59;
                                                        d_d1 = 15.0;
                                                        s2 = 0.41;
                                                        d_d2 = 5.0;
                                                        break;
                                                    case 30:
                                                        uCounter++;
                                                        s1 = 0.49;
                                                        d_d1 = 60.0;
                                                        s2 = 0.51;
                                                        d_d2 = 15.0;
                                                        break;
                                                }

                                                // uCounter was already raised in the switch, so a
                                                // failed read below leaves the counts unequal and
                                                // makes the method return false.
                                                if (doubleDuration > 0.0)
                                                {
                                                    DoubleValue d_d1_value = new DoubleValue();
                                                    bool bOKd1 = GetRainfall(frequency, d_d1, ref d_d1_value);
                                                    Trace.Assert(bOKd1);
                                                    if (bOKd1)
                                                    {
                                                        DoubleValue d_d2_value = new DoubleValue();
                                                        bool bOKd2 = GetRainfall(frequency, d_d2, ref d_d2_value);
                                                        Trace.Assert(bOKd2);
                                                        if (bOKd2)
                                                        {

                                                            // Example: with a 15-minute depth of 1.0 and a
                                                            // 5-minute depth of 0.5, the 10-minute cell is 0.59
                                                            // × 1.0 + 0.41 × 0.5 = 0.795. This loop must follow
                                                            // the first one, because the 5-, 15- and 60-minute
                                                            // cells of the derived periods are written there.
                                                            DoubleValue NewRainfall = new DoubleValue((s1 * d_d1_value.CurValue + s2 * d_d2_value.CurValue), d_d1_value.Units);
                                                            bool bOK2 = SetRainfall(frequency, doubleDuration, NewRainfall);
                                                            Trace.Assert(bOK2);
                                                            if (bOK2)
                                                            {
                                                                uCalculatedCounter++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Step 2 
                                    durations.Add(10.0);
                                    // With 10 and 30 added, the next loop visits 30 cells (six
                                    // periods by five durations) once each. It must come last,
                                    // because both weighted sums above expect depths rather than
                                    // intensities.
                                    durations.Add(30.0);
                                    foreach (double frequency in frequencies)
                                    {
                                        Trace.Assert(frequency > 0.0);
                                        if (frequency > 0.0)
                                        {
                                            foreach (double duration in durations)
                                            {
                                                Trace.Assert(duration > 0.0);
                                                if (duration > 0.0)
                                                {
                                                    DoubleValue actual_rainfall = new DoubleValue();
                                                    bool bOK16 = GetRainfall(frequency, duration, ref actual_rainfall);
                                                    Trace.Assert(bOK16);
                                                    if (bOK16)
                                                    {
                                                        //Multiply the actual_rainfall in inches with (60/duration) ratio to convert it in terms of per hour intensity. 
                                                        //this value will be used in IDF equation.
                                                        actual_rainfall.CurValue = actual_rainfall.CurValue * (60.0 / duration);
                                                        // Example: a 15-minute depth of 0.5 becomes 0.5 × 60
                                                        // / 15 = 2.0 per hour. This store is not counted, so
                                                        // its result cannot change the return value.
                                                        bool bOK2 = SetRainfall(frequency, duration, actual_rainfall);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // End Step2

                                    Trace.Assert(uCounter > 0 && uCalculatedCounter == uCounter);
                                    // When every lookup succeeds, uCounter reaches 24 (12 in each
                                    // derivation loop), and true requires each of those 24 stores
                                    // to have succeeded.
                                    if (uCounter > 0 && uCalculatedCounter == uCounter)
                                    {
                                        rv = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// Fits B, D and E for each stored period from its shortest, a middle and its longest
        /// duration. It should run after the table holds intensities. Each call first discards the
        /// coefficients stored by any earlier call.
        /// </summary>
        public bool CalculateCoefficients()
        {
            bool rv = false;

            // Calculate Coefficients B, D and E.
            // Method.
            //
            // i = B / (t + D)^E
            //
            // Solve 3 equations for each frequency using the Duration and Rainfall Data:
            // 
            // RFall1 = B / (t1 + D)^E
            // RFall2 = B / (t2 + D)^E
            // RFall3 = B / (t3 + D)^E
            //
            // Where t1, t2, t3 are the durations.
            // RFall1, RFall2, RFall3 are the corresponding Rainfalls in "/hr.

            // Y = m * X + c
            //
            // ln(RFall1) = - E * ln(t1 + D) + ln(B)
            // ln(RFall2) = - E * ln(t2 + D) + ln(B)
            // ln(RFall3) = - E * ln(t3 + D) + ln(B)
            //
            // 3 Equations. 3 Unknowns.

            // Curve fitting
            /*
            
            Radiation Method (for determining D)

            Equations:
            ln[I (1)] - ln[I (2)] = E * [ln(d (2) + D) - ln(d (1) + D)]
            ln[I (2)] - ln[I (3)] = E * [ln(d (3) + D) - ln(d (2) + D)]
            
				Method:		Shift durations (and assumes an initial D) by increasing small increments (0.1) until 
							the equations produce a smooth increase in the durations.
                            This gives the value of D.
				With D known, solve for B and E using:
                
                ln[I (3)] = - E * ln[d (3) + D] + ln(B)


            COMPLETE IDF CURVE

                Y = m * X + c
                m = - E 
                X = ln(t + D)
                c = ln(B)
                Y = ln(Rainfall)

                d(1), d(2), d(3) represent the shortest, a middle and the longest duration respectively.
             */

            // Calculate B, D and E for each frequency.

            m_bCoefficientsCalculated = false;
            // Clearing first matters because the Add calls below throw on a period key that is
            // already present. The flag stays false unless every period fits.
            m_Bs.Clear();
            m_Ds.Clear();
            m_Es.Clear();

            // Calculate Counter
            ushort uCounter = 0;
            // Calculated counter
            ushort uCalculatedCounter = 0;

            // Using Curve Fitting.
            foreach (KeyValuePair<double, Dictionary<double, DoubleValue>> frequencyKeyValue in m_RainfallData)
            {
                // Each period uses only three of its cells: the shortest duration, one middle
                // duration and the longest duration.
                double duration1 = 0.0;
                double duration2 = 0.0;
                double duration3 = 0.0;

                // Duration Data stored in a Dictionary
                double frequency = (double)frequencyKeyValue.Key;
                Trace.Assert(frequency > 0);
                if (frequency > 0)
                {
                    double dur5 = 0.0;
                    double dur15 = 0.0;
                    double dur60 = 0.0;

                    Dictionary<double, DoubleValue> durationData = frequencyKeyValue.Value;
                    // Copying into a SortedDictionary orders the durations ascending, which the
                    // index-based picks below rely on; the plain Dictionary gives no order.
                    System.Collections.Generic.SortedDictionary<double, DoubleValue> sortedDurationData = new SortedDictionary<double, DoubleValue>(durationData);

                    int cnt = 0;
                    int max = sortedDurationData.Count - 1;

                    foreach (KeyValuePair<double, DoubleValue> durationKeyValue in sortedDurationData)
                    {
                        // The first sorted key is the shortest duration and the key at index max
                        // is the longest. The names dur5 and dur60 hold whatever those two
                        // durations are.
                        if (cnt == 0)
                        {
                            dur5 = (double)durationKeyValue.Key;
                            duration1 = dur5;
                        }
                        else if (cnt == max)
                        {
                            dur60 = (double)durationKeyValue.Key;
                            duration3 = dur60;
                        }
                        cnt++;
                    }

                    // Break variable. for earlier break out of foreach statement.
                    bool bBreak = false;
                    // Calculate middle value. This does not necessarily have to be the middle duration.
                    // This is just a guess.
                    double middle = ((dur60 - dur5) / 2.0);
                    cnt = 0;
                    // The middle pick is the first duration at or above half the span, or the
                    // second-longest if that comes first. Example with 5, 10, 15, 30 and 60: (60 −
                    // 5) / 2 = 27.5, so 30 is chosen, which is also index 3 = max − 1.
                    int middleIndex = max - 1;
                    foreach (KeyValuePair<double, DoubleValue> durationKeyValue in sortedDurationData)
                    {
                        if (!bBreak && (double)durationKeyValue.Key >= middle)
                        {
                            dur15 = (double)durationKeyValue.Key;
                            duration2 = dur15;
                            break;
                        }
                        else if (!bBreak && cnt == middleIndex)
                        {
                            dur15 = (double)durationKeyValue.Key;
                            duration2 = dur15;
                            break;
                        }
                        cnt++;
                    }

                    // Counted before the lookups, so a period whose three cells cannot all be read
                    // makes the final check fail.
                    uCounter++;

                    DoubleValue rfallVal5 = new DoubleValue();
                    bool bOK1 = GetRainfall(frequency, duration1, ref rfallVal5);
                    DoubleValue rfallVal15 = new DoubleValue();
                    bool bOK2 = GetRainfall(frequency, duration2, ref rfallVal15);
                    DoubleValue rfallVal60 = new DoubleValue();
                    bool bOK3 = GetRainfall(frequency, duration3, ref rfallVal60);
                    Trace.Assert(bOK1 && bOK2 && bOK3);
                    if (bOK1)
                    {
                        if (bOK2)
                        {
                            if (bOK3)
                            {
                                // Calculate rainfall in Inch.
                                double rfallVal5in = 0.0;
                                // Each value is read in kInches before its log is taken; a zero
                                // value gives negative infinity from Math.Log.
                                rfallVal5.As(eUnits.kInches, ref rfallVal5in);
                                double rfallVal15in = 0.0;
                                rfallVal15.As(eUnits.kInches, ref rfallVal15in);
                                double rfallVal60in = 0.0;
                                rfallVal60.As(eUnits.kInches, ref rfallVal60in);

                                // Calculate Ln(Rainfall)
                                double X1 = Math.Log(rfallVal5in);
                                double X2 = Math.Log(rfallVal15in);
                                double X3 = Math.Log(rfallVal60in);

                                double ln_duration_plus_D_5 = 0.0;
                                double ln_duration_plus_D_15 = 0.0;
                                double ln_duration_plus_D_60 = 0.0;

                                double Slope_of_line = 0.0;
                                double Slope_of_line_12 = 0.0;
                                double Slope_of_line_23 = 0.0;
                                double _delta_ = 0.0;
                                double shift = 0.0;

                                // Finding out _delta_ by shifting the durations until the slopes no longer increase.

                                for (shift = 0.1; shift < 1001.0; shift += 0.1)
                                {
                                    // The shift is tried from 0.1 upward in 0.1 steps while below
                                    // 1001. Each slope is the fall in ln(intensity) per rise in
                                    // ln(t + shift) between two neighbouring picks, so both slopes
                                    // are positive when intensity falls with duration.
                                    ln_duration_plus_D_5 = Math.Log(duration1 + shift);
                                    ln_duration_plus_D_15 = Math.Log(duration2 + shift);
                                    ln_duration_plus_D_60 = Math.Log(duration3 + shift);

                                    Slope_of_line_12 = (X1 - X2) / (ln_duration_plus_D_15 - ln_duration_plus_D_5);
                                    Slope_of_line_23 = (X2 - X3) / (ln_duration_plus_D_60 - ln_duration_plus_D_15);

                                    // The first shift at which the short-pair slope is at least
                                    // the long-pair slope is taken as D, with the long-pair slope
                                    // as E. If no shift qualifies, D and E stay 0.0 and B below
                                    // equals the longest-duration intensity.
                                    if (Slope_of_line_12 >= Slope_of_line_23)
                                    {
                                        Slope_of_line = Slope_of_line_23;
                                        _delta_ = shift;
                                        break;
                                    }
                                }

                                //now calculating B value from log of durations.....
                                double ln_B = Slope_of_line * ln_duration_plus_D_60 + X3;
                                // From ln(I3) = −E·ln(t3 + D) + ln(B) it follows that ln(B) =
                                // E·ln(t3 + D) + ln(I3). Example: E = 0.8, t3 + D = 70 and I3 =
                                // 1.5 give ln B ≈ 0.8 × 4.2485 + 0.4055 = 3.8043, so B ≈ 44.9.
                                double B = Math.Exp(ln_B);

                                // Keys come from the table's own period keys, so each is added
                                // only once per call.
                                m_Bs.Add(frequency, B);
                                m_Ds.Add(frequency, _delta_);
                                m_Es.Add(frequency, Slope_of_line);
                                uCalculatedCounter++;
                            }
                        }
                    }
                }
            }

            Trace.Assert(uCounter > 0 && uCalculatedCounter == uCounter);
            // An empty table leaves uCounter at 0, so the method returns false with the flag
            // unset.
            if (uCounter > 0 && uCalculatedCounter == uCounter)
            {
                rv = true;
                m_bCoefficientsCalculated = true;
            }
            // END of Determine B, D and E.

            return rv;
        }

        /// <summary>
        /// Hands out the table's own inner dictionary, so edits made through it change the stored
        /// cells. On a miss, DurationData is null and the method returns false.
        /// </summary>
        public bool GetDurationData(double Frequency, out System.Collections.Generic.Dictionary<double, DoubleValue> DurationData)
        {

            bool rv = false;

            if (m_RainfallData.TryGetValue(Frequency, out DurationData))
            {
                rv = true;
            }

            return rv;
        }

        /// <summary>
        /// Keys are doubles matched exactly, so a lookup of 15.0 only finds a cell stored under
        /// 15.0. The caller's CurValue is set to 0.0 first, so on a miss the passed value reads
        /// zero; on a hit, Rainfall is replaced by the stored value.
        /// </summary>
        public bool GetRainfall(double Frequency, double Duration, ref DoubleValue Rainfall)
        {
            bool rv = false;

            Rainfall.CurValue = 0.0;

            Dictionary<double, DoubleValue> DurationData = new Dictionary<double, DoubleValue>();
            if (m_RainfallData.TryGetValue(Frequency, out DurationData))
            {
                DoubleValue oRainfall;
                if (DurationData.TryGetValue(Duration, out oRainfall))
                {
                    Rainfall = oRainfall;
                    rv = true;
                }
            }

            return rv;
        }

        /// <summary>
        /// Creates the period row on first use and overwrites an existing duration cell, so
        /// repeated calls keep one cell per pair. Returns true once the value is stored.
        /// </summary>
        public bool SetRainfall(double Frequency, double Duration, DoubleValue Rainfall)
        {
            bool rv = false;

            Dictionary<double, DoubleValue> DurationData = null;
            if (m_RainfallData.ContainsKey(Frequency))
            {
                m_RainfallData.TryGetValue(Frequency, out DurationData);
            }
            else
            {
                DurationData = new Dictionary<double, DoubleValue>();
                m_RainfallData.Add(Frequency, DurationData);
            }

            Trace.Assert(DurationData != null, "DurationData is null!");
            if (DurationData != null)
            {
                {
                    if (DurationData.ContainsKey(Duration))
                    {
                        DurationData[Duration] = Rainfall;
                        rv = true;
                    }
                    else
                    {
                        DurationData.Add(Duration, Rainfall);
                        rv = true;
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// Returns false with 0.0 unless a fit has fully succeeded and this period was fitted.
        /// </summary>
        public bool GetB(double Frequency, out double CoefficientB)
        {
            bool rv = false;

            CoefficientB = 0.0;

            Trace.Assert(m_bCoefficientsCalculated);
            if (m_bCoefficientsCalculated)
            {
                Trace.Assert(m_Bs.ContainsKey(Frequency));
                if (m_Bs.ContainsKey(Frequency))
                {
                    double CoefficientBValue = 0.0;
                    bool bOK = m_Bs.TryGetValue(Frequency, out CoefficientBValue);
                    Trace.Assert(bOK);
                    if (bOK)
                    {
                        CoefficientB = CoefficientBValue;
                        rv = true;
                    }
                }
            }

            return rv;
        }
            
        /// <summary>
        /// Uses the same checks as GetB, reading the shift that the search in CalculateCoefficients
        /// settled on.
        /// </summary>
        public bool GetD(double Frequency, out double CoefficientD)
        {
            bool rv = false;

            CoefficientD = 0.0;

            Trace.Assert(m_bCoefficientsCalculated);
            if (m_bCoefficientsCalculated)
            {
                Trace.Assert(m_Ds.ContainsKey(Frequency));
                if (m_Ds.ContainsKey(Frequency))
                {
                    double CoefficientDValue = 0.0;
                    bool bOK = m_Ds.TryGetValue(Frequency, out CoefficientDValue);
                    Trace.Assert(bOK);
                    if (bOK)
                    {
                        CoefficientD = CoefficientDValue;
                        rv = true;
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// Uses the same checks as GetB, reading the middle-to-longest slope chosen by the fit.
        /// </summary>
        public bool GetE(double Frequency, out double CoefficientE)
        {

            bool rv = false;

            CoefficientE = 0.0;

            Trace.Assert(m_bCoefficientsCalculated);
            if (m_bCoefficientsCalculated)
            {
                Trace.Assert(m_Es.ContainsKey(Frequency));
                if (m_Es.ContainsKey(Frequency))
                {
                    double CoefficientEValue = 0.0;
                    bool bOK = m_Es.TryGetValue(Frequency, out CoefficientEValue);
                    Trace.Assert(bOK);
                    if (bOK)
                    {
                        CoefficientE = CoefficientEValue;
                        rv = true;
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// Replacing the table leaves the flag and the stored coefficients untouched, so they
        /// describe the old table until CalculateCoefficients runs again.
        /// </summary>
        public Dictionary<double, Dictionary<double, DoubleValue>> RainfallData
        {
            get { return m_RainfallData; }
            set { m_RainfallData = value; }
        }

        public bool CoefficientsCalculated
        {
            get { return m_bCoefficientsCalculated; }
        }

        public override bool Equals(object obj)
        {
            BelretecIDFData obj_BelretecIDFData = obj as BelretecIDFData;
            if (obj_BelretecIDFData == null)
                return false;
            // Dictionary does not override Equals, so this is reference equality: two instances
            // match only when they hold the same table object.
            return ((this.m_RainfallData.Equals(obj_BelretecIDFData.RainfallData)));
        }

        public override int GetHashCode()
        {
            // Matches Equals by using the table's reference-based hash.
            return m_RainfallData.GetHashCode();
        }

        /// <summary>
        /// Lists each period with its coefficients, or with the not-calculated label, followed by
        /// each of its cells. Rows and cells follow dictionary enumeration order, not sorted order.
        /// </summary>
        public override string ToString()
        {
            string str = ZenroVia.BELRETEC_HYDCALCSCS_STR_IDF_DATA;
            str += ":\n";

            // A, B and C receive the coefficients B, D and E respectively.
            double A = 0.0;
            double B = 0.0;
            double C = 0.0;
            bool bOKA = false;
            bool bOKB = false;
            bool bOKC = false;

            foreach (KeyValuePair<double, Dictionary<double, DoubleValue>> frequencyKeyValue in m_RainfallData)
            {
                str += ZenroVia.BELRETEC_HYDCALCSCS_STR_FREQUENCY; str += " = "; str += frequencyKeyValue.Key.ToString();
                str += " "; str += ZenroVia.BELRETEC_HYDCALCSCS_STR_YR; str += ":\n";
                str += ZenroVia.BELRETEC_HYDCALCSCS_STR_COEFFICIENTS; str += ": ";
                // The getters are only called when the flag is set, so their asserts on the flag
                // are not reached from here.
                if (m_bCoefficientsCalculated)
                {
                    // Use Coefficients
                    bOKA = GetB(frequencyKeyValue.Key, out A);
                    bOKB = GetD(frequencyKeyValue.Key, out B);
                    bOKC = GetE(frequencyKeyValue.Key, out C);
                    Trace.Assert((bOKA && bOKB && bOKC));
                    if (bOKA && bOKB && bOKC)
                    {
                        str += "B = "; str += A.ToString();
                        str += "; D = "; str += B.ToString();
                        str += "; E = "; str += C.ToString();
                        str += "\n";
                    }
                    else
                    {
                        str += ZenroVia.BELRETEC_HYDCALCSCS_STR_NOT_CALCULATED;
                        str += "\n";
                    }
                }
                else
                {
                    str += ZenroVia.BELRETEC_HYDCALCSCS_STR_NOT_CALCULATED;
                    str += "\n";
                }


                foreach (KeyValuePair<double, DoubleValue> durationKeyValue in frequencyKeyValue.Value)
                {
                    str += "\t";
                    str += ZenroVia.BELRETEC_HYDCALCSCS_STR_DURATION; str += " = "; str += durationKeyValue.Key.ToString();
                    str += " "; str += ZenroVia.BELRETEC_HYDCALCSCS_STR_HR; str += "; ";
                    str += ZenroVia.BELRETEC_HYDCALCSCS_STR_RAINFALL; str += " = "; str += durationKeyValue.Value.ToString();
                    str += " "; str += ZenroVia.BELRETEC_HYDCALCSCS_STR_IN; str += "\n";
                }
            }

            return str;
        }

        //
        // Indexer is the frequency
        // This is called Duration Data
        // Dictionary inside a Dictionary.
        //          Duration
        //              |
        //              | Rainfall
        //Frequencies --->
        private System.Collections.Generic.Dictionary<double, System.Collections.Generic.Dictionary<double, DoubleValue>> m_RainfallData;
        /// <summary>
        /// Set false at the start of CalculateCoefficients and true only when every period fits.
        /// CalculateDataFromHydro35Data and SetRainfall do not clear it.
        /// </summary>
        private bool m_bCoefficientsCalculated;

        //
        // B, D and E boils down to this.
        //
        // RFALL ( ' / hour ) = B / (t + D) ^ E
        //
        // Maps frequency ( year ) to Coefficients.
        //
        //  ' = Inch

        // Maps frequency to B value
        private System.Collections.Generic.Dictionary<double, double> m_Bs;
        

        // Maps frequency to Delta value
        private System.Collections.Generic.Dictionary<double, double> m_Ds;

        // Maps frequency to E value
        private System.Collections.Generic.Dictionary<double, double> m_Es;
    }
}
