/*
 * Small helpers around file handling: copy and delete that override read-only attributes, XML
 * round-tripping of objects through strings, a manual reference counter, and disposable scopes.
 * AutoReadLock and AutoWriteLock enter a ReaderWriterLockSlim when built and leave it in Cleanup.
 * FileReloader and FileAttributeReloader unlock files through the host connector and reload them
 * in Cleanup. ObjectMapWithOneActive is a dictionary that also tracks one active value; in its
 * default mode that value must be one of the stored ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Currency.HistoryEngine;
using Connectivity.Common.Windows;
using Connectivity.Services.Foundation;

namespace Autodesk.DataManagement.Addin.Framework.Utilities
{
    /// <summary>
    /// Common file operations
    /// </summary>
    public class FileManager
    {
        public static void Copy(IFile source, IFile dest)
        {
            // An existing destination with the same checksum is left untouched. A different one
            // has its attributes reset to Normal so that the overwrite also works on a read-only
            // file.
            if (dest.Exists) //overwrite the existing file.
            {
                if (dest.Checksum != source.Checksum)
                {
                    File.SetAttributes(dest.FullPathName, FileAttributes.Normal); //make sure we overwrite, even if its read only.
                }
                else //checksum's match, no need to overwrite
                    return;
            }

            // Missing destination folders are created, including intermediate ones.
            if (!Directory.Exists(dest.Path))
                Directory.CreateDirectory(dest.Path);

            File.Copy(source.FullPathName, dest.FullPathName, true);
        }

        public static void Copy(IFile source, string destFullPathName)
        {
            Copy(source, new Services.File(destFullPathName));            
        }

        public static void Delete(IFile file)
        {
            var localFileName = file.FullPathName;
            // A missing file is a no-op; attributes are reset first so that read-only files can
            // still be deleted.
            if (!File.Exists(localFileName))
                return;

            File.SetAttributes(localFileName, FileAttributes.Normal);
            File.Delete(localFileName);
        }

        public static void Delete(string fullPathName)
        {
            Delete(new Services.File(fullPathName));
        }

        public static string GetNormalizedPath(string fullPathName)
        {
            return NormalizedPath.GetNormalizedPath(fullPathName);
        }
    }

    public class StringXmlSerializer
    {
        public static string Serialize(object obj)
        {
            if (obj == null)
                return string.Empty;

            // The serializer uses the object's runtime type, so Deserialize must be given that
            // same type to read the text back. A null object becomes an empty string, which
            // Deserialize maps back to null.
            var serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.GetStringBuilder().ToString();
            }
        }

        public static object Deserialize(Type type, string data)
        {
            if (string.IsNullOrEmpty(data))
                return null;

            var serializer = new System.Xml.Serialization.XmlSerializer(type);
            // DTD processing is prohibited and no resolver is set, so input containing a DTD is
            // rejected and no external resources are fetched.
            var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
            using (StringReader reader = new StringReader(data))
            using (var xmlReader = System.Xml.XmlReader.Create(reader, settings))
            {
                return serializer.Deserialize(xmlReader);
            }
        }
    }

    /// <summary>
    /// A reference count used for explicit handle close/dispose.
    /// </summary>
    public class RefCount
    {
        public RefCount()
        {
            this.Count = 0;
        }

        public uint Count
        {
            get;
            private set;
        }

        /// <summary>
        /// Inc and Dec return the new count; IsReferenced is false only at zero.
        /// </summary>
        public uint Inc()
        {
            return Count = Count + 1;            
        }

        public uint Dec()
        {
            return Count = Count - 1;
        }

        public bool IsReferenced
        {
            get { return Count != 0; }
        }
    };

    public class AutoReadLock : DisposableBase
    {
        System.Threading.ReaderWriterLockSlim _lock;
        /// <summary>
        /// A null lock makes both entering here and leaving in Cleanup no-ops. Under the default
        /// NoRecursion policy, nesting a second scope on the same lock in one thread throws
        /// LockRecursionException.
        /// </summary>
        public AutoReadLock(System.Threading.ReaderWriterLockSlim someLock)
        {
            _lock = someLock;
            if (_lock != null)
                _lock.EnterReadLock();
        }

        protected override void Cleanup()
        {
            if (_lock != null)
                _lock.ExitReadLock();
        }
    }

    public class AutoWriteLock : DisposableBase
    {
        System.Threading.ReaderWriterLockSlim _lock;
        public AutoWriteLock(System.Threading.ReaderWriterLockSlim someLock)
        {
            _lock = someLock;
            if (_lock != null)
                _lock.EnterWriteLock();
        }

        protected override void Cleanup()
        {
            if (_lock != null)
                _lock.ExitWriteLock();
        }
    }
    
    public class FileReloader : DisposableBase
    {
        IAppConnector _appConnector;
        IList<IFile> _unlockedFiles = new List<IFile>();
        public FileReloader(IAppConnector appConnector)
        {
            _appConnector = appConnector;
        }

        public bool Unlock(IFile file)
        {
            if (_appConnector == null)
                return false;

            // Only files that the connector reports as unlocked are remembered, and only those are
            // reloaded. With no connector, nothing is unlocked or reloaded.
            var isUnlocked = _appConnector.UnlockFile(file);
            if (isUnlocked)
                _unlockedFiles.Add(file);
            return isUnlocked;
        }

        protected override void Cleanup()
        {
            // All the remembered files are reloaded together in one call when the scope ends.
            if (_unlockedFiles.Count > 0)
                _appConnector.ReloadFiles(_unlockedFiles);
        }
    }

    public class FileAttributeReloader : DisposableBase
    {
        IAppConnector _appConnector;
        IFile _file;
        public FileAttributeReloader(IAppConnector appconnector, IFile file)
        {
            _appConnector = appconnector;
            _file = file;
            // The unlock result is not checked; Cleanup reloads the file's attributes either way.
            _appConnector.UnlockFile(_file);
        }

        protected override void Cleanup()
        {
            _appConnector.ReloadFileAttributes(_file);
        }
    }

    public class ObjectMapWithOneActive<IdT, ObjectT>
    {
        Dictionary<IdT, ObjectT> _objMap = new Dictionary<IdT, ObjectT>();
        ObjectT _activeObj;
        /// <summary>
        /// When true, Active may hold a value that is not stored in the map, and Remove does not
        /// clear Active.
        /// </summary>
        bool _detachedActive;

        public ObjectMapWithOneActive(bool detachedActive = false)
        {
            _detachedActive = detachedActive;
        }

        public bool Add(IdT id, ObjectT obj)
        {
            try 
            { 
                // Dictionary.Add throws ArgumentException for a duplicate key and
                // ArgumentNullException, which derives from it, for a null key; both cases return
                // false.
                _objMap.Add(id, obj);
                return true;
            }
            catch (System.ArgumentException) { }
            return false;
        }

        public bool Remove(IdT id)
        {
            try
            {
                // Indexing a missing key throws KeyNotFoundException, which is caught below to
                // return false. In attached mode, removing the active value also clears Active.
                if (!_detachedActive && object.Equals(_objMap[id], _activeObj))
                    _activeObj = default(ObjectT);
                return _objMap.Remove(id);
            }
            catch (System.Collections.Generic.KeyNotFoundException) { }
            return false;
        }

        public bool Activate(IdT id)
        {
            // On a miss, TryGetValue writes default into the active slot, so an unknown id clears
            // Active as well as returning false.
            return _objMap.TryGetValue(id, out _activeObj);
        }

        public ObjectT Get(IdT id)
        {
            try 
            { 
                return _objMap[id];
            }
            catch (System.Collections.Generic.KeyNotFoundException) { }
            return default(ObjectT);
        }
        
        public ObjectT Active
        {
            get { return _activeObj; }
            set 
            {
                // ContainsValue is a linear scan. In attached mode even null is rejected unless
                // null is stored as a value.
                if (!_detachedActive && !_objMap.ContainsValue(value))
                    throw new System.ArgumentException();
                _activeObj = value;
            }
        }

        /// <summary>
        /// This returns the live dictionary, so adding or removing entries while it is being
        /// enumerated throws.
        /// </summary>
        public IEnumerable<KeyValuePair<IdT, ObjectT>> Entries { get { return _objMap; } }
    }
}
