// Stand-in for the drawing host's sheet-set manager COM library (ACSMCOMPONENTS24Lib): only the
// members that the sheet-set utilities (089) and the .dst reference fixer (087) call. The manager
// lives in the host, and no host is installed here: it has no open sheet-set database and cannot
// create one, so its callers treat sheet sets as unavailable.
using System;

namespace ACSMCOMPONENTS24Lib
{
    public interface IAcSmObjectId
    {
        string GetHandle();
        object GetDatabase();
    }

    public interface IAcSmPersist
    {
        IAcSmPersist GetOwner();
        IAcSmObjectId GetObjectId();
        void GetDirectlyOwnedObjects(out Array objects);
    }

    public interface IAcSmEnumPersist
    {
        IAcSmPersist Next();
    }

    public interface IAcSmComponent : IAcSmPersist
    {
        string GetName();
        string GetDesc();
        void SetDesc(string desc);
    }

    public interface IAcSmEnumComponent
    {
        IAcSmComponent Next();
    }

    public interface IAcSmFileReference : IAcSmPersist
    {
        string ResolveFileName();
    }

    public interface IAcSmFileReference_Internal
    {
        string GetAbsoluteFileName();
        void SetRelativeFileName(string fileName);
    }

    public interface IAcSmCalloutBlocks : IAcSmPersist
    {
    }

    public interface IAcSmSheetView : IAcSmPersist
    {
        AcSmNamedAcDbObjectReference GetNamedView();
        void SetNamedView(AcSmNamedAcDbObjectReference view);
        AcSmViewCategory GetCategory();
        void SetCategory(AcSmViewCategory category);
    }

    public interface IAcSmEnumSheetView
    {
        IAcSmSheetView Next();
    }

    public interface IAcSmSheetViews : IAcSmPersist
    {
        IAcSmEnumSheetView GetEnumerator();
    }

    public interface IAcSmSheet : IAcSmComponent
    {
    }

    public interface IAcSmSubset : IAcSmComponent
    {
        IAcSmEnumComponent GetSheetEnumerator();
    }

    public interface IAcSmSheetSet : IAcSmSubset
    {
    }

    public interface IAcSmDatabase : IAcSmPersist
    {
        AcSmSheetSet GetSheetSet();
        IAcSmPersist FindObject(string handle);
        IAcSmEnumPersist GetEnumerator();
        AcSmLockStatus GetLockStatus();
        void LockDb(object db);
        void UnlockDb(object db, bool commit);
    }

    public interface IAcSmDatabase_Internal2
    {
        string GetDataFile(string handle);
    }

    /// <summary>
    /// The library's lock-status enumeration has further states, such as a lock held remotely; this
    /// stub gives only these two.
    /// </summary>
    public enum AcSmLockStatus
    {
        AcSmLockStatus_UnLocked = 0,
        AcSmLockStatus_Locked_Local = 1
    }

    /// <summary> The objects a sheet-set database holds; only the host creates them. </summary>
    public abstract class AcSmPersist : IAcSmPersist
    {
        public abstract IAcSmPersist GetOwner();
        public abstract IAcSmObjectId GetObjectId();
        public abstract void GetDirectlyOwnedObjects(out Array objects);
    }

    public abstract class AcSmComponent : AcSmPersist, IAcSmComponent
    {
        public abstract string GetName();
        public abstract string GetDesc();
        public abstract void SetDesc(string desc);
    }

    public abstract class AcSmFileReference : AcSmPersist, IAcSmFileReference, IAcSmFileReference_Internal
    {
        public abstract string ResolveFileName();
        public abstract string GetAbsoluteFileName();
        public abstract void SetRelativeFileName(string fileName);
    }

    public abstract class AcSmAcDbLayoutReference : AcSmFileReference
    {
    }

    public abstract class AcSmAcDbBlockRecordReference : AcSmFileReference
    {
    }

    public abstract class AcSmNamedAcDbObjectReference : AcSmFileReference
    {
    }

    public abstract class AcSmViewCategory : AcSmComponent
    {
        public abstract IAcSmCalloutBlocks GetCalloutBlocks();
    }

    public abstract class AcSmSheet : AcSmComponent, IAcSmSheet
    {
        public abstract AcSmAcDbLayoutReference GetLayout();
        public abstract void SetLayout(AcSmAcDbLayoutReference layout);
        public abstract IAcSmSheetViews GetSheetViews();
    }

    public abstract class AcSmSubset : AcSmComponent, IAcSmSubset
    {
        public abstract IAcSmEnumComponent GetSheetEnumerator();
        public abstract AcSmAcDbLayoutReference GetDefDwtLayout();
        public abstract void SetDefDwtLayout(AcSmAcDbLayoutReference layout);
        public abstract AcSmFileReference GetNewSheetLocation();
        public abstract void SetNewSheetLocation(AcSmFileReference location);
    }

    public abstract class AcSmSheetSet : AcSmSubset, IAcSmSheetSet
    {
    }

    public abstract class AcSmDatabase : AcSmPersist, IAcSmDatabase
    {
        public abstract AcSmSheetSet GetSheetSet();
        public abstract IAcSmPersist FindObject(string handle);
        public abstract IAcSmEnumPersist GetEnumerator();
        public abstract AcSmLockStatus GetLockStatus();
        public abstract void LockDb(object db);
        public abstract void UnlockDb(object db, bool commit);
    }

    /// <summary> The host's sheet-set manager: with no host, no database is open or can be made. </summary>
    public class AcSmSheetSetMgr
    {
        /// <summary>
        /// Every file name gives null here, whether or not the host has that sheet set open, where
        /// the library returns the already open database for the file.
        /// </summary>
        public IAcSmDatabase FindOpenDatabase(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Always throws, whatever the arguments, where the library makes a sheet-set database at
        /// the file name from the template.
        /// </summary>
        public AcSmDatabase CreateDatabase(string fileName, string templateFileName, bool alwaysCreate)
        {
            throw new NotSupportedException("The sheet-set manager runs in the drawing host, which is not installed.");
        }
    }

    public class AcSmSheetSetMgrClass : AcSmSheetSetMgr
    {
    }
}
