/*
 * Fills a per-form .xls template with the data of several ExcelTable blocks, each placed at its
 * own start row and column. The filled workbook is saved under UpLoad/Excel, one file per form.
 * Blank values leave the template's cells as they were.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LANBEREX.DORTELOR.Entity;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

/// <summary>
/// 网络版填报包 (NorlaVan 导出类型 2): 一个表单一个 .xls
/// </summary>
public partial class ExcelHelper
{
    /// <summary>
    /// 把各 ExcelTable 的数据写入模板 {rootPath}/ExcelTemplate/{tablename}.xls 的工作表 sheetName,
    /// 另存为 {rootPath}/UpLoad/Excel/{saveFile}.xls
    /// </summary>
    public static void ExportHuiZongExcelData(string rootPath, string tablename, List<ExcelTable> excelTable, string sheetName, string saveFile)
    {
        HSSFWorkbook hssfworkbook;
        using (FileStream file = new FileStream(rootPath + "/ExcelTemplate/" + tablename + ".xls", FileMode.Open, FileAccess.Read))
        {
            hssfworkbook = new HSSFWorkbook(file);
        }
        ISheet sheet = hssfworkbook.GetSheet(sheetName);
        foreach (ExcelTable table in excelTable)
        {
            for (int row = 0; row < table.TableData.Rows.Count; row++)
            {
                // RowStartIndex and CellStartIndex are one-based, hence the -1: a RowStartIndex of
                // 5 puts the first data row at sheet row index 4, the fifth row.
                IRow hr = sheet.GetRow(table.RowStartIndex + row - 1) ?? sheet.CreateRow(table.RowStartIndex + row - 1);
                for (int cell = 0; cell < table.TableData.Columns.Count; cell++)
                {
                    string cellText = table.TableData.Rows[row][cell].ToString();
                    ICell hc = hr.GetCell(table.CellStartIndex + cell - 1) ?? hr.CreateCell(table.CellStartIndex + cell - 1);
                    double number;
                    // Text that parses as a number becomes a numeric cell unless it starts with 0
                    // and not 0., so 0012 stays text while 0.5 becomes a number. Blank text is not
                    // written at all.
                    if ((!cellText.StartsWith("0") || cellText.StartsWith("0.")) && double.TryParse(cellText, out number))
                        hc.SetCellValue(number);
                    else if (cellText.Trim() != "")
                        hc.SetCellValue(cellText);
                }
            }
        }
        // Formulas in the template are recalculated when the file is opened, so totals follow the
        // filled values.
        sheet.ForceFormulaRecalculation = true;
        string dir = rootPath + "/UpLoad/Excel/";
        Directory.CreateDirectory(dir);
        using (FileStream file = new FileStream(dir + saveFile + ".xls", FileMode.Create))
        {
            hssfworkbook.Write(file);
        }
    }
}
