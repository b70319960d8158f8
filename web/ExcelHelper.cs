/*
 * Fills legacy .xls workbooks from DataTables with NPOI, and reads filled workbooks back into
 * INSERT statements. The export methods load a template into memory, close it, write each
 * ExcelTable's rows at its 1-based RowStartIndex/CellStartIndex, and save to an output path.
 * ExportRoleData instead writes a header row plus data rows and overwrites its own source file.
 * ReadExcelData first fills each ExcelTable.TableData from the sheet's unlocked cells. It then
 * turns each captured row into one SQL string, with field lists from ImportAndExport and a role
 * from DA_Authority.
 */
using System;
using System.Data;
using System.IO;
using LANBEREX.DORTELOR.Entity;
using NPOI.HSSF.UserModel;
using System.Collections.Generic;
using System.Web;
using System.Text;
using LANBEREX.DORTELOR.DA;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.Util;
using NPOI;

public partial class ExcelHelper
{
    public ExcelHelper()
    {
    }
    /// <summary>
    /// Writes dt into the named sheet of the workbook at path, with column names in row 0 and data
    /// from row 1, then saves over that same file; the sheet must already exist.
    /// </summary>
    public static void ExportRoleData(string path, string sheetName, DataTable dt)
    {
        HSSFWorkbook hssfworkbook;
        // The whole workbook is read into memory and this read stream is disposed before the same
        // path is reopened for writing below.
        using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            hssfworkbook = new HSSFWorkbook(file);
        }

        HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheet(sheetName);
        // CreateRow replaces any existing first row, so template content in row 0 is lost and only
        // the column headers remain there.
        HSSFRow headerRow = (HSSFRow)sheet.CreateRow(0);

        HSSFCellStyle headerStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        headerStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
        HSSFFont headerFont = (HSSFFont)hssfworkbook.CreateFont();
        headerFont.FontHeightInPoints = 10;
        headerFont.Boldweight = 700;
        headerStyle.SetFont(headerFont);

        int clowcount = dt.Columns.Count;
        foreach (DataColumn column in dt.Columns)
        {
            // Each header cell gets the shared bold, centred style; the width 50 * 160 = 8000 is
            // in NPOI's 1/256-character units, about 31 characters.
            headerRow.CreateCell(column.Ordinal).SetCellValue(column.ColumnName);
            headerRow.GetCell(column.Ordinal).CellStyle = headerStyle;
            //设置列宽  
            sheet.SetColumnWidth(column.Ordinal, (50 * 160));
        }

        HSSFRow DataRow;

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Data row i goes to sheet row i + 1 because row 0 holds the headers; existing rows
            // and cells are reused so their formatting stays.
            DataRow = (HSSFRow)sheet.GetRow(i + 1);
            if (DataRow == null)
            {
                DataRow = (HSSFRow)sheet.CreateRow(i + 1);
            }

