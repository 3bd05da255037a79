/*
 * Exceptions carry either a caller-given message or one looked up through GeneralUtil.ResourceUtil
 * under "Exception_" plus the code's enum name, so a member Foo reads key "Exception_Foo".
 */
using System;

using Connectivity.Explorer.Package.ImportExport.Util;

using Resource = Connectivity.Explorer.Package.ImportExport.Resource;
namespace Connectivity.Explorer.Package.ImportExport.Util
{
    public class COMException : Exception
    {
        public COMException(string msg)
            : base(msg) { }

        public COMException(COMExceptionCode code)
            : base(ExceptionCodeToString(code)) { }

        public static string ExceptionCodeToString(COMExceptionCode code)
        {
            return GeneralUtil.ResourceUtil.GetString("Exception_" + code.ToString());
        }
    }
}
