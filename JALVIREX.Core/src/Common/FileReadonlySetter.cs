using System;
using JALVIREX.Logger;
using System.Globalization;
using System.IO;
using System.Linq;

namespace JALVIREX.Core.Common {
    /// <summary>
    /// Helper class for remove and restore readonly attribute from files
    /// </summary>
    public sealed class FileReadonlySetter : IDisposable {
        private readonly bool m_setReadonlySuccess;
        private readonly string m_exceptionMethodName;
        private readonly bool m_setIsReadonlyValue;

        /// <summary>
        /// Creates an FileReadonlyRemover that does prepare-for-read duties,
        /// that is, called prior to reading file content.
        /// </summary>
        public static FileReadonlySetter CreatePrepareFileForReadFileReadonlyRemover(string file, bool mustExist, bool mustBeRooted, bool throwOnError = true) {
            return new FileReadonlySetter(true, file, mustExist, Resource.PrepareForReadEx_FileNotExist, mustBeRooted, Resource.PrepareForReadEx_FileMustHaveAbsolutePath, "PrepareForRead", throwOnError);
        }

        /// <summary>
        /// Creates an FileReadonlyRemover that does prepare-for-write duties,
        /// that is, called prior to writing to file, even a creating it.
        /// </summary>
        public static FileReadonlySetter CreatePrepareFileForWriteFileReadonlyRemover(string file, bool mustExist, bool mustBeRooted, bool throwOnError = true) {
            return new FileReadonlySetter(false, file, mustExist, Resource.PrepareForWriteEx_FileNotExist, mustBeRooted, Resource.PrepareForWriteEx_FileMustHaveAbsolutePath, "PrepareForWrite", throwOnError);
        }

        /// <summary>
        /// setIsReadOnlyValue is the flag applied now; Dispose applies its opposite. Reading sets
        /// true, writing sets false.
        /// </summary>
        private FileReadonlySetter(bool setIsReadOnlyValue, string file, bool mustExist, string mustExistErrorFormstString, bool mustBeRooted, string mustBeRootedErrorFormatString, string exceptionMethodName, bool throwOnError = true) {
            // Set to the value we want applied if we succeed, to...
            m_setIsReadonlyValue = setIsReadOnlyValue;

            // Let exceptions thrown by this method contain the correct method name
            m_exceptionMethodName = exceptionMethodName ?? throw new ArgumentNullException("exceptionMethodName");

            // Any failure is stored in Exception; with throwOnError false the object is still
            // returned and Dispose then does nothing.
            try {
                // Can only prepare-for-read if the file exist
                if (mustExist && !System.IO.File.Exists(file))
                    throw new FileNotFoundException(String.Format(CultureInfo.CurrentCulture, mustExistErrorFormstString, file), file);

                // I would hate to set readonly in the current working directory...
                if (mustBeRooted && !Path.IsPathRooted(file))
                    throw new FileNotFoundException(String.Format(CultureInfo.CurrentCulture, mustBeRootedErrorFormatString, file), file);

                FileInfo = new FileInfo(file);
                // Indifferent to "Setting Readonly Perm"-State
                try {
                    // Only a real change is recorded, so Dispose does not flip a flag this object
                    // never touched.
                    if (FileInfo.IsReadOnly != m_setIsReadonlyValue) {
                        FileInfo.IsReadOnly = m_setIsReadonlyValue;
                        m_setReadonlySuccess = true;
                    }
                } catch (ArgumentException e) {
                    JalvirexRollingLog.Instance.LogWarning(e.Message);
                }
            } catch (Exception e) {
                Exception = e;
                if (throwOnError) throw;
            }
        }

        private FileInfo FileInfo { get; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// Restoring errors are logged and stored in Exception but never thrown out of Dispose.
        /// </summary>
        public void Dispose() {
            // Change file attributes back to what they were before we started, but _only_ if we changed them
            if (m_setReadonlySuccess) {
                try {
                    // "Setting Readonly Perm"-State, so the provider doesn't have to
                    FileInfo.IsReadOnly = !m_setIsReadonlyValue;
                } catch (Exception e) {
                    Exception = e;

                    JalvirexRollingLog.Instance.LogError("Error setting original attributes on file " + FileInfo.FullName + " in " + m_exceptionMethodName);
                    JalvirexRollingLog.Instance.LogError(e);
                }
            }
        }

    }
}
