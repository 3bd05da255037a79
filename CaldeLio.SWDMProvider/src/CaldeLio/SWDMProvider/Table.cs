/*
 * Wraps a Document Manager table object and translates its results into this library's enums. The
 * object arrives through the internal SwDMTable property. Until it is set, every method answers as
 * if the table were empty or failing: counts of zero, ColumnTypeNotFound, and TableErrorFailed
 * with an empty out string. Row and column indexes are passed to the interop table unchanged.
 */
using CaldeLio.SWDMProvider.Enums;
using SolidWorks.Interop.swdocumentmgr;

namespace CaldeLio.SWDMProvider
{
    public class Table
    {
        SolidWorks.Interop.swdocumentmgr.ISwDMTable myTable;

        internal ISwDMTable SwDMTable
        {
            get { return myTable; }
            set { myTable = value; }
        }
        /// <summary>
        /// Each interop error code maps to the same-named TableError. An unrecognized code falls
        /// through, overwrites the text the table returned with an empty string and reports
        /// failure, so the out parameter is assigned on every path.
        /// </summary>
        public TableError GetCellText(int RowIndex, int ColumnIndex, out string CellTextOut)
        {
            if (myTable != null)
            {
                switch (myTable.GetCellText(RowIndex, ColumnIndex, out CellTextOut))
                {
                    case SwDmTableError.SwDmTableErrorFailed:
                        return TableError.TableErrorFailed;
                    case SwDmTableError.SwDmTableErrorNone:
                        return TableError.TableErrorNone;
                    case SwDmTableError.SwDmTableErrorNotSupported:
                        return TableError.TableErrorNotSupported;

                    default:
                        break;
                }
            }
            CellTextOut = string.Empty;
            return TableError.TableErrorFailed;
        }
        /// <summary>
        /// Zero when no table is set, so loops over the columns simply do not run.
        /// </summary>
        public int GetColumnCount()
        {
            if (myTable != null)
            {
                return myTable.GetColumnCount();
            }
            return 0;
        }
        /// <summary>
        /// Maps column kinds one to one by member rather than by number, so a kind the switch does
        /// not list is reported as ColumnTypeNotFound, the same as a missing column.
        /// </summary>
        public ColumnType GetColumnType(int ColumnIndex)
        {
            if (myTable != null)
            {
                switch (myTable.GetColumnType(ColumnIndex))
                {
                    case SwDmColumnType.swDmColumnTypeNotFound:
                        return ColumnType.ColumnTypeNotFound;
                    case SwDmColumnType.swDmColumnTypeZone:
                        return ColumnType.ColumnTypeZone;
                    case SwDmColumnType.swDmColumnTypeRevision:
                        return ColumnType.ColumnTypeRevision;
                    case SwDmColumnType.swDmColumnTypeDescription:
                        return ColumnType.ColumnTypeDescription;
                    case SwDmColumnType.swDmColumnTypeDate:
                        return ColumnType.ColumnTypeDate;
                    case SwDmColumnType.swDmColumnTypeApproved:
                        return ColumnType.ColumnTypeApproved;
                    case SwDmColumnType.swDmColumnTypeUser:
                        return ColumnType.ColumnTypeUser;
                    case SwDmColumnType.swDmColumnTypeConfigQty:
                        return ColumnType.ColumnTypeConfigQty;
                    case SwDmColumnType.swDmColumnTypeItemNumber:
                        return ColumnType.ColumnTypeItemNumber;
                    case SwDmColumnType.swDmColumnTypePartNumber:
                        return ColumnType.ColumnTypePartNumber;
                    default:
                        break;
                }
            }
            return ColumnType.ColumnTypeNotFound;
        }
        /// <summary>
        /// Follows the same mapping and fallback as GetCellText, returning the row's component text
        /// through ComponentRep.
        /// </summary>
        public TableError GetComponentRep(int RowIndex, out string ComponentRep)
        {
            if (myTable != null)
            {
                switch (myTable.GetComponentRep(RowIndex, out ComponentRep))
                {
                    case SwDmTableError.SwDmTableErrorFailed:
                        return TableError.TableErrorFailed;
                    case SwDmTableError.SwDmTableErrorNone:
                        return TableError.TableErrorNone;
                    case SwDmTableError.SwDmTableErrorNotSupported:
                        return TableError.TableErrorNotSupported;

                    default:
                        break;
                }
            }
            ComponentRep = string.Empty;
            return TableError.TableErrorFailed;
        }
        /// <summary>
        /// Zero when no table is set, matching GetColumnCount.
        /// </summary>
        public int GetRowCount()
        {
            if (myTable != null)
            {
                return myTable.GetRowCount();
            }
            return 0;
        }
    }
}
