/*
 * GetVersion turns a raw version number into a SolidWorksVersion by finding its place in an
 * ascending threshold list. EnumToConverter copies an enum value into another enum type through
 * its integer value, which is how CustomProperty moves types to and from the interop enums.
 */
using CaldeLio.SWDMProvider.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldeLio.SWDMProvider.Helpers
{
    static class Utilities
    {
        static readonly IReadOnlyList<int> SWVersions = new List<int>() {
                                                        000, //V2000	 
                                                        1500,//	V2001	 
                                                        1750,//	V2001Plus	 
                                                        1950,//	V2003	 
                                                        2200,//	V2004	 
                                                        2500,//	V2005	 
                                                        2800,//	V2006	 
                                                        3100,//	V2007	 
                                                        3400,//	V2008	 
                                                        3800,//	V2009	 
                                                        4100,//	V2010	 
                                                        4400,//	V2011	 
                                                        4700,//	V2012	 
                                                        5000,//	V2013	 
                                                        6000,//	V2014	 
                                                        7000,//	V2015	 
                                                        8000,//	V2016	 
                                                        9000,//	V2017	 
                                                        10000,//	V2018	 
                                                        11000,//	V2019	 
                                                        12000,//	V2020	 
                                                        13000,//	V2021	 
                                                        14000,//	V2022	 
                                                        15000 };//	V2023	 

        public static SolidWorksVersion GetVersion(int swVersion)
        {
            SolidWorksVersion version=SolidWorksVersion.Unknown;
            // Takes the index of the first threshold at or above swVersion and casts it directly,
            // so 14000 gives index 22, V2021, and 14001 gives index 23, V2022; anything above
            // 15000 finds nothing, and 0 or below hits index 0, both ending as Unknown.
            var verInd = SWVersions.Select((x,i) => new { Version = x,Index=i }).FirstOrDefault(y => swVersion <= y.Version)?.Index ?? 0;

            if (verInd > 0)
            {
                version = (SolidWorksVersion)verInd;
            }
            return version;
        }
    }

    class EnumToConverter<T> where T : struct
    {

        /// <summary>
        /// Nothing checks that the number names a member of T, so unmatched values pass through; if
        /// T is not an enum, Enum.ToObject throws ArgumentException.
        /// </summary>
        internal static T Convert(System.Enum value)
        {
            var intValue = System.Convert.ToInt32(value);
            return (T)Enum.ToObject(typeof(T), intValue);
        }
    }
}
