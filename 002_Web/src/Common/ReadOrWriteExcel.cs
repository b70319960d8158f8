using System.Data;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ExcelHelp
{
    /// <summary>
    /// 读入一个 Excel 文件(.xls/.xlsx), 写入数据后另存
    /// </summary>
    public class ReadOrWriteExcel
    {
        private IWorkbook workbook;

        public ReadOrWriteExcel(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                workbook = WorkbookFactory.Create(fs);
            }
        }

        /// <summary>
        /// 把数据表的行(不含列名)写入工作表 sheetName, 从单元格 startCell (如 A2) 起; 没有该工作表时新建
        /// </summary>
        public void BeginWrite(DataTable dt, string sheetName, string startCell)
        {
            ISheet sheet = workbook.GetSheet(sheetName) ?? workbook.CreateSheet(sheetName);
            CellReference start = new CellReference(startCell);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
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
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
