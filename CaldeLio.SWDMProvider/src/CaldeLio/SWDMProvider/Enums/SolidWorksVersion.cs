/*
 * Release identifiers numbered upward from 1; Utilities.GetVersion casts a list index to this type
 * and returns Unknown (255) when no index applies.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum SolidWorksVersion
    {
	    V2000=1,	 
        V2001,	 
        V2001Plus,	 
        V2003,	 
        V2004,	 
        V2005,	 
        V2006,	 
        V2007,	 
        V2008,	 
        V2009,	 
        V2010,	 
        V2011,	 
        V2012,	 
        V2013,	 
        V2014,	 
        V2015,	 
        V2016,	 
        V2017,	 
        V2018,	 
        V2019,	 
        V2020,	 
        V2021,	 
        V2022,
        Unknown = 255
    }
}
