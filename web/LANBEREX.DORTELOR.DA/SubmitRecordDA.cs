/*
 * Stores and reads submission records that pass between a submitter (role 企业), an accepter (受理员)
 * and an auditor (审核员). GetByStudent gathers a student's active course, scene, type and group,
 * then the group's 受理员 and 审核员, filling the same SubmitRecord fields that AddSubmitRecord writes.
 * The two GetSubmitRecord overloads build role-dependent SELECT text and hand it to PaginationDA
 * for paging. AcceptAudit and ChangeSubmitState move a record's 状态 forward and set 受理ID or 审核ID,
 * which the listing filters test.
 */
using System;
using System.Data;
using System.Text;
using LANBEREX.DORTELOR.Entity;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 提交记录DA
    /// </summary>
    public class SubmitRecordDA : BaseDA
    {
        #region 操作学生提交记录

        /// <summary>
        /// 添加学生提交记录
        /// </summary>
        /// <param name="submitRecord">提交记录</param>
        /// <returns>执行结果</returns>
        public Result AddSubmitRecord(SubmitRecord submitRecord)
        {
            // Every column is bound as a string, and 状态 is stored as the enum member's name. The
            // 状态 comparisons in GetSubmitRecord therefore match names such as 受理员已受理.
            string sql = @"insert into SubmitRecord(提交人ID, 受理人ID, 审核人ID, 分类ID, 表名, 表单数据ID, 提交日期,
                            状态, 课程ID, 情景ID, 受理ID, 审核ID) values(@提交人ID, @受理人ID, @审核人ID, @分类ID, @表名, @表单数据ID, @提交日期,
                             @状态, @课程ID, @情景ID, @受理ID, @审核ID)";
            // A null 受理ID or 审核ID is written as an empty string. The 受理ID!='' and 审核ID!='' filters
            // in GetSubmitRecord then leave such a record out until AcceptAudit sets the value.
            SqlParameter[] pms = {
                AddSqlParameter("@提交人ID", submitRecord.提交人ID, DbType.String),
                AddSqlParameter("@受理人ID", submitRecord.受理人ID, DbType.String),
                AddSqlParameter("@审核人ID", submitRecord.审核人ID, DbType.String),
                AddSqlParameter("@分类ID", submitRecord.分类ID, DbType.String),
                AddSqlParameter("@表名", submitRecord.表名, DbType.String),
                AddSqlParameter("@表单数据ID", submitRecord.表单数据ID, DbType.String),
                AddSqlParameter("@提交日期", submitRecord.提交日期, DbType.String),
                AddSqlParameter("@状态", submitRecord.状态.ToString(), DbType.String),
                AddSqlParameter("@课程ID", submitRecord.课程ID, DbType.String),
                AddSqlParameter("@情景ID", submitRecord.情景ID, DbType.String),
                AddSqlParameter("@受理ID", submitRecord.受理ID == null ? "" : submitRecord.受理ID , DbType.String),
                AddSqlParameter("@审核ID", submitRecord.审核ID == null ? "" : submitRecord.审核ID , DbType.String)
            };
            Result r = ExecuteNonQuery(sql, pms);
            return r;
        }

        /// <summary>
        /// 获取某个学生对应的课程ID，情景ID
        /// </summary>
        /// <param name="studentID">学生ID</param>
        /// <returns>包含课程ID，情景ID的提交记录</returns>
        public SubmitRecord GetByStudent(int studentID)
        {
            // Filled in two stages; null is returned if the student belongs to no group of a
            // course with CourseState = 1.
            SubmitRecord submitRecord = new SubmitRecord();
            //先查当前进行的课程和学生所在的组
            string sql = @"select A.CourseID, B.GroupNo, B.UserID, A.SceneID, A.TypesID from Course A, CourseGroup B where A.CourseID = B.CourseID 
                            and B.UserID = @UserID and A.CourseState = 1";
            SqlParameter[] pms = {
                AddSqlParameter("@UserID",studentID,DbType.Int32)
            };
            DataSet ds = ExecuteReturnDS(sql, pms);
            // The query has no ORDER BY, so if the student is in groups of several active courses,
            // the first returned row is used and which one that is is not fixed.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            submitRecord.课程ID = ds.Tables[0].Rows[0]["CourseID"].ToString();
            // SceneID and TypesID must hold integers; a NULL column yields an empty string here
            // and int.Parse throws.
            submitRecord.情景ID = int.Parse(ds.Tables[0].Rows[0]["SceneID"].ToString());
            submitRecord.分类ID =int.Parse( ds.Tables[0].Rows[0]["TypesID"].ToString());
            string groupNo = ds.Tables[0].Rows[0]["GroupNo"].ToString();

            //根据课程ID，组号查出当前所对应的受理员，审核员
            string sql2 = "select UserID, '受理员' RoleName from CourseGroup where CourseID = @CourseID and GroupNo = @GroupNo"
                            + " and RoleName = '受理员' union all select UserID, '审核员' RoleName from CourseGroup where CourseID = @CourseID"
                            + " and GroupNo = @GroupNo and RoleName = '审核员';";
            SqlParameter[] pms2 = {
                AddSqlParameter("@CourseID", submitRecord.课程ID, DbType.String),
                AddSqlParameter("@GroupNo", groupNo, DbType.String)
            };
            DataSet ds2 = ExecuteReturnDS(sql2, pms2);
            // Each row sets one field according to its tag. If a group has two users with the same
            // role, the later row wins. If a role has no user, the field keeps whatever the new
            // SubmitRecord held.
            foreach (DataRow row in ds2.Tables[0].Rows)
            {
                if (row["RoleName"].ToString() == "受理员")
                    submitRecord.受理人ID = int.Parse(row["UserID"].ToString());
                else
                    submitRecord.审核人ID = int.Parse(row["UserID"].ToString());
            }
            return submitRecord;
        }

        /// <summary>
        /// 分页获取提交记录
        /// </summary>
        /// <param name="p_iPage">当前页码(start from 1)</param>
        /// <param name="p_iPageSize">每页大小</param>
        /// <param name="p_strOrderBy">排序</param>
        /// <param name="strWhere">条件</param>
        /// <param name="iUserID">用户ID</param>
        /// <param name="iCourseID">课程ID</param>
        /// <param name="role">角色:分为企业、受理员、审核员</param>
        /// <returns>指定页的数据</returns>
        public DataSet GetSubmitRecord(int p_iPage, int p_iPageSize, string p_strOrderBy, string strWhere, int iUserID, int iCourseID, RoleEnum role)
        {
            // Example: iCourseID=3, iUserID=7, role 受理员 produces WHERE 课程ID=3 AND 受理人ID=7 AND
            // (受理ID!='' OR 状态='企业已提交'), which returns records already accepted plus those newly
            // submitted.
            StringBuilder strSQL = new StringBuilder();
            // With iCourseID -1, or a role outside the three cases, the builder stays empty and
            // only strWhere is sent, so strWhere must then be a complete query.
            if (iCourseID != -1)
            {
                switch (role)
                {
                    case RoleEnum.企业:
                        // [User] is joined three times (A, B, C) to turn the submitter, accepter
                        // and auditor IDs into LoginName. A record is dropped if any of the three
                        // IDs has no [User] row. Inside the CourseName subquery, alias C refers to
                        // Course, not to the outer [User] C.
                        strSQL.Append(" SELECT 提交记录ID,A.LoginName 提交人,B.LoginName 受理人,C.LoginName 审核人,提交日期,状态,课程ID,表单数据ID,分类ID, 受理ID, 审核ID, (SELECT CourseName FROM Course C WHERE C.CourseID=R.课程ID) CourseName, (SELECT TYPESNAME FROM TYPES T WHERE T.TYPESID=R.分类ID) TYPESNAME, '企业' RoleName  ");
                        strSQL.Append(" FROM SubmitRecord R ,[User] A, [User] B, [User] C");
                        strSQL.AppendFormat(" WHERE 课程ID={0} AND 提交人ID={1}", iCourseID, iUserID);
                        strSQL.Append(" and A.UserID = 提交人ID");
                        strSQL.Append(" and B.UserID = 受理人ID");
                        strSQL.Append(" and C.UserID = 审核人ID");
                        break;
                    case RoleEnum.受理员:
                        strSQL.Append(" SELECT 提交记录ID,A.LoginName 提交人,B.LoginName 受理人,C.LoginName 审核人,提交日期,状态,课程ID,表单数据ID,分类ID, 受理ID, 审核ID, (SELECT CourseName FROM Course C WHERE C.CourseID=R.课程ID) CourseName, (SELECT TYPESNAME FROM TYPES T WHERE T.TYPESID=R.分类ID) TYPESNAME, '受理员' RoleName  ");
                        strSQL.Append(" FROM SubmitRecord R ,[User] A, [User] B, [User] C");
                        strSQL.AppendFormat(" WHERE 课程ID={0} AND 受理人ID={1} AND (受理ID!='' OR 状态='企业已提交')", iCourseID, iUserID);
                        strSQL.Append(" and A.UserID = 提交人ID");
                        strSQL.Append(" and B.UserID = 受理人ID");
                        strSQL.Append(" and C.UserID = 审核人ID");
                        break;
                    case RoleEnum.审核员:
                        strSQL.Append(" SELECT 提交记录ID,A.LoginName 提交人,B.LoginName 受理人,C.LoginName 审核人,提交日期,状态,课程ID,表单数据ID,分类ID, 受理ID, 审核ID, (SELECT CourseName FROM Course C WHERE C.CourseID=R.课程ID) CourseName, (SELECT TYPESNAME FROM TYPES T WHERE T.TYPESID=R.分类ID) TYPESNAME, '审核员' RoleName  ");
                        strSQL.Append(" FROM SubmitRecord R ,[User] A, [User] B, [User] C");
                        // The 审核员 sees records whose 审核ID is set or whose 状态 is 受理员已受理.
                        strSQL.AppendFormat(" WHERE 课程ID={0} AND 审核人ID={1} AND (审核ID!='' OR 状态='受理员已受理')", iCourseID, iUserID);
                        strSQL.Append(" and A.UserID = 提交人ID");
                        strSQL.Append(" and B.UserID = 受理人ID");
                        strSQL.Append(" and C.UserID = 审核人ID");
                        break;
                }
            }

            // Appended as-is with no keyword, so strWhere has to continue the existing WHERE, for
            // example by starting with AND.
            if (!string.IsNullOrEmpty(strWhere))
                strSQL.Append(strWhere);

            // Returns the page tables plus the "Count" table added by GetPagination.
            DataSet ds = new PaginationDA().GetPagination(strSQL.ToString(), p_iPage, p_iPageSize, p_strOrderBy);
            return ds;
        }

        /// <summary>
        /// 分页获取提交记录
        /// </summary>
        /// <param name="p_iPage">当前页码(start from 1)</param>
        /// <param name="p_iPageSize">每页大小</param>
        /// <param name="p_strOrderBy">排序</param>
        /// <param name="strWhere">条件</param>
        /// <param name="iUserID">用户ID</param>
        /// <returns>指定页的数据</returns>
        public DataSet GetSubmitRecord(int p_iPage, int p_iPageSize, string p_strOrderBy, string strWhere, int iUserID)
        {
            StringBuilder strSQL = new StringBuilder();
            // Three role-tagged selects are wrapped in derived table B, so strWhere and the paging
            // sort apply to the combined set. A record appears once for each role the user holds
            // on it. Example: user 7 submitted record 12 and is its 受理人 with 受理ID set, so record
            // 12 appears twice, with RoleName 企业 and 受理员.
            strSQL.Append(" SELECT *  FROM (");
            strSQL.Append(" SELECT 提交记录ID,提交人ID,受理人ID,审核人ID,提交日期,状态,课程ID,表单数据ID,分类ID, 受理ID, 审核ID,");
            strSQL.Append(" (SELECT CourseName FROM Course C WHERE C.CourseID=R.课程ID) CourseName,");
            strSQL.Append(" (SELECT TYPESNAME FROM TYPES T WHERE T.TYPESID=R.分类ID) TYPESNAME, '企业' RoleName ");
            strSQL.AppendFormat(" FROM SubmitRecord R WHERE 提交人ID={0}", iUserID);
            strSQL.Append(" UNION ALL");
            strSQL.Append(" SELECT 提交记录ID,提交人ID,受理人ID,审核人ID,提交日期,状态,课程ID,表单数据ID,分类ID, 受理ID, 审核ID,");
            strSQL.Append(" (SELECT CourseName FROM Course C WHERE C.CourseID=R.课程ID) CourseName,");
            strSQL.Append(" (SELECT TYPESNAME FROM TYPES T WHERE T.TYPESID=R.分类ID) TYPESNAME, '受理员' RoleName ");
            // Unlike the per-course overload, 受理员 rows here require 受理ID to be set; a 状态 of 企业已提交
            // alone does not qualify.
            strSQL.AppendFormat(" FROM SubmitRecord R WHERE 受理人ID={0} AND 受理ID!=''", iUserID);
            strSQL.Append(" UNION ALL");
            strSQL.Append(" SELECT 提交记录ID,提交人ID,受理人ID,审核人ID,提交日期,状态,课程ID,表单数据ID,分类ID, 受理ID, 审核ID,");
            strSQL.Append(" (SELECT CourseName FROM Course C WHERE C.CourseID=R.课程ID) CourseName,");
            strSQL.Append(" (SELECT TYPESNAME FROM TYPES T WHERE T.TYPESID=R.分类ID) TYPESNAME, '审核员' RoleName ");
            strSQL.AppendFormat(" FROM SubmitRecord R WHERE 审核人ID={0} AND 审核ID!=''", iUserID);
            strSQL.Append(") B ");

            // Here " WHERE " is added, so strWhere is a bare condition over B's columns.
            if (!string.IsNullOrEmpty(strWhere))
                strSQL.Append(" WHERE " + strWhere);

            DataSet ds = new PaginationDA().GetPagination(strSQL.ToString(), p_iPage, p_iPageSize, p_strOrderBy);
            return ds;
        }
        #endregion


         #region 操作受理员(AcceptAuditter)表

        /// <summary>
        /// 根据提交记录ID获取指定的提交记录
        /// </summary>
        /// <param name="submitRecordID">提交记录ID</param>
        /// <returns>提交记录</returns>
        public DataSet GetByID(int submitRecordID)
        {
            // Returns the raw DataSet; when no record has that ID, its first table has no rows.
            string sql = @"select * from SubmitRecord where 提交记录ID = @提交记录ID";
            SqlParameter[] pms = {
                AddSqlParameter("@提交记录ID",submitRecordID,DbType.Int32)
            };

            DataSet ds = ExecuteReturnDS(sql, pms);
            return ds;
        }

        /// <summary>
        /// 受理员受理
        /// </summary>
        /// <param name="submitRecordID">提交记录ID</param>
        /// <param name="state">提交状态</param>
        /// <param name="acceptID">受理审核表ID</param>
        /// <returns>执行结果</returns>
        public Result AcceptAudit(int submitRecordID, SubmitStateEnum state, string acceptID)
        {
            // The new state decides which column receives acceptID. For 受理员已受理 it goes to 审核ID;
            // for any other state it goes to 受理ID.
            string sql = @"update SubmitRecord set 状态 = @提交状态, 受理ID = @DataID where 提交记录ID = @提交记录ID";
            if (state == SubmitStateEnum.受理员已受理)
                sql = @"update SubmitRecord set 状态 = @提交状态, 审核ID = @DataID where 提交记录ID = @提交记录ID";

            SqlParameter[] pms = {
               AddSqlParameter("@提交状态", state.ToString(), DbType.String),
               AddSqlParameter("@DataID", acceptID , DbType.String), 
               AddSqlParameter("@提交记录ID", submitRecordID, DbType.Int32) 
            };

            Result r = ExecuteNonQuery(sql, pms);

            return r;
        }

        /// <summary>
        /// 修改响应的提交状态
        /// </summary>
        /// <param name="submitRecordID">提交记录ID</param>
        /// <param name="state">提交状态</param>
        /// <returns>执行结果</returns>
        public Result ChangeSubmitState(int submitRecordID, SubmitStateEnum state)
        {
            // Only 状态 changes; 受理ID and 审核ID keep their values.
            string sql = @"update SubmitRecord set 状态 = @提交状态 where 提交记录ID = @提交记录ID";

            SqlParameter[] pms = {
               AddSqlParameter("@提交状态", state.ToString(), DbType.String),
               AddSqlParameter("@提交记录ID", submitRecordID, DbType.Int32) 
            };

            Result r = ExecuteNonQuery(sql, pms);

            return r;
        }
        #endregion
    }
}
