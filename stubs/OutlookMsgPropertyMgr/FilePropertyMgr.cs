// Stand-in for OutlookMsgPropertyMgr, the native reader of the properties of a mail message file
// (.msg). The real reader walks the message's compound-file streams; this stand-in reads a message
// kept as text: header lines "Name: value" up to the first empty line, each reported as a string
// property of the MAPI property set, named after its header.
using System;
using System.Collections.Generic;
using System.IO;
using Common.ManagedUtils.PropertyUtil;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace OutlookMsgPropertyMgr
{
    public class FilePropertyMgr
    {
        public const string MapiPropertySetId = "{00020328-0000-0000-C000-000000000046}";

        public enum ResultStatus
        {
            SUCCESS = 0,
            FILE_NOT_FOUND = 1,
            ACCESS_DENIED = 2,
            FILE_LOCK_VIOLATION = 3,
            UNKNOWN_ERROR = 4,
        }

        private static readonly FilePropertyMgr instance = new FilePropertyMgr();

        public static FilePropertyMgr Instance()
        {
            return instance;
        }

        public ResultStatus GetFileProperties(string fileName, List<FilePropertyData> properties)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (FileNotFoundException)
            {
                return ResultStatus.FILE_NOT_FOUND;
            }
            catch (DirectoryNotFoundException)
            {
                return ResultStatus.FILE_NOT_FOUND;
            }
            catch (UnauthorizedAccessException)
            {
                return ResultStatus.ACCESS_DENIED;
            }
            catch (IOException)
            {
                return ResultStatus.FILE_LOCK_VIOLATION;
            }
            foreach (var line in lines)
            {
                if (line.Length == 0)
                    break;
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    return ResultStatus.UNKNOWN_ERROR;
                var name = line.Substring(0, colon).Trim();
                properties.Add(new FilePropertyData(MapiPropertySetId, name, name, DataTypeEnum.String, line.Substring(colon + 1).Trim()));
            }
            return ResultStatus.SUCCESS;
        }
    }
}
