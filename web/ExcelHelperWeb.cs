/*
 * Excel helpers tied to the current web request. Import returns the first sheet of a file read
 * through DA_BaseManagerDA. ExportByWeb builds an .xls in memory and sends it as a download,
 * ending the response.
 */
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using LANBEREX.DORTELOR.DA;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

/// <summary>
/// Excel 导入(读第一个工作表)与导出到浏览器
/// </summary>
public partial class ExcelHelper
{
    /// <summary>
    /// 读取 Excel 文件(.xls/.xlsx)的第一个工作表: 第一行为列名, 其余为数据
    /// </summary>
    public static DataTable Import(string path)
    {
        DataSet ds = new DA_BaseManagerDA().Get_DataSetByPath(path, null, "");
        // A file with no readable sheet gives an empty table, not null.
        return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
    }

    /// <summary>
    /// 将数据表导出为 .xls 文件(第一行为列名), 作为附件 fileName 发送到浏览器
    /// </summary>
    public static void ExportByWeb(DataTable dt, string headerText, string fileName)
    {
        HSSFWorkbook workbook = new HSSFWorkbook();
        // headerText names the sheet; Sheet1 is used when it is null or empty.
        ISheet sheet = workbook.CreateSheet(string.IsNullOrEmpty(headerText) ? "Sheet1" : headerText);
        IRow header = sheet.CreateRow(0);
        for (int j = 0; j < dt.Columns.Count; j++)
            header.CreateCell(j).SetCellValue(dt.Columns[j].ColumnName);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            IRow row = sheet.CreateRow(i + 1);
            for (int j = 0; j < dt.Columns.Count; j++)
                row.CreateCell(j).SetCellValue(dt.Rows[i][j].ToString());
        }
        HttpResponse response = HttpContext.Current.Response;
        using (MemoryStream ms = new MemoryStream())
        {
            workbook.Write(ms);
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            // The file name is URL-encoded as UTF-8 so non-ASCII names survive in the header.
            response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
            response.BinaryWrite(ms.ToArray());
        }
        // Response.End stops the page so no page markup follows the file bytes.
        response.End();
    }
}
