// Stand-in for the desktop connector API's data types: drives, items, item ids, lookup results and
// the exceptions the connector raises.
using System;

namespace Autodesk.DesktopConnector.API
{
    /// <summary> The window that owns any prompt the connector shows. </summary>
    public class ExecutionContext
    {
        public ExecutionContext(IntPtr ownerWindow)
        {
            OwnerWindow = ownerWindow;
        }

        public IntPtr OwnerWindow { get; }
    }

    /// <summary> Identifies an item of a drive: the drive and the item's path relative to the drive's root. </summary>
    public sealed class ItemId : IEquatable<ItemId>
    {
        public ItemId(Guid driveId, string relativePath)
        {
            DriveId = driveId;
            RelativePath = relativePath ?? string.Empty;
        }

        public Guid DriveId { get; }

        public string RelativePath { get; }

        public bool Equals(ItemId other)
        {
            return other != null && other.DriveId == DriveId && string.Equals(other.RelativePath, RelativePath, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ItemId);
        }

        public override int GetHashCode()
        {
            return DriveId.GetHashCode() ^ RelativePath.GetHashCode();
        }

        public static bool operator ==(ItemId a, ItemId b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(ItemId a, ItemId b)
        {
            return !(a == b);
        }
    }

    public class Item
    {
        public ItemId Id { get; set; }
        public string Name { get; set; }
        public string WorkspacePath { get; set; }
        public string RelativePath { get; set; }
        public bool IsFolder { get; set; }
    }

    public class Drive
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DriveType { get; set; }
        public string WorkspaceLocation { get; set; }
        public Item Root { get; set; }
        public byte[] Icon { get; set; }
    }

    public enum Result
    {
        Success,
        InTransit,
        NotFound,
        NotInWorkspace,
        Failed
    }

    public class WorkspacePathToItemResult
    {
        public string WorkspacePath { get; set; }
        public Item Item { get; set; }
        public Result Result { get; set; }
    }

    public class PermanentIdToItemResult
    {
        public string PermanentId { get; set; }
        public Item Item { get; set; }
        public Result Result { get; set; }
    }

    public class ItemIdToPermanentIdResult
    {
        public ItemId ItemId { get; set; }
        public string PermanentId { get; set; }
        public Result Result { get; set; }
    }

    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
    }

    /// <summary> An error the connector expects and explains itself. </summary>
    public class ApiExpectedException : ApiException
    {
        public ApiExpectedException(string message) : base(message)
        {
        }
    }

    public class DesktopConnectorNotInstalledException : ApiException
    {
        public DesktopConnectorNotInstalledException() : base("The desktop connector is not installed.")
        {
        }
    }

    public class DesktopConnectorNotRunningException : ApiException
    {
        public DesktopConnectorNotRunningException() : base("The desktop connector is not running.")
        {
        }
    }

    public class DesktopConnectorRequiresUpdateException : ApiException
    {
        public DesktopConnectorRequiresUpdateException() : base("The desktop connector must be updated.")
        {
        }
    }

    public class DesktopConnectorForcedUpdateException : ApiException
    {
        public DesktopConnectorForcedUpdateException() : base("The desktop connector is being updated.")
        {
        }
    }

    public class DesktopConnectorApiRequiresUpdateException : ApiException
    {
        public DesktopConnectorApiRequiresUpdateException() : base("The desktop connector API must be updated.")
        {
        }
    }
}
