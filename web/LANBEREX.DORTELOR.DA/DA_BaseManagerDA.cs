/*
 * Provides data access for the reference data the forms depend on. That covers majors, major
 * directions, courses, class students, departments and bases, teacher and auditor accounts, the
 * current-school row, and form definitions with their role permissions and fill statistics. Each
 * method builds SQL and runs it through the BaseDA helpers, returning their Result, DataSet or
 * count; values are parameterised, and caller-given table or column names are bracket-quoted.
 * Searches share one pattern: with no key everything is listed in order, and with a key rows
 * matching %key% are returned with an exact code match first. Import helpers run one stored
 * procedure per row and return keys, which deleteauthouritybyid can later use to undo a batch.
 * Get_DataSetByPath turns an Excel sheet into a DataTable for those imports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using LANBEREX.DORTELOR.Entity;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 基础管理数据层: 专业(DA_DisciplineInfo)、专业方向(DA_DisciplineAspect)、课程(DA_LessionInfo)、
    /// 班级学生(班级代码)、部门(部门代码)、基地(DA_BaseCode)、当前学校、表单(DA_FormInfo)
    /// </summary>
    public class DA_BaseManagerDA : BaseDA
    {
        /// <summary>
        /// 默认密码(与 UserDA 重置密码相同)
        /// </summary>
        private const string DefaultPassWord = "14285bca89f1ad3426e0b3ffcfd88b2a";

        #region 专业

        /// <summary>
        /// 获得专业数据列表, 关键字为空时返回全部, 与专业代码完全相同的记录排在最前
        /// </summary>
        public DataSet Get_Disciplin(string strKey)
        {
            // The left join keeps majors whose TwoDepartmentID matches no department; their 部门名称
            // comes back null.
            string commStr = "select A.专业代码,A.专业名称,A.TwoDepartmentID,B.部门名称 from DA_DisciplineInfo A left join 部门代码 B on A.TwoDepartmentID=B.部门代码";
            // A null or empty key runs the query without parameters and lists every major by code.
            if (string.IsNullOrEmpty(strKey))
            {
                return ExecuteReturnDS(commStr + " order by A.专业代码");
            }
            // With key 0101, the row whose code is exactly 0101 sorts first (0), then every other
            // code or name containing 0101 (1), each group ordered by code. @Key appears only in
            // ORDER BY and @Like only in WHERE.
            commStr += " where A.专业代码 like @Like or A.专业名称 like @Like order by case when A.专业代码=@Key then 0 else 1 end,A.专业代码";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@Key", strKey, DbType.String),
                                                          AddSqlParameter("@Like", "%" + strKey + "%", DbType.String)
                                                      };
            // strKey is not null-checked again here because the empty case has already returned.
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 修改专业信息
        /// </summary>
        public Result Update_Discipline(DA_Discipline disLine)
        {
            // Only the name and the department change. The code is the WHERE key and cannot be
            // edited through this method.
            string commStr = "update DA_DisciplineInfo set 专业名称=@DisName,TwoDepartmentID=@DepCode where 专业代码=@DisNo";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DisName", disLine.DisciplineName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", disLine.TwoDepartmentID ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disLine.DisciplineNo ?? "", DbType.String)
                                                      };
            // Null fields are written as empty strings, not NULL.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 增加专业信息, 专业代码已存在时失败
        /// </summary>
        public Result Add_Discipline(DA_Discipline disLine)
        {
            Result r = new Result();
            // The existence check and the insert are two separate commands. The check turns a
            // duplicate code into a readable message before any insert is tried.
            if (getDIS_Manager2Havecount(disLine.DisciplineNo) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + disLine.DisciplineNo + "]专业代码";
                return r;
            }
            string commStr = "insert into DA_DisciplineInfo (专业代码,专业名称,TwoDepartmentID) values (@DisNo,@DisName,@DepCode)";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DisNo", disLine.DisciplineNo ?? "", DbType.String),
                                                          AddSqlParameter("@DisName", disLine.DisciplineName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", disLine.TwoDepartmentID ?? "", DbType.String)
                                                      };
            // The parameter order differs from Update_Discipline, but the values are bound by
            // name, so the order does not matter.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 删除专业信息
        /// </summary>
        /// <param name="id">专业代码</param>
        public Result Del_Discipline(string id)
        {
            string commStr = "delete from DA_DisciplineInfo where 专业代码=@DisNo";
            // A null id becomes '' and deletes only a row whose code is empty.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@DisNo", id ?? "", DbType.String) };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 批量删除多个专业
        /// </summary>
        /// <param name="disID">专业代码列表</param>
        public Result Del_AllDis(string[] disID)
        {
            // DeleteByKeys binds the codes as @P0, @P1, …, so three codes are deleted by one IN
            // statement.
            return DeleteByKeys("DA_DisciplineInfo", "专业代码", disID);
        }

        /// <summary>
        /// 检测专业代码是否已存在
        /// </summary>
        public int getDIS_Manager2Havecount(string disNo)
        {
            string commStr = "select count(1) from DA_DisciplineInfo where 专业代码=@DisNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@DisNo", disNo ?? "", DbType.String) };
            // Returns the count, not a bool; callers treat any value above 0 as already existing.
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入专业(执行存储过程 DIS_Manager2)
        /// </summary>
        /// <returns>带引号的专业代码, 供导入失败时按专业代码回滚; 失败返回空</returns>
        public string DIS_Manager2(string disNo, string disName, string depCode)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String),
                                                          AddSqlParameter("@DisName", disName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", depCode ?? "", DbType.String)
                                                      };
            // Only the Success flag of the procedure call is used here.
            Result r = ExecuteProcNonQuery("DIS_Manager2", paras);
            // On success the code comes back as a quoted SQL literal with single quotes doubled,
            // e.g. O'1 becomes 'O''1'. Such values, joined with commas, form the ids list that
            // deleteauthouritybyid puts inside IN (...). A failed call returns "", which adds
            // nothing to that list.
            return r.Success ? "'" + (disNo ?? "").Replace("'", "''") + "'" : string.Empty;
        }

        #endregion

        #region 部门代码

        /// <summary>
        /// 获取部门代码列表
        /// </summary>
        public DataSet Get_DepCode(string strKey)
        {
            string commStr = "select 部门代码,部门名称 from 部门代码";
            if (string.IsNullOrEmpty(strKey))
            {
                // With no key, all departments are listed by code.
                return ExecuteReturnDS(commStr + " order by 部门代码");
            }
            // The same rule as the major search: a row whose 部门代码 equals the key sorts first, then
            // every other match by code.
            commStr += " where 部门代码 like @Like or 部门名称 like @Like order by case when 部门代码=@Key then 0 else 1 end,部门代码";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@Key", strKey, DbType.String),
                                                          AddSqlParameter("@Like", "%" + strKey + "%", DbType.String)
                                                      };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 修改部门名称, 名称不能与其他部门重复
        /// </summary>
        public Result Update_DepCode(string classCode, string calssName)
        {
            Result r = new Result();
            // The name must be unique among the other departments. The current code is excluded,
            // so saving a department under its own name passes.
            string SQL = "select count(1) from 部门代码 where 部门名称=@DepName and 部门代码<>@DepCode";
            SqlParameter[] checkParas = new SqlParameter[]{
                                                          AddSqlParameter("@DepName", calssName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", classCode ?? "", DbType.String)
                                                      };
            // This check runs as its own command before the update.
            if (ExecuteScalarCount(SQL, checkParas) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + calssName + "]部门名称";
                return r;
            }
            string commStr = "update 部门代码 set 部门名称=@DepName where 部门代码=@DepCode";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DepName", calssName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", classCode ?? "", DbType.String)
                                                      };
            // Only the name changes; the code is the key.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 增加部门, 代码或名称已存在时失败
        /// </summary>
        public Result Add_DepCode(string classCode, string calssName)
        {
            Result r = new Result();
            // The add is refused if either the code or the name is already used by any department.
            // The message names both because the count cannot tell which one clashed.
            string SQL = "select count(1) from 部门代码 where 部门代码=@DepCode or 部门名称=@DepName";
            SqlParameter[] checkParas = new SqlParameter[]{
                                                          AddSqlParameter("@DepCode", classCode ?? "", DbType.String),
                                                          AddSqlParameter("@DepName", calssName ?? "", DbType.String)
                                                      };
            if (ExecuteScalarCount(SQL, checkParas) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + classCode + "]部门代码或[" + calssName + "]部门名称";
                return r;
            }
            string commStr = "insert into 部门代码 (部门代码,部门名称) values (@DepCode,@DepName)";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DepCode", classCode ?? "", DbType.String),
                                                          AddSqlParameter("@DepName", calssName ?? "", DbType.String)
                                                      };
            // The insert runs only when the check found 0 rows.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 删除部门
        /// </summary>
        /// <param name="id">部门代码</param>
        public Result Del_DepCode(string id)
        {
            string commStr = "delete from 部门代码 where 部门代码=@DepCode";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@DepCode", id ?? "", DbType.String) };
            // A null id is sent as ''.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 批量删除多个部门
        /// </summary>
        public Result Del_AllDepCodeis(string[] disID)
        {
            // The table and its key column share the name 部门代码.
            return DeleteByKeys("部门代码", "部门代码", disID);
        }

        /// <summary>
        /// 检测部门代码是否已存在
        /// </summary>
        public int getDepCode_Managerhavecount(string depCode)
        {
            string commStr = "select count(1) from 部门代码 where 部门代码=@DepCode";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@DepCode", depCode ?? "", DbType.String) };
            // Any value above 0 means the code is taken.
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入部门(执行存储过程 DepCode_Manager)
        /// </summary>
        public Result DepCode_Manager(string depCode, string depName)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DepCode", depCode ?? "", DbType.String),
                                                          AddSqlParameter("@DepName", depName ?? "", DbType.String)
                                                      };
            // Like the other import procedures, this takes null values as empty strings.
            return ExecuteProcNonQuery("DepCode_Manager", paras);
        }

        #endregion

        #region 基地代码

        /// <summary>
        /// 获取基地代码列表
        /// </summary>
        public DataSet Get_BaseCode(string strKey)
        {
            // The left join keeps bases whose department is missing, with a null 部门名称.
            string commStr = "select A.基地编号,A.基地名称,A.TwoDepartmentID,B.部门名称 from DA_BaseCode A left join 部门代码 B on A.TwoDepartmentID=B.部门代码";
            if (string.IsNullOrEmpty(strKey))
            {
                // With no key, all bases are listed by number.
                return ExecuteReturnDS(commStr + " order by A.基地编号");
            }
            // A row whose 基地编号 equals the key sorts first, then the other number or name matches
            // by number.
            commStr += " where A.基地编号 like @Like or A.基地名称 like @Like order by case when A.基地编号=@Key then 0 else 1 end,A.基地编号";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@Key", strKey, DbType.String),
                                                          AddSqlParameter("@Like", "%" + strKey + "%", DbType.String)
                                                      };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 修改基地信息
        /// </summary>
        public Result Update_BaseCode(string classCode, string calssName, string TwoDepartmentID)
        {
            // The base number is the key and stays. The name and department are overwritten, and
            // null becomes ''.
            string commStr = "update DA_BaseCode set 基地名称=@BaseName,TwoDepartmentID=@DepCode where 基地编号=@BaseNo";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@BaseName", calssName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", TwoDepartmentID ?? "", DbType.String),
                                                          AddSqlParameter("@BaseNo", classCode ?? "", DbType.String)
                                                      };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 增加基地, 基地编号已存在时失败
        /// </summary>
        public Result Add_BaseCode(string classCode, string calssName, string TwoDepartementID)
        {
            Result r = new Result();
            // A duplicate 基地编号 is reported before any insert is tried.
            if (getBaseCode_Managerhavecount(classCode) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + classCode + "]基地编号";
                return r;
            }
            string commStr = "insert into DA_BaseCode (基地编号,基地名称,TwoDepartmentID) values (@BaseNo,@BaseName,@DepCode)";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@BaseNo", classCode ?? "", DbType.String),
                                                          AddSqlParameter("@BaseName", calssName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", TwoDepartementID ?? "", DbType.String)
                                                      };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 删除基地
        /// </summary>
        /// <param name="id">基地编号</param>
        public Result Del_BaseCode(string id)
        {
            string commStr = "delete from DA_BaseCode where 基地编号=@BaseNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@BaseNo", id ?? "", DbType.String) };
            // A null id is sent as ''.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 批量删除多个基地
        /// </summary>
        public Result Del_AllBaseCodeis(string[] disID)
        {
            // The rows are matched on 基地编号.
            return DeleteByKeys("DA_BaseCode", "基地编号", disID);
        }

        /// <summary>
        /// 检测基地编号是否已存在
        /// </summary>
        public int getBaseCode_Managerhavecount(string baseNo)
        {
            string commStr = "select count(1) from DA_BaseCode where 基地编号=@BaseNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@BaseNo", baseNo ?? "", DbType.String) };
            // The result is a count; callers test it for > 0.
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入基地(执行存储过程 BaseCode_Manager)
        /// </summary>
        public Result BaseCode_Manager(string baseNo, string baseName, string depCode)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@BaseNo", baseNo ?? "", DbType.String),
                                                          AddSqlParameter("@BaseName", baseName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", depCode ?? "", DbType.String)
                                                      };
            return ExecuteProcNonQuery("BaseCode_Manager", paras);
        }

        #endregion

        #region 班级代码(学生)

        /// <summary>
        /// 获得班级学生列表, 与学生学号完全相同的记录排在最前
        /// </summary>
        public DataSet Get_ClassCode(string strKey)
        {
            // Each row of 班级代码 is one student, so a class appears once per student. The left join
            // fills 专业方向名称 from DA_DisciplineAspect or leaves it null.
            string commStr = "select A.班级代码,A.班级名称,A.学生学号,A.学生姓名,A.DisciplineAspect,B.专业方向名称 from 班级代码 A left join DA_DisciplineAspect B on A.DisciplineAspect=B.专业方向代码";
            if (string.IsNullOrEmpty(strKey))
            {
                // With no key, rows come grouped by class, then by student number.
                return ExecuteReturnDS(commStr + " order by A.班级代码,A.学生学号");
            }
            // The key is matched against class code, class name, student number and student name.
            // Only an exact student number is moved to the top; the rest keep class and number
            // order.
            commStr += " where A.班级代码 like @Like or A.班级名称 like @Like or A.学生学号 like @Like or A.学生姓名 like @Like"
                + " order by case when A.学生学号=@Key then 0 else 1 end,A.班级代码,A.学生学号";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@Key", strKey, DbType.String),
                                                          AddSqlParameter("@Like", "%" + strKey + "%", DbType.String)
                                                      };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 修改班级学生信息(学号不可修改)
        /// </summary>
        public Result Update_ClassCode(string classCode, string calssName, string DisciplineAspect, string stuNo, string stuName)
        {
            // 学生学号 is the WHERE key, so a student is found by number and everything else, class
            // code included, can change.
            string commStr = "update 班级代码 set 班级代码=@ClassCode,班级名称=@ClassName,DisciplineAspect=@AspNo,学生姓名=@StuName where 学生学号=@StuNo";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@ClassCode", classCode ?? "", DbType.String),
                                                          AddSqlParameter("@ClassName", calssName ?? "", DbType.String),
                                                          AddSqlParameter("@AspNo", DisciplineAspect ?? "", DbType.String),
                                                          AddSqlParameter("@StuName", stuName ?? "", DbType.String),
                                                          AddSqlParameter("@StuNo", stuNo ?? "", DbType.String)
                                                      };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 增加班级学生, 学号已存在时失败
        /// </summary>
        public Result Add_ClassCode(string classCode, string calssName, string DisciplineAspect, string stuNo, string stuName)
        {
            Result r = new Result();
            // After the duplicate check, a new student is written through the ClassCode_Manager
            // procedure, the same call the import uses, not through a plain insert.
            if (getClassCode_Managerhavecount(stuNo) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + stuNo + "]学生学号";
                return r;
            }
            // The procedure's Result is returned as it is.
            return ClassCode_Manager(classCode, calssName, DisciplineAspect, stuNo, stuName);
        }

        /// <summary>
        /// 删除班级学生
        /// </summary>
        /// <param name="id">学生学号</param>
        public Result Del_ClassCode(string id)
        {
            string commStr = "delete from 班级代码 where 学生学号=@StuNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@StuNo", id ?? "", DbType.String) };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 批量删除多个班级学生
        /// </summary>
        /// <param name="disID">学生学号列表</param>
        public Result Del_AllClassCodeis(string[] disID)
        {
            // The students are deleted by number.
            return DeleteByKeys("班级代码", "学生学号", disID);
        }

        /// <summary>
        /// 检测学生学号是否已存在
        /// </summary>
        public int getClassCode_Managerhavecount(string stuNo)
        {
            string commStr = "select count(1) from 班级代码 where 学生学号=@StuNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@StuNo", stuNo ?? "", DbType.String) };
            // The result is a count; callers test it for > 0.
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 检测专业方向代码是否存在于专业方向基础数据
        /// </summary>
        public int getBJZyfxdmCunzai(string aspNo)
        {
            // A count above 0 means the direction code exists in DA_DisciplineAspect.
            string commStr = "select count(1) from DA_DisciplineAspect where 专业方向代码=@AspNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@AspNo", aspNo ?? "", DbType.String) };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入班级学生(执行存储过程 ClassCode_Manager)
        /// </summary>
        public Result ClassCode_Manager(string classCode, string className, string aspNo, string stuNo, string stuName)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@ClassCode", classCode ?? "", DbType.String),
                                                          AddSqlParameter("@ClassName", className ?? "", DbType.String),
                                                          AddSqlParameter("@AspNo", aspNo ?? "", DbType.String),
                                                          AddSqlParameter("@StuNo", stuNo ?? "", DbType.String),
                                                          AddSqlParameter("@StuName", stuName ?? "", DbType.String)
                                                      };
            // The five values are passed as strings, with null turned into ''.
            return ExecuteProcNonQuery("ClassCode_Manager", paras);
        }

        #endregion

        #region 专业方向

        /// <summary>
        /// 增加专业方向, 专业方向代码已存在时失败
        /// </summary>
        public Result Add_Aspect(DA_Aspect aspect)
        {
            Result r = new Result();
            // Only the direction code is checked, so two directions may share a name.
            if (getASP_ManagerCount(aspect.AspectNo) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + aspect.AspectNo + "]专业方向代码";
                return r;
            }
            // 实训基地 and 备注 are not part of this insert.
            string commStr = "insert into DA_DisciplineAspect (专业方向代码,专业方向名称,所属专业代码,所属专业名称,TwoDepartmentID,专业大类,专业小类)"
                + " values (@AspNo,@AspName,@DisNo,@DisName,@DepCode,@DaLei,@XiaoLei)";
            // AspectParas supplies the seven parameters and is shared with Update_Aspect.
            return ExecuteNonQuery(commStr, AspectParas(aspect));
        }

        /// <summary>
        /// 获得专业方向列表: reqid 不为空时按专业方向代码取一条, 否则按关键字查询
        /// </summary>
        public DataSet Get_Aspect(string strKey, string reqid)
        {
            string commStr = "select A.*,B.部门名称 from DA_DisciplineAspect A left join 部门代码 B on A.TwoDepartmentID=B.部门代码";
            // A non-empty reqid takes precedence over strKey and returns the rows with exactly
            // that code, unsorted.
            if (!string.IsNullOrEmpty(reqid))
            {
                SqlParameter[] idParas = new SqlParameter[] { AddSqlParameter("@AspNo", reqid, DbType.String) };
                return ExecuteReturnDS(commStr + " where A.专业方向代码=@AspNo", idParas);
            }
            if (string.IsNullOrEmpty(strKey))
            {
                // With neither a reqid nor a key, every direction is listed, grouped by major
                // code.
                return ExecuteReturnDS(commStr + " order by A.所属专业代码,A.专业方向代码");
            }
            // Unlike the other searches, there is no exact-match ordering here; results stay
            // grouped by major code.
            commStr += " where A.专业方向代码 like @Like or A.专业方向名称 like @Like or A.所属专业代码 like @Like or A.所属专业名称 like @Like"
                + " order by A.所属专业代码,A.专业方向代码";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Like", "%" + strKey + "%", DbType.String) };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 专业方向中出现的专业(去重)
        /// </summary>
        public DataSet Get_DistinctAspect()
        {
            // distinct applies to both columns, so a major code stored with two different
            // spellings of its name appears twice.
            string commStr = "select distinct 所属专业代码,所属专业名称 from DA_DisciplineAspect order by 所属专业代码";
            return ExecuteReturnDS(commStr);
        }

        /// <summary>
        /// 按所属专业代码获得专业方向列表
        /// </summary>
        public DataSet Get_AspectByID(string strKey)
        {
            string commStr = "select 专业方向代码,专业方向名称 from DA_DisciplineAspect where 所属专业代码=@DisNo order by 专业方向代码";
            // A null major code becomes '' and matches only directions with an empty major code.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@DisNo", strKey ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 修改专业方向
        /// </summary>
        public Result Update_Aspect(DA_Aspect aspect)
        {
            // The direction code is the key and cannot change. Every other column, 专业大类 and 专业小类
            // included, is overwritten.
            string commStr = "update DA_DisciplineAspect set 专业方向名称=@AspName,所属专业代码=@DisNo,所属专业名称=@DisName,"
                + "TwoDepartmentID=@DepCode,专业大类=@DaLei,专业小类=@XiaoLei where 专业方向代码=@AspNo";
            return ExecuteNonQuery(commStr, AspectParas(aspect));
        }

        /// <summary>
        /// 删除专业方向
        /// </summary>
        /// <param name="id">专业方向代码</param>
        public Result Del_Aspect(string id)
        {
            string commStr = "delete from DA_DisciplineAspect where 专业方向代码=@AspNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@AspNo", id ?? "", DbType.String) };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 批量删除多个专业方向
        /// </summary>
        public Result Del_AllAsp(string[] aspID)
        {
            // The rows are deleted by 专业方向代码.
            return DeleteByKeys("DA_DisciplineAspect", "专业方向代码", aspID);
        }

        /// <summary>
        /// 检测专业方向代码是否已存在
        /// </summary>
        public int getASP_ManagerCount(string aspNo)
        {
            string commStr = "select count(1) from DA_DisciplineAspect where 专业方向代码=@AspNo";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@AspNo", aspNo ?? "", DbType.String) };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 检测相同的专业方向记录是否已存在
        /// </summary>
        public int getASP_ManagerCount(string aspNo, string disNo, string depCode, string baseCodeList, string remark)
        {
            // isnull(...,'') lets a NULL 实训基地 or 备注 in the table match a null or empty argument,
            // since both are sent as ''. A row with 备注 NULL therefore matches a remark of null or
            // "".
            string commStr = "select count(1) from DA_DisciplineAspect where 专业方向代码=@AspNo and 所属专业代码=@DisNo and TwoDepartmentID=@DepCode"
                + " and isnull(实训基地,'')=@BaseCode and isnull(备注,'')=@Remark";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@AspNo", aspNo ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", depCode ?? "", DbType.String),
                                                          AddSqlParameter("@BaseCode", baseCodeList ?? "", DbType.String),
                                                          AddSqlParameter("@Remark", remark ?? "", DbType.String)
                                                      };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 检测专业代码与专业名称是否与专业基础数据一致
        /// </summary>
        public int getASP_ManagerCount_zhuanye(string disName, string disNo)
        {
            // The name and the code must match the same DA_DisciplineInfo row; 0 means the pair is
            // inconsistent or unknown.
            string commStr = "select count(1) from DA_DisciplineInfo where 专业名称=@DisName and 专业代码=@DisNo";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DisName", disName ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String)
                                                      };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入专业方向(执行存储过程 ASP_Manager)
        /// </summary>
        public Result ASP_Manager(string aspNo, string aspName, string disNo, string disName, string depCode, string baseCodeList, string remark)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@AspNo", aspNo ?? "", DbType.String),
                                                          AddSqlParameter("@AspName", aspName ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String),
                                                          AddSqlParameter("@DisName", disName ?? "", DbType.String),
                                                          AddSqlParameter("@DepCode", depCode ?? "", DbType.String),
                                                          AddSqlParameter("@BaseCode", baseCodeList ?? "", DbType.String),
                                                          AddSqlParameter("@Remark", remark ?? "", DbType.String)
                                                      };
            // baseCodeList goes in as a single string parameter, @BaseCode.
            return ExecuteProcNonQuery("ASP_Manager", paras);
        }

        #endregion

        #region 课程

        /// <summary>
        /// 增加课程, 同一专业方向、授课年级下课程代码已存在时失败
        /// </summary>
        public Result Add_Lession(DA_LessionInfo lession)
        {
            Result r = new Result();
            // Passing "" becomes ID<>0 in LessionExists, so every existing course takes part in
            // the check.
            if (LessionExists(lession, "") > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + lession.LessionNo + "]课程代码";
                return r;
            }
            string commStr = "insert into DA_LessionInfo (课程代码,课程名称,所属专业代码,所属专业名称,专业方向代码,专业方向名称,课程类型,课程属性,课程性质,授课年级)"
                + " values (@LesNo,@LesName,@DisNo,@DisName,@AspNo,@AspName,@KCLX,@KCSX,@KCXZ,@SKNJ)";
            // LessionParas supplies all ten columns; null fields are stored as ''.
            return ExecuteNonQuery(commStr, LessionParas(lession));
        }

        /// <summary>
        /// 获得课程列表
        /// </summary>
        /// <param name="strKey">关键字</param>
        public DataSet Get_Lession(string strKey)
        {
            string commStr = "select * from DA_LessionInfo";
            if (string.IsNullOrEmpty(strKey))
            {
                // Sorting by 课程代码 and then ID gives a stable order when several courses share a
                // code.
                return ExecuteReturnDS(commStr + " order by 课程代码,ID");
            }
            // The key is matched against the course code and name and against the major and
            // direction names, not their codes.
            commStr += " where 课程代码 like @Like or 课程名称 like @Like or 所属专业名称 like @Like or 专业方向名称 like @Like order by 课程代码,ID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Like", "%" + strKey + "%", DbType.String) };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 通过编号(ID)获得课程
        /// </summary>
        public DataSet Edit_Lession(string strKey)
        {
            string commStr = "select * from DA_LessionInfo where ID=@ID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", strKey ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 修改课程信息
        /// </summary>
        public Result Update_Lession(DA_LessionInfo lession)
        {
            Result r = new Result();
            // The course's own ID is excluded, so saving a course unchanged does not count itself
            // as a duplicate.
            if (LessionExists(lession, lession.ID) > 0)
            {
                r.Success = false;
                r.Message = "已经存在[" + lession.LessionNo + "]课程代码";
                return r;
            }
            string commStr = "update DA_LessionInfo set 课程代码=@LesNo,课程名称=@LesName,所属专业代码=@DisNo,所属专业名称=@DisName,专业方向代码=@AspNo,"
                + "专业方向名称=@AspName,课程类型=@KCLX,课程属性=@KCSX,课程性质=@KCXZ,授课年级=@SKNJ where ID=@ID";
            // LessionParas builds a new array; it is copied into a list only to append @ID for the
            // WHERE clause.
            List<SqlParameter> paras = new List<SqlParameter>(LessionParas(lession));
            paras.Add(AddSqlParameter("@ID", lession.ID ?? "", DbType.String));
            return ExecuteNonQuery(commStr, paras.ToArray());
        }

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="id">课程ID</param>
        public Result Del_Lession(string id)
        {
            string commStr = "delete from DA_LessionInfo where ID=@ID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", id ?? "", DbType.String) };
            // A null id is sent as ''.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 批量删除多个课程
        /// </summary>
        /// <param name="aspID">课程ID列表</param>
        public Result Del_AllLes(string[] aspID)
        {
            // The courses are deleted by their ID, not their code.
            return DeleteByKeys("DA_LessionInfo", "ID", aspID);
        }

        /// <summary>
        /// 检测完全相同的课程记录是否已存在
        /// </summary>
        public int getLES_ManagerHavecount(string lesNo, string lesName, string disNo, string disName, string aspNo, string aspName,
            string grade, string type, string attribute, string nature)
        {
            // All ten fields must match. The four optional ones are compared through isnull, so
            // NULL in the table equals an empty argument.
            string commStr = "select count(1) from DA_LessionInfo where 课程代码=@LesNo and 课程名称=@LesName and 所属专业代码=@DisNo and 所属专业名称=@DisName"
                + " and 专业方向代码=@AspNo and 专业方向名称=@AspName and isnull(授课年级,'')=@SKNJ and isnull(课程类型,'')=@KCLX"
                + " and isnull(课程属性,'')=@KCSX and isnull(课程性质,'')=@KCXZ";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@LesNo", lesNo ?? "", DbType.String),
                                                          AddSqlParameter("@LesName", lesName ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String),
                                                          AddSqlParameter("@DisName", disName ?? "", DbType.String),
                                                          AddSqlParameter("@AspNo", aspNo ?? "", DbType.String),
                                                          AddSqlParameter("@AspName", aspName ?? "", DbType.String),
                                                          AddSqlParameter("@SKNJ", grade ?? "", DbType.String),
                                                          AddSqlParameter("@KCLX", type ?? "", DbType.String),
                                                          AddSqlParameter("@KCSX", attribute ?? "", DbType.String),
                                                          AddSqlParameter("@KCXZ", nature ?? "", DbType.String)
                                                      };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 检测专业、专业方向是否存在于专业方向基础数据
        /// </summary>
        public int getZydmCunzai(string disName, string disNo, string aspName, string aspNo)
        {
            // All four values must match one direction row, so a direction listed under another
            // major gives 0.
            string commStr = "select count(1) from DA_DisciplineAspect where 所属专业名称=@DisName and 所属专业代码=@DisNo and 专业方向名称=@AspName and 专业方向代码=@AspNo";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@DisName", disName ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String),
                                                          AddSqlParameter("@AspName", aspName ?? "", DbType.String),
                                                          AddSqlParameter("@AspNo", aspNo ?? "", DbType.String)
                                                      };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入课程(执行存储过程 LES_Manager)
        /// </summary>
        /// <returns>新课程的ID</returns>
        public string LES_Manager(string lesNo, string lesName, string disNo, string disName, string aspNo, string aspName,
            string grade, string type, string attribute, string nature)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@LesNo", lesNo ?? "", DbType.String),
                                                          AddSqlParameter("@LesName", lesName ?? "", DbType.String),
                                                          AddSqlParameter("@DisNo", disNo ?? "", DbType.String),
                                                          AddSqlParameter("@DisName", disName ?? "", DbType.String),
                                                          AddSqlParameter("@AspNo", aspNo ?? "", DbType.String),
                                                          AddSqlParameter("@AspName", aspName ?? "", DbType.String),
                                                          AddSqlParameter("@SKNJ", grade ?? "", DbType.String),
                                                          AddSqlParameter("@KCLX", type ?? "", DbType.String),
                                                          AddSqlParameter("@KCSX", attribute ?? "", DbType.String),
                                                          AddSqlParameter("@KCXZ", nature ?? "", DbType.String)
                                                      };
            // FirstValue reads the first cell of the procedure's first result set; "" means no row
            // came back.
            return FirstValue(ExecuteProcReturnDS("LES_Manager", paras));
        }

        #endregion

        #region 人员

        /// <summary>
        /// 检测用户名是否已存在
        /// </summary>
        public int getTEA_Managerhavecount(string loginName)
        {
            string commStr = "select count(1) from [User] where LoginName=@LoginName";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@LoginName", loginName ?? "", DbType.String) };
            // A count above 0 means the login name is taken.
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 导入教师用户(执行存储过程 TEA_Manager), 密码为默认密码
        /// </summary>
        /// <returns>新用户的UserID</returns>
        public string TEA_Manager(string userNo, string userName, string loginName)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@UserNo", userNo ?? "", DbType.String),
                                                          AddSqlParameter("@UserName", userName ?? "", DbType.String),
                                                          AddSqlParameter("@LoginName", loginName ?? "", DbType.String),
                                                          AddSqlParameter("@PassWord", DefaultPassWord, DbType.String)
                                                      };
            // Each imported teacher gets the same stored DefaultPassWord value. The new UserID is
            // read with FirstValue and is "" when nothing comes back.
            return FirstValue(ExecuteProcReturnDS("TEA_Manager", paras));
        }

        #endregion

        #region 当前学校

        /// <summary>
        /// 获取当前学校(第一条)
        /// </summary>
        public DataSet Get_SchoolID()
        {
            // top 1 has no ORDER BY. The code treats the table as holding one row, and if there
            // are several, which one is returned is not fixed.
            return ExecuteReturnDS("select top 1 CurrentSchoolID,CurrentYear,ReadOnly,Bulletin,PrestopTime from 当前学校");
        }

        /// <summary>
        /// 按学校代码获取学校信息
        /// </summary>
        public DataSet Get_CurrentInfo(string strSchool)
        {
            string commStr = "select top 1 CurrentSchoolID,CurrentYear,ReadOnly,Bulletin,PrestopTime from 当前学校 where CurrentSchoolID=@SchoolID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@SchoolID", strSchool ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 学校年度管理: 没有学校时新增(采集未开启), 否则修改学校代码和学年
        /// </summary>
        public Result School_Manager(CurrentSchool cs)
        {
            string commStr;
            // The row is inserted when the table is empty and updated otherwise. The update has no
            // WHERE, so every row takes the new school code and year. A new row starts with
            // ReadOnly 'r' and the bulletin; an existing row keeps its ReadOnly, bulletin and stop
            // time.
            if (ExecuteScalarCount("select count(1) from 当前学校") == 0)
            {
                commStr = "insert into 当前学校 (CurrentSchoolID,CurrentYear,ReadOnly,Bulletin) values (@SchoolID,@Year,'r',@Bulletin)";
            }
            else
            {
                commStr = "update 当前学校 set CurrentSchoolID=@SchoolID,CurrentYear=@Year";
            }
            // All three parameters are always supplied; the update simply does not use @Bulletin.
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@SchoolID", cs.currentSchoolID ?? "", DbType.String),
                                                          AddSqlParameter("@Year", cs.currentYear ?? "", DbType.String),
                                                          AddSqlParameter("@Bulletin", cs.Bulletin ?? "", DbType.String)
                                                      };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 开启采集(ReadOnly='w'), 同时保存停采时间
        /// </summary>
        public Result CollectStart(CurrentSchool cs)
        {
            // StopTime turns an empty or unparsable PrestopTime into DBNull, so starting
            // collection without a stop time clears an old one. Only the row of the given school
            // changes.
            string commStr = "update 当前学校 set ReadOnly='w',PrestopTime=@PrestopTime where CurrentSchoolID=@SchoolID";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@PrestopTime", StopTime(cs.PrestopTime), DbType.DateTime),
                                                          AddSqlParameter("@SchoolID", cs.currentSchoolID ?? "", DbType.String)
                                                      };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 停止采集(ReadOnly='r')
        /// </summary>
        public Result CollectStop(string CurrentSchool)
        {
            string commStr = "update 当前学校 set ReadOnly='r' where CurrentSchoolID=@SchoolID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@SchoolID", CurrentSchool ?? "", DbType.String) };
            // Only the ReadOnly flag changes; the stored stop time is kept.
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 保存停采时间(为空时清除)
        /// </summary>
        public Result StopTimeSave(CurrentSchool cs)
        {
            // Text that does not parse as a date is treated like an empty value and also clears
            // the stop time.
            string commStr = "update 当前学校 set PrestopTime=@PrestopTime where CurrentSchoolID=@SchoolID";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@PrestopTime", StopTime(cs.PrestopTime), DbType.DateTime),
                                                          AddSqlParameter("@SchoolID", cs.currentSchoolID ?? "", DbType.String)
                                                      };
            return ExecuteNonQuery(commStr, paras);
        }

        #endregion

        #region 表单

        /// <summary>
        /// 角色可填写的表单(表单名称, 编号)
        /// </summary>
        public DataSet Get_MenuHelp(string RoleID)
        {
            // 内容 holds a comma-separated list of form IDs. Wrapping both it and the ID in commas
            // makes charindex match whole items only. For 内容 '3,12', form 12 looks for ',12,' in
            // ',3,12,' and matches, while form 1 looks for ',1,' and does not.
            string commStr = "select B.表单名称,B.编号 from DA_Authority A inner join DA_FormInfo B on charindex(','+convert(varchar(50),B.ID)+',',','+A.内容+',')>0"
                + " where A.角色=@RoleID order by B.orderno";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@RoleID", RoleID ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras);
        }

        /// <summary>
        /// 全部表单
        /// </summary>
        public DataSet Get_AllForm()
        {
            // Every column of every form, ordered by orderno.
            return ExecuteReturnDS("select * from DA_FormInfo order by orderno");
        }

        /// <summary>
        /// 表单(表单名称)的设置: toexamine0~4, 读取基本数据, 读取数据sql 等
        /// </summary>
        public DataSet Get_DaForminfobytablename(string tableName)
        {
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@TableName", tableName ?? "", DbType.String) };
            // This matches 表单名称 exactly and returns every column, including the toexamine0~4
            // fields that addda_infotoexamine sets.
            return ExecuteReturnDS("select * from DA_FormInfo where 表单名称=@TableName", paras);
        }

        /// <summary>
        /// 按编号/名称查询表单; UserID 不为空时只取该用户所属角色的表单
        /// </summary>
        public DataSet Get_AllForm(string formName, string UserID)
        {
            // A null roleWhere makes FormList skip the role filter, so an empty UserID lists every
            // form.
            string roleWhere = null;
            if (!string.IsNullOrEmpty(UserID))
            {
                roleWhere = "A.角色 in (select 角色 from DA_RoleConfig where 教工编号=@UserID)";
            }
            return FormList(formName, UserID, roleWhere);
        }

        /// <summary>
        /// 二级院系用户/审核人员的表单: 用户所属角色、以用户部门为工作机构的角色的表单;
        /// AuditLevel 不为空时还包括同一二级院系用户所属角色的表单
        /// </summary>
        public DataSet Get_AllForm2(string formName, string UserID, string AuditLevel)
        {
            // A form qualifies if any role linked to it is held by the user, or has the user's
            // DepName as 工作机构.
            string roleWhere = "A.角色 in (select 角色 from DA_RoleConfig where 教工编号=@UserID)"
                + " or A.工作机构=(select DepName from [User] where UserID=@UserID)";
            if (!string.IsNullOrEmpty(AuditLevel))
            {
                // With AuditLevel set, roles held by any user in the same ErJiYuanxi as this user
                // also count.
                roleWhere += " or A.角色 in (select C.角色 from DA_RoleConfig C inner join [User] U on U.UserID=C.教工编号"
                    + " where U.ErJiYuanxi=(select ErJiYuanxi from [User] where UserID=@UserID))";
            }
            // A null UserID becomes '', so @UserID always has a value; the role condition is
            // always applied in this method.
            return FormList(formName, UserID ?? "", roleWhere);
        }

        /// <summary>
        /// 已填报人数: 表单(DA_FormInfo.ID)当前学校、学年的录入人数
        /// </summary>
        public DataSet Get_FillPerson(string tableID)
        {
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", tableID ?? "", DbType.String) };
            // The form ID is first turned into its table name. An unknown ID gives "" and an empty
            // DataSet, and no data table is queried.
            string table = FirstValue(ExecuteReturnDS("select 表单名称 from DA_FormInfo where ID=@ID", paras));
            if (string.IsNullOrEmpty(table))
            {
                return new DataSet();
            }
            // The table name comes from DA_FormInfo and is bracket-quoted with ] doubled, so a]b
            // becomes [a]]b]. count(distinct 录入人) counts people, not rows.
            return ExecuteReturnDS("select count(distinct 录入人) as 人数 from [" + table.Replace("]", "]]") + "]" + CurrentSchoolWhere());
        }

        /// <summary>
        /// 业务表当前学校、学年提交的记录数
        /// </summary>
        public DataSet Get_RealFill(string table)
        {
            // This counts rows, not people, although the column is also named 人数. A null table
            // name gives [] as the table.
            return ExecuteReturnDS("select count(1) as 人数 from [" + (table ?? "").Replace("]", "]]") + "]" + CurrentSchoolWhere());
        }

        /// <summary>
        /// 表单在当前学校、学年的行, where 为附加条件(以 and 开头, 可为空)
        /// </summary>
        public DataSet gettablerecord(string tableName, string where)
        {
            // where is appended after the school and year filter, so it must start with and (e.g.
            // " and 录入人='1'") or be empty. A null where appends nothing.
            return OneTable(ExecuteReturnDS("select * from [" + (tableName ?? "").Replace("]", "]]") + "]" + CurrentSchoolWhere() + where));
        }

        /// <summary>
        /// 一组子表单(Sign 相同)的 ID, 编号, 表单名称
        /// </summary>
        public DataSet getbiaodanlist(string sign)
        {
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Sign", sign ?? "", DbType.String) };
            // The rows are ordered by orderno.
            return ExecuteReturnDS("select ID,编号,表单名称 from DA_FormInfo where Sign=@Sign order by orderno", paras);
        }

        /// <summary>
        /// 应填写表单(DA_FormInfo.ID)的用户: 所属角色可填报该表单的用户(审核人员除外), 列 UserName, LoginName;
        /// flag 为 xiazai(下载)时列为 姓名, 用户名. 二级审核人员(admin 不为 admin)只取其二级院系的用户
        /// </summary>
        /// <param name="count">用户数</param>
        public DataSet getTableEditUserCount(string formID, string erji, string admin, UserLevelEnum level, ref int count, string flag)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(AddSqlParameter("@ID", formID ?? "", DbType.String));
            // The aliases depend on flag so that one query serves both the page and the download
            // file with its Chinese headers. The charindex test is the same whole-item match as in
            // Get_MenuHelp. distinct keeps a user who reaches the form through two roles to one
            // row. Auditors (UserType 4) are left out.
            string commStr = "select distinct U.UserName as " + (flag == "xiazai" ? "姓名" : "UserName") + ",U.LoginName as " + (flag == "xiazai" ? "用户名" : "LoginName")
                + " from [User] U inner join DA_RoleConfig C on C.教工编号=U.UserID inner join DA_Authority A on A.角色=C.角色"
                + " where charindex(','+@ID+',',','+A.内容+',')>0 and U.UserType<>4" + ErJiWhere(erji, admin, level, paras) + " order by U.LoginName";
            // OneTable makes sure Tables[0] exists, because the next line reads it.
            DataSet ds = OneTable(ExecuteReturnDS(commStr, paras.ToArray()));
            // count is the number of distinct users returned.
            count = ds.Tables[0].Rows.Count;
            return ds;
        }

        /// <summary>
        /// 已填写表单(表单名称)的用户: 当前学校、学年 year 中各录入人的行数, 列 cou, UserName, LoginName;
        /// flag 为 xiazai(下载)时列为 填写数据量, 姓名, 用户名. 二级审核人员只取其二级院系的用户
        /// </summary>
        /// <param name="count">用户数</param>
        public DataSet getTableEdited(string tableName, string year, string erji, string admin, UserLevelEnum level, ref int count, string flag)
        {
            bool xiazai = flag == "xiazai";
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(AddSqlParameter("@Year", year ?? "", DbType.String));
            // Form rows are joined to users by converting UserID to nvarchar, because 录入人 is
            // compared as text. Only the school code comes from 当前学校; the year is the caller's, so
            // other years can be counted. ErJiWhere may add @ErJi to paras before the array is
            // built.
            string commStr = "select count(1) as " + (xiazai ? "填写数据量" : "cou") + ",U.UserName as " + (xiazai ? "姓名" : "UserName") + ",U.LoginName as " + (xiazai ? "用户名" : "LoginName")
                + " from [" + (tableName ?? "").Replace("]", "]]") + "] T inner join [User] U on convert(nvarchar(50),U.UserID)=T.录入人"
                + " where T.学校代码=(select top 1 CurrentSchoolID from 当前学校) and T.学年=@Year" + ErJiWhere(erji, admin, level, paras)
                + " group by U.UserName,U.LoginName order by U.LoginName";
            DataSet ds = OneTable(ExecuteReturnDS(commStr, paras.ToArray()));
            // count is the number of users, not the number of rows they filled.
            count = ds.Tables[0].Rows.Count;
            return ds;
        }

        /// <summary>
        /// 未填写的用户: 应填写(getTableEditUserCount)而未填写(getTableEdited)的用户, 按 LoginName 比较
        /// </summary>
        public DataSet getTableNoEdit(DataSet should, DataSet edited)
        {
            // Both sets must use the page column names. A LoginName found in edited removes that
            // user from should.
            return NotIn(should, edited, "LoginName");
        }

        /// <summary>
        /// 未填写的用户(下载的列: 姓名, 用户名), 按 用户名 比较
        /// </summary>
        public DataSet getTableNoEditxiazai(DataSet should, DataSet edited)
        {
            // For the download column names, both sets must be built with flag xiazai.
            return NotIn(should, edited, "用户名");
        }

        #endregion

        #region 描述岗位数据检验

        /// <summary>
        /// 检验职位(职务+工作机构, 两者之一可为空)是否重复, id 为修改中的角色(不参与比较)
        /// </summary>
        public int checkFieldIsRepeat(string zw, string gzjg, string id)
        {
            // Null parts count as '', so zw '' with gzjg 'X' matches a role whose 职务 is NULL and
            // whose 工作机构 is 'X'.
            string commStr = "select count(1) from DA_Authority where isnull(职务,'')+isnull(工作机构,'')=@Name";
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(AddSqlParameter("@Name", (zw ?? "") + (gzjg ?? ""), DbType.String));
            // When editing, the role's own row is left out so it is not counted against itself.
            if (!string.IsNullOrEmpty(id))
            {
                commStr += " and 角色<>@ID";
                paras.Add(AddSqlParameter("@ID", id, DbType.String));
            }
            return ExecuteScalarCount(commStr, paras.ToArray());
        }

        /// <summary>
        /// 设置表单的待审核字段(toexamine0~4)
        /// </summary>
        /// <returns>影响的行数</returns>
        public int addda_infotoexamine(string value, string toexamine, string id)
        {
            // A column name cannot be a parameter, so it is checked against the five allowed names
            // before it is bracketed into the SQL. Any other name returns 0 without running a
            // command.
            if (!IsToexamine(toexamine))
            {
                return 0;
            }
            string commStr = "update DA_FormInfo set [" + toexamine + "]=@Value where ID=@ID";
            return ExecuteSql(commStr, AddSqlParameter("@Value", value ?? "", DbType.String), AddSqlParameter("@ID", id ?? "", DbType.String));
        }

        /// <summary>
        /// 清除表单的待审核字段(toexamine0~4)
        /// </summary>
        /// <returns>影响的行数</returns>
        public int deletea_infotoexamine(string toexamine, string id)
        {
            if (!IsToexamine(toexamine))
            {
                return 0;
            }
            // The column is set to NULL, not ''.
            string commStr = "update DA_FormInfo set [" + toexamine + "]=null where ID=@ID";
            return ExecuteSql(commStr, AddSqlParameter("@ID", id ?? "", DbType.String));
        }

        #endregion

        #region Excel

        /// <summary>
        /// 读取Excel(.xls/.xlsx)的工作表: 第一行为列名, 其后为数据(字符串, 空单元格为 DBNull), 再按 where 过滤
        /// </summary>
        public DataSet Get_DataSetByPath(string file, string sheet, string where)
        {
            DataSet ds = new DataSet();
            IWorkbook workbook;
            // The workbook is built from the stream while it is open, and the using block closes
            // the file before the sheet is read.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                // Only the .xlsx extension, in any case, uses the XSSF reader. Every other
                // extension, .xls included, is opened with HSSF.
                if (Path.GetExtension(file).ToLower() == ".xlsx")
                    workbook = new XSSFWorkbook(fs);
                else
                    workbook = new HSSFWorkbook(fs);
            }
            ISheet st = sheet == null ? workbook.GetSheetAt(0) : workbook.GetSheet(sheet);//sheet 为 null 时读第一个工作表
            // A missing sheet name, or a sheet whose first row is missing, returns a DataSet with
            // no tables, so callers must check Tables.Count.
            if (st == null || st.GetRow(st.FirstRowNum) == null)
            {
                return ds;
            }
            DataTable dt = new DataTable(st.SheetName);
            List<int> cells = new List<int>();//有列名的单元格序号
            IRow head = st.GetRow(st.FirstRowNum);
            // Columns are taken from header cells that are non-blank after trimming; a blank or
            // repeated header skips that column. cells keeps each kept column's position on the
            // sheet. Headers A, '', A, B give columns A and B, read from cells 0 and 3.
            for (int i = 0; i < head.LastCellNum; i++)
            {
                string name = head.GetCell(i) == null ? "" : head.GetCell(i).ToString().Trim();
                if (name != "" && !dt.Columns.Contains(name))
                {
                    dt.Columns.Add(name);
                    cells.Add(i);
                }
            }
            // Data starts on the row after the header. Missing rows are skipped, but a present row
            // whose cells are all blank is still added, with every column DBNull.
            for (int r = st.FirstRowNum + 1; r <= st.LastRowNum; r++)
            {
                IRow row = st.GetRow(r);
                if (row == null) continue;
                DataRow dr = dt.NewRow();
                for (int i = 0; i < cells.Count; i++)
                {
                    ICell cell = row.GetCell(cells[i]);
                    // The cell text is NPOI's ToString of the cell. The trimmed text is tested,
                    // but the untrimmed text is stored.
                    if (cell != null && cell.ToString().Trim() != "")
                    {
                        dr[i] = cell.ToString();
                    }
                }
                dt.Rows.Add(dr);
            }
            // where uses DataTable.Select expression syntax on the header names, e.g. "学号 <> ''".
            // Every value is a string, so comparisons are textual.
            if (!string.IsNullOrEmpty(where))
            {
                // Clone copies the columns but no rows; the matching rows are then imported into
                // it.
                DataTable result = dt.Clone();
                foreach (DataRow dr in dt.Select(where))
                {
                    result.ImportRow(dr);
                }
                dt = result;
            }
            ds.Tables.Add(dt);
            return ds;
        }

        #endregion

        #region 基础数据的导出、模板、批量导入与清空(页面)

        /// <summary>
        /// 全部专业, 列同专业导入模板
        /// </summary>
        public DataSet Get_Disciplin()
        {
            // The alias 二级部门院系代码 makes the exported headers match the import template.
            return ExecuteReturnDS("select 专业代码,专业名称,TwoDepartmentID as 二级部门院系代码 from DA_DisciplineInfo order by 专业代码");
        }

        /// <summary>
        /// 全部专业方向, 列同专业方向导入模板
        /// </summary>
        public DataSet Get_Disciplin1()
        {
            // The rows are grouped by major code, as in Get_Aspect.
            return ExecuteReturnDS("select 专业方向代码,专业方向名称,所属专业代码,所属专业名称,TwoDepartmentID as 二级部门院系代码 from DA_DisciplineAspect order by 所属专业代码,专业方向代码");
        }

        /// <summary>
        /// 全部课程, 列同课程导入模板
        /// </summary>
        public DataSet Get_Lession()
        {
            // The columns are named and ordered as the template lists them, not as the table
            // stores them.
            return ExecuteReturnDS("select 课程代码,课程名称,所属专业代码,所属专业名称,专业方向代码,专业方向名称,授课年级,课程类型,课程属性,课程性质 from DA_LessionInfo order by 课程代码,ID");
        }

        /// <summary>
        /// 全部班级学生, 列同学生导入模板
        /// </summary>
        public DataSet Get_ClassCode()
        {
            // The aliases rename DisciplineAspect, 学生学号 and 学生姓名 to the template's headers.
            return ExecuteReturnDS("select 班级代码,班级名称,DisciplineAspect as 专业方向代码,学生学号 as 学号,学生姓名 as 姓名 from 班级代码 order by 班级代码,学生学号");
        }

        /// <summary>
        /// 全部部门, 列同部门导入模板(部门代码, 二级部门院系名称), 及部门名称(人员基本情况的所属系部)
        /// </summary>
        public DataSet Get_DepCode()
        {
            // 部门名称 is returned twice: once under the template header and once under its own name.
            return ExecuteReturnDS("select 部门代码,部门名称 as 二级部门院系名称,部门名称 from 部门代码 order by 部门代码");
        }

        /// <summary>
        /// 全部基地, 列同基地导入模板
        /// </summary>
        public DataSet Get_BaseCode()
        {
            // The bracketed alias is needed because the header contains a slash.
            return ExecuteReturnDS("select 基地编号,基地名称 as [校内实训基地名称/校外实训基地依托单位],TwoDepartmentID as 二级部门院系代码 from DA_BaseCode order by 基地编号");
        }

        /// <summary>
        /// 人员: status 为 0 时采集人员(列同采集人员导入模板), 否则审核人员(列同审核人员导入模板)
        /// </summary>
        public DataSet Get_UserInfo(string status)
        {
            if (status == "0")
            {
                // Only one role of each collector is shown, and the subquery has no ORDER BY, so
                // with several roles which one appears is not fixed. 联系电话 is always ''.
                return ExecuteReturnDS("select U.UserName as 姓名,U.LoginName as 用户名,(select top 1 R.角色 from DA_RoleConfig R where R.教工编号=U.UserID) as 角色编号,"
                    + "'' as 联系电话,U.ErJiYuanxi as 二级部门院系 from [User] U where U.UserType=3 order by U.UserID");
            }
            // AuditLevel 1 is shown as first-level audit and the only other value in (1,2), 2, as
            // second-level audit.
            return ExecuteReturnDS("select UserName as 姓名,LoginName as 用户名,case when AuditLevel=1 then '一级审核' else '二级审核' end as 审核级别,"
                + "ErJiYuanxi as 二级部门院系,DepName as 工作机构 from [User] where AuditLevel in (1,2) order by UserID");
        }

        /// <summary>
        /// 角色批量维护表: 角色编号, 角色名称(工作机构), 角色职责描述, 编辑权限('表'+表单编号, 以'、'分隔, 如 表1.1); 也写入导入模板的"角色-附件"工作表
        /// </summary>
        public DataTable getRoleTable()
        {
            // Maps each form ID to '表' + 编号, so that 内容 '3,12' can be shown as the two form
            // numbers joined by 、. IDs in 内容 that DA_FormInfo does not hold are dropped.
            Dictionary<string, string> numbers = new Dictionary<string, string>();
            foreach (DataRow dr in ExecuteReturnDS("select ID,编号 from DA_FormInfo").Tables[0].Rows)
            {
                numbers[dr["ID"].ToString()] = "表" + dr["编号"];
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("角色编号");
            dt.Columns.Add("角色名称");
            dt.Columns.Add("角色职责描述");
            dt.Columns.Add("编辑权限");
            foreach (DataRow dr in ExecuteReturnDS("select 角色,工作机构,角色职责描述,内容 from DA_Authority order by 角色").Tables[0].Rows)
            {
                List<string> forms = new List<string>();
                // Items are trimmed before lookup, so '3, 12' works as well as '3,12'.
                foreach (string id in dr["内容"].ToString().Split(','))
                {
                    if (numbers.ContainsKey(id.Trim()))
                    {
                        forms.Add(numbers[id.Trim()]);
                    }
                }
                // The rows follow role order, and each permission list keeps the order of 内容.
                dt.Rows.Add(dr["角色"].ToString(), dr["工作机构"].ToString(), dr["角色职责描述"].ToString(), string.Join("、", forms.ToArray()));
            }
            return dt;
        }

        /// <summary>
        /// 全部专业方向(专业方向代码, 专业方向名称)
        /// </summary>
        public DataTable getZhuanyefangxiang()
        {
            // This returns the DataTable, not the DataSet.
            return ExecuteReturnDS("select 专业方向代码,专业方向名称 from DA_DisciplineAspect order by 专业方向代码").Tables[0];
        }

        /// <summary>
        /// 设有专业方向的专业(专业代码, 专业名称)
        /// </summary>
        public DataSet getZhuanyefangxiang2()
        {
            // distinct lists each major that has at least one direction once per code and name
            // pair.
            return ExecuteReturnDS("select distinct 所属专业代码 as 专业代码,所属专业名称 as 专业名称 from DA_DisciplineAspect order by 所属专业代码");
        }

        /// <summary>
        /// 导入一个采集人员(UserType 3, 默认密码), 并把他加入角色 roleID; 用户名已存在或保存失败时抛出异常.
        /// 表中没有联系电话、电子邮箱列, phone、email 不保存
        /// </summary>
        public void ImportUserInfo(string userName, string loginName, string roleID, string phone, string erJiYuanxi, string email, string userSate)
        {
            // A duplicate login name throws instead of returning a Result, so a batch import stops
            // at the first bad row unless the caller catches.
            if (getTEA_Managerhavecount(loginName) > 0)
            {
                throw new Exception("已经存在用户名" + loginName);
            }
            // Two statements run in one command. The user row is inserted with fixed values
            // (UserNo '', TeamID 0, UserType 3, AuditLevel 0), and then the role mapping takes the
            // UserID found by LoginName. That lookup relies on the name being unique, which the
            // check above tests first.
            string commStr = "insert into [User] (LoginName,LoginPassWord,UserName,UserNo,TeamID,UserType,UserSate,DepName,ErJiYuanxi,AuditLevel,IsAppoint)"
                + " values (@LoginName,@PassWord,@UserName,'',0,3,@UserSate,'',@ErJiYuanxi,0,0);"
                + "insert into DA_RoleConfig (教工编号,角色) select UserID,@RoleID from [User] where LoginName=@LoginName";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@LoginName", loginName ?? "", DbType.String),
                                                          AddSqlParameter("@PassWord", DefaultPassWord, DbType.String),
                                                          AddSqlParameter("@UserName", userName ?? "", DbType.String),
                                                          AddSqlParameter("@UserSate", userSate ?? "", DbType.String),
                                                          AddSqlParameter("@ErJiYuanxi", erJiYuanxi ?? "", DbType.String),
                                                          AddSqlParameter("@RoleID", roleID ?? "", DbType.String)
                                                      };
            // A failed Result becomes an exception carrying its message.
            Result r = ExecuteNonQuery(commStr, paras);
            if (!r.Success)
            {
                throw new Exception(r.Message);
            }
        }

        /// <summary>
        /// 导入一个审核人员(UserType 4, 激活, 默认密码): auditLevel 1 一级审核(审核工作机构 gzjg 的表单), 2 二级审核(审核二级院系 erJiYuanxi 的表单);
        /// 用户名已存在、审核级别有误或保存失败时抛出异常
        /// </summary>
        public void ImportSHUserInfo(string userName, string loginName, string auditLevel, string erJiYuanxi, string gzjg)
        {
            // The level is checked before any database call, so int.Parse below only ever sees "1"
            // or "2".
            if (auditLevel != "1" && auditLevel != "2")
            {
                throw new Exception("审核级别有误");
            }
            if (getTEA_Managerhavecount(loginName) > 0)
            {
                throw new Exception("已经存在用户名" + loginName);
            }
            // UserSate is the literal 2 and DepName takes gzjg. This overload creates no role
            // mapping.
            string commStr = "insert into [User] (LoginName,LoginPassWord,UserName,UserNo,TeamID,UserType,UserSate,DepName,ErJiYuanxi,AuditLevel,IsAppoint)"
                + " values (@LoginName,@PassWord,@UserName,'',0,4,2,@DepName,@ErJiYuanxi,@AuditLevel,0)";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@LoginName", loginName ?? "", DbType.String),
                                                          AddSqlParameter("@PassWord", DefaultPassWord, DbType.String),
                                                          AddSqlParameter("@UserName", userName ?? "", DbType.String),
                                                          AddSqlParameter("@DepName", gzjg ?? "", DbType.String),
                                                          AddSqlParameter("@ErJiYuanxi", erJiYuanxi ?? "", DbType.String),
                                                          AddSqlParameter("@AuditLevel", int.Parse(auditLevel), DbType.Int32)
                                                      };
            Result r = ExecuteNonQuery(commStr, paras);
            if (!r.Success)
            {
                throw new Exception(r.Message);
            }
        }

        /// <summary>
        /// 按用户名删除用户及其角色
        /// </summary>
        public Result Del_usersbyloginname(string loginName)
        {
            // The role mappings are deleted first, while the user row still exists to turn
            // LoginName into UserID.
            string commStr = "delete from DA_RoleConfig where 教工编号 in (select UserID from [User] where LoginName=@LoginName);"
                + "delete from [User] where LoginName=@LoginName";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@LoginName", loginName ?? "", DbType.String) };
            return ExecuteNonQuery(commStr, paras);
        }

        /// <summary>
        /// 删除表 table 中 key 在 ids 中的行(ids 为 SQL 值列表, 如 '01','02' 或 1,2), 用于导入失败时撤回本次导入的行
        /// </summary>
        public Result deleteauthouritybyid(string table, string key, string ids)
        {
            // An empty list returns a new Result and runs nothing.
            if (string.IsNullOrEmpty(ids))
            {
                return new Result();
            }
            // ids goes into IN (...) exactly as given, as built by the import helpers, e.g. joined
            // DIS_Manager2 results such as '01','02'. The table and key names are bracket-quoted
            // with ] doubled.
            return ExecuteNonQuery("delete from [" + table.Replace("]", "]]") + "] where [" + key.Replace("]", "]]") + "] in (" + ids + ")");
        }

        /// <summary>
        /// 清空一类基础数据: 1 专业, 2 专业方向, 3 课程, 4 人员(status 0 采集人员, 1 审核人员), 5 班级学生, 6 部门, 7 基地, 8 二级院系
        /// </summary>
        public Result Clear_Manager(string type, string status)
        {
            string commStr;
            switch (type)
            {
                case "1": commStr = "delete from DA_DisciplineInfo"; break;
                case "2": commStr = "delete from DA_DisciplineAspect"; break;
                case "3": commStr = "delete from DA_LessionInfo"; break;
                case "4":
                    // For type 4, both statements use the same subquery. Mappings are removed
                    // first, because the second subquery would find nothing once the users are
                    // gone.
                    string users = status == "0" ? "select UserID from [User] where UserType=3" : "select UserID from [User] where AuditLevel in (1,2)";
                    commStr = "delete from DA_RoleConfig where 教工编号 in (" + users + ");delete from [User] where UserID in (" + users + ")";
                    break;
                case "5": commStr = "delete from 班级代码"; break;
                case "6": commStr = "delete from 部门代码"; break;
                case "7": commStr = "delete from DA_BaseCode"; break;
                case "8": commStr = "delete from DA_TwoDepartment"; break;
                // Any other type, null included, returns a failed Result without running SQL.
                default:
                    Result r = new Result();
                    r.Success = false;
                    r.Message = "没有这类基础数据";
                    return r;
            }
            return ExecuteNonQuery(commStr);
        }

        #endregion

        #region 角色批量维护、审核人员导入

        /// <summary>
        /// 按角色批量维护表(列同 getRoleTable)保存角色: 有角色编号的修改(职务不变), 没有的新增.
        /// 先检查全部行, 有错时不保存. 返回 "错误信息@新增的角色编号,"; 全部保存时错误信息为空
        /// </summary>
        public string setRoleTable(DataTable dt)
        {
            // Builds a map from '表' + 编号 to form ID. If two forms share a 编号, both IDs are joined,
            // e.g. '3,7', so one entry grants both.
            Dictionary<string, string> ids = new Dictionary<string, string>();
            foreach (DataRow dr in ExecuteReturnDS("select ID,编号 from DA_FormInfo").Tables[0].Rows)
            {
                string no = "表" + dr["编号"];
                ids[no] = ids.ContainsKey(no) ? ids[no] + "," + dr["ID"] : dr["ID"].ToString();
            }
            // The stored roles are loaded once and searched in memory with DataTable.Select, for
            // both the number check and the name check.
            DataTable roles = ExecuteReturnDS("select 角色,职务,工作机构 from DA_Authority").Tables[0];
            System.Text.StringBuilder errors = new System.Text.StringBuilder();
            List<LANBEREX.DORTELOR.Entity.DA_Authority> models = new List<LANBEREX.DORTELOR.Entity.DA_Authority>();
            List<string> names = new List<string>();
            // Every row is checked and converted before anything is written, so one bad row saves
            // nothing. Row numbers in the messages are i+1, counted from the first data row.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                LANBEREX.DORTELOR.Entity.DA_Authority model = new LANBEREX.DORTELOR.Entity.DA_Authority();
                string roleNo = dt.Columns.Contains("角色编号") ? row["角色编号"].ToString().Trim() : "";
                model.工作机构 = row["角色名称"].ToString().Trim();
                model.角色职责描述 = dt.Columns.Contains("角色职责描述") ? row["角色职责描述"].ToString().Trim() : "";
                // A row is skipped only if all four values are blank. The table must have 角色名称 and
                // 编辑权限 columns; 角色编号 and 角色职责描述 are optional.
                if (roleNo == "" && model.工作机构 == "" && model.角色职责描述 == "" && row["编辑权限"].ToString().Trim() == "")
                {
                    continue;//空行
                }
                int id;
                if (roleNo != "")
                {
                    // A role number is accepted only if it parses as an integer and exists, and it
                    // then keeps its stored 职务, which the table does not carry. An unknown number
                    // is an error and leaves 角色 at 0.
                    if (int.TryParse(roleNo, out id) && roles.Select("角色=" + id).Length > 0)
                    {
                        model.角色 = id;
                        model.职务 = roles.Select("角色=" + id)[0]["职务"].ToString();
                    }
                    else
                    {
                        errors.Append("第" + (i + 1) + "行角色编号" + roleNo + "不存在；");
                    }
                }
                // A name must be non-empty, not used by an earlier row, and not used by a
                // different stored role. For a new row 角色 is 0, so every stored role is compared.
                if (model.工作机构 == "")
                {
                    errors.Append("第" + (i + 1) + "行角色名称不能为空；");
                }
                else if (names.Contains(model.工作机构) || roles.Select("工作机构='" + model.工作机构.Replace("'", "''") + "' and 角色<>" + model.角色).Length > 0)
                {
                    errors.Append("第" + (i + 1) + "行角色名称" + model.工作机构 + "重复；");
                }
                // The name is recorded even after an error, so later rows repeating it are
                // reported too.
                names.Add(model.工作机构);
                List<string> content = new List<string>();
                // 编辑权限 is split on the Chinese enumeration comma 、, and each entry is turned into
                // form IDs through ids. Blank entries are ignored and unknown ones are errors.
                foreach (string no in row["编辑权限"].ToString().Split('、'))
                {
                    if (no.Trim() == "")
                    {
                        continue;
                    }
                    if (ids.ContainsKey(no.Trim()))
                    {
                        content.Add(ids[no.Trim()]);
                    }
                    else
                    {
                        errors.Append("第" + (i + 1) + "行编辑权限" + no.Trim() + "不存在；");
                    }
                }
                // A new role gets an empty 职务.
                model.职务 = model.职务 ?? "";
                // 内容 is stored as a comma list of IDs, the format that Get_MenuHelp and FormList
                // match with charindex.
                model.内容 = string.Join(",", content.ToArray());
                models.Add(model);
            }
            if (errors.Length > 0)
            {
                // The errors end with '@' and no IDs, which keeps the 'errors@added' return
                // format.
                return errors.ToString() + "@";
            }
            // Inside this namespace, DA_Authority resolves to the data-layer class, while the
            // models use the fully qualified entity type of the same name.
            DA_Authority dal = new DA_Authority();
            System.Text.StringBuilder added = new System.Text.StringBuilder();
            foreach (LANBEREX.DORTELOR.Entity.DA_Authority model in models)
            {
                if (model.角色 > 0)
                {
                    dal.Update(model);
                }
                else
                {
                    dal.Add(model);
                    SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Name", model.工作机构, DbType.String) };
                    // The new role's number is read back as the largest 角色 with that name. Names
                    // were checked to be unique, so this is the row just added.
                    added.Append(FirstValue(ExecuteReturnDS("select max(角色) from DA_Authority where 工作机构=@Name", paras)) + ",");
                }
            }
            // A leading '@' with an empty error part means everything was saved. Two new roles
            // numbered 15 and 16 give '@15,16,'.
            return "@" + added.ToString();
        }

        /// <summary>
        /// 删除全部角色及用户与角色的对应
        /// </summary>
        public Result Clear_Role()
        {
            // The mappings are removed before the roles they refer to.
            return ExecuteNonQuery("delete from DA_RoleConfig;delete from DA_Authority");
        }

        /// <summary>
        /// 导入一个审核人员: 登录名已存在时不导入. 一级审核(shType 1)的用户加入工作机构为 gzjg 的角色
        /// </summary>
        public Result ImportSHUserInfo(string loginName, string realName, string passWord, string userSate, string userType, string gzjg, string erJiYuanxi, string shType)
        {
            // The count query gets the full SHUserParas array but uses only @LoginName; the unused
            // parameters do not affect it.
            if (ExecuteScalarCount("select count(1) from [User] where LoginName=@LoginName", SHUserParas(loginName, realName, passWord, userSate, userType, gzjg, erJiYuanxi, shType)) > 0)
            {
                Result r = new Result();
                r.Success = false;
                r.Message = "用户名'" + loginName + "'已经存在";
                return r;
            }
            // Unlike the other ImportSHUserInfo, the caller supplies the password, type, state and
            // level, and IsAppoint is not set.
            string commStr = "insert into [User] (LoginName,LoginPassWord,UserName,UserNo,TeamID,UserType,UserSate,DepName,ErJiYuanxi,AuditLevel)"
                + " values (@LoginName,@PassWord,@UserName,'',0,@UserType,@UserSate,@DepName,@ErJiYuanxi,@AuditLevel)";
            // A new parameter array is built for each command.
            Result result = ExecuteNonQuery(commStr, SHUserParas(loginName, realName, passWord, userSate, userType, gzjg, erJiYuanxi, shType));
            if (result.Success && shType == "1")
            {
                // Only first-level auditors (shType "1") are mapped to a role: the role whose 工作机构
                // equals gzjg, taking the largest number if several match.
                result = ExecuteNonQuery("insert into DA_RoleConfig(教工编号,角色) select (select max(UserID) from [User] where LoginName=@LoginName),"
                    + "(select max(角色) from DA_Authority where 工作机构=@DepName)", SHUserParas(loginName, realName, passWord, userSate, userType, gzjg, erJiYuanxi, shType));
            }
            return result;
        }

        /// <summary>
        /// 审核人员参数(每条命令用一组新的参数)
        /// </summary>
        private SqlParameter[] SHUserParas(string loginName, string realName, string passWord, string userSate, string userType, string gzjg, string erJiYuanxi, string shType)
        {
            // shType also serves as AuditLevel. Every value, UserType included, is sent as a
            // string for the server to convert.
            return new SqlParameter[]{
                                         AddSqlParameter("@LoginName", loginName ?? "", DbType.String),
                                         AddSqlParameter("@PassWord", passWord ?? "", DbType.String),
                                         AddSqlParameter("@UserName", realName ?? "", DbType.String),
                                         AddSqlParameter("@UserType", userType ?? "", DbType.String),
                                         AddSqlParameter("@UserSate", userSate ?? "", DbType.String),
                                         AddSqlParameter("@DepName", gzjg ?? "", DbType.String),
                                         AddSqlParameter("@ErJiYuanxi", erJiYuanxi ?? "", DbType.String),
                                         AddSqlParameter("@AuditLevel", shType ?? "", DbType.String)
                                     };
        }

        #endregion

        #region 辅助

        /// <summary>
        /// 按主键列表删除
        /// </summary>
        private Result DeleteByKeys(string table, string key, string[] ids)
        {
            // With no keys there is nothing to delete: a new Result is returned and no SQL runs.
            if (ids == null || ids.Length == 0)
            {
                return new Result();
            }
            List<SqlParameter> paras = new List<SqlParameter>();
            List<string> names = new List<string>();
            for (int i = 0; i < ids.Length; i++)
            {
                // Each key gets its own parameter, so ids {"01","02"} gives IN (@P0,@P1).
                names.Add("@P" + i);
                paras.Add(AddSqlParameter("@P" + i, ids[i] ?? "", DbType.String));
            }
            // The table and key names come from this class's own calls; only the values are
            // parameters.
            string commStr = "delete from [" + table + "] where [" + key + "] in (" + string.Join(",", names.ToArray()) + ")";
            return ExecuteNonQuery(commStr, paras.ToArray());
        }

        /// <summary>
        /// 专业方向参数
        /// </summary>
        private SqlParameter[] AspectParas(DA_Aspect aspect)
        {
            return new SqlParameter[]{
                                         AddSqlParameter("@AspNo", aspect.AspectNo ?? "", DbType.String),
                                         AddSqlParameter("@AspName", aspect.AspectName ?? "", DbType.String),
                                         AddSqlParameter("@DisNo", aspect.DisciplineNo ?? "", DbType.String),
                                         AddSqlParameter("@DisName", aspect.DisciplineName ?? "", DbType.String),
                                         AddSqlParameter("@DepCode", aspect.TwoDepartmentID ?? "", DbType.String),
                                         AddSqlParameter("@DaLei", aspect.zhuanye_dalei ?? "", DbType.String),
                                         AddSqlParameter("@XiaoLei", aspect.zhuanye_xiaolei ?? "", DbType.String)
                                     };
        }

        /// <summary>
        /// 课程参数
        /// </summary>
        private SqlParameter[] LessionParas(DA_LessionInfo lession)
        {
            return new SqlParameter[]{
                                         AddSqlParameter("@LesNo", lession.LessionNo ?? "", DbType.String),
                                         AddSqlParameter("@LesName", lession.LessionName ?? "", DbType.String),
                                         AddSqlParameter("@DisNo", lession.DisciplineNo ?? "", DbType.String),
                                         AddSqlParameter("@DisName", lession.DisciplineName ?? "", DbType.String),
                                         AddSqlParameter("@AspNo", lession.AspectNo ?? "", DbType.String),
                                         AddSqlParameter("@AspName", lession.AspectName ?? "", DbType.String),
                                         AddSqlParameter("@KCLX", lession.kclx ?? "", DbType.String),
                                         AddSqlParameter("@KCSX", lession.kcsx ?? "", DbType.String),
                                         AddSqlParameter("@KCXZ", lession.kcxz ?? "", DbType.String),
                                         AddSqlParameter("@SKNJ", lession.sknj ?? "", DbType.String)
                                     };
        }

        /// <summary>
        /// 同一专业方向、授课年级下相同课程代码的记录数(不含 id 本身)
        /// </summary>
        private int LessionExists(DA_LessionInfo lession, string id)
        {
            // ID<>@ID with "0" when id is empty lets Add_Lession check against every row, while
            // Update_Lession leaves out its own row. A NULL 授课年级 compares as ''.
            string commStr = "select count(1) from DA_LessionInfo where 课程代码=@LesNo and 专业方向代码=@AspNo and isnull(授课年级,'')=@SKNJ and ID<>@ID";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@LesNo", lession.LessionNo ?? "", DbType.String),
                                                          AddSqlParameter("@AspNo", lession.AspectNo ?? "", DbType.String),
                                                          AddSqlParameter("@SKNJ", lession.sknj ?? "", DbType.String),
                                                          AddSqlParameter("@ID", string.IsNullOrEmpty(id) ? "0" : id, DbType.String)
                                                      };
            return ExecuteScalarCount(commStr, paras);
        }

        /// <summary>
        /// 表单列表; roleWhere 为 DA_Authority A 的条件, 为空时不按角色过滤
        /// </summary>
        private DataSet FormList(string formName, string UserID, string roleWhere)
        {
            // where 1=1 lets each optional filter be appended with and.
            string commStr = "select F.* from DA_FormInfo F where 1=1";
            List<SqlParameter> paras = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(formName))
            {
                commStr += " and (F.编号 like @Like or F.表单名称 like @Like or F.软件显示表单名称 like @Like)";
                paras.Add(AddSqlParameter("@Like", "%" + formName + "%", DbType.String));
            }
            if (!string.IsNullOrEmpty(roleWhere))
            {
                // The role test uses the same comma-wrapped charindex match as Get_MenuHelp.
                // roleWhere is wrapped in parentheses so its or branches stay inside the exists.
                // @UserID is added whenever roleWhere is used, because each role condition refers
                // to it.
                commStr += " and exists (select 1 from DA_Authority A where charindex(','+convert(varchar(50),F.ID)+',',','+A.内容+',')>0 and (" + roleWhere + "))";
                paras.Add(AddSqlParameter("@UserID", UserID, DbType.String));
            }
            commStr += " order by F.orderno";
            return ExecuteReturnDS(commStr, paras.ToArray());
        }

        /// <summary>
        /// 当前学校、学年条件
        /// </summary>
        private string CurrentSchoolWhere()
        {
            // Both the school and the year come from the first 当前学校 row. The string starts with a
            // space and where, so callers append more conditions with and.
            return " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=(select top 1 CurrentYear from 当前学校)";
        }

        /// <summary>
        /// 停采时间, 为空时为 DBNull
        /// </summary>
        private object StopTime(string time)
        {
            DateTime t;
            // DateTime.TryParse uses the current culture; text that fails to parse is treated like
            // an empty time.
            if (!string.IsNullOrEmpty(time) && DateTime.TryParse(time, out t))
            {
                return t;
            }
            return DBNull.Value;
        }

        /// <summary>
        /// 第一个结果集第一行第一列
        /// </summary>
        private string FirstValue(DataSet ds)
        {
            // Each level is checked, so a null DataSet, no tables or no rows give "" instead of an
            // exception. The cell goes through ToString, so DBNull also gives "".
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 二级审核人员(admin 不为 admin, 审核级别为二级审核, 二级院系不为空)只看其二级院系的用户: 条件 and U.ErJiYuanxi=@ErJi
        /// </summary>
        private string ErJiWhere(string erji, string admin, UserLevelEnum level, List<SqlParameter> paras)
        {
            // The filter is skipped for the admin account, for any level other than second-level
            // audit, and when erji is blank. Otherwise @ErJi is added to the caller's parameter
            // list as a side effect.
            if (admin == "admin" || level != UserLevelEnum.二级审核 || string.IsNullOrEmpty(erji))
            {
                return string.Empty;
            }
            paras.Add(AddSqlParameter("@ErJi", erji, DbType.String));
            return " and U.ErJiYuanxi=@ErJi";
        }

        /// <summary>
        /// 查询出错(如表不存在)时没有结果集, 补一个空表
        /// </summary>
        private DataSet OneTable(DataSet ds)
        {
            // After this, callers can read Tables[0].Rows.Count without checking Tables.Count.
            if (ds.Tables.Count == 0)
            {
                ds.Tables.Add(new DataTable());
            }
            return ds;
        }

        /// <summary>
        /// all 中 key 列的值不在 some 的 key 列中的行
        /// </summary>
        private DataSet NotIn(DataSet all, DataSet some, string key)
        {
            // Clone copies the table structure without rows.
            DataSet ds = all.Clone();
            List<string> keys = new List<string>();
            // If some is null, has no tables or lacks the key column, no keys are collected and
            // every row of all is kept.
            if (some != null && some.Tables.Count > 0 && some.Tables[0].Columns.IndexOf(key) > -1)
            {
                foreach (DataRow dr in some.Tables[0].Rows)
                {
                    keys.Add(dr[key].ToString());
                }
            }
            if (all.Tables.Count > 0)
            {
                foreach (DataRow dr in all.Tables[0].Rows)
                {
                    // Keys are compared as exact strings through ToString.
                    if (!keys.Contains(dr[key].ToString()))
                    {
                        ds.Tables[0].ImportRow(dr);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// 待审核字段名只能是 toexamine0~4
        /// </summary>
        private bool IsToexamine(string toexamine)
        {
            // These are the five names that may be bracketed into the UPDATE statements of
            // addda_infotoexamine and deletea_infotoexamine.
            return toexamine == "toexamine0" || toexamine == "toexamine1" || toexamine == "toexamine2"
                || toexamine == "toexamine3" || toexamine == "toexamine4";
        }

        #endregion
    }
}
