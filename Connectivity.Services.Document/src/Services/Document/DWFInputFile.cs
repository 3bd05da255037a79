/*
 * Pairs a file name with a WMParameters value in a sequential Unicode struct, so native code
 * receives the name as a wide-string pointer.
 */
using System;
using System.Web;
using System.Runtime.InteropServices;
using Connectivity.Proxies.Document;

namespace Connectivity.Services.Document
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DWFInputFile
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string m_fileName;
        public WMParameters m_params;

        public DWFInputFile(string fileName, WMParameters parameters)
        {
             m_fileName = fileName;
             m_params = parameters;
        }

        public override String ToString()
	    {
		    // Shows only the file name and leaves the parameters out.
		    return m_fileName;
	    }
    }
}
