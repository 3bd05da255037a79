using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public partial class FileIteration : ICloneable
    {
        /// <summary> The link through which the version was reached (null when it was not reached through a link). </summary>
        public Link LinkInfo { get; set; }

        /// <summary> A copy of the version, with its own link. </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary> The server's record of the version. </summary>
        public static explicit operator Autodesk.Connectivity.WebServices.File(FileIteration fileIteration)
        {
            return fileIteration.File;
        }
    }
}
