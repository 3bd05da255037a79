/*
 * Protects text with Windows data protection for the given scope and returns it as Base64, and
 * reverses that; a null input gives null, and no extra entropy is used.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary>Protects secrets kept on this machine (data protection of the given scope).</summary>
    public static partial class Security
    {
        public static string Protect(string clearText, DataProtectionScope scope)
        {
            if (clearText == null)
                return null;
            // The UTF-8 bytes are protected, then Base64 makes the result storable as text.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(clearText), null, scope));
        }

        public static string Unprotect(string protectedText, DataProtectionScope scope)
        {
            if (protectedText == null)
                return null;
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedText), null, scope));
        }
    }
}