            for (int j = 0; j < dt.Columns.Count; j++)
            {
                // Every value is stored as text via ToString, so numbers and dates are not typed
                // as numeric cells here; a DBNull gives an empty string.
                string CellText = dt.Rows[i][j].ToString();
                HSSFCell Cell = (HSSFCell)DataRow.GetCell(j);
                if (Cell == null)
                {
                    Cell = (HSSFCell)DataRow.CreateCell(j);
                }
                Cell.SetCellValue(CellText);
            }
        }
        using (MemoryStream stream = new MemoryStream())
        {
            // FileMode.Create truncates the source file, so the saved workbook fully replaces the
            // one read at the start.
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                hssfworkbook.Write(file);
            }
        }
    }
    /// <summary>
    /// 模板导出
    /// </summary>
    /// <param name="rootPath"></param>
    /// <param name="sheetName"></param>
    /// <param name="excelTable"></param>
    public static void ExportExcelData(string rootPath, string sheetName, List<ExcelTable> excelTable)
    {
        HSSFWorkbook hssfworkbook; //创建一个Excel文件
        // The template file and the sheet both take their name from sheetName, so the template
        // must contain a sheet of the same name as the file.
        using (FileStream file = new FileStream(rootPath + "/ExcelTemplate/" + sheetName + ".xls", FileMode.Open, FileAccess.Read))
        {
            hssfworkbook = new HSSFWorkbook(file);
        }

        HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheet(sheetName); //HSSFSheet对象来指向某个sheet     
        for (int i = 0; i < excelTable.Count; i++)
        {
            ExcelTable table = excelTable[i];
            for (int row = 0; row < table.TableData.Rows.Count; row++)
            {
                // RowStartIndex and CellStartIndex are 1-based; for example, RowStartIndex 5 and
                // CellStartIndex 2 put the first value at row index 4, column index 1, which is
                // cell B5.
                HSSFRow hr = (HSSFRow)sheet.GetRow(table.RowStartIndex + row - 1);
                if (hr == null)
                {
                    hr = (HSSFRow)sheet.CreateRow(table.RowStartIndex + row - 1);
                }
                for (int cell = 0; cell < table.TableData.Columns.Count; cell++)
                {
                    string CellText = table.TableData.Rows[row][cell].ToString();
                    HSSFCell hc = (HSSFCell)hr.GetCell(table.CellStartIndex + cell - 1);
                    if (hc == null)
                    {
                        hc = (HSSFCell)hr.CreateCell(table.CellStartIndex + cell - 1);
                    }
                    try
                    {
                        // Text starting with "0" but not "0." stays a string so leading zeros
                        // survive; for example, "007" stays "007", and "0" itself is also stored
                        // as text.
                        if (CellText.StartsWith("0") && !CellText.StartsWith("0."))
                        {
                            hc.SetCellValue(CellText);
                        }
                        else
                        {
                            // Other values are tried as doubles; if the conversion throws, the
                            // catch below stores the text instead.
                            hc.SetCellValue(Convert.ToDouble(CellText));
                        }
                    }
                    catch (Exception e)
                    {
                        // Blank text fails the double conversion and is skipped here, so a DBNull
                        // or empty value leaves the template cell's existing content unchanged.
                        if (CellText.Trim() != "")
                        {
                            hc.SetCellValue(CellText);
                        }
                    }


                }
            }
        }
        // Formulas in the template are flagged for recalculation so that they reflect the newly
        // written values when the file is opened.
        sheet.ForceFormulaRecalculation = true;
        // Output goes to ExcelTemplate/Down under rootPath with the template's file name, so the
        // template itself is never modified.
        using (System.IO.FileStream file = new FileStream(rootPath + "/ExcelTemplate/Down/" + sheetName + ".xls", FileMode.Create))
        {
            try
            {
                hssfworkbook.Write(file);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                file.Close();
            }
        }
    }
    /// <summary>
    /// 模板导出(表名)
    /// </summary>
    /// <param name="rootPath"></param>
    /// <param name="tablename"></param>
    /// <param name="excelTable"></param>
    /// <param name="sheetName"></param>
    public static void ExportExcelData(string rootPath, string tablename, List<ExcelTable> excelTable, string sheetName)
    {
        // Same filling as the overload above, except that tablename picks the template and output
        // file while sheetName picks the sheet inside it.
        HSSFWorkbook hssfworkbook; //创建一个Excel文件
        using (FileStream file = new FileStream(rootPath + "/ExcelTemplate/" + tablename + ".xls", FileMode.Open, FileAccess.Read))
        {
            hssfworkbook = new HSSFWorkbook(file);
        }

        HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheet(sheetName); //HSSFSheet对象来指向某个sheet      
        for (int i = 0; i < excelTable.Count; i++)
        {
            ExcelTable table = excelTable[i];
            for (int row = 0; row < table.TableData.Rows.Count; row++)
            {
                HSSFRow hr = (HSSFRow)sheet.GetRow(table.RowStartIndex + row - 1);
                if (hr == null)
                {
                    hr = (HSSFRow)sheet.CreateRow(table.RowStartIndex + row - 1);
                }
                for (int cell = 0; cell < table.TableData.Columns.Count; cell++)
                {
                    string CellText = table.TableData.Rows[row][cell].ToString();
                    HSSFCell hc = (HSSFCell)hr.GetCell(table.CellStartIndex + cell - 1);
                    if (hc == null)
                    {
                        hc = (HSSFCell)hr.CreateCell(table.CellStartIndex + cell - 1);
                    }
                    try
                    {
                        if (CellText.StartsWith("0") && !CellText.StartsWith("0."))
                        {
                            hc.SetCellValue(CellText);
                        }
                        else
                        {
                            hc.SetCellValue(Convert.ToDouble(CellText));
                        }
                    }
                    catch (Exception e)
                    {
                        if (CellText.Trim() != "")
                        {
                            hc.SetCellValue(CellText);
                        }
                    }


                }
            }
        }
        sheet.ForceFormulaRecalculation = true;
        using (System.IO.FileStream file = new FileStream(rootPath + "/ExcelTemplate/Down/" + tablename + ".xls", FileMode.Create))
        {
            try
            {
                hssfworkbook.Write(file);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                file.Close();
            }
        }
    }

    /// <summary>
    /// 汇总(表名)
    /// </summary>
    /// <param name="rootPath"></param>
    /// <param name="tablename"></param>
    /// <param name="excelTable"></param>
    /// <param name="sheetName"></param>
    public static void ExportHuiZongExcelData(string rootPath, string tablename, List<ExcelTable> excelTable, string sheetName)
    {
        // Same filling as ExportExcelData by table name, but the result is written under
        // UpLoad/Excel instead of ExcelTemplate/Down.
        HSSFWorkbook hssfworkbook; //创建一个Excel文件
        using (FileStream file = new FileStream(rootPath + "/ExcelTemplate/" + tablename + ".xls", FileMode.Open, FileAccess.Read))
        {
            hssfworkbook = new HSSFWorkbook(file);
        }

        HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheet(sheetName); //HSSFSheet对象来指向某个sheet    
        for (int i = 0; i < excelTable.Count; i++)
        {
            ExcelTable table = excelTable[i];
            for (int row = 0; row < table.TableData.Rows.Count; row++)
            {
                HSSFRow hr = (HSSFRow)sheet.GetRow(table.RowStartIndex + row - 1);
                if (hr == null)
                {
                    hr = (HSSFRow)sheet.CreateRow(table.RowStartIndex + row - 1);
                }
                for (int cell = 0; cell < table.TableData.Columns.Count; cell++)
                {
                    string CellText = table.TableData.Rows[row][cell].ToString();
                    HSSFCell hc = (HSSFCell)hr.GetCell(table.CellStartIndex + cell - 1);
                    if (hc == null)
                    {
                        hc = (HSSFCell)hr.CreateCell(table.CellStartIndex + cell - 1);
                    }
                    try
                    {
                        if (CellText.StartsWith("0") && !CellText.StartsWith("0."))
                        {
                            hc.SetCellValue(CellText);
                        }
                        else
                        {
                            hc.SetCellValue(Convert.ToDouble(CellText));
                        }
                    }
                    catch (Exception e)
                    {
                        if (CellText.Trim() != "")
                        {
                            hc.SetCellValue(CellText);
                        }
                    }


                }
            }
        }
        sheet.ForceFormulaRecalculation = true;
        using (System.IO.FileStream file = new FileStream(rootPath + "/UpLoad/Excel/" + tablename + ".xls", FileMode.Create))
        {
            try
            {
                hssfworkbook.Write(file);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                file.Close();
            }
        }
    }

    /// <summary>
    /// Excel数据写入数据库
    /// </summary>
    /// <param name="rootPath"></param>
    /// <param name="sheetName"></param>
    /// <param name="excelTable"></param>
    /// <param name="SchoolID"></param>
    /// <param name="year"></param>
    /// <param name="userid"></param>
    /// <returns></returns>
    public static List<string> ReadExcelData(string rootPath, string sheetName, List<ExcelTable> excelTable, string SchoolID, string year, string userid)
    {
        HSSFWorkbook hssfworkbook;
        // Here rootPath is the full path of the workbook to read, not a root folder as in the
        // export methods.
        using (FileStream file = new FileStream(rootPath, FileMode.Open, FileAccess.Read))
        {
            hssfworkbook = new HSSFWorkbook(file);
        }
        HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheet(sheetName); //HSSFSheet对象来指向某个sheet

        for (int i = 0; i < excelTable.Count; i++)
        {
            ExcelTable table = excelTable[i]; //读取的表数据
            // One untyped column is added per expected cell; a TableData passed in with existing
            // columns keeps them and gets CellCount more.
            for (int j = 0; j < table.CellCount; j++)//建一个空表 准备输入
            {
                if (table.TableData == null)
                {
                    table.TableData = new DataTable();
                }
                table.TableData.Columns.Add();
            }
            // RowCount is an exclusive bound on the 1-based row number; 0 or -1 uses the default
            // bound instead, and a non-empty row ends reading earlier anyway.
            int rowLen = 655360;
            if (table.RowCount != 0 && table.RowCount != -1)
            {
                rowLen = table.RowCount;
            }
            for (int rowi = table.RowStartIndex; rowi < rowLen; rowi++)//按行读取
            {
                // A row missing from the sheet is skipped without ending the scan, unlike a
                // present row with no captured value.
                if (sheet.GetRow(rowi - 1) == null)
                {
                    continue;
                }
                bool isEquipment = false; //是否读取到数据

                DataRow dr = table.TableData.NewRow();
                // Columns run from CellStartIndex for CellCount cells, 1-based, and map to
                // DataTable columns from 0; for example, CellStartIndex 3 reads sheet columns C, D
                // and E into columns 0, 1 and 2.
                for (int celli = table.CellStartIndex; celli < table.CellCount + table.CellStartIndex; celli++)//按列读取
                {

                    HSSFCell excelcell = (HSSFCell)sheet.GetRow(rowi - 1).GetCell(celli - 1);
                    if (excelcell != null)
                    {
                        // Only unlocked cells are read; locked or absent cells leave that column
                        // as DBNull, which later becomes an empty string in the SQL.
                        if (excelcell.CellStyle.IsLocked == false)//如果该单元格没有锁定
                        {
                            string value = "";
                            try
                            {
                                // Single quotes are doubled so that the value can be placed inside
                                // a quoted SQL literal below.
                                value = (excelcell.ToString()).Replace("'", "''");
                            }
                            catch
                            {
                            }
                            dr[celli - table.CellStartIndex] = value;
                            if (value != "")
                            {
                                isEquipment = true;
                            }
                        }
                    }
                }
                // The first present row whose unlocked cells are all empty ends reading for this
                // table, so rows after it are ignored.
                if (!isEquipment)
                {
                    break;
                }
                table.TableData.Rows.Add(dr);
            }
        }
        List<string> StringSql = new List<string>();
        for (int tableID = 0; tableID < excelTable.Count; tableID++)//按建立的表数量循环
        {
            ExcelTable table = excelTable[tableID];
            //获得数据添加内部数据
            string role = new LANBEREX.DORTELOR.DA.DA_Authority().getRoleByTableName(table.TableName);
            #region 写入学生数据
            bool isxuhao = false;
            bool isSchoolwh = false;
            string filed = "";

            // The field list comes from getTableField with ",[录入人]" removed, because that column
            // is appended separately with userid.
            filed = new ImportAndExport().getTableField(table.TableName, "admin").Replace(",[录入人]", "");
            // [序号] is dropped only when it leads the list, and then the first captured column is
            // skipped when values are written.
            if (filed.IndexOf("[序号]") == 0)
            {
                isxuhao = true;
                filed = filed.Replace("[序号],", "");
            }
            // When the table's field list has [学校代码], it is removed here so that it is not listed
            // twice next to the fixed one below.
            if (filed.IndexOf("[学校代码]") > -1)
            {
                isSchoolwh = true;
                filed = filed.Replace("[学校代码],", "");
            }
            filed = new ImportAndExport().ReplaceField(table.TableName, filed);

            for (int rowi = 0; rowi < table.TableData.Rows.Count; rowi++)
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append(" INSERT Into " + table.TableName);
                // The column list always starts with [学校代码] and ends with 角色, 学年 and [录入人], with
                // the remaining fields in between.
                SQL.Append(" ([学校代码]," + filed);

                // In this case no SchoolID literal is written, so the first written data value
                // fills [学校代码].
                if (isSchoolwh)
                {
                    SQL.Append(",角色,学年,[录入人] ) VALUES ( ");
                }
                else
                {
                    // Otherwise SchoolID, quote-escaped and with null treated as empty, supplies
                    // [学校代码] before the data values.
                    SQL.Append(",角色,学年 ,[录入人]) VALUES ( '" + (SchoolID ?? "").Replace("'", "''") + "',"); //所有表都需要把学校代码填进去
                }
                for (int celli = (isxuhao ? 1 : 0); celli < table.TableData.Columns.Count; celli++)//按列写入
                {
                    // Every value except the last column is followed by a comma, so the closing
                    // role, year and user values can be appended with their own leading comma.
                    if (table.TableData.Columns.Count - 1 != celli)
                    {
                        SQL.Append("'" + table.TableData.Rows[rowi][celli].ToString() + "',");
                    }
                    else
                    {
                        SQL.Append("'" + table.TableData.Rows[rowi][celli].ToString() + "'");
                    }
                }
                // The statement ends with the role from getRoleByTableName, then year and userid,
                // each quote-escaped with null as empty, and one statement per captured row is
                // collected.
                SQL.Append(",'" + role + "','" + (year ?? "").Replace("'", "''") + "','" + (userid ?? "").Replace("'", "''") + "');");
                StringSql.Add(SQL.ToString());
            }
            #endregion
        }
        // The statements are only returned here; they are not executed in this method.
        return StringSql;
    }
}
