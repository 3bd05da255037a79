/*
 * Computes stormwater hydrology values: runoff depth from rainfall, curve-number adjustments,
 * segment travel times and velocities for three kinds of flow, their total as a time of
 * concentration, and peak discharge by the rational formula. Unit-tagged DoubleValue inputs are
 * converted to inches, feet, foot-per-foot slope, square feet or acres before any formula runs.
 * Results that carry units are converted back into whatever unit the caller's output object
 * already has. The calculation methods signal failure through a bool and append one line per
 * rejected input to a caller-owned message string instead of throwing, so several calls can share
 * one buffer. The curve-number methods chain: a curve number is adjusted, turned into retention S
 * = 1000/CN − 10 and passed to the runoff equation with Ia = 0.2S.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.SOLLETRO.ZenroVia
{
	/// <summary>
	/// Holds one piece of state, the wetness-adjustment table, which AdjustCurveNumber fills on
	/// first use and reuses afterwards.
	/// </summary>
	public class BelretecHydrologyCalculations
	{
		/// <summary>
		/// Maps row keys 1 to 20 to adjustment rows, where key i is the row whose middle curve
		/// number is 5·i; it is empty until AdjustCurveNumber first runs.
		/// </summary>
		private SortedDictionary<uint, BelretecAntecedentWetnessConditionAdjustment> m_mapWetnessConditionAdjustments;

		/// <summary>
		/// Leaves the table empty so that building it is deferred to the first AdjustCurveNumber
		/// call.
		/// </summary>
		public BelretecHydrologyCalculations()
		{
			m_mapWetnessConditionAdjustments = new SortedDictionary<uint, BelretecAntecedentWetnessConditionAdjustment>();
		}
		/*BelretecXLandXDHydrologyCalculations::RunoffBySCS
		Implementation of TR-55 (June 1986) Eqn 2-4, not Eqn 2-3 because Eqn 2-3 tends to
		generate negative runoff volume when Ia/P is 0.2.  
		INPUT:
			Rainfall: the accumulated rainfall depth (P)
			MaxRetention: the maximium retention (S)
			InitialAbstraction: initial abstraction (Ia)
		OUTPUT:
			Runoff: The calculaed runoff amount (Q)

			Q = (P-Ia)^2/(P-Ia+S)
		*/
		public bool RunoffBySCS(DoubleValue Rainfall, double MaxRetention, double InitialAbstraction, ref DoubleValue Runoff, ref string Emsg)
		{
			bool retval = false;
			// Runoff is zeroed first, so every rejected input leaves the caller with 0 in the
			// caller's own unit, not with a stale value.
			Runoff.CurValue = 0d;

			// The sign check uses the raw value before conversion; depth must be non-negative in
			// whatever unit it arrives in.
			if (Rainfall.CurValue >= 0d)
			{
				double dPdepth = 0d;
				// Only rainfall is converted. MaxRetention and InitialAbstraction are plain
				// doubles that are used directly against the inch depth, so callers must supply
				// them in inches.
				if (Rainfall.As(eUnits.kInches, ref dPdepth))
				{
					// Initial abstraction is checked before retention, so a negative S passed
					// through RunoffBySCS_AssumedInitial is reported as an initial-abstraction
					// error, because Ia = 0.2S is then negative too.
					if (InitialAbstraction >= 0d)
					{
						if (MaxRetention >= 0d)
						{
							//Prevent negative runoff volume: setting Runoff to 0.0 if (dPdepth - InitialAbstraction) is negative.
							double dRunoff = dPdepth - InitialAbstraction;
							// Rainfall at or below Ia leaves Runoff at zero and returns true,
							// since zero runoff is a valid result.
							if (dRunoff > 0d)
							{
								// Example: P = 3 in, Ia = 0.4, S = 2 gives P − Ia = 2.6 and Q =
								// 6.76 / 4.6 ≈ 1.47 in. With S = 0 the result is simply P − Ia.
								dRunoff = Math.Pow(dRunoff, 2.0) / (dRunoff + MaxRetention);
								DoubleValue newRainFall = new DoubleValue(dRunoff, eUnits.kInches);
								double value = dRunoff;
								// The depth is computed in inches and then re-expressed in
								// Runoff's existing unit; if that conversion fails the method
								// returns false and Runoff stays 0.
								if (newRainFall.As(Runoff.Units, ref value))
								{
									Runoff.CurValue = value;
									retval = true;
								}
							}
							else
							{
								retval = true;
							}
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_MAXiMUM_RETENTION;
							// Errors are appended with +=, so a shared Emsg collects messages from
							// earlier calls as well.
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					else
					{
						string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_INITIAL_ABSTRACTION;
						Emsg += MsgInvalidOutputFor(param);
					}
				}
				else
				{
					string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_RAINFALL;
					Emsg += MsgInvalidOutputFor(param);
				}
			}
			else
			{
				string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_RAINFALL;
				Emsg += MsgInvalidOutputFor(param);
			}

			return retval;
		}

		/*BelretecXLandXDHydrologyCalculations::RunoffBySCS_AssumedInitial
		Implementation of TR-55 (June 1986) Eqn 2-4 with assumed InitialAbstraction as 0.2 * MaxRetention.
		INPUT:
			Rainfall: the accumulated rainfall depth (P)
			MaxRetention:  the maximum retention (S)
		OUTPUT:
			Runoff: the calculated runoff amount (Q)

			Ia = 0.2xS
			Q = (P-Ia)^2/(P-Ia+S)
		*/
		public bool RunoffBySCS_AssumedInitial(DoubleValue Rainfall, double MaxRetention, ref DoubleValue Runoff, ref string Emsg)
		{

			// S = 2.5 gives Ia = 0.5; a negative S gives a negative Ia, which RunoffBySCS rejects.
			double IAbstraction = 0.2 * MaxRetention; //assumed value
			bool retval = RunoffBySCS(Rainfall, MaxRetention, IAbstraction, ref Runoff, ref Emsg);


			return retval;
		}

		/*BelretecXLandXDHydrologyCalculations::RunoffByCurveNumber_AssumedInitial
		Implementation of TR-55 (June 1986) Eqn 2-4 with calculated MaxRetention from CN and assumed
		InitialAbstraction as 0.2 * MaxRetention.
		INPUT:
			Rainfall: the accumulated rainfall depth (P)
			CurveNumber:  the curve number corresponding to AMC II
			AntecedentWetnessCondition: one of the AMC I,II, III
		OUTPUT:
			Runoff: the calculated runoff amount (Q)

			Ia = 0.2xS
			Q = (P-Ia)^2/(P-Ia+S)
		*/
		public bool RunoffByCurveNumber_AssumedInitial(DoubleValue Rainfall, uint CurveNumber, ref DoubleValue Runoff, uint AntecedentWetnessCondition, ref string Emsg)
		{
			bool retval = false;
			double MaxRetention = 0d;
			// The 40–100 range is checked on the curve number as given, before the wetness
			// adjustment can lower or raise it.
			if ((CurveNumber >= 40) && (CurveNumber <= 100))
			{
				// Wetness conditions other than 1 and 3 leave the curve number unchanged.
				uint curve2 = AdjustCurveNumber(CurveNumber, AntecedentWetnessCondition);
				// The division is done in double arithmetic; CN 80 gives S = 12.5 − 10 = 2.5 in,
				// and CN 100 gives S = 0.
				MaxRetention = 1000d / curve2 - 10d;
				retval = RunoffBySCS_AssumedInitial(Rainfall, MaxRetention, ref Runoff, ref Emsg);
			}
			else
			{
				string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_CURVE_NUMBER;
				Emsg += MsgInvalidOutputFor(param);
			}

			return retval;
		}

		/// <summary>
		/// Returns the condition-1 or condition-3 value from the row whose key is CurveNumber / 5
		/// under integer division. Example: CN 83 uses key 16, whose middle value is 80, so
		/// condition 1 returns 63 and condition 3 returns 91. No interpolation is done. Any other
		/// condition, or a key with no row (CN below 5 or above 104), returns the input unchanged.
		/// </summary>
		public uint AdjustCurveNumber(uint Condition2CurveNumber, uint AntecedentWetnessCondition)
		{
			uint retval = Condition2CurveNumber;
			// Every case 1–20 sets a nonzero Condition1, so the first call adds all twenty rows
			// and later calls see Count 20 and skip the rebuild.
			if (m_mapWetnessConditionAdjustments.Count != 20)
			{
				uint Condition1 = 0;
				uint Condition2 = 0;
				uint Condition3 = 0;
				// i runs from 1 to 20 inclusive, so keys match CN / 5 for curve numbers from 5 up
				// to 104.
				for (uint i = 1; i < 21; i++)//[1 21)
				{
					// The middle column is not stored per case; it is derived from the key, giving
					// 5, 10, … 100.
					Condition2 = 5 * i;
					Condition1 = 0;
					Condition3 = 0;
					switch (i)
					{
						case 1:
							{
								Condition1 = 2;
								Condition3 = 13;
							}
							break;
						case 2:
							{
								Condition1 = 4;
								Condition3 = 22;
							}
							break;
						case 3:
							{
								Condition1 = 6;
								Condition3 = 30;
							}
							break;
						case 4:
							{
								Condition1 = 9;
								Condition3 = 37;
							}
							break;
						case 5:
							{
								Condition1 = 12;
								Condition3 = 43;
							}
							break;
						case 6:
							{
								Condition1 = 15;
								Condition3 = 50;
							}
							break;
						case 7:
							{
								Condition1 = 18;
								Condition3 = 55;
							}
							break;
						case 8:
							{
								Condition1 = 22;
								Condition3 = 60;
							}
							break;
						case 9:
							{
								Condition1 = 26;
								Condition3 = 65;
							}
							break;
						case 10:
							{
								Condition1 = 31;
								Condition3 = 70;

							}
							break;
						case 11:
							{
								Condition1 = 35;
								Condition3 = 74;
							}
							break;
						case 12:
							{
								Condition1 = 40;
								Condition3 = 78;
							}
							break;
						case 13:
							{
								Condition1 = 45;
								Condition3 = 82;
							}
							break;
						case 14:
							{
								Condition1 = 51;
								Condition3 = 85;
							}
							break;
						case 15:
							{
								Condition1 = 56;
								Condition3 = 88;
							}
							break;
						case 16:
							{
								Condition1 = 63;
								Condition3 = 91;
							}
							break;
						case 17:
							{
								Condition1 = 70;
								Condition3 = 94;
							}
							break;
						case 18:
							{
								Condition1 = 78;
								Condition3 = 96;
							}
							break;
						case 19:
							{
								Condition1 = 87;
								Condition3 = 98;
							}
							break;
						case 20:
							{
								Condition1 = 100;
								Condition3 = 100;
							}
							break;
						default:
							break;
					}
					// Every case 1–20 sets Condition1 above zero, so this test only drops rows
					// that fall to the default branch.
					if (Condition1 > 0)
					{
						BelretecAntecedentWetnessConditionAdjustment emp = new BelretecAntecedentWetnessConditionAdjustment(Condition1, Condition2, Condition3);
						m_mapWetnessConditionAdjustments.Add(i, emp);
					}
				}
			}
			// Integer division rounds down to the lower multiple of 5, so 84 and 80 both map to
			// key 16.
			uint key = Condition2CurveNumber / 5;
			BelretecAntecedentWetnessConditionAdjustment entry = null;
			// TryGetValue leaves retval as the input curve number when the key is 0 or above 20.
			if (m_mapWetnessConditionAdjustments.TryGetValue(key, out entry))
			{
				switch (AntecedentWetnessCondition)
				{
					case 1:
						{
							retval = entry.Condition1;
						}
						break;
					case 3:
						{
							retval = entry.Condition3;
						}
						break;
					default:
						break;
				}

			}

			return retval;

		}

		/*BelretecXLandXDHydrologyCalculations::CompositeCNFromConnectedImperviousArea
		Implementation of Example 3.1 of the TR-55 User's Manual (December 1999).
		INPUT:
			PercentImperviousArea: percentage of impervious area
			PerviousAreaCurveNumber: curve number of pervious areas
		OUTPUT:
			CompositeCurveNumber: calculated curve number

			Added 98% impervious area limit.
		*/
		public bool CompositeCNFromConnectedImperviousArea(double PercentImperviousArea, uint PerviousAreaCurveNumber, ref uint CompositeCurveNumber, ref string Emsg)
		{
			bool retval = false;
			// The output is preset to the pervious curve number, so the caller gets that value
			// back on either validation failure.
			CompositeCurveNumber = PerviousAreaCurveNumber;
			// The impervious share is a fraction, not a percentage: 25% must be passed as 0.25.
			if (PercentImperviousArea >= 0d && PercentImperviousArea <= 1d)
			{
				// The 40–100 range applies to the pervious curve number only. At CN 100 the blend
				// toward 98 lowers the result slightly, and the cast then truncates it.
				if (PerviousAreaCurveNumber >= 40 && 
					PerviousAreaCurveNumber <= 100)
				{
					// The percentage is a fraction from 0 to 1, and the uint cast truncates.
					// Example: 0.25 impervious with CN 80 gives 80 + 0.25*18 = 84.5, stored as 84.
					CompositeCurveNumber = (uint)(PerviousAreaCurveNumber + PercentImperviousArea * (98.0 - PerviousAreaCurveNumber));
					retval = true;
				}
				else
				{
					string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_CURVE_NUMBER;
					Emsg += MsgInvalidOutputFor(param);
				}
			}
			else
			{
				string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_PERCENT_IMPERVIOUS_AREA;
				Emsg += MsgInvalidOutputFor(param);
			}

			return retval;

		}	//BelretecXLandXDHydrologyCalculations::CompositeCNFromConnectedImperviousArea

		public string MsgInvalidOutputFor(string Parameter)
		{
			string msg = ZenroVia.BELRETEC_HYDCALCSCS_STR_INVALID_INPUT_FOR;
			msg += " ";
			msg += Parameter;
			msg += "\n";

			return msg;

		}//BelretecXLandXDHydrologyCalculations::MsgInvalidOutputFor

		/*BelretecXLandXDHydrologyCalculations::UnconnectedImperviousAreaFactor
		Implementation of Table 2-2a of TR-55.
		INPUT:
			UnconnectedImperviousAreaPercent: the percentage of unconnected impervious area
			ImperviousAreaPercent: the impervious area percent
		OUTPUT:
			UnconnectedImperviousAreaFactor: the factor of unconnected impervious area

			WARNING!!!: "This percentage must be less than or equal to the percentage of impervious
			cover for this table to be valid"
			page 2-7, TR-55, and <unconnected impervious area> / <total impervious area> must be within
			0 - 1
		*/
		public bool UnconnectedImperviousAreaFactor(double UnconnectedImperviousAreaPercent, double ImperviousAreaPercent, ref double UnconnectedImperviousAreaFactor, ref string Emsg)
		{
			bool retval = false;
			//Inputs are uncoverted perceltages.
			if (UnconnectedImperviousAreaPercent <= 1.0 && UnconnectedImperviousAreaPercent >= 0)
			{
				// Only an upper bound of 0.3 (30%) is checked for total impervious area; larger
				// values are reported under the impervious-area message.
				if (ImperviousAreaPercent <= 0.3)
				{
					//Convert to standard table#.  See Table 2-2A, page 2-7 TR-55
					double dImperviousAreaPercent = ImperviousAreaPercent * 100;
					double dUnconnectedImperviousAreaPercent = UnconnectedImperviousAreaPercent * 100;
					double dunconnectedFactor = 0.0;

					// Three linear pieces meet at their ends: 0% gives 100, 50% gives 70 from
					// either side, 75% gives 60 from either side, and 100% gives 45.
					if (dUnconnectedImperviousAreaPercent >= 0 && dUnconnectedImperviousAreaPercent < 50)
					{
						dunconnectedFactor = 70.0 + (0.6 * (50.0 - dUnconnectedImperviousAreaPercent));
					}
					else
					{
						if (dUnconnectedImperviousAreaPercent >= 50 && dUnconnectedImperviousAreaPercent < 75)
						{
							dunconnectedFactor = 60.0 + (0.4 * (75.0 - dUnconnectedImperviousAreaPercent));
						}
						else
						{
							// Because the first check limits the percentage to 0–100, one of the
							// three branches always matches and the factor is at least 45.
							if (dUnconnectedImperviousAreaPercent >= 75 && dUnconnectedImperviousAreaPercent <= 100)
							{
								dunconnectedFactor = 45.0 + (0.6 * (100.0 - dUnconnectedImperviousAreaPercent));
							}
						}
					}

					// Given that bound, this test always passes; it only guards the assignment
					// against a zero factor.
					if (dunconnectedFactor > 0d)
					{

						// Example: 80% unconnected with 15% impervious gives 45 + 0.6·20 = 57,
						// then 57 / 30 · 15 = 28.5.
						UnconnectedImperviousAreaFactor = (dunconnectedFactor / 30.0) * dImperviousAreaPercent;
						retval = true;
					}
				}
				else
				{
					string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_PERCENT_IMPERVIOUS_AREA;
					Emsg += MsgInvalidOutputFor(param);
				}
			}
			else
			{
				string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_UNCONNECTED_IMPERVIOUS_AREA;
				Emsg += MsgInvalidOutputFor(param);
			}

			return retval;
		}	//BelretecXLandXDHydrologyCalculations::UnconnectedImperviousAreaFactor

		//Revised in V7.0.  See TR-55, page 2-12
		/*BelretecXLandXDHydrologyCalculations::CompositeCNFromUnconnectedImperviousArea
		Implementation of Table 2-2b of TR-55 (December 1999).
		INPUT:
			UnconnectedImperviousAreaPercent:　the unconnected impervious area factor
			ImperviousAreaPercent:
			PerviousAreaCurveNumber:
		OUTPUT:
			CompositeCurveNumber:

			Revised in V7.0.
			PerviousAreaCurveNumber: the curve number of the pervious area
			CompositeCurveNumber: between 40-100
		*/
		public bool CompositeCNFromUnconnectedImperviousArea(double UnconnectedImperviousAreaPercent, double ImperviousAreaPercent, uint PerviousAreaCurveNumber, ref uint CompositeCurveNumber, ref string Emsg)
		{
			bool retval = false;
			// The output is preset to the pervious curve number, so every failure path returns it
			// unchanged.
			CompositeCurveNumber = PerviousAreaCurveNumber;
			double dunconnected = 0.0;
			// Range errors in either fraction are already appended to Emsg by
			// UnconnectedImperviousAreaFactor, and the method returns false without setting
			// anything else.
			if (UnconnectedImperviousAreaFactor(UnconnectedImperviousAreaPercent, ImperviousAreaPercent, ref dunconnected, ref Emsg))
			{
				// The bands below give each pervious curve number an upper value and a base value;
				// the difference between them, divided by 100, scales the unconnected factor.
				double highRunoffDifference = 0.0;
				double CNDifference = 0.0;

				//CN inputs here are uncoverted. Arbitrary CN is assumed not to exceed [40 100]
				if (PerviousAreaCurveNumber >= 40 && PerviousAreaCurveNumber < 43)
				{
					highRunoffDifference = 58;
					CNDifference = 40;
				}
				else if (PerviousAreaCurveNumber >= 43 && PerviousAreaCurveNumber < 48)
				{
					highRunoffDifference = 60.5;
					CNDifference = 45;
				}
				else if (PerviousAreaCurveNumber >= 48 && PerviousAreaCurveNumber < 53)
				{
					highRunoffDifference = 64;
					CNDifference = 50;
				}
				else if (PerviousAreaCurveNumber >= 53 && PerviousAreaCurveNumber < 58)
				{
					highRunoffDifference = 68;
					CNDifference = 55;
				}
				else if (PerviousAreaCurveNumber >= 58 && PerviousAreaCurveNumber < 63)
				{
					highRunoffDifference = 71;
					CNDifference = 60;
				}
				else if (PerviousAreaCurveNumber >= 63 && PerviousAreaCurveNumber < 68)
				{
					highRunoffDifference = 74.5;
					CNDifference = 65;
				}
				else if (PerviousAreaCurveNumber >= 68 && PerviousAreaCurveNumber < 73)
				{
					highRunoffDifference = 78;
					CNDifference = 70;
				}
				else if (PerviousAreaCurveNumber >= 73 && PerviousAreaCurveNumber < 78)
				{
					highRunoffDifference = 82;
					CNDifference = 75;
				}
				else if (PerviousAreaCurveNumber >= 78 && PerviousAreaCurveNumber < 83)
				{
					highRunoffDifference = 85.5;
					CNDifference = 80;
				}
				else if (PerviousAreaCurveNumber >= 83 && PerviousAreaCurveNumber < 88)
				{
					highRunoffDifference = 89;
					CNDifference = 85;
				}
				else if (PerviousAreaCurveNumber >= 88 && PerviousAreaCurveNumber < 93)
				{
					highRunoffDifference = 92;
					CNDifference = 90;
				}
				else if (PerviousAreaCurveNumber >= 93 && PerviousAreaCurveNumber < 100)
				{
					// In the top band both values are 100, so the factor is 0 and the composite
					// equals the pervious curve number.
					highRunoffDifference = 100.0;
					CNDifference = 100.0;

				}
				else
				{
					// Curve numbers below 40 or of 100 and above reach this branch, leave
					// highRunoffDifference at 0 and make the method return false.
					string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_CURVE_NUMBER;
					Emsg += MsgInvalidOutputFor(param);
				}

				if (highRunoffDifference > 0d)
				{
					double factor = (highRunoffDifference - CNDifference) / 100.0;
					// Example: CN 70 falls in band 68–72, giving (78 − 70) / 100 = 0.08; with an
					// unconnected factor of 70 the result is 0.08·70 + 70 = 75.6, truncated to 75.
					CompositeCurveNumber = (uint)((factor * dunconnected) + PerviousAreaCurveNumber);
					retval = true;
				}
			}

			return retval;
		}	//BelretecXLandXDHydrologyCalculations::CompositeCNFromUnconnectedImperviousArea

		/*BelretecXLandXDHydrologyCalculations::RunoffByWtCurveNumber_AssumedInitial
		Implementation of TR-55 (June 1986) Eqn 2-4 with assumed InitialAbstraction as 0.2 * MaxRetention.
		Revised in V6.0
		INPUT:
			Rainfall: the accumulated rainfall depth (P)
			PropertyAreaPairs: each BelretecHydroProperties paired with its area
		OUTPUT:
			Runoff: the calculated runoff amount (Q)

			Ia = 0.2xS
			Q = (P-Ia)^2/(P-Ia+S)
		*/
		public bool RunoffByWtCurveNumber_AssumedInitial(DoubleValue Rainfall, List<KeyValuePair<BelretecHydroProperties, double>> PropertyAreaPairs, ref DoubleValue Runoff, ref string Emsg)
		{
			bool retval = false;
			// Runoff is zeroed first, so an empty list, which never sets retval true, returns
			// false with Runoff 0 and no message.
			Runoff.CurValue = 0d;

			// The first pass sums all areas, including any non-positive ones that the second pass
			// rejects, so the weights use the full total.
			double TotalArea = 0.0;
			foreach (KeyValuePair<BelretecHydroProperties, double> item in PropertyAreaPairs)
			{
				TotalArea += item.Value;
			}
			// The composite is built as an integer sum of truncated weighted parts.
			uint Comp_CurveNumber = 0;
			foreach (KeyValuePair<BelretecHydroProperties, double> item in PropertyAreaPairs)
			{
				BelretecHydroProperties Pprp = item.Key;
				uint CurveNumber = Pprp.CurveNumber;
				uint AntecedentWetnessCondition = (uint)Pprp.AntecedentWetnessConditions;
				double UnconnectedImperviousAreaPercent = Pprp.UnconnectedImperviousAreaPercent;
				double ImperviousAreaPercent = Pprp.ImperviousAreaPercent;
				// Only the lower bound is checked here; an upper bound is enforced later by
				// CompositeCNFromUnconnectedImperviousArea, which rejects 100 and above.
				if (CurveNumber >= 40)
				{
					if (AntecedentWetnessCondition >= 1 && AntecedentWetnessCondition <= 3)
					{
						// Adjustment runs before the impervious correction, so a low curve number
						// in wetness condition 1 can drop below 40 and then fail the composite
						// step. Example: CN 40 maps to key 8, which gives 22.
						uint AdjustedCN = AdjustCurveNumber(CurveNumber, AntecedentWetnessCondition);
						double area = item.Value;
						if (area > 0d)
						{
							uint newCN = 0;
							// Each entry gets its own impervious correction using its own
							// fractions, and the first failure stops the loop.
							if (CompositeCNFromUnconnectedImperviousArea(UnconnectedImperviousAreaPercent, ImperviousAreaPercent, AdjustedCN, ref newCN, ref Emsg))
							{
								double weighted = area / TotalArea * newCN;
								// Each weighted part is truncated before it is summed. Example:
								// areas 1 and 3 with curve numbers 80 and 60 give 0.25·80 = 20 and
								// 0.75·60 = 45, for a composite of 65.
								Comp_CurveNumber += (uint)weighted;
								retval = true;
							}
							else
							{
								retval = false;
								break;
							}
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_AREA;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
							break;
						}
					}
					else
					{
						string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_ANTECEDENT_WETNESS;
						Emsg += MsgInvalidOutputFor(param);
						retval = false;
						break;
					}
				}
				else
				{
					string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_CURVE_NUMBER;
					Emsg += MsgInvalidOutputFor(param);
					retval = false;
					break;
				}
			}
			if (retval)
			{
				// Continuing the example, CN 65 gives S = 1000/65 − 10 ≈ 5.38 in before the runoff
				// equation runs with Ia = 0.2S.
				double MaxRetention = 1000.0 / Comp_CurveNumber - 10.0;
				retval = RunoffBySCS_AssumedInitial(Rainfall, MaxRetention, ref Runoff, ref Emsg);
			}
			return retval;
		}	//BelretecXLandXDHydrologyCalculations::RunoffByWtCurveNumber_AssumedInitial

		/*BelretecXLandXDHydrologyCalculations::TravelTime_SheetFlow
		Implementation of Eqn. 3-3 of TR-55 (1986).
		INPUT:
			FlowLength: [L] (feet)
			ManningN: [n] (see Table 3-1)
			Slope: [S] (foot/foot)
			Rainfall2Yr24Hr: [P2] (inches)
		OUTPUT:
			TravelTime: [Tt] hours
			{t=0.007(n*L)0.8/[(P2)0.5S0.4]}*60 (minutes) = {t=0.007(n*L)0.8/[(P2)0.5S0.4]}/60 (hours)
		*/
		public bool TravelTime_SheetFlow(List<BelretecSheetFlowData> SheetFlowDatas, ref DoubleValue TravelTime, ref string Emsg)
		{
			bool retval = false;
			// The output is zeroed so that a failure on the first segment returns 0 in the
			// caller's unit.
			TravelTime.CurValue = 0;
			// An empty list is treated as no sheet flow and succeeds with zero time.
			if (SheetFlowDatas.Count > 0)
			{
				double FlowLength = 0;
				double Rainfall24 = 0;
				double Slope = 0;
				double totalTime = 0d;

				foreach (BelretecSheetFlowData flowdata in SheetFlowDatas)
				{
					bool canCalculate = false;
					// Each segment is validated in order: length, Manning n, rainfall, then slope.
					// The first bad field appends its message and marks the segment as not
					// calculable.
					if (flowdata.FlowLength.CurValue > 0)
					{
						flowdata.FlowLength.As(eUnits.kFeet, ref FlowLength);
						// Manning n must lie in (0, 1]; the channel methods only require it to be
						// positive.
						if (flowdata.ManningsN > 0 && flowdata.ManningsN <= 1)
						{
							if (flowdata.Rainfall2Yr24Hr.CurValue > 0)
							{
								flowdata.Rainfall2Yr24Hr.As(eUnits.kInches, ref Rainfall24);
								if (flowdata.Slope.CurValue > 0)
								{
									flowdata.Slope.As(eUnits.kUnitsPerUnit, ref Slope);
									canCalculate = true;
								}
								else
								{
									string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SLOPE;
									Emsg += MsgInvalidOutputFor(param);
									retval = false;
								}
							}
							else
							{
								string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_RAINFALL;
								Emsg += MsgInvalidOutputFor(param);
								retval = false;
							}
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_MANNINGS_COEFFICIENT;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
						}
					}
					else
					{
						// A zero-length segment adds no time and sets retval true, so it is
						// skipped without ending the loop.
						if (flowdata.FlowLength.CurValue == 0)
						{
							retval = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_FLOW_LENGTH;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
						}
					}
					if (canCalculate)
					{
						// Example: n = 0.24 and L = 100 ft give 0.007·24^0.8 ≈ 0.089. With P2 =
						// 3.6 in and S = 0.01 the divisor is 1.897·0.158 ≈ 0.30, so the segment
						// takes about 0.30 h.
						double time = 0.007 * Math.Pow((flowdata.ManningsN * FlowLength), 0.8);
						double rhsTimeDivisor = Math.Pow(Rainfall24, 0.5) * Math.Pow(Slope, 0.4);
						totalTime += (time / rhsTimeDivisor);
						// totalTime holds hours across segments; after each calculated segment the
						// output is overwritten with the running total in the caller's unit, so it
						// stays valid if a later segment fails.
						DoubleValue newTime = new DoubleValue(totalTime, eUnits.kHours);
						double value = 0;
						retval = newTime.As(TravelTime.Units, ref value);
						TravelTime.CurValue = value;
					}
					else
					{
						// A failed validation sets retval false and ends the loop here; the total
						// from earlier segments stays in the output.
						if (!retval)
							break;
					}
				}
			}
			else
			{
				retval = true;
			}

			return retval;
		}	//BelretecXLandXDHydrologyCalculations::TravelTime_SheetFlow

		/*BelretecXLandXDHydrologyCalculations::TravelTime_ShallowConcentratedFlow
		Implementation of Figure 3-1 of TR-55 (1986).
		INPUT:
			FlowLength: [L] (feet)
			ManningN: [n] (see Table 3-1)
		OUTPUT:
			TravelTime: [Tt] hours
			{t=L/(3600 * Cv * S^0.5)}*60(minutes) = {t=L/(3600 * Cv * S^0.5)}(hours)
		*/
		public bool TravelTime_ShallowConcentratedFlow(List<BelretecShallowConcentratedFlowData> ShallowConcentratedFlowDatas, ref DoubleValue TravelTime, ref string Emsg)
		{
			bool retval = false;
			// Zeroing here lets TimeOfConcentration rely on a 0 result when the first segment
			// fails.
			TravelTime.CurValue = 0;
			if (ShallowConcentratedFlowDatas.Count > 0)
			{
				double FlowLength = 0;
				double Slope = 0;
				double totalTime = 0d;

				foreach (BelretecShallowConcentratedFlowData flowdata in ShallowConcentratedFlowDatas)
				{
					bool canCalculate = false;
					if (flowdata.FlowLength.CurValue > 0)
					{
						flowdata.FlowLength.As(eUnits.kFeet, ref FlowLength);
						if (flowdata.Slope.CurValue > 0)
						{
							flowdata.Slope.As(eUnits.kUnitsPerUnit, ref Slope);
							canCalculate = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SLOPE;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
						}
					}
					else
					{
						// As with sheet flow, a zero-length segment sets retval true and
						// contributes nothing.
						if (flowdata.FlowLength.CurValue == 0)
						{
							retval = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_FLOW_LENGTH;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
						}
					}
					if (canCalculate)
					{
						retval = true;
						double velocity = 0;
						// The surface type picks a velocity coefficient Cv; the velocity is Cv·√S
						// in feet per second.
						retval = GetCoefficientOfVelocity(flowdata.SurfaceType, ref velocity);
						if (retval)
						{
							double rhsTimeDivisor = velocity * Math.Pow(Slope, 0.5);
							// Example: an unpaved surface with S = 0.01 gives V ≈ 1.613 ft/s, and
							// L = 500 ft takes 500 / (3600·1.613) ≈ 0.086 h.
							totalTime += (FlowLength) / (3600.0 * rhsTimeDivisor);
							DoubleValue newTime = new DoubleValue(totalTime, eUnits.kHours);
							double value = 0;
							retval = newTime.As(TravelTime.Units, ref value);
							TravelTime.CurValue = value;
						}
						else
						{
							// This branch appends a message and leaves retval false but does not
							// break, so the loop goes on and a later segment's result sets the
							// return value.
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SURFACE_TYPE;
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					else
					{
						if (!retval)
							break;
					}
				}
			}
			else
			{
				retval = true;
			}

			return retval;
		}	//BelretecXLandXDHydrologyCalculations::TravelTime_ShallowConcentratedFlow

		/*BelretecXLandXDHydrologyCalculations::Velocity_ShallowConcentratedFlow
			Implementation of Figure 3-1 of TR-55 (1986).
			INPUT:
				ShallowConcentratedFlowDatas: data needed to calculate
				FlowLength[L](feet): segment flows combine to form concentrated shallow flow.
				FlowSlope[S](foot / foot)
				FlowSurfaceType: eSurfaceType: {Paved, Unpaved, grassed waterway, short grass pasture,
				bare, cultivated straight rows, woodland, forest with heavy litter}
			OUTPUT:
				Velocity[V]: Average flow velocity. {V(feet/sec)=16.1345*S^0.5}(unpaved);  {V(feet/sec)=20.3282*S^0.5}(paved);
				(Velocity in hours=V(feet/sec)*3600(sec/hour))
			*/
		public bool Velocity_ShallowConcentratedFlow(List<BelretecShallowConcentratedFlowData> ShallowConcentratedFlowDatas, ref DoubleValue Velocity, ref string Emsg)
		{
			bool retval = false;
			// Velocity is overwritten for each calculated segment rather than accumulated, so the
			// final value belongs to the last segment processed.
			Velocity.CurValue = 0;
			if (ShallowConcentratedFlowDatas.Count > 0)
			{
				double FlowLength = 0;//[L]
				double Slope = 0;//[S]
				double tmpVelocity = 0d;//[V]
				foreach (BelretecShallowConcentratedFlowData flowdata in ShallowConcentratedFlowDatas)
				{
					bool canCalculate = false;
					if (flowdata.FlowLength.CurValue > 0)
					{
						flowdata.FlowLength.As(eUnits.kFeet, ref FlowLength);
						if (flowdata.Slope.CurValue > 0)
						{
							flowdata.Slope.As(eUnits.kUnitsPerUnit, ref Slope);
							canCalculate = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SLOPE;
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					else
					{
						// A zero-length segment is still calculated, using the slope kept from the
						// previous segment, or 0 if it is first, which yields 0 velocity.
						if (flowdata.FlowLength.CurValue == 0)
						{
							canCalculate = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_FLOW_LENGTH;
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					if (canCalculate)
					{
						double velocity = 0;
						retval = GetCoefficientOfVelocity(flowdata.SurfaceType, ref velocity);
						if (retval)
						{
							// Example: a paved surface with S = 0.04 gives 20.3282·0.2 ≈ 4.07
							// ft/s.
							tmpVelocity = velocity * Math.Pow(Slope, 0.5);
							DoubleValue newVelocity = new DoubleValue(tmpVelocity, eUnits.kFeetPerSecond);
							double value = 0;
							retval = newVelocity.As(Velocity.Units, ref value);
							Velocity.CurValue = value;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SURFACE_TYPE;
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					else
					{
						// Any validation failure ends the loop with false; the velocity from
						// earlier segments stays in the output.
						retval = false;
						break;
					}
				}
			}
			else
			{
				retval = true;
			}
			return retval;
		}	//BelretecXLandXDHydrologyCalculations::Velocity_ShallowConcentratedFlow

		/*BelretecXLandXDHydrologyCalculations::TravelTime_ChannelFlow
				Implementation of Manning's equation, Eqn. 3-2 of TR-55 (1986).
				INPUT:
					FlowLength[L]: usually reach length
					Area[a]: area of the cross-section of the channel at peak flow
					Wetperimeter[Pw]: wetted perimeter of the channel ant peak flow
					ManningN[n]: see Tabel 3-1
					Slope[s]
				OUTPUT:
					TravelTime[Tt]: in hours
				Calculation formula. V(velocity feet/sec)=1.49/ManningN * a^(2 / 3) * s^0.5
				{t_(in min.)=L/(3600 * V)}*60(minutes) = {t_(in hours)=L/(3600 * V)}(hours)
				*/
		public bool TravelTime_ChannelFlow(List<BelretecChannelFlowData> ChannelFlowDatas, ref DoubleValue TravelTime, ref string Emsg)
		{
			bool retval = false;
			// Zeroing first makes a failure on the first segment leave 0 for TimeOfConcentration
			// to skip.
			TravelTime.CurValue = 0;
			if (ChannelFlowDatas.Count > 0)
			{
				double FlowLength = 0;//[L]
				double Slope = 0;//[s]
				double Area = 0;//[a]
				double WetPerimeter = 0;//[Pw]
				double totalTime = 0d;//[Tt]
				foreach (BelretecChannelFlowData flowdata in ChannelFlowDatas)
				{
					bool canCalculate = false;
					// Length, slope, Manning n, area and wetted perimeter are validated in that
					// order, and each must be positive; only length may also be exactly zero.
					if (flowdata.FlowLength.CurValue > 0)
					{
						flowdata.FlowLength.As(eUnits.kFeet, ref FlowLength);
						if (flowdata.Slope.CurValue > 0)
						{
							flowdata.Slope.As(eUnits.kUnitsPerUnit, ref Slope);
							if (flowdata.ManningsN > 0)
							{
								if (flowdata.Area.CurValue > 0)
								{
									flowdata.Area.As(eUnits.kSqFeet, ref Area);
									if (flowdata.WetPerimeter.CurValue > 0)
									{
										flowdata.WetPerimeter.As(eUnits.kFeet, ref WetPerimeter);
										canCalculate = true;
									}
									else
									{
										string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_WETTED_PERIMETER;
										Emsg += MsgInvalidOutputFor(param);
										retval = false;
									}
								}
								else
								{
									string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_AREA;
									Emsg += MsgInvalidOutputFor(param);
									retval = false;
								}
							}
							else
							{
								string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_MANNINGS_COEFFICIENT;
								Emsg += MsgInvalidOutputFor(param);
								retval = false;
							}
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SLOPE;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
						}
					}
					else
					{
						if (flowdata.FlowLength.CurValue == 0)
						{
							retval = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_FLOW_LENGTH;
							Emsg += MsgInvalidOutputFor(param);
							retval = false;
						}
					}
					if (canCalculate)
					{

						// Area over wetted perimeter is the hydraulic radius R used by Manning's
						// equation.
						double factor = Area / WetPerimeter;
						// Example: A = 10 sq ft and Pw = 10 ft give R = 1; with S = 0.0016 and n =
						// 0.05, V = 1.49·1·0.04 / 0.05 ≈ 1.19 ft/s.
						double Velocity = (1.49 * Math.Pow(factor, (2.0 / 3))) * Math.Pow(Slope, 0.5) / flowdata.ManningsN;
						if (Velocity > 0)
						{
							// Continuing the example, a 1000 ft reach takes 1000 / (3600·1.19) ≈
							// 0.23 h, added to the running total in hours.
							totalTime += (FlowLength) / (3600.0 * Velocity);
							DoubleValue newTime = new DoubleValue(totalTime, eUnits.kHours);
							double value = 0;
							retval = newTime.As(TravelTime.Units, ref value);
							TravelTime.CurValue = value;
						}
						// retval is forced true after any calculated segment, whatever the unit
						// conversion above returned.
						retval = true;
					}
					else
					{
						if (!retval)
							break;
					}
				}
			}
			else
			{
				retval = true;
			}
			return retval;
		}	//BelretecXLandXDHydrologyCalculations::TravelTime_ChannelFlow

		/*BelretecXLandXDHydrologyCalculations::Velocity_ChannelFlow
			Implementation of Manning's equation, Eqn. 3-2 of TR-55 (1986).
			INPUT:
				FlowLength[L]: usually reach length
				Area[a]: area of the cross-section of the channel at peak flow
				Wetperimeter[Pw]: wetted perimeter of the channel ant peak flow
				ManningN[n]: see Tabel 3-1
				Slope[s]
			OUTPUT:
				Velocity[V]: feet/sec
			Calculation formula. V(feet/sec)=1.49/ManningN a^(2 / 3) s^0.5
			*/
		public bool Velocity_ChannelFlow(List<BelretecChannelFlowData> ChannelFlowDatas, ref DoubleValue Velocity, ref string Emsg)
		{
			bool retval = false;
			// As with the shallow-flow velocity, the output ends up holding the last calculated
			// segment's velocity, not an average.
			Velocity.CurValue = 0;
			if (ChannelFlowDatas.Count > 0)
			{
				double FlowLength = 0;//[L]
				double Slope = 0;//[s]
				double Area = 0;//[a]
				double WetPerimeter = 0;//[Pw]
				double tmpVelocity = 0d;//[V]
				foreach (BelretecChannelFlowData flowdata in ChannelFlowDatas)
				{
					bool canCalculate = false;
					if (flowdata.FlowLength.CurValue > 0)
					{
						flowdata.FlowLength.As(eUnits.kFeet, ref FlowLength);
						if (flowdata.Slope.CurValue > 0)
						{
							flowdata.Slope.As(eUnits.kUnitsPerUnit, ref Slope);
							if (flowdata.ManningsN > 0)
							{
								if (flowdata.Area.CurValue > 0)
								{
									flowdata.Area.As(eUnits.kSqFeet, ref Area);
									if (flowdata.WetPerimeter.CurValue > 0)
									{
										flowdata.WetPerimeter.As(eUnits.kFeet, ref WetPerimeter);
										canCalculate = true;
									}
									else
									{
										string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_WETTED_PERIMETER;
										Emsg += MsgInvalidOutputFor(param);
									}
								}
								else
								{
									string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_AREA;
									Emsg += MsgInvalidOutputFor(param);
								}
							}
							else
							{
								string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_MANNINGS_COEFFICIENT;
								Emsg += MsgInvalidOutputFor(param);
							}
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_SLOPE;
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					else
					{
						if (flowdata.FlowLength.CurValue == 0)
						{
							canCalculate = true;
						}
						else
						{
							string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_FLOW_LENGTH;
							Emsg += MsgInvalidOutputFor(param);
						}
					}
					if (canCalculate)
					{
						// For a zero-length segment, area and perimeter keep their earlier values;
						// if it is first, the velocity is 0.
						double factor = Area / WetPerimeter;
						tmpVelocity = WetPerimeter > 0d ? (1.49 * Math.Pow(factor, (2.0 / 3))) * Math.Pow(Slope, 0.5) / flowdata.ManningsN : 0d;
						DoubleValue newVelocity = new DoubleValue(tmpVelocity, eUnits.kFeetPerSecond);
						double value = 0;
						retval = newVelocity.As(Velocity.Units, ref value);
						Velocity.CurValue = value;
						// retval is forced true after each calculated segment, so only a
						// validation failure, which also breaks the loop, returns false.
						retval = true;
					}
					else
					{
						retval = false;
						break;
					}
				}
			}
			else
			{
				retval = true;
			}
			return retval;
		}	//BelretecXLandXDHydrologyCalculations::Velocity_ChannelFlow

		public bool TimeOfConcentration(List<BelretecSheetFlowData> SheetFlowDatas, List<BelretecShallowConcentratedFlowData> ShallowConcentratedFlowDatas,
				List<BelretecChannelFlowData> ChannelFlowDatas, ref DoubleValue TravelTime, ref string Emsg)
		{
			// The total keeps the caller's unit; each part below is built in that same unit so the
			// three values can be added directly.
			TravelTime.CurValue = 0.0;
			// Each helper gets a fresh zeroed holder, so a part that fails adds nothing even if it
			// had partially written its holder.
			DoubleValue sheetFlow = new DoubleValue(0.0, TravelTime.Units);
			bool sheetFlowOK = TravelTime_SheetFlow(SheetFlowDatas, ref sheetFlow, ref Emsg);
			if (sheetFlowOK)
			{
				TravelTime.CurValue += sheetFlow.CurValue;
			}

			DoubleValue shallowFlow = new DoubleValue(0.0, TravelTime.Units);
			bool shallowFlowOK = TravelTime_ShallowConcentratedFlow(ShallowConcentratedFlowDatas, ref shallowFlow, ref Emsg);

			if (shallowFlowOK)
			{
				TravelTime.CurValue += shallowFlow.CurValue;
			}

			DoubleValue channelFlow = new DoubleValue(0.0, TravelTime.Units);
			bool channelFlowOK = TravelTime_ChannelFlow(ChannelFlowDatas, ref channelFlow, ref Emsg);
			if (channelFlowOK)
			{
				TravelTime.CurValue += channelFlow.CurValue;
			}

			// All three parts are always attempted, so Emsg collects errors from each; a failing
			// part leaves the others' sum in TravelTime while the method returns false.
			return sheetFlowOK && shallowFlowOK && channelFlowOK;
		}

		public bool PeakDischargeByRational(double RunoffCoefficient, DoubleValue RainfallIntensity, DoubleValue Area, ref DoubleValue PeakDischarge, ref string Emsg)
		{
			bool retval = false;
			// The coefficient must lie in (0, 1]; zero is rejected.
			if (RunoffCoefficient > 0.0 && RunoffCoefficient <= 1.0)
			{
				if (RainfallIntensity.CurValue > 0)
				{
					double Intensity = 0;
					// Intensity is converted to inches per hour and area to acres, and their
					// product with C is tagged as cubic feet per second.
					RainfallIntensity.As(eUnits.kInchesPerHour, ref Intensity);
					if (Area.CurValue > 0)
					{
						double AI = 0;
						Area.As(eUnits.kAcres, ref AI);
						// Example: C = 0.5, i = 2 in/h and A = 10 acres give 10 cfs.
						double peakDischarge = RunoffCoefficient * Intensity * AI;
						DoubleValue newPeakDischarge = new DoubleValue(peakDischarge, eUnits.kCubicFeetPerSecond);
						double value = 0;
						// A null output, or a failed conversion to its unit, leaves PeakDischarge
						// untouched even though the method still returns true.
						if (PeakDischarge != null && newPeakDischarge.As(PeakDischarge.Units, ref value))
						{
							PeakDischarge.CurValue = value;
						}
						retval = true;
					}
					else
					{
						// A rejected intensity is reported under the rainfall message, as there is
						// no separate intensity parameter name.
						string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_AREA;
						Emsg += MsgInvalidOutputFor(param);
					}
				}
				else
				{
					string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_RAINFALL;
					Emsg += MsgInvalidOutputFor(param);
				}
			}
			else
			{
				string param = ZenroVia.BELRETEC_HYDCALCSCS_STR_RUNOFF_COEFFICIENT;
				Emsg += MsgInvalidOutputFor(param);
			}
			return retval;
		}	//BelretecXLandXDHydrologyCalculations::PeakDischargeByRational

		/// <summary>
		/// Maps each listed surface type to a fixed coefficient that callers multiply by √slope to
		/// get feet per second; any other value returns false and leaves Cv unchanged.
		/// </summary>
		private bool GetCoefficientOfVelocity(BelretecShallowConcentratedFlowData.eSurfaceType kSurfaceType, ref double Cv)
		{
			bool retval = false;
			switch (kSurfaceType)
			{
				case BelretecShallowConcentratedFlowData.eSurfaceType.kPaved:
					{
						Cv = 20.3282;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kUnpaved:
					{
						Cv = 16.1345;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kGrassedWaterway:
					{
						Cv = 15.0;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kNearlyBare:
					{
						Cv = 10.0;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kCultivatedStraightRows:
					{
						Cv = 9.0;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kShortGrassPasture:
					{
						Cv = 7.0;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kWoodland:
					{
						Cv = 5.0;
						retval = true;
					}
					break;
				case BelretecShallowConcentratedFlowData.eSurfaceType.kForest_HeavyLitter:
					{
						Cv = 2.5;
						retval = true;
					}
					break;
				default:
					break;
			}
			return retval;
		}//BelretecXLandXDHydrologyCalculations::GetCoefficientOfVelocity
	}  //end of BelretecHydrologyCalculations
}
