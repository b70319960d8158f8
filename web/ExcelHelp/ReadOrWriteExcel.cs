/*
 * Wraps one Excel workbook loaded from disk. EPPlus is used for .xlsx and .xlsm and NPOI for any
 * other extension, so exactly one of the two fields is set and every method branches on which.
 * BeginRead copies a cell range into a DataTable of text, BeginWrite puts a DataTable's values
 * into a sheet as strings, and SavePath writes the workbook out. NPOI rows and columns count from
 * 0 and EPPlus ones from 1, so every EPPlus access adds 1.
 */
using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using OfficeOpenXml;

namespace ExcelHelp
{
    /// <summary>
    /// 读入一个 Excel 文件: 读出一块区域, 或写入数据后另存.
    /// .xls 用 NPOI; .xlsx/.xlsm 用 EPPlus, 另存时保留工作簿中的宏
    /// </summary>
    public class ReadOrWriteExcel
    {
        private IWorkbook workbook;
        private ExcelPackage package;

        public ReadOrWriteExcel(string file)
        {
            // The extension test ignores case.
            string ext = Path.GetExtension(file).ToLower();
            // The source file is only opened for reading; writing goes through SavePath to
            // whatever path it is given.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                if (ext == ".xlsx" || ext == ".xlsm")
                {
                    package = new ExcelPackage();
                    package.Load(fs);
                }
                else
                    workbook = WorkbookFactory.Create(fs);
            }
        }

        /// <summary>
        /// 列号(从 1 起)的字母: 1 为 A, 27 为 AA
        /// </summary>
        public string getZiMu(int col)
        {
            // CellReference numbers columns from 0, so the one-based col is shifted down first.
            return CellReference.ConvertNumToColString(col - 1);
        }

        /// <summary>
        /// 读取工作表中 startCell 到 endCell 的区域, 每行一个数据行(单元格的文字).
        /// endCell 只有列字母(如 E)时读到第一个全空的行为止, 有行号(如 E3)时读到该行
        /// </summary>
        /// <param name="startCell">起始单元格, 如 A3</param>
        /// <param name="endCell">结束列(如 E)或结束单元格(如 E3)</param>
        /// <param name="sheetName">工作表名</param>
        /// <returns>列为 F1, F2, ... 的表</returns>
        public DataTable BeginRead(string startCell, string endCell, string sheetName)
        {
            ISheet sheet = workbook == null ? null : workbook.GetSheet(sheetName);
            ExcelWorksheet ws = package == null ? null : package.Workbook.Worksheets[sheetName];
            if (sheet == null && ws == null)
                throw new ArgumentException("工作表 " + sheetName + " 不存在");
            CellReference start = new CellReference(startCell);
            // A trailing digit means the end includes a row. A letters-only end gets a dummy row 1
            // so CellReference can parse its column, e.g. E becomes E1, column index 4.
            bool toRow = char.IsDigit(endCell[endCell.Length - 1]);
            CellReference end = new CellReference(toRow ? endCell : endCell + "1");
            // With only an end column the limit is the sheet's last row. NPOI's LastRowNum is
            // already zero-based. EPPlus's Dimension end row is one-based, so 1 is taken off, and
            // an empty EPPlus sheet gives -1 so no row is read.
            int lastRow = toRow ? end.Row : ws == null ? sheet.LastRowNum : ws.Dimension == null ? -1 : ws.Dimension.End.Row - 1;

            DataTable dt = new DataTable(sheetName);
            // Columns are named relative to the start, e.g. C3 to E gives F1, F2 and F3 for
            // columns C, D and E.
            for (int c = start.Col; c <= end.Col; c++)
                dt.Columns.Add("F" + (c - start.Col + 1));
            DataFormatter formatter = new DataFormatter();
            for (int r = start.Row; r <= lastRow; r++)
            {
                // Under EPPlus sheet is null, so row stays null and values come from ws instead.
                IRow row = sheet == null ? null : sheet.GetRow(r);
                DataRow dr = dt.NewRow();
                bool empty = true;
                for (int c = start.Col; c <= end.Col; c++)
                {
                    ICell cell = row == null ? null : row.GetCell(c);
                    // The value is the text the cell displays, trimmed. A missing NPOI row or cell
                    // counts as empty.
                    string value = ws != null ? ws.Cells[r + 1, c + 1].Text.Trim() : cell == null ? "" : formatter.FormatCellValue(cell).Trim();
                    dr[c - start.Col] = value;
                    if (value != "")
                        empty = false;
                }
                // A fully blank row is skipped when an end row was given. In the open-ended mode
                // it ends the read, so rows after a gap are not returned.
                if (empty)
                {
                    if (toRow)
                        continue;
                    break;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 把数据表的行(不含列名)写入工作表 sheetName, 从单元格 startCell (如 A2) 起; 没有该工作表时新建
        /// </summary>
        public void BeginWrite(DataTable dt, string sheetName, string startCell)
        {
            CellReference start = new CellReference(startCell);
            if (package != null)
            {
                // A sheet that is not present is added. Every value is written as a string, so
                // numbers become text cells.
                ExcelWorksheet ws = package.Workbook.Worksheets[sheetName] ?? package.Workbook.Worksheets.Add(sheetName);
                for (int i = 0; i < dt.Rows.Count; i++)
                    for (int j = 0; j < dt.Columns.Count; j++)
                        ws.Cells[start.Row + i + 1, start.Col + j + 1].Value = dt.Rows[i][j].ToString();
                return;
            }
            ISheet sheet = workbook.GetSheet(sheetName) ?? workbook.CreateSheet(sheetName);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows and cells that already exist are reused rather than recreated, so template
                // cells keep their style.
                IRow row = sheet.GetRow(start.Row + i) ?? sheet.CreateRow(start.Row + i);
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    ICell cell = row.GetCell(start.Col + j) ?? row.CreateCell(start.Col + j);
                    cell.SetCellValue(dt.Rows[i][j].ToString());
                }
            }
        }

        /// <summary>
        /// 保存到 path
        /// </summary>
        public void SavePath(string path)
        {
            // EPPlus writes through SaveAs. The NPOI workbook goes to a new or truncated file.
            if (package != null)
            {
                package.SaveAs(new FileInfo(path));
                return;
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
