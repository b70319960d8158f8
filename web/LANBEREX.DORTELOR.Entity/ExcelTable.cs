/*
 * Describes a rectangular block of a worksheet: where it starts by row and column, how many rows
 * and columns it spans, a name, and optionally its data as a DataTable. Two constructors suit the
 * two uses: one sets the layout and name with no data, the other sets the start position and data
 * with no name or counts. Counts are never derived from the DataTable, so RowCount and CellCount
 * stay as set.
 */
namespace LANBEREX.DORTELOR.Entity
{
    using System;
    using System.Data;
    [Serializable]
    public class ExcelTable
    {
        private int _rowStartIndex;
        private int _cellStartIndex;
        private int _rowCount;
        private int _cellCount;
        private System.Data.DataTable _tableData;
        private string _tableName;

        public ExcelTable()
        {
        }

        /// <summary>
        /// Leaves RowCount at 0 and TableData null; only the column count is given, so the row
        /// count has to be set later if it is needed.
        /// </summary>
        public ExcelTable(int rowStartIndex, int cellStartIndex, int cellCount, string tableName)
        {
            this._rowStartIndex = rowStartIndex;
            this._cellStartIndex = cellStartIndex;
            this._cellCount = cellCount;
            this._tableName = tableName;
        }

        /// <summary>
        /// Leaves TableName null and both counts at 0 even when tableData has rows and columns;
        /// e.g. a 5×3 DataTable still gives RowCount 0 and CellCount 0.
        /// </summary>
        public ExcelTable(int rowStartIndex, int cellStartIndex, System.Data.DataTable tableData)
        {
            this._rowStartIndex = rowStartIndex;
            this._cellStartIndex = cellStartIndex;
            this._tableData = tableData;
        }
        /// <summary>
        /// 行起始坐标
        /// </summary>
        public int RowStartIndex
        {
            get
            {
                return this._rowStartIndex;
            }
            set
            {
                this._rowStartIndex = value;
            }
        }
        /// <summary>
        /// 列起始坐标
        /// </summary>
        public int CellStartIndex
        {
            get
            {
                return this._cellStartIndex;
            }
            set
            {
                this._cellStartIndex = value;
            }
        }
        /// <summary>
        /// 行数
        /// </summary>
        public int RowCount
        {
            get
            {
                return this._rowCount;
            }
            set
            {
                this._rowCount = value;
            }
        }
        /// <summary>
        /// 列数
        /// </summary>
        public int CellCount
        {
            get
            {
                return this._cellCount;
            }
            set
            {
                this._cellCount = value;
            }
        }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get
            {
                return this._tableName;
            }
            set
            {
                this._tableName = value;
            }
        }
        /// <summary>
        /// 表数据
        /// </summary>
        public System.Data.DataTable TableData
        {
            get
            {
                return this._tableData;
            }
            set
            {
                this._tableData = value;
            }
        }
    }
}
