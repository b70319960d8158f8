/*
 * Runs one pending Excel export. Main reads the first UserExcelPort row (ExcelType, FilePath,
 * UserID), and EnableButton then repeats one export step every 4 seconds until the matching
 * pending list is empty. Types "1" and "3" load a template, pass one form's table per pass to
 * BeginWrite, and call SavePath under ServerPath/UpLoad once no forms remain. Type "2" exports one
 * table per pass through ExcelHelper and finally zips UpLoad/Excel. State is shared through static
 * fields, so getValue has to run before the form steps, since it sets schoolID, year and rd. A
 * finished export of any type ends with "delete from UserExcelPort".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;
using LANBEREX.DORTELOR.Entity;
using ICSharpCode.SharpZipLib.Zip;
using System.IO.Compression;
using LANBEREX.Common;
using ExcelHelp;

namespace NorlaVan
{
    public class Program
    {
        /// <summary>
        /// Set by getValue to the template download folder and by getExcelWangluo to ServerPath;
        /// only getExcelWangluo passes it on, to ExcelHelper.
        /// </summary>
        private static string path = string.Empty;
        private static string serPath = string.Empty;
        /// <summary>
        /// Form lists, export data and the SQL update strings all go through this one shared
        /// instance.
        /// </summary>
        private static ImportAndExport importAndExport = new ImportAndExport();
        private static ReadOrWriteExcel rd = null;
        /// <summary>
        /// Shared instance for the view counts and the department ID lookups; getExcelWangluo also
        /// creates locals of the same type.
        /// </summary>
        private static DA_TwoDepartemt TwoDepartemtBL = new DA_TwoDepartemt();
        /// <summary>
        /// Raw current-school string in the form "schoolID,year"; getValue and getExcelWangluo
        /// split it on the comma.
        /// </summary>
        private static string currentSchoolInfo = string.Empty;
        /// <summary>
        /// schoolID and year fill the 学校代码 and 学年 filters of every export query, and schoolID fills
        /// the school part of the output file names; both stay empty until a school string is read.
        /// </summary>
        private static string schoolID = string.Empty;
        private static string year = string.Empty;
        /// <summary>
        /// Taken from UserExcelPort. It is passed to getDA_FormInfoListByUserID and is the text
        /// stripped from ExcelImportUserID once a form is handled.
        /// </summary>
        private static string UserID = string.Empty;
        /// <summary>
        /// Root folder from the FilePath column; templates are read from its ExcelTemplate folder
        /// and results are written under its UpLoad folder.
        /// </summary>
        private static string ServerPath = string.Empty;
        private static Thread thread = null;
        /// <summary>
        /// Export mode from UserExcelPort: "1" single table, "2" package, "3" 2019 template; any
        /// other value makes Main return without doing any work.
        /// </summary>
        private static string ExcelType = string.Empty;
        /// <summary>
        /// log4net logger named after Program, resolved through reflection when the class is
        /// initialised.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Exceptions that escape the export steps end up in the catch below, so a failed run
        /// simply ends the process after printing the message.
        /// </summary>
        static void Main(string[] args)
        {
            Result result = new Result();
            try
            {
                DataSet userExcelList = importAndExport.GetUserExcelPort("UserExcelPort");
                // Only the first row counts, even if more requests are waiting; a null DataSet or
                // an empty first table leaves the program with nothing to do.
                if (userExcelList != null && userExcelList.Tables[0].Rows.Count > 0)
                {
                    ExcelType = userExcelList.Tables[0].Rows[0]["ExcelType"].ToString();
                    ServerPath = userExcelList.Tables[0].Rows[0]["FilePath"].ToString();
                    UserID = userExcelList.Tables[0].Rows[0]["UserID"].ToString();
                    // The old output file is removed first, then the template is loaded, then the
                    // polling loop starts; CreateFile calls deleteFile again right before saving.
                    if (ExcelType == "1")//导出单表
                    {
                        deleteFile();
                        getValue("XXXXX_YYYY_状态数据 V2.19a001.xlsm");
                        EnableButton();
                    }
                    else if (ExcelType == "2")//导出填报包
                    {
                        // Package mode loads no template here; getExcelWangluo reads the current
                        // school itself on each pass.
                        EnableButton();
                    }
                    else if (ExcelType == "3")//2019版导出
                    {
                        // Same order as type "1", but with the 2019 output name and template.
                        deleteQLFile();
                        getValue("2019导出版.xlsx");
                        EnableButton();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only printed with the prefix "加载", not logged, and Main then returns.
                Console.WriteLine("加载" + ex.Message);
            }
        }
        #region 启动执行
        /// <summary>
        /// Loops until the pending list for the current mode is empty, sleeping 4000 ms between
        /// passes. Each pass handles at most one form or table (row 0 of its list), so a list of n
        /// entries takes about n passes. For modes "1" and "3", the step itself has already saved
        /// the workbook by the time this check first sees an empty list.
        /// </summary>
        private static void EnableButton()
        {
            while (true)
            {
                if (ExcelType == "1")
                {
                    getOneTalelist();
                    // An empty list means every form has been handed over; the getOneTalelist call
                    // just before has, in that same pass, already run CreateFile.
                    if (importAndExport.getDA_FormInfoListByUserID(UserID).Rows.Count == 0 || importAndExport.getDA_FormInfoListByUserID(UserID) == null)
                    {
                        Console.WriteLine("执行完成");
                        return;
                    }
                }
                else if (ExcelType == "2")
                {
                    getExcelWangluo();
                    if (importAndExport.getImportTotalList().Rows.Count == 0 || importAndExport.getImportTotalList() == null)
                    {
                        // The folder is zipped only after the last table. The zip name is today's
                        // date as yyyy-MM-dd, then "_WLB_", then the schoolID last read by
                        // getExcelWangluo; school S1 gives <date>_WLB_S1.zip.
                        string zipPath = ServerPath + "/UpLoad/Excel/";
                        if (!System.IO.Directory.Exists(zipPath))
                        {
                            System.IO.Directory.CreateDirectory(zipPath);
                        }
                        string zipName = System.DateTime.Now.ToString("yyyy-MM-dd") + "_WLB_" + schoolID + ".zip";
                        // The archive is written into the same folder that it compresses.
                        WinZipHelper.ZipFile(zipPath, zipPath + zipName);
                        string updataSql = "delete from UserExcelPort";//压缩包写完后才结束导出, 页面此后才提供下载
                        importAndExport.updatauserexcelstate(updataSql);
                        Console.WriteLine("执行完成");
                        return;
                    }
                }
                else if (ExcelType == "3")
                {
                    getQLBTalelist();
                    if (importAndExport.getDA_FormInfoListByUserID(UserID).Rows.Count == 0 || importAndExport.getDA_FormInfoListByUserID(UserID) == null)
                    {
                        Console.WriteLine("执行完成");
                        return;
                    }
                }
                // The pause also applies after a pass that found nothing to export.
                Thread.Sleep(4000);
            }
        }
        #endregion
        #region 赋值
        /// <summary>
        /// Sets path and, when a current school exists, sets schoolID, year and rd; with an empty
        /// school string those three keep their earlier values. The string is split on commas, so
        /// "S1,Y1" gives schoolID "S1" and year "Y1". A string without a comma throws at index 1,
        /// and the exception reaches Main's catch.
        /// </summary>
        private static void getValue(string filename)
        {

            path = ServerPath + "/ExcelTemplate/Down/";
            currentSchoolInfo = importAndExport.getCurrentSchool();//获取当前学校
            if (!string.IsNullOrEmpty(currentSchoolInfo))
            {
                schoolID = currentSchoolInfo.Split(',')[0];//学校ID
                year = currentSchoolInfo.Split(',')[1];//学年
                string modelPath = ServerPath + "/ExcelTemplate/" + filename;
                // The template path is ServerPath/ExcelTemplate/ plus the given file name; type
                // "3", for example, reads ServerPath/ExcelTemplate/2019导出版.xlsx.
                rd = new ReadOrWriteExcel(modelPath);
            }
        }
        #endregion
        #region 单表导出-读取一套表

        /// <summary>
        /// Handles only the first row of the user's pending form list. It fetches that form's data
        /// for the current school and year, reshapes some tables, and passes the result to
        /// BeginWrite at the form's start cell. The form's ExcelImportUserID is updated whether the
        /// write succeeds or throws. If the list is then empty, CreateFile saves the workbook in
        /// this same pass.
        /// </summary>
        private static void getOneTalelist()
        {
            DataTable dtonelist = importAndExport.getDA_FormInfoListByUserID(UserID);
            if (dtonelist.Rows.Count > 0 && dtonelist != null)
            {
                string enttime = DateTime.Now.ToString();
                string tablename = dtonelist.Rows[0]["表单名称"].ToString().Trim();
                string sheetName = dtonelist.Rows[0]["SheelName"].ToString().Trim();
                // RowStartIndex and CellStartIndex must parse as integers; a bad value makes
                // int.Parse throw here, outside the try, so the error goes up to Main.
                int rowstart = int.Parse(dtonelist.Rows[0]["RowStartIndex"].ToString());
                int cellstart = int.Parse(dtonelist.Rows[0]["CellStartIndex"].ToString());
                string againType = dtonelist.Rows[0]["表单类型"].ToString();
                string id = dtonelist.Rows[0]["ID"].ToString();
                // Removes the text ","+UserID from this form's ExcelImportUserID. With UserID "7"
                // and ID "12", the tail reads
                // replace(convert(varchar(max),ExcelImportUserID),',7','') where ID='12'. Single
                // quotes are doubled so the values stay inside their SQL literals.
                string updataSql = "update DA_FormInfo set ExcelImportUserID=replace(convert(varchar(max),ExcelImportUserID),',"
                + UserID.Replace("'", "''") + "','')" + "  where ID='" + id.Replace("'", "''") + "'";
                try
                {
                   
                        // Form type "0" passes " top 1 " as the row limit; every other type passes
                        // an empty string.
                        string topType = string.Empty;
                        if (againType == "0")
                        {
                            topType = " top 1 ";
                        }

                        // Arguments: row limit, the form's table name, a filter on 学校代码 and 学年
                        // with quotes doubled, "admin", and an empty sort; getExcelWangluo calls
                        // the same method with "user" and an optional sort.
                        DataTable dt = importAndExport.getExportData(topType, dtonelist.Rows[0]["表单名称"].ToString(), " 学校代码='" + schoolID.Replace("'", "''") + "' and 学年='" + year.Replace("'", "''") + "'", "admin", "");
                        string ddtt = DateTime.Now.ToString();
                        string sheelnames = DateTime.Now.ToString() + "*" + tablename + "-" + sheetName;
                        // The start position for BeginWrite is this string followed by rowstart;
                        // if it returns "C" and rowstart is 5, the position is "C5".
                        string baseChar = rd.getZiMu(cellstart);
                        switch (tablename)
                        {
                            // None of the four view queries depends on the row index, so every row
                            // gets the same four values; a view that returns null or no rows
                            // leaves its column unchanged.
                            case "当年专业变动情况":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        DataSet schoolCount = TwoDepartemtBL.getViewList("View_专业设置数不含方向");
                                        DataSet numberCount = TwoDepartemtBL.getViewList("View_招生专业数不含方向");
                                        DataSet addMajor = TwoDepartemtBL.getViewList("View_新增专业不含方向");
                                        DataSet stopMajor = TwoDepartemtBL.getViewList("View_停招专业不含方向");
                                        if (schoolCount != null && schoolCount.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["专业设置数（不含方向）"] = schoolCount.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                        if (numberCount != null && numberCount.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["招生专业数（不含方向）"] = numberCount.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                        if (addMajor != null && addMajor.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["新增专业数（不含方向）"] = addMajor.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                        if (stopMajor != null && stopMajor.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["停招专业数（不含方向）"] = stopMajor.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                    }
                                    break;
                                }
                            // Merges the event name into the project name as 项目名称（赛项名称). For
                            // example, "A" and "B" become "A（B)". The 赛项名称 column is then dropped,
                            // leaving the table one column narrower.
                            case "学生获奖情况":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        dt.Rows[i]["项目名称"] = dt.Rows[i]["项目名称"].ToString() + "（" + dt.Rows[i]["赛项名称"].ToString() + ")";
                                    }
                                    dt.Columns.Remove("赛项名称");
                                    break;
                                }
                            // Moves the five fields to the end of the table. Six columns are
                            // appended and filled, with 在研课题到款金额 copied into both zzjxyj1 and
                            // zzjxyj2, and the five source columns are removed. The table gains
                            // one column net, so [..., 在研课题到款金额, …, 合作情况, X] becomes [..., X,
                            // zzjxyj1 … zzjxyj6].
                            case "专职教学研究人员基本情况":
                                {
                                    dt.Columns.Add("zzjxyj1");
                                    dt.Columns.Add("zzjxyj2");
                                    dt.Columns.Add("zzjxyj3");
                                    dt.Columns.Add("zzjxyj4");
                                    dt.Columns.Add("zzjxyj5");
                                    dt.Columns.Add("zzjxyj6");

                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        dt.Rows[i]["zzjxyj1"] = dt.Rows[i]["在研课题到款金额"].ToString();
                                        dt.Rows[i]["zzjxyj2"] = dt.Rows[i]["在研课题到款金额"].ToString();
                                        dt.Rows[i]["zzjxyj3"] = dt.Rows[i]["在研课题完成人顺序"].ToString();
                                        dt.Rows[i]["zzjxyj4"] = dt.Rows[i]["教研成果数量"].ToString();
                                        dt.Rows[i]["zzjxyj5"] = dt.Rows[i]["最高等级"].ToString();
                                        dt.Rows[i]["zzjxyj6"] = dt.Rows[i]["合作情况"].ToString();
                                    }
                                    dt.Columns.Remove("在研课题到款金额");
                                    dt.Columns.Remove("在研课题完成人顺序");
                                    dt.Columns.Remove("教研成果数量");
                                    dt.Columns.Remove("最高等级");
                                    dt.Columns.Remove("合作情况");
                                    break;
                                }
                        }
                        // Maps platform sheet names to the template's sheet names. Several names
                        // share one target, the first case keeps its name unchanged, and any name
                        // not listed is used as it is.
                        switch (sheetName)
                        {
                            case "A7-5-1产学合作表基本情况":
                                sheetName = "A7-5-1产学合作表基本情况"; break;
                            case "A10-1-1在校生信息表":
                                sheetName = "A10-1在校生信息表"; break;
                            case "A10-1-2在校生就业情况":
                                sheetName = "A10-2在校生就业情况表"; break;
                            case "平台未尽事宜有关说明":
                                sheetName = "A12补充说明"; break;
                            case "补充2019-2020学年开设专业":
                            case "A11-5补充2017年9月后开设专业":
                                sheetName = "A11-5补充当年9月后开设专业";
                                break;
                            case "A11-6补充2017年9月后入学新生信息":
                            case "补充2019年9月后入学新生信息":
                                sheetName = "A11-6补充当年9月后入学新生信息"; break;
                        }
                        // The form's update only runs after BeginWrite returns; if it throws, the
                        // catch below runs the same update.
                        rd.BeginWrite(dt, sheetName, baseChar + rowstart);
                        importAndExport.updatauserexcelstate(updataSql);
                   
                }
                catch (Exception ex)
                {
                    // On failure the form is updated just as on success. The message goes to the
                    // console with the prefix "导出" and to the log at both Error and Info level.
                    importAndExport.updatauserexcelstate(updataSql);
                    Console.WriteLine("导出" + ex.Message);
                    log.Error(ex.Message);
                    log.Info(ex.Message);

                }
            }
            // This check comes after the form's update, so the pass that handles the last form
            // also saves the workbook.
            if (importAndExport.getDA_FormInfoListByUserID(UserID).Rows.Count == 0 || importAndExport.getDA_FormInfoListByUserID(UserID) == null)
            {
                CreateFile();
            }
        }
        //当表单为空时导出填报文件
        private static void CreateFile()
        {
            // Saves to a path freshly cleared by deleteFile. A save failure is only logged, and
            // UserExcelPort is cleared either way, which ends the request.
            try
            {
                string savePath = deleteFile();//保存文件的位置
                rd.SavePath(savePath);

            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
            string updataSql = "delete from UserExcelPort";
            importAndExport.updatauserexcelstate(updataSql);
        }

        /// <summary>
        /// Builds ServerPath/UpLoad/&lt;yyyyMMdd&gt;_&lt;schoolID&gt;V2.19.xlsm, creates the UpLoad
        /// folder when it is missing, deletes any existing file with that name, and returns the
        /// full path. Main and CreateFile both call it, and the name depends on schoolID at the
        /// moment of the call.
        /// </summary>
        private static string deleteFile()
        {
            string relativePath = "/UpLoad/";
            string serPath = ServerPath + relativePath;
            string filename = System.DateTime.Now.ToString("yyyyMMdd") + "_" + schoolID + "V2.19.xlsm";
            string savePath = serPath + filename;
            string savePath2 = relativePath + filename;
            if (!System.IO.Directory.Exists(serPath))
            {
                System.IO.Directory.CreateDirectory(serPath);
            }
            if (System.IO.File.Exists(savePath))
            {
                System.IO.File.Delete(savePath);
            }
            return savePath;
        }
        /// <summary>
        /// Same steps as deleteFile, but for &lt;yyyyMMdd&gt;_&lt;schoolID&gt;2019导出版.xlsx, the
        /// name used by type "3".
        /// </summary>
        private static string deleteQLFile()
        {
            string relativePath = "/UpLoad/";
            string serPath = ServerPath + relativePath;
            string filename = System.DateTime.Now.ToString("yyyyMMdd") + "_" + schoolID + "2019导出版.xlsx";
            string savePath = serPath + filename;
            string savePath2 = relativePath + filename;
            if (!System.IO.Directory.Exists(serPath))
            {
                System.IO.Directory.CreateDirectory(serPath);
            }
            if (System.IO.File.Exists(savePath))
            {
                System.IO.File.Delete(savePath);
            }
            return savePath;
        }
        #endregion
        #region 导出网络版
        /// <summary>
        /// Exports one table per call in package mode. It takes the first pending row of
        /// getImportTotalList, reads its catalogue row for the code and display name, and builds
        /// one table per getTableInfoByTableName row, with department IDs swapped for names. The
        /// list then goes to ExcelHelper.ExportHuiZongExcelData. updateImportTotal runs at the end
        /// even after a caught exception, and gets an empty string when the failure came before the
        /// ID was read.
        /// </summary>
        public static void getExcelWangluo()
        {
            string ImportID = string.Empty;
            try
            {
                LANBEREX.DORTELOR.BLL.StringHelper str = new LANBEREX.DORTELOR.BLL.StringHelper();
                DataTable dtTotal = importAndExport.getImportTotalList();

                // With no pending rows nothing is exported, and updateImportTotal still runs with
                // an empty ID.
                if (dtTotal.Rows.Count > 0 && dtTotal != null)
                {
                    ImportID = dtTotal.Rows[0]["ID"].ToString();

                    string tablename = dtTotal.Rows[0]["TableName"].ToString();
                    string sheetName = importAndExport.getSheetNamebyTableName(tablename);
                    string saveFile = string.Empty;
                    // When no catalogue row is found, typeID, typeName, className and saveFile all
                    // stay empty, so the table-info query below runs with an empty name.
                    DataTable dt_class = importAndExport.getListByBiaodan(tablename.ToString());
                    string typeID = string.Empty;
                    string typeName = string.Empty;
                    string className = string.Empty;
                    if (dt_class.Rows.Count > 0)
                    {
                        // Dots in 编号 become dashes and an "A" is prefixed, so "7.6.1" becomes
                        // "A7-6-1"; className and saveFile both start with it.
                        typeID = "A" + dt_class.Rows[0]["编号"].ToString().Replace(".", "-");
                        typeName = dt_class.Rows[0]["tablename"].ToString();
                        className = typeID + " " + typeName;
                        saveFile = typeID + " " + dt_class.Rows[0]["软件显示表单名称"].ToString();
                        // Any display name containing this text is replaced by a fixed name with
                        // ASCII parentheses and no slash.
                        if (saveFile.Contains("志愿者（义工/社工）活动"))
                        {
                            saveFile = typeID + " 志愿者(义工或社工)活动";
                        }
                    }
                    // School and year are read again on every pass, because package mode never
                    // calls getValue.
                    currentSchoolInfo = importAndExport.getCurrentSchool();//获取当前学校
                    path = ServerPath;
                    if (!string.IsNullOrEmpty(currentSchoolInfo))
                    {
                        schoolID = currentSchoolInfo.Split(',')[0];//学校ID
                        year = currentSchoolInfo.Split(',')[1];//学年
                    }

                    DA_TwoDepartemt TwoDepartemtBL = new DA_TwoDepartemt();
                    List<LANBEREX.DORTELOR.Entity.ExcelTable> list = new List<LANBEREX.DORTELOR.Entity.ExcelTable>();
                    // Each row here describes one block of the output: its table name, its start
                    // row and column (the columns ending in 2), and whether to sort.
                    DataTable dtInfo = importAndExport.getTableInfoByTableName(typeName);
                    int x = dtInfo.Rows.Count;
                    for (int j = 0; j < x; j++)
                    {
                        // RowStartIndex2 and CellStartIndex2 must parse as integers; a bad value
                        // throws, aborts the whole table, and is only logged at Info level.
                        int rowStart = int.Parse(dtInfo.Rows[j]["RowStartIndex2"].ToString());//索引为2的位置
                        int cellStart = int.Parse(dtInfo.Rows[j]["CellStartIndex2"].ToString());
                        string order = string.Empty;
                        DataTable dt = new DataTable();
                        string tName = dtInfo.Rows[j]["表单名称"].ToString();
                        string zdPx = string.Empty;
                        string Px = string.Empty;
                        if (dtInfo != null && dtInfo.Rows.Count > 0)
                        {
                            // An 排序 value of "1" passes "排序" as the sort argument; any other value
                            // passes an empty string.
                            zdPx = dtInfo.Rows[j]["排序"].ToString();
                            if (zdPx == "1")
                            {
                                Px = "排序";
                            }
                        }
                        dt = importAndExport.getExportData("", tName, " 学校代码='" + schoolID.Replace("'", "''") + "' and 学年='" + year.Replace("'", "''") + "'", "user", Px);

                        switch (typeName)
                        {
                            case "开设专业":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // IsInt needs at least one digit and nothing else, so "12"
                                        // is looked up while "" or "信息工程系" is kept. A lookup that
                                        // finds no row also keeps the value.
                                        string deptID = dt.Rows[i]["所属系部"].ToString();
                                        if (str.IsInt(deptID))//是id将id转化为名称
                                        {
                                            // A new lookup object is created for every row here,
                                            // while the later cases reuse the method-local
                                            // TwoDepartemtBL, which hides the static field of the
                                            // same name.
                                            DA_TwoDepartemt TwoDeptBll = new DA_TwoDepartemt();
                                            DataSet dbdepart = TwoDeptBll.getDatsetByID(deptID);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["所属系部"] = dbdepart.Tables[0].Rows[0]["二级院系"].ToString();
                                            }
                                        }
                                    }
                                    break;
                                }
                            // These three tables share the department column name, so one loop
                            // converts them all through the 二级院系 lookup.
                            case "校内实践基地":
                            case "校外实践基地":
                            case "应届毕业生信息表":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string deparatId = dt.Rows[i]["二级院系名称"].ToString();
                                        if (str.IsInt(deparatId))//是id将id转化为名称
                                        {
                                            DA_TwoDepartemt TwoDeptBll = new DA_TwoDepartemt();
                                            DataSet dbdepart = TwoDeptBll.getDatsetByID(deparatId);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["二级院系名称"] = dbdepart.Tables[0].Rows[0]["二级院系"].ToString();
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Staff tables read 部门名称 through getBumenDatsetByID instead of the
                            // 二级院系 lookup used above.
                            case "校内兼课人员基本情况":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string deptJXrenyuan = dt.Rows[i]["任职部门"].ToString();
                                        if (str.IsInt(deptJXrenyuan))//是id将id转化为名称
                                        {
                                            DataSet dbdepart = TwoDepartemtBL.getBumenDatsetByID(deptJXrenyuan);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["任职部门"] = dbdepart.Tables[0].Rows[0]["部门名称"].ToString();
                                            }
                                        }
                                    }
                                    break;
                                }
                            case "专职教学管理人员基本情况":
                            case "专职学生管理人员基本情况":
                            case "专职招生就业指导人员基本情况":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string majorJXrenyuan = dt.Rows[i]["所属部门"].ToString();
                                        if (str.IsInt(majorJXrenyuan))//是id将id转化为名称
                                        {
                                            DataSet dbdepart = TwoDepartemtBL.getBumenDatsetByID(majorJXrenyuan);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["所属部门"] = dbdepart.Tables[0].Rows[0]["部门名称"].ToString();
                                            }
                                        }
                                    }
                                    break;
                                }
                            // 志愿者 and 红十字会 run identical code on 学校分管部门.
                            case "志愿者":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string deptvol = dt.Rows[i]["学校分管部门"].ToString();
                                        if (str.IsInt(deptvol))//是id将id转化为名称
                                        {
                                            DataSet dbdepart = TwoDepartemtBL.getBumenDatsetByID(deptvol);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["学校分管部门"] = dbdepart.Tables[0].Rows[0]["部门名称"].ToString();
                                            }
                                        }
                                    }
                                    break;
                                }
                            case "红十字会":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string deptvol = dt.Rows[i]["学校分管部门"].ToString();
                                        if (str.IsInt(deptvol))//是id将id转化为名称
                                        {
                                            DataSet dbdepart = TwoDepartemtBL.getBumenDatsetByID(deptvol);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["学校分管部门"] = dbdepart.Tables[0].Rows[0]["部门名称"].ToString();
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Two columns are converted here: the approving unit only when it is
                            // all digits, and 学校指导部门 by looking up whatever value it holds.
                            case "学生社团":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string deptvol = dt.Rows[i]["登记情况-批准单位（部门）"].ToString();
                                        if (str.IsInt(deptvol))//是id将id转化为名称
                                        {
                                            DataSet dbdepart = TwoDepartemtBL.getBumenDatsetByID(deptvol);
                                            if (dbdepart.Tables[0].Rows.Count > 0)
                                            {
                                                dt.Rows[i]["登记情况-批准单位（部门）"] = dbdepart.Tables[0].Rows[0]["部门名称"].ToString();
                                            }
                                        }

                                        string deptvols = dt.Rows[i]["学校指导部门"].ToString();
                                        DataSet dbdepart2 = TwoDepartemtBL.getBumenDatsetByID(deptvols);
                                        if (dbdepart2.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["学校指导部门"] = dbdepart2.Tables[0].Rows[0]["部门名称"].ToString();
                                        }
                                    }
                                    break;
                                }
                        }
                        // An empty result still becomes an entry after gaining one column named
                        // "0", so the list holds exactly one entry per dtInfo row, in the same
                        // order.
                        if (dt.Rows.Count > 0 && dt != null)
                        {
                            list.Add(new LANBEREX.DORTELOR.Entity.ExcelTable(rowStart, cellStart, dt));
                        }
                        else
                        {
                            dt.Columns.Add("0");
                            list.Add(new LANBEREX.DORTELOR.Entity.ExcelTable(rowStart, cellStart, dt));
                        }
                    }

                    // The list is handed over unless this table's sheet is "A7-6-1招生汇总表", which
                    // gets no file here; the import row is updated all the same.
                    if (list.Count > 0 && sheetName != ("A7-6-1招生汇总表"))
                    {
                        ExcelHelper.ExportHuiZongExcelData(path, className, list, typeName, saveFile);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message);
            }
            importAndExport.updateImportTotal(ImportID);

        }
        #endregion
        /// <summary>
        /// Type "3" counterpart of getOneTalelist. It handles the first pending form the same way,
        /// adds two extra table fixes and a " top 25 " limit for 管理信息系统, and saves through
        /// deleteQLFile once the list is empty.
        /// </summary>
        private static void getQLBTalelist()
        {
            DataTable dtonelist = importAndExport.getDA_FormInfoListByUserID(UserID);
            if (dtonelist.Rows.Count > 0 && dtonelist != null)
            {
                string enttime = DateTime.Now.ToString();
                string tablename = dtonelist.Rows[0]["表单名称"].ToString().Trim();
                string sheetName = dtonelist.Rows[0]["SheelName"].ToString().Trim();
                int rowstart = int.Parse(dtonelist.Rows[0]["RowStartIndex"].ToString());
                int cellstart = int.Parse(dtonelist.Rows[0]["CellStartIndex"].ToString());
                string againType = dtonelist.Rows[0]["表单类型"].ToString();
                string id = dtonelist.Rows[0]["ID"].ToString();
                string updataSql = "update DA_FormInfo set ExcelImportUserID=replace(convert(varchar(max),ExcelImportUserID),',"
                + UserID.Replace("'", "''") + "','')" + "  where ID='" + id.Replace("'", "''") + "'";
                try
                {
                    
                        string topType = string.Empty;
                        if (againType == "0")
                        {
                            topType = " top 1 ";
                        }
                        // 管理信息系统 overrides the limit chosen from 表单类型, so it asks for 25 rows even
                        // when type "0" chose one.
                        switch (tablename)
                        {
                            case "管理信息系统":
                                {
                                    topType = " top 25 ";
                                    break;
                                }
                        }
                        DataTable dt = importAndExport.getExportData(topType, dtonelist.Rows[0]["表单名称"].ToString(), " 学校代码='" + schoolID.Replace("'", "''") + "' and 学年='" + year.Replace("'", "''") + "'", "admin", "");
                        string ddtt = DateTime.Now.ToString();
                        string sheelnames = DateTime.Now.ToString() + "*" + tablename + "-" + sheetName;
                        string baseChar = rd.getZiMu(cellstart);

                        switch (tablename)
                        {
                            // For rows whose 专业代码 is "999999", 专业所属系部 is filled with the 所属系部 of
                            // the first 开设专业 row by 序号. Other rows are left as they are, and so is
                            // the whole table when that lookup is empty.
                            case "课程设置"://专业数据导入专业代码对应班级代码
                                {
                                    DataSet classList = importAndExport.getlistbysql("select top 1 所属系部 from 开设专业  order by 序号 asc");//所属系部
                                    string coueer = string.Empty;
                                    if (classList.Tables[0].Rows.Count > 0)
                                    {
                                        coueer = classList.Tables[0].Rows[0]["所属系部"].ToString();
                                    }
                                    for (int h = 0; h < dt.Rows.Count; h++)
                                    {
                                        string cc = dt.Rows[h]["专业代码"].ToString();
                                        if (cc == "999999")//表示专业代码为空
                                        {
                                            if (!string.IsNullOrEmpty(coueer))
                                            {
                                                dt.Rows[h]["专业所属系部"] = coueer;
                                            }
                                        }
                                    }                                  
                                    break;
                                }
                            case "当年专业变动情况":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        DataSet schoolCount = TwoDepartemtBL.getViewList("View_专业设置数不含方向");
                                        DataSet numberCount = TwoDepartemtBL.getViewList("View_招生专业数不含方向");
                                        DataSet addMajor = TwoDepartemtBL.getViewList("View_新增专业不含方向");
                                        DataSet stopMajor = TwoDepartemtBL.getViewList("View_停招专业不含方向");
                                        if (schoolCount != null && schoolCount.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["专业设置数（不含方向）"] = schoolCount.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                        if (numberCount != null && numberCount.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["招生专业数（不含方向）"] = numberCount.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                        if (addMajor != null && addMajor.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["新增专业数（不含方向）"] = addMajor.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                        if (stopMajor != null && stopMajor.Tables[0].Rows.Count > 0)
                                        {
                                            dt.Rows[i]["停招专业数（不含方向）"] = stopMajor.Tables[0].Rows[0]["数量"].ToString();
                                        }
                                    }
                                    break;
                                }
                            case "学生获奖情况":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        dt.Rows[i]["项目名称"] = dt.Rows[i]["项目名称"].ToString() + "（" + dt.Rows[i]["赛项名称"].ToString() + ")";
                                    }
                                    dt.Columns.Remove("赛项名称");
                                    break;
                                }
                            case "专职教学研究人员基本情况":
                                {
                                    dt.Columns.Add("zzjxyj1");
                                    dt.Columns.Add("zzjxyj2");
                                    dt.Columns.Add("zzjxyj3");
                                    dt.Columns.Add("zzjxyj4");
                                    dt.Columns.Add("zzjxyj5");
                                    dt.Columns.Add("zzjxyj6");
                                    
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        dt.Rows[i]["zzjxyj1"] = dt.Rows[i]["在研课题到款金额"].ToString();
                                        dt.Rows[i]["zzjxyj2"] = dt.Rows[i]["在研课题到款金额"].ToString();
                                        dt.Rows[i]["zzjxyj3"] = dt.Rows[i]["在研课题完成人顺序"].ToString();
                                        dt.Rows[i]["zzjxyj4"] = dt.Rows[i]["教研成果数量"].ToString();
                                        dt.Rows[i]["zzjxyj5"] = dt.Rows[i]["最高等级"].ToString();
                                        dt.Rows[i]["zzjxyj6"] = dt.Rows[i]["合作情况"].ToString();
                                    }
                                    dt.Columns.Remove("在研课题到款金额");
                                    dt.Columns.Remove("在研课题完成人顺序");
                                    dt.Columns.Remove("教研成果数量");
                                    dt.Columns.Remove("最高等级");
                                    dt.Columns.Remove("合作情况");
                                    break;
                                }
                            // Rows still marked 在读 become 毕业 only for three exact pairs: 2014级
                            // with 3年制, 2015级 with 2年制, and 2012级 with 5年制. So 2014级 3年制 becomes
                            // 毕业, 2014级 2年制 stays 在读, and rows in any other state are never
                            // touched.
                            case "在校生信息表":
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string nianjiInfo = dt.Rows[i]["年级"].ToString();
                                        string xuesdllInfo = dt.Rows[i]["学制"].ToString();
                                        string tatus = dt.Rows[i]["学籍状态"].ToString();
                                        if (tatus == "在读")
                                        {
                                            if ((nianjiInfo == "2014级" && xuesdllInfo == "3年制") || (nianjiInfo == "2015级" && xuesdllInfo == "2年制") || (nianjiInfo == "2012级" && xuesdllInfo == "5年制"))
                                            {
                                                dt.Rows[i]["学籍状态"] = "毕业";
                                            }
                                        }
                                    }

                                    break;
                                }
                        }
                        // Same mapping as in getOneTalelist, except that the two older 补充 names
                        // are matched without their A11-5 and A11-6 prefixes.
                        switch (sheetName)
                        {
                            case "A7-5-1产学合作表基本情况":
                                sheetName = "A7-5-1产学合作表基本情况"; break;
                            case "A10-1-1在校生信息表":
                                sheetName = "A10-1在校生信息表"; break;
                            case "A10-1-2在校生就业情况":
                                sheetName = "A10-2在校生就业情况表"; break;
                            case "平台未尽事宜有关说明":
                                sheetName = "A12补充说明"; break;
                            case "补充2019-2020学年开设专业":
                            case "补充2017年9月后开设专业":
                                sheetName = "A11-5补充当年9月后开设专业";
                                break;
                            case "补充2017年9月后入学新生信息":
                            case "补充2019年9月后入学新生信息":
                                sheetName = "A11-6补充当年9月后入学新生信息"; break;
                        }
                        rd.BeginWrite(dt, sheetName, baseChar + rowstart);
                        importAndExport.updatauserexcelstate(updataSql);
                    
                    
                }
                catch (Exception ex)
                {
                    importAndExport.updatauserexcelstate(updataSql);
                    Console.WriteLine("导出" + ex.Message);
                    log.Error(ex.Message);
                    log.Info(ex.Message);
                }
            }
            // Same end step as CreateFile but saving to the deleteQLFile path; UserExcelPort is
            // cleared even when the save fails.
            if (importAndExport.getDA_FormInfoListByUserID(UserID).Rows.Count == 0 || importAndExport.getDA_FormInfoListByUserID(UserID) == null)
            {
                try
                {
                    string savePath = deleteQLFile();//保存文件的位置
                    rd.SavePath(savePath);

                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                }
                string updataSql = "delete from UserExcelPort";
                importAndExport.updatauserexcelstate(updataSql);
            }
        }
    }
}
