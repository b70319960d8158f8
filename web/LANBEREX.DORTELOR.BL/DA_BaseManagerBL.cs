/*
 * Maintains base data (disciplines, specialty aspects, courses, departments, training bases,
 * classes and teaching staff), mostly by passing calls to the single DA_BaseManagerDA held in dal.
 * A few readers take the first row of the returned DataSet and turn it into a string or a
 * CurrentSchool: the school-ID, school-info, menu-help and fill-count methods. On no row they fall
 * back to an empty string or null. The two Import_ItemExecl overloads do the batch work. They walk
 * the imported rows, check each one against format rules and against existing records through dal
 * lookups, and insert the rows that pass. They report both outcomes in one string of the form
 * failures@successes.
 */
using System;
using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using System.Text;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 基础管理业务层
    /// </summary>
    public partial class DA_BaseManagerBL
    {
        /// <summary>
        /// Data-access object used by nearly every method here. Some import paths instead create
        /// their own DA_BaseManagerDA or DA_TwoDepartemtDA for a single call.
        /// </summary>
        private readonly DA_BaseManagerDA dal = new DA_BaseManagerDA();

        /// <summary>
        /// 获得专业数据列表
        /// </summary>
        public DataSet Get_Disciplin(string strKey)
        {
            // strKey goes to the data layer unchanged, and its DataSet comes back with no checks
            // here.
            return dal.Get_Disciplin(strKey);
        }

        /// <summary>
        /// 修改专业信息
        /// </summary>
        /// <param name="disLine"></param>
        /// <returns></returns>
        public Result Update_Discipline(DA_Discipline disLine)
        {
            // Pass-through: the edited discipline entity goes to dal, and its Result is returned
            // unchanged.
            return dal.Update_Discipline(disLine);
        }

        /// <summary>
        /// 增加专业信息
        /// </summary>
        /// <param name="disLine">增加的专业实体</param>
        public Result Add_Discipline(DA_Discipline disLine)
        {
            // Unlike the batch discipline imports, this adds no duplicate or department-code check
            // before calling the data layer.
            return dal.Add_Discipline(disLine);
        }

        /// <summary>
        /// 删除专业信息
        /// </summary>
        /// <param name="id">专业编号</param>
        /// <returns></returns>
        public Result Del_Discipline(string id)
        {
            return dal.Del_Discipline(id);
        }

        /// <summary>
        /// 批量删除多个专业
        /// </summary>
        /// <param name="disID">专业列表</param>
        public Result Del_AllDis(string[] disID)
        {
            // The whole array goes to the data layer in one call; no per-ID check or empty-array
            // handling happens here.
            return dal.Del_AllDis(disID);
        }

        /// <summary>
        /// 获取部门代码数据库
        /// </summary>
        /// <returns></returns>
        public DataSet Get_DepCode(string strKey)
        {
            // Returns the department-code DataSet for strKey exactly as the data layer builds it.
            return dal.Get_DepCode(strKey);
        }

        /// <summary>
        /// 获取基地代码数据库
        /// </summary>
        /// <returns></returns>
        public DataSet Get_BaseCode(string strKey)
        {
            return dal.Get_BaseCode(strKey);
        }

        /// <summary>
        /// 修改部门代码类信息
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="calssName"></param>
        /// <returns></returns>
        public Result Update_DepCode(string classCode, string calssName)
        {
            // Code and name are forwarded as given; nothing here trims them or checks them for
            // blanks.
            return dal.Update_DepCode(classCode, calssName);
        }

        /// <summary>
        /// 修改基地代码类信息
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="calssName"></param>
        /// <param name="TwoDepartmentID"></param>
        /// <returns></returns>
        public Result Update_BaseCode(string classCode, string calssName, string TwoDepartmentID)
        {
            // TwoDepartmentID is forwarded without the department-code lookup that the batch base
            // import (type 7 of the DataTable overload) performs.
            return dal.Update_BaseCode(classCode, calssName, TwoDepartmentID);
        }

        /// <summary>
        /// 增加部门代码类信息
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="calssName"></param>
        /// <returns></returns>
        public Result Add_DepCode(string classCode, string calssName)
        {
            // Single-row counterpart of the department import, but without that import's blank and
            // duplicate checks.
            return dal.Add_DepCode(classCode, calssName);
        }

        /// <summary>
        /// 增加基地代码类信息
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="calssName"></param>
        /// <param name="TwoDepartementID"></param>
        /// <returns></returns>
        public Result Add_BaseCode(string classCode, string calssName, string TwoDepartementID)
        {
            // TwoDepartementID is passed through unchecked, unlike import type 7, which first
            // resolves it with getIDByBumenDaima.
            return dal.Add_BaseCode(classCode, calssName, TwoDepartementID);
        }

        /// <summary>
        /// 删除部门代码类信息
        /// </summary>
        /// <param name="id">部门代码编号</param>
        /// <returns></returns>
        public Result Del_DepCode(string id)
        {
            return dal.Del_DepCode(id);
        }

        /// <summary>
        /// 删除基地代码类信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Result Del_BaseCode(string id)
        {
            return dal.Del_BaseCode(id);
        }

        /// <summary>
        /// 批量删除多个部门代码
        /// </summary>
        /// <param name="disID">部门代码列表</param>
        public Result Del_AllDepCodeis(string[] disID)
        {
            // The ID array is passed whole to dal.Del_AllDepCodeis; the Result is the data
            // layer's.
            return dal.Del_AllDepCodeis(disID);
        }

        /// <summary>
        /// 批量删除多个实训基地
        /// </summary>
        /// <param name="disID">实训基地列表</param>
        /// <returns></returns>
        public Result Del_AllBaseCodeis(string[] disID)
        {
            return dal.Del_AllBaseCodeis(disID);
        }

        /// <summary>
        /// 获得班级代码数据列表
        /// </summary>
        public DataSet Get_ClassCode(string strKey)
        {
            return dal.Get_ClassCode(strKey);
        }

        /// <summary>
        /// 修改班级代码类信息
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="calssName"></param>
        /// <returns></returns>
        public Result Update_ClassCode(string classCode, string calssName, string DisciplineAspect, string stuNo, string stuName)
        {
            // Takes the same five values as one row of the class import: code, name, aspect code,
            // student number and student name. It skips that import's duplicate and
            // aspect-existence checks.
            return dal.Update_ClassCode(classCode, calssName, DisciplineAspect, stuNo, stuName);
        }

        /// <summary>
        /// 增加班级代码类信息
        /// </summary>
        /// <param name="classCode"></param>
        /// <param name="calssName"></param>
        /// <returns></returns>
        public Result Add_ClassCode(string classCode, string calssName, string DisciplineAspect, string stuNo, string stuName)
        {
            // Adds one class row from five loose strings; the aspect code is not checked against
            // the base data here.
            return dal.Add_ClassCode(classCode, calssName, DisciplineAspect, stuNo, stuName);
        }

        /// <summary>
        /// 删除班级代码类信息
        /// </summary>
        /// <param name="id">班级编号</param>
        /// <returns></returns>
        public Result Del_ClassCode(string id)
        {
            return dal.Del_ClassCode(id);
        }

        /// <summary>
        /// 批量删除多个班级代码
        /// </summary>
        /// <param name="disID">班级编号列表</param>
        public Result Del_AllClassCodeis(string[] disID)
        {
            // Batch delete by class IDs, handled entirely in the data layer.
            return dal.Del_AllClassCodeis(disID);
        }

        /// <summary>
        /// 增加专业方向
        /// </summary>
        /// <param name="aspect"></param>
        public Result Add_Aspect(DA_Aspect aspect)
        {
            // The DA_Aspect entity goes to the data layer as built by the caller.
            return dal.Add_Aspect(aspect);
        }

        /// <summary>
        /// 获得专业方向列表
        /// </summary>
        public DataSet Get_Aspect(string strKey, string reqid = "")
        {
            // reqid defaults to an empty string, so callers that pass only strKey still reach the
            // two-argument data method.
            return dal.Get_Aspect(strKey, reqid);
        }

        /// <summary>
        /// 获得专业方向列表
        /// </summary>
        public DataSet getdistinctaspect()
        {
            // Takes no key and returns the DataSet from dal.Get_DistinctAspect directly.
            return dal.Get_DistinctAspect();
        }
        /// <summary>
        /// 通过ID 获取列表
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public DataSet Get_AspectByID(string strKey)
        {
            // Looks up aspects by the key given in strKey; the DataSet is returned without
            // inspection.
            return dal.Get_AspectByID(strKey);
        }
        /// <summary>
        /// 修改专业方向
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public Result Update_Aspect(DA_Aspect aspect)
        {
            return dal.Update_Aspect(aspect);
        }

        /// <summary>
        /// 删除专业方向信息
        /// </summary>
        /// <param name="id">专业方向编号</param>
        /// <returns></returns>
        public Result Del_Aspect(string id)
        {
            return dal.Del_Aspect(id);
        }

        /// <summary>
        /// 批量删除多个专业方向
        /// </summary>
        /// <param name="aspID">专业方向编号列表</param>
        public Result Del_AllAsp(string[] aspID)
        {
            // All aspect IDs in aspID go to the data layer in one call.
            return dal.Del_AllAsp(aspID);
        }

        /// <summary>
        /// 增加课程信息
        /// </summary>
        /// <param name="lession">课程实体</param>
        /// <returns></returns>
        public Result Add_Lession(DA_LessionInfo lession)
        {
            // Adds a course from the entity as given, without the grade-format and base-data
            // checks applied by import type 3.
            return dal.Add_Lession(lession);
        }

        /// <summary>
        /// 获得课程列表
        /// </summary>
        /// <param name="strKey">关键字</param>
        public DataSet Get_Lession(string strKey)
        {
            return dal.Get_Lession(strKey);
        }

        /// <summary>
        /// 通过编号获得课程列表
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public DataSet Edit_Lession(string strKey)
        {
            // Only reads: it returns the course DataSet that dal.Edit_Lession gives for strKey,
            // and changes nothing.
            return dal.Edit_Lession(strKey);
        }
        /// <summary>
        /// 修改课程信息
        /// </summary>
        /// <param name="lession"></param>
        /// <returns></returns>
        public Result Update_Lession(DA_LessionInfo lession)
        {
            return dal.Update_Lession(lession);
        }

        /// <summary>
        /// 删除课程信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Result Del_Lession(string id)
        {
            return dal.Del_Lession(id);
        }

        /// <summary>
        /// 批量删除多个课程
        /// </summary>
        /// <param name="aspID"></param>
        /// <returns></returns>
        public Result Del_AllLes(string[] aspID)
        {
            // Batch course delete; the parameter name aside, the array holds course IDs passed
            // straight to dal.Del_AllLes.
            return dal.Del_AllLes(aspID);
        }

        /// <summary>
        /// 获取学校ID
        /// </summary>
        /// <returns>返回学校ID</returns>
        public string Get_SchoolID()
        {
            // Starts empty, so the method returns an empty string when the lookup fails or finds
            // nothing.
            string strSchoolID = string.Empty;
            DataSet ds = null;
            // Any exception from the data layer is swallowed here and ds stays null. A failed
            // query and an empty result therefore both yield an empty string.
            try
            {
                ds = dal.Get_SchoolID();
            }
            catch (Exception) { }
            // These three checks guard the indexing below. A null DataSet, a DataSet with no
            // tables and a table with no rows all fall through to the empty result.
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                // Only the first row is read; any further rows are ignored.
                strSchoolID = ds.Tables[0].Rows[0]["CurrentSchoolID"].ToString();
            }
            return strSchoolID;
        }

        /// <summary>
        /// 获取学校信息
        /// </summary>
        /// <returns>返回学校信息</returns>
        public CurrentSchool Get_CurrentInfo(string strSchool)
        {
            // Stays null unless a row is found, so callers must be ready for a null CurrentSchool.
            CurrentSchool CurSchool = null;
            DataSet ds = null;
            // There is no try/catch here, unlike Get_SchoolID, so an exception from the data layer
            // reaches the caller.
            ds = dal.Get_CurrentInfo(strSchool);
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                CurSchool = new CurrentSchool();
                CurSchool.currentSchoolID = ds.Tables[0].Rows[0]["CurrentSchoolID"].ToString();
                CurSchool.currentYear = ds.Tables[0].Rows[0]["CurrentYear"].ToString();
                CurSchool.readOnly = ds.Tables[0].Rows[0]["ReadOnly"].ToString();
                // A database NULL comes back as DBNull, whose ToString is empty. This branch
                // therefore also catches NULL stop times and stores them as an empty string.
                if (string.IsNullOrEmpty(ds.Tables[0].Rows[0]["PrestopTime"].ToString()))
                {
                    CurSchool.PrestopTime = "";
                }
                else
                {
                    // A DateTime value is written as year-month-day with a 24-hour time, so a
                    // quarter past two in the afternoon ends in 14:15:00. A value of another type
                    // keeps its own text.
                    CurSchool.PrestopTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", ds.Tables[0].Rows[0]["PrestopTime"]);
                }
            }
            return CurSchool;
        }

        /// <summary>
        /// 获取学校信息
        /// </summary>
        /// <returns>返回学校</returns>
        public CurrentSchool Get_CurrentInfo()
        {
            // This overload reads its row through dal.Get_SchoolID instead of a lookup by school.
            // It also fills Bulletin, which the string overload leaves unset.
            CurrentSchool CurSchool = null;
            DataSet ds = null;
            ds = dal.Get_SchoolID();
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                CurSchool = new CurrentSchool();
                CurSchool.currentSchoolID = ds.Tables[0].Rows[0]["CurrentSchoolID"].ToString();
                CurSchool.currentYear = ds.Tables[0].Rows[0]["CurrentYear"].ToString();
                CurSchool.readOnly = ds.Tables[0].Rows[0]["ReadOnly"].ToString();
                // Bulletin is read only in this overload. The row from Get_SchoolID must contain
                // that column, or the DataRow indexer throws.
                CurSchool.Bulletin = ds.Tables[0].Rows[0]["Bulletin"].ToString();
                if (string.IsNullOrEmpty(ds.Tables[0].Rows[0]["PrestopTime"].ToString()))
                {
                    CurSchool.PrestopTime = "";
                }
                else
                {
                    CurSchool.PrestopTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", ds.Tables[0].Rows[0]["PrestopTime"]);
                }
            }
            return CurSchool;
        }


        /// <summary>
        /// 学校年度管理  
        /// </summary>
        /// <param name="cs"></param>
        /// <returns></returns>
        public Result School_Manager(CurrentSchool cs)
        {
            // Forwards the whole CurrentSchool to the data layer's year management and returns its
            // Result.
            return dal.School_Manager(cs);
        }

        /// <summary>
        /// 采集开关  
        /// </summary>
        /// <param name="cs"></param>
        /// <returns></returns>
        public Result CollectStart(CurrentSchool cs)
        {
            // Forwards the full CurrentSchool object to dal.CollectStart and returns its Result.
            return dal.CollectStart(cs);
        }

        /// <summary>
        /// 采集开关  
        /// </summary>
        /// <param name="CurrentSchool"></param>
        /// <returns></returns>
        public Result CollectStop(string CurrentSchool)
        {
            // Takes only the school identifier string, while CollectStart and StopTimeSave take
            // the full CurrentSchool object.
            return dal.CollectStop(CurrentSchool);
        }

        /// <summary>
        /// 停采时间保存  
        /// </summary>
        /// <param name="cs"></param>
        /// <returns></returns>
        public Result StopTimeSave(CurrentSchool cs)
        {
            // Saves the stop time carried in cs; any formatting of PrestopTime is left to the
            // caller and the data layer.
            return dal.StopTimeSave(cs);
        }

        /// <summary>
        /// 收集角色帮助说明
        /// </summary>
        /// <returns></returns>
        public string Get_MenuHelp(string RoleID)
        {
            // An empty result is returned when the query throws, since the catch below discards
            // the exception, or when it yields no rows.
            string strHelpInfo = string.Empty;
            DataSet ds = null;
            try
            {
                ds = dal.Get_MenuHelp(RoleID);
            }
            catch (Exception) { }
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                // Each row adds its 表单名称, then (表, its 编号, a closing parenthesis and a full-width
                // comma. Rows A/3 and B/7 give A(表3)，B(表7)， before trimming.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    strHelpInfo += dr["表单名称"].ToString() + "(表" + dr["编号"].ToString() + ")，";
                }
                // Drops the single trailing full-width comma. This runs only after at least one
                // row was appended, so Length - 1 is never negative.
                strHelpInfo = strHelpInfo.Substring(0, strHelpInfo.Length - 1); ;
            }
            return strHelpInfo;
        }

        /// <summary>
        /// 上传导入Execl基础JEXECL
        /// </summary>
        /// <returns></returns>
        public string Import_ItemExecl(string type, string filepath)
        {
            // The two builders become the two halves of the returned string: failure messages
            // before the '@', and the inserted keys or IDs after it.
            StringBuilder failedStr = new StringBuilder();//失败状况信息
            StringBuilder successStr = new StringBuilder();//成功操作ID信息

            DataSet ds = null;

            // type selects the data set and its rules: 1 disciplines, 2 specialty aspects, 3
            // courses, 4 teaching staff. Any other value reads nothing and returns only '@'.
            switch (type)
            {
                case "1":

                    #region  导入专业信息

                    try
                    {
                        // Reads the uploaded file through the data layer. It passes the path, the
                        // 专业代码批量维护 name, and a condition text requiring both code and name to be
                        // non-null.
                        ds = dal.Get_DataSetByPath(filepath, "专业代码批量维护", "专业代码 IS NOT NULL AND 专业名称 IS NOT NULL");
                        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                        {
                            // Only a table with exactly three columns is processed. Any other
                            // layout skips every row without adding a failure message, so the
                            // result is just '@'.
                            if (ds.Tables[0].Columns.Count == 3)
                            {
                                //专业代码   专业名称    二级部门院系代码

                                string ZhuanYeDaiMa = string.Empty;
                                string ZhuanYeMingCheng = string.Empty;
                                string ErJiBuMennDaima = string.Empty;

                                // Counting starts at 1 here, so the first data row is reported as
                                // 第2行. The other path-based cases start at 0 and report it as 第1行.
                                int numberCount = 1;
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    ZhuanYeDaiMa = dr["专业代码"].ToString().Trim();
                                    ZhuanYeMingCheng = dr["专业名称"].ToString().Trim();
                                    ErJiBuMennDaima = dr["二级部门院系代码"].ToString().Trim();
                                    // All three fields are required after trimming. A blank in any
                                    // of them records a format failure for that row, and nothing
                                    // is written.
                                    if (string.IsNullOrEmpty(ZhuanYeDaiMa) || string.IsNullOrEmpty(ZhuanYeMingCheng) || string.IsNullOrEmpty(ErJiBuMennDaima))
                                    {
                                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                                    }
                                    else
                                    {
                                        //检测重复记录
                                        int count = dal.getDIS_Manager2Havecount(ZhuanYeDaiMa);
                                        // A positive count from getDIS_Manager2Havecount for this
                                        // discipline code rejects the row as a duplicate before
                                        // any insert.
                                        if (count > 0)
                                        {
                                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                                        }
                                        else
                                        {
                                            //执行存储过程
                                            new DA_BaseManagerDA().DIS_Manager2(ZhuanYeDaiMa, ZhuanYeMingCheng, ErJiBuMennDaima);
                                            // Success records the code quoted and
                                            // comma-terminated, so inserted codes 0101 and 0102
                                            // give '0101','0102',. The return value of
                                            // DIS_Manager2 is not used here.
                                            successStr.Append("'" + ZhuanYeDaiMa + "',");
                                        }
                                    }
                                    numberCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception ends the remaining rows of this case, and rows already
                        // inserted stay. Every '@' is removed from the message so it cannot add a
                        // second separator to the result.
                        failedStr.Append("导入出错：" + ex.Message.Replace("@", "") + "；");
                    }

                    #endregion

                    break;
                case "2":

                    #region 导入专业方向信息

                    try
                    {
                        // Same read as case 1, but for 专业方向批量维护, with a condition requiring the
                        // aspect code and aspect name to be non-null.
                        ds = dal.Get_DataSetByPath(filepath, "专业方向批量维护", "专业方向代码 IS NOT NULL AND 专业方向名称 IS NOT NULL");
                        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                        {
                            // Requires exactly five columns, matching the five fields read per
                            // row; other layouts produce no messages at all.
                            if (ds.Tables[0].Columns.Count == 5)
                            {
                                string zhuanyeDaiMa = string.Empty;
                                string zhuanyeMingCheng = string.Empty;
                                string zhuanyeFangXiangDaiMa = string.Empty;
                                string zhuanyeFangXiangMingCheng = string.Empty;

                                // BaseCode_List and Remark are never read from the sheet, so every
                                // row is checked and stored with both as empty strings.
                                string BaseCode_List = string.Empty;
                                string Remark = string.Empty;
                                string ErJiBuMennDaima = string.Empty;

                                // Row numbers here start from 0, so the first data row is reported
                                // as 第1行.
                                int numberCount = 0;
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    zhuanyeFangXiangDaiMa = dr["专业方向代码"].ToString().Trim();
                                    zhuanyeFangXiangMingCheng = dr["专业方向名称"].ToString().Trim();
                                    zhuanyeDaiMa = dr["所属专业代码"].ToString().Trim();
                                    zhuanyeMingCheng = dr["所属专业名称"].ToString().Trim();
                                    ErJiBuMennDaima = dr["二级部门院系代码"].ToString().Trim();

                                    // All five sheet fields are required; a single blank marks the
                                    // row as badly formatted.
                                    if (string.IsNullOrEmpty(zhuanyeFangXiangDaiMa) || string.IsNullOrEmpty(zhuanyeFangXiangMingCheng) ||
                                        string.IsNullOrEmpty(zhuanyeDaiMa) || string.IsNullOrEmpty(zhuanyeMingCheng) || string.IsNullOrEmpty(ErJiBuMennDaima))
                                    {
                                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                                    }
                                    else
                                    {
                                        //检测专业方向重复记录
                                        int count = dal.getASP_ManagerCount(zhuanyeFangXiangDaiMa);
                                        // The first duplicate test uses the aspect code alone. A
                                        // positive count ends the checks for this row.
                                        if (count > 0)
                                        {
                                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");//记录重复
                                        }
                                        else
                                        {
                                            // getASP_ManagerCount_zhuanye receives both the
                                            // discipline name and code. A count of zero or less
                                            // fails the row with the message that they disagree
                                            // with the base data.
                                            int count_zhuanye = dal.getASP_ManagerCount_zhuanye(zhuanyeMingCheng, zhuanyeDaiMa);
                                            if (count_zhuanye <= 0)
                                            {
                                                failedStr.Append("第" + (numberCount + 1) + "行数据专业代码和专业名称与基础库不一致；");
                                            }
                                            else if (string.IsNullOrEmpty(new DA_TwoDepartemtDA().getIDByBumenDaima(ErJiBuMennDaima)))
                                            {
                                                // Reached when the discipline check passed but
                                                // DA_TwoDepartemtDA, created anew for each row,
                                                // returns no ID for the department code.
                                                failedStr.Append("第" + (numberCount + 1) + "行二级部门院系代码不存在；");
                                            }
                                            else
                                            {
                                                //检测重复记录
                                                int count1 = dal.getASP_ManagerCount(zhuanyeFangXiangDaiMa, zhuanyeDaiMa, ErJiBuMennDaima, BaseCode_List, Remark);
                                                // The second duplicate test passes all five stored
                                                // values, including the two empty ones. It runs only
                                                // after the code-only test found nothing.
                                                if (count1 > 0)
                                                {
                                                    failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                                                }
                                                else
                                                {
                                                    //执行存储过程
                                                    dal.ASP_Manager(zhuanyeFangXiangDaiMa,//专业方向代码
                                                        zhuanyeFangXiangMingCheng,//专业方向名称
                                                        zhuanyeDaiMa,//所属专业代码
                                                        zhuanyeMingCheng,//所属专业名称
                                                        ErJiBuMennDaima,//二级部门院系代码
                                                        BaseCode_List,//实训基地
                                                        Remark);//备注
                                                    // The quoted aspect code is appended with a trailing
                                                    // comma, as in case 1. ASP_Manager is called as a
                                                    // statement, so nothing it may return is kept.
                                                    successStr.Append("'" + zhuanyeFangXiangDaiMa + "',");
                                                }
                                            }
                                        }
                                    }
                                    numberCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        failedStr.Append("导入出错：" + ex.Message.Replace("@", "") + "；");
                    }
                    break;

                    #endregion

                case "3":

                    #region 课程信息导入

                    try
                    {
                        // Reads the 课程代码批量维护 data with a condition requiring course code and name
                        // to be non-null. Unlike cases 1, 2 and 4, there is no column-count check.
                        ds = dal.Get_DataSetByPath(filepath, "课程代码批量维护", "课程代码 IS NOT NULL AND 课程名称 IS NOT NULL");
                        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                        {
                            // Declared outside the loop. Each optional column below is either
                            // overwritten on every row or, when absent from the table, stays empty
                            // for all rows.
                            string Course_Code = "";
                            string Course_Name = "";
                            string Disciplin_Code = "";//所属专业代码
                            string Disciplin_Name = "";//所属专业名称
                            string Aspect_Code = "";//所属专业方向代码
                            string Aspect_Name = "";//所属专业方向名称
                            string Course_Type = string.Empty;//课程类型
                            string Course_Attribute = string.Empty;//课程属性
                            string Course_Nature = string.Empty;//课程性质
                            string Course_Grade = string.Empty;//准修年级

                            int numberCount = 0;

                            // Allowed teaching-grade values, each wrapped in commas so the check
                            // below matches whole entries only, never part of one.
                            string studentGrade = ",2014级,2015级,2016级,2017级,2018级,其他（混合级）,";

                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Trim removes outer whitespace, then inner newlines and tabs are
                                // deleted, so 'A1\n01' becomes 'A101'.
                                Course_Code = dr["课程代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                Course_Name = dr["课程名称"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                                // Each optional column is read only if the table has it. IndexOf
                                // returns -1 for a missing column, so the variable keeps its empty
                                // value and the indexer is never asked for an absent column.
                                if (ds.Tables[0].Columns.IndexOf("专业方向代码") > -1)
                                {
                                    Aspect_Code = dr["专业方向代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }

                                if (ds.Tables[0].Columns.IndexOf("专业方向名称") > -1)
                                {
                                    Aspect_Name = dr["专业方向名称"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }

                                if (ds.Tables[0].Columns.IndexOf("所属专业代码") > -1)
                                {
                                    Disciplin_Code = dr["所属专业代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }
                                if (ds.Tables[0].Columns.IndexOf("所属专业名称") > -1)
                                {
                                    Disciplin_Name = dr["所属专业名称"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }
                                if (ds.Tables[0].Columns.IndexOf("授课年级") > -1)
                                {
                                    Course_Grade = dr["授课年级"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }

                                if (ds.Tables[0].Columns.IndexOf("课程类型") > -1)
                                {
                                    Course_Type = dr["课程类型"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }
                                if (ds.Tables[0].Columns.IndexOf("课程属性") > -1)
                                {
                                    Course_Attribute = dr["课程属性"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }
                                if (ds.Tables[0].Columns.IndexOf("课程性质") > -1)
                                {
                                    Course_Nature = dr["课程性质"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                }

                                // Only code and name are required here; the optional fields may be
                                // empty and are judged by the later checks.
                                if (string.IsNullOrEmpty(Course_Code.Trim()) || string.IsNullOrEmpty(Course_Name.Trim()))
                                {
                                    failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                                }
                                else
                                {
                                    //检测重复记录
                                    int count = dal.getLES_ManagerHavecount(Course_Code, Course_Name, Disciplin_Code, Disciplin_Name
                                        , Aspect_Code, Aspect_Name, Course_Grade, Course_Type, Course_Attribute, Course_Nature);
                                    // The duplicate test receives all ten values. A positive count
                                    // fails the row before the grade and base-data checks run.
                                    if (count > 0)
                                    {
                                        failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                                    }
                                    else if (!studentGrade.Contains("," + Course_Grade + ","))
                                    {
                                        // The grade must equal one entry of studentGrade. An empty
                                        // grade, including one caused by a missing 授课年级 column,
                                        // becomes ',,' and always fails.
                                        failedStr.Append("第" + (numberCount + 1) + "行授课年级请按标准格式输入。");
                                    }
                                    else if (dal.getZydmCunzai(Disciplin_Name, Disciplin_Code, Aspect_Name, Aspect_Code) == 0)
                                    {
                                        // getZydmCunzai receives the discipline and aspect names
                                        // and codes. A result of 0 fails the row as absent from
                                        // the base data.
                                        failedStr.Append("第" + (numberCount + 1) + "行专业方向、所属专业不存在基础数据中；");
                                    }
                                    else if (string.IsNullOrEmpty(failedStr.ToString()))
                                    {
                                        //执行存储过程
                                        string courseID = dal.LES_Manager(Course_Code, Course_Name, Disciplin_Code, Disciplin_Name
                                            , Aspect_Code, Aspect_Name, Course_Grade, Course_Type, Course_Attribute, Course_Nature);
                                        // LES_Manager runs only while failedStr is still empty.
                                        // After the first failed row, every later row, even a
                                        // valid one, is neither inserted nor reported. The course
                                        // ID it returns is appended unquoted.
                                        successStr.Append(courseID + ",");
                                    }
                                }
                                numberCount++;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // As in the other cases, the exception message loses every '@' before it
                        // joins the failure half.
                        failedStr.Append("导入出错：" + ex.Message.Replace("@", "") + "；");
                    }
                    break;
                    #endregion

                case "4":

                    #region 导入人员
                    try
                    {
                        // The staff sheet's condition requires 教工编号 and 教工姓名 to be non-null; the
                        // next check then accepts only a three-column table.
                        ds = dal.Get_DataSetByPath(filepath, "人员信息批量维护", "教工编号 IS NOT NULL AND 教工姓名 IS NOT NULL");
                        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                        {
                            //教工编号	教工姓名	用户名


                            if (ds.Tables[0].Columns.Count == 3)
                            {
                                string JiaoGongBianHao = string.Empty;
                                string JiaoGongXingMing = string.Empty;
                                string YongHuMing = string.Empty;

                                int numberCount = 0;
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Staff number and name are cleaned the same way as the course
                                    // fields: trimmed, then stripped of newlines and tabs.
                                    JiaoGongBianHao = dr["教工编号"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                    JiaoGongXingMing = dr["教工姓名"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                                    YongHuMing = dr["用户名"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                                    // Staff number, name and user name are all required after
                                    // cleaning.
                                    if (string.IsNullOrEmpty(JiaoGongBianHao) || string.IsNullOrEmpty(JiaoGongXingMing) || string.IsNullOrEmpty(YongHuMing))
                                    {
                                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                                    }
                                    else
                                    {
                                        //检测重复记录
                                        int count = dal.getTEA_Managerhavecount(YongHuMing);
                                        // Duplicates are judged by getTEA_Managerhavecount on the
                                        // user name alone; the staff number is not part of this
                                        // check.
                                        if (count > 0)
                                        {
                                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                                        }
                                        else
                                        {
                                            //执行存储过程
                                            string userID = dal.TEA_Manager(JiaoGongBianHao//教工编号
                                                , JiaoGongXingMing//教工姓名
                                                , YongHuMing);//用户名
                                            // The user ID returned by TEA_Manager is appended
                                            // unquoted, unlike the quoted codes of cases 1 and 2.
                                            successStr.Append(userID + ",");
                                        }
                                    }
                                    numberCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        failedStr.Append("导入出错：" + ex.Message.Replace("@", "") + "；");
                    }
                    #endregion

                    break;

            }
            // If the first data row of a discipline sheet is a duplicate and the second is
            // inserted as 0102, the result is 第2行数据重复；@'0102',. With no rows processed, the result
            // is just '@'.
            return failedStr.ToString() + "@" + successStr.ToString();
        }



        /// <summary>
        /// 数据库文件直接Execl导入
        /// </summary>
        /// <returns></returns>
        public string Import_ItemExecl(string type, DataTable dt)
        {
            // Returns the same failures@successes string as the path overload, but rows come from
            // an in-memory DataTable. There is no try/catch, so a missing column or a data-layer
            // exception reaches the caller.
            StringBuilder failedStr = new StringBuilder();//失败状况信息
            StringBuilder successStr = new StringBuilder();//成功操作ID信息
            // Scratch variables shared by several branches. In type 7, dptCode holds the base
            // number and ErJiBumenMingCheng holds the base name or host unit.
            string dptCode = string.Empty;
            string ErJiBumenMingCheng = string.Empty;

            string classCoe = string.Empty;
            string classname = string.Empty;
            string ASP_Code_List = string.Empty;

            // Types are tested with separate ifs: 1 disciplines, 5 classes, 6 departments, 7
            // training bases. Any other value returns only '@'.
            if (type == "1")
            {
                #region  导入专业信息

                // Row numbers start at 0, so the first row of dt is reported as 第1行.
                int numberCount = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    string ZhuanYeDaiMa = dr["专业代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    string ZhuanYeMingCheng = dr["专业名称"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    string ErJiBuMennDaima = dr["二级部门院系代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                    // The department lookup runs before the format check, so a row with a blank
                    // department code is reported as a missing department, not as bad format.
                    if (string.IsNullOrEmpty(new DA_TwoDepartemtDA().getIDByBumenDaima(ErJiBuMennDaima)))
                    {
                        failedStr.Append("第" + (numberCount + 1) + "行二级部门代码不存在；");
                    }
                    else if (string.IsNullOrEmpty(ZhuanYeDaiMa) || string.IsNullOrEmpty(ZhuanYeMingCheng) || string.IsNullOrEmpty(ErJiBuMennDaima))
                    {
                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                    }
                    else
                    {
                        //检测重复记录
                        int count = dal.getDIS_Manager2Havecount(ZhuanYeDaiMa);
                        // Duplicates are judged by discipline code alone, as in the path-based
                        // import.
                        if (count > 0)
                        {
                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                        }
                        else
                        {
                            //执行存储过程
                            string userID = new DA_BaseManagerDA().DIS_Manager2(ZhuanYeDaiMa, ZhuanYeMingCheng, ErJiBuMennDaima);
                            // This records the value returned by DIS_Manager2, unquoted, while the
                            // path overload records the quoted discipline code instead.
                            successStr.Append(userID + ",");
                        }
                    }
                    numberCount++;
                }

                #endregion
            }
            if (type == "5")
            {

                #region 导入班级信息

                int numberCount = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    //班级代码	班级名称	专业方向代码	学号	姓名

                    string StuNo = dr["学号"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    string StuName = dr["姓名"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                    classCoe = dr["班级代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    classname = dr["班级名称"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    // 专业方向代码 is not in the required set below. An empty value passes the format
                    // check and is judged by the existence check.
                    ASP_Code_List = dr["专业方向代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                    // Student number, student name, class code and class name are all required.
                    if (string.IsNullOrEmpty(StuNo) || string.IsNullOrEmpty(StuName) || string.IsNullOrEmpty(classCoe) || string.IsNullOrEmpty(classname))
                    {
                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                    }
                    else if (!string.IsNullOrEmpty(classCoe) && !string.IsNullOrEmpty(classname) && !string.IsNullOrEmpty(StuNo) && !string.IsNullOrEmpty(StuName))
                    {
                        //检测重复记录
                        int count = dal.getClassCode_Managerhavecount(StuNo);
                        // Keyed on the student number alone; the class code is not part of this
                        // duplicate check.
                        if (count > 0)
                        {
                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                        }
                        else if (dal.getBJZyfxdmCunzai(ASP_Code_List) == 0)
                        {
                            // A result of 0 from getBJZyfxdmCunzai means the aspect code is not in
                            // the base data, and the row is skipped.
                            failedStr.Append("第" + (numberCount + 1) + "行专业方向代码不存在基础数据中；");
                        }
                        else
                        {
                            //执行存储过程
                            dal.ClassCode_Manager(classCoe, classname, ASP_Code_List, StuNo, StuName);
                            // Success lists the quoted class code per inserted row, so two
                            // students added to class C1 give 'C1','C1',.
                            successStr.Append("'" + classCoe + "',");
                        }
                    }
                    numberCount++;
                }

                #endregion
            }

            if (type == "6")
            {

                #region  导入部门信息

                int numberCount = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dptCode = dr["部门代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                    ErJiBumenMingCheng = dr["二级部门院系名称"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                    // Department code and second-level department name are both required.
                    if (string.IsNullOrEmpty(dptCode) || string.IsNullOrEmpty(ErJiBumenMingCheng))
                    {
                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                    }
                    else if (!string.IsNullOrEmpty(dptCode) && !string.IsNullOrEmpty(ErJiBumenMingCheng))
                    {
                        //检测重复记录
                        int count = dal.getDepCode_Managerhavecount(dptCode);
                        // Duplicates are judged by the department code through
                        // getDepCode_Managerhavecount.
                        if (count > 0)
                        {
                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                        }
                        else
                        {
                            //执行存储过程
                            dal.DepCode_Manager(dptCode, ErJiBumenMingCheng);
                            // Only the quoted department code is reported; DepCode_Manager's
                            // outcome is not inspected.
                            successStr.Append("'" + dptCode + "',");
                        }
                    }
                    numberCount++;
                }

                #endregion
            }

            if (type == "7")
            {

                #region  导入实训基地信息
                int numberCount = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dptCode = dr["基地编号"].ToString().Trim().Replace("\n", "").Replace("\t", "");

                    // This column heading contains a slash and must match the source column name
                    // exactly, or the DataRow indexer throws.
                    ErJiBumenMingCheng = dr["校内实训基地名称/校外实训基地依托单位"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    string ErJiBuMennDaima = dr["二级部门院系代码"].ToString().Trim().Replace("\n", "").Replace("\t", "");
                    // As in type 1, the department code is checked first, so a blank code is
                    // reported as a missing department.
                    if (string.IsNullOrEmpty(new DA_TwoDepartemtDA().getIDByBumenDaima(ErJiBuMennDaima)))
                    {
                        failedStr.Append("第" + (numberCount + 1) + "行二级部门代码不存在；");
                    }
                    else if (string.IsNullOrEmpty(dptCode) || string.IsNullOrEmpty(ErJiBumenMingCheng))
                    {
                        failedStr.Append("第" + (numberCount + 1) + "行数据格式不正确；");
                    }
                    else if (!string.IsNullOrEmpty(dptCode) && !string.IsNullOrEmpty(ErJiBumenMingCheng))
                    {
                        //检测重复记录
                        int count = dal.getBaseCode_Managerhavecount(dptCode);
                        // Duplicates are judged by the base number alone through
                        // getBaseCode_Managerhavecount.
                        if (count > 0)
                        {
                            failedStr.Append("第" + (numberCount + 1) + "行数据重复；");
                        }
                        else
                        {
                            //执行存储过程
                            dal.BaseCode_Manager(dptCode, ErJiBumenMingCheng, ErJiBuMennDaima);
                            // Inserts the base with its department code and reports the quoted
                            // base number.
                            successStr.Append("'" + dptCode + "',");
                        }
                    }
                    numberCount++;
                }

                #endregion
            }
            // Failures come first and successes after the '@', in the same layout as the
            // path-based overload.
            return failedStr.ToString() + "@" + successStr.ToString();
        }

        public DataSet Get_AllForm()
        {
            // The parameterless overload returns dal.Get_AllForm() directly.
            return dal.Get_AllForm();
        }

        public DataSet Get_AllForm(string formName, string UserID = null)
        {
            // UserID defaults to null and is forwarded unchanged, so callers may leave it out.
            return dal.Get_AllForm(formName, UserID);
        }

        public DataSet Get_AllForm2(string formName, string UserID, string AuditLevel = "")
        {
            // AuditLevel defaults to an empty string, and all three values go to dal.Get_AllForm2
            // unchanged.
            return dal.Get_AllForm2(formName, UserID, AuditLevel);
        }
        /// <summary>
        ///  获取已填报人数
        /// </summary>
        /// <returns>返回已收集人数</returns>
        public string Get_FillPerson(string tableID)
        {
            // Returns the trimmed 人数 value of the first row as text. It returns an empty string
            // when the query throws, since the bare catch swallows every exception, or when it
            // returns no rows.
            string strCollectPerson = string.Empty;
            DataSet ds = null;
            try
            {
                ds = dal.Get_FillPerson(tableID);
            }
            catch
            {
            }
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                strCollectPerson = ds.Tables[0].Rows[0]["人数"].ToString().Trim();
            }
            return strCollectPerson;
        }

        /// <summary>
        /// 业务提交多少个记录
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public string Get_RealFill(string table)
        {
            // Same pattern as Get_FillPerson, but querying dal.Get_RealFill; the count also comes
            // from a column named 人数.
            string strCollectPerson = string.Empty;
            DataSet ds = null;
            try
            {
                ds = dal.Get_RealFill(table);
            }
            catch
            {
            }
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                strCollectPerson = ds.Tables[0].Rows[0]["人数"].ToString().Trim();
            }
            return strCollectPerson;
        }


        #region 描述岗位数据检验

        /// <summary>
        /// 检验职位是否重复
        /// </summary>
        /// <param name="zw"></param>
        /// <param name="gzjg"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int checkFieldIsRepeat(string zw, string gzjg, string id)
        {
            // The integer from dal is returned unchanged; this layer adds no reading of its value.
            int result = dal.checkFieldIsRepeat(zw, gzjg, id);
            return result;
        }

        /// <summary>
        /// 添加到需要审核的字段中
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toexamine"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int addda_infotoexamine(string value, string toexamine, string id)
        {
            // Forwards the value, the field name and the record ID to the data layer and returns
            // its integer as is.
            return dal.addda_infotoexamine(value, toexamine, id);
        }

        /// <summary>
        /// 从待审核字段中删除
        /// </summary>
        /// <param name="toexamine"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int deletea_infotoexamine(string toexamine, string id)
        {
            // Forwards the field name and record ID for removal from the pending-review fields;
            // the integer result comes from the data layer.
            return dal.deletea_infotoexamine(toexamine, id);
        }
        #endregion
    }
}
