/*
 * Column kinds of a table, matched one to one in Table.GetColumnType; ColumnTypeNotFound also
 * covers unlisted kinds.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum ColumnType
    {
        ColumnTypeNotFound = -1, // Column of this name not found
        ColumnTypeZone = 0,
        ColumnTypeRevision = 1,
        ColumnTypeDescription = 2,
        ColumnTypeDate = 3,
        ColumnTypeApproved = 4,
        ColumnTypeUser = 5,
        ColumnTypeConfigQty = 6,
        ColumnTypeItemNumber = 7,
        ColumnTypePartNumber = 8
    }
}
