/*
 * Maintains Team groups and the TeamTeacher links that assign teachers to them. Lookup, add,
 * rename, delete and the name check act on Team alone. GetAllAndIsAssigned and GetTeamByTeacher
 * read Team through TeamTeacher. AddTeacherTeams inserts one link per team ID through
 * AddTeacherTeam and gathers failures into one Result. DelTeacherTeamByTeacherID removes all of a
 * teacher's links, so calling it before AddTeacherTeams replaces that teacher's set of teams.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 分组DA
    /// </summary>
    public class TeamDA : BaseDA
    {
        #region Team(分组)表

        /// <summary>
        /// 根据教师获取分组名称
        /// </summary>
        /// <param name="teacherID">教师ID</param>
        /// <returns>包含分组名称的结果集</returns>
        public DataSet GetByTeacher(int teacherID)
        {
            SqlParameter[] pms ={
                AddSqlParameter("@TeacherID",teacherID,DbType.Int32)
            };
            // The team list for the teacher comes entirely from the stored procedure
            // proc_TeamList.
            DataSet ds = ExecuteProcReturnDS("proc_TeamList", pms);
            return ds;
        }

        /// <summary>
        /// 获取所有(分组)记录
        /// </summary>
        /// <returns>所有分组结果集</returns>
        public DataSet GetAll()
        {
            string sql = @"select * from Team";
            DataSet ds = ExecuteReturnDS(sql);
            return ds;
        }

        /// <summary>
        /// 根据教师ID获取所有(分组)记录以及所有（分组）与（教师）是否被指定
        /// </summary>
        /// <returns>所有分组结果集</returns>
        public DataSet GetAllAndIsAssigned(int teacherID)
        {
            // IsAssigned counts TeamTeacher rows for each team: 0 means not assigned, and it can
            // exceed 1 if the same link was inserted twice.
            string sql = @"select A.*,(select count(1) from TeamTeacher B where B.TeacherID = @TeacherID and B.TeamID = A.TeamID) as IsAssigned from Team A ";

            SqlParameter[] pms ={
                AddSqlParameter("@TeacherID", teacherID, DbType.Int32),
            };
            DataSet ds = ExecuteReturnDS(sql,pms);
            return ds;
        }

        /// <summary>
        /// 获取所有分组数
        /// </summary>
        /// <returns>所有分组数</returns>
        public int GetAllCount()
        {
            string sql = @"select count(1) from Team";
            int count = ExecuteScalarCount(sql);
            return count;
        }

        /// <summary>
        /// 根据分组ID获取指定的分组信息
        /// </summary>
        /// <param name="teamID">分组ID</param>
        /// <returns>分组</returns>
        public Team GetTeam(int teamID)
        {
            string sql = @"select * from [Team] where TeamID=@TeamID";
            SqlParameter[] pms = {
                                AddSqlParameter("@TeamID",teamID,DbType.Int32)
                              };
            DataSet ds = ExecuteReturnDS(sql, pms);
            Team team = null;
            // Returns null when no team has this ID; only TeamID and TeamName are mapped.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                team = new Team();
                team.TeamID = int.Parse(ds.Tables[0].Rows[0]["TeamID"].ToString());
                team.TeamName = ds.Tables[0].Rows[0]["TeamName"].ToString();
            }
            return team;
        }
        /// <summary>
        /// 添加一个分组
        /// </summary>
        /// <param name="team">分组实体</param>
        /// <returns>执行结果</returns>
        public Result Add(Team team)
        {
            // Only TeamName is inserted, and no name check happens here; Exists is the separate
            // check.
            string sql = @"insert into [Team](TeamName) values(@TeamName)";
            SqlParameter[] pms = { AddSqlParameter("@TeamName", team.TeamName, DbType.String) };
            Result r = ExecuteNonQuery(sql, pms);
            return r;
        }

        /// <summary>
        /// 修改一个分组
        /// </summary>
        /// <param name="team">分组实体</param>
        /// <returns>执行结果</returns>
        public Result Edit(Team team)
        {
            string sql = @"update Team set TeamName = @TeamName where TeamID = @TeamID";
            SqlParameter[] pms = { 
                AddSqlParameter("@TeamName", team.TeamName, DbType.String),
                AddSqlParameter("@TeamID", team.TeamID, DbType.Int32)
            };
            Result r = ExecuteNonQuery(sql, pms);
            return r;
        }

        /// <summary>
        /// 删除指定的分组
        /// </summary>
        /// <param name="teamID">分组ID</param>
        /// <returns>执行结果</returns>
        public Result Del(int teamID)
        {
            // Deletes the Team row only; TeamTeacher rows that point to it are not touched here.
            string sql = @"delete from Team where TeamID = @TeamID";
            SqlParameter[] pms = { AddSqlParameter("@TeamID", teamID, DbType.Int32) };
            Result r = ExecuteNonQuery(sql, pms);
            return r;
        }

        /// <summary>
        /// 记录分组和教师的一一对应关系
        /// </summary>
        /// <param name="teacherID">教师ID</param>
        /// <param name="teamIDs">分组ID列表</param>
        /// <returns>执行结果</returns>
        public Result AddTeacherTeams(int teacherID, List<int> teamIDs)
        {
            // r is never set to success here, only marked failed. Every team ID is tried even
            // after a failure, and an empty list returns r unchanged.
            Result r = new Result();
            foreach (int i in teamIDs)
            {
                Result temp = AddTeacherTeam(teacherID, i);
                if (!temp.Success)
                {
                    r.Success = false;
                    // "\\r\\n" is the four characters \r\n as text, not a line break, so joined
                    // messages stay on one line.
                    r.Message = r.Message + "\\r\\n" + temp.Message;
                }
            }
            return r;
        }

        /// <summary>
        /// 记录一条分组和教师的一一对应关系
        /// </summary>
        /// <param name="teacherID">教师ID</param>
        /// <param name="teamID">分组ID</param>
        /// <returns>执行结果</returns>
        private Result AddTeacherTeam(int teacherID, int teamID)
        {
            string sql = @"insert into TeamTeacher(TeacherID,TeamID,AssignDate) values(@TeacherID,@TeamID,@AssignDate)";
            // Both IDs and the date are bound as strings. AssignDate is taken afresh for each
            // insert, so links from one AddTeacherTeams call may carry slightly different times.
            SqlParameter[] pms = { AddSqlParameter("@TeacherID", teacherID, DbType.String), AddSqlParameter("@TeamID", teamID, DbType.String)
                                 ,AddSqlParameter("@AssignDate", DateTime.Now, DbType.String)};
            Result r = ExecuteNonQuery(sql, pms);
            return r;
        }

        /// <summary>
        /// 根据教师ID删除指定的教师和管理组的关系
        /// </summary>
        /// <param name="teacherID">教师ID</param>
        /// <returns>执行结果</returns>
        public Result DelTeacherTeamByTeacherID(int teacherID)
        {
            // Removes every TeamTeacher link for this teacher, whatever the team.
            string sql = @"delete from TeamTeacher where TeacherID = @TeacherID";
            SqlParameter[] pms = { AddSqlParameter("@TeacherID", teacherID, DbType.String) };
            Result r = ExecuteNonQuery(sql, pms);
            return r;
        }
        /// <summary>
        /// 校验分组是否存在
        /// </summary>
        /// <param name="teamName">分组名称</param>
        /// <returns>true存在 false 不存在</returns>
        public bool Exists(string teamName)
        {
            string sql = @"select * from [Team] where TeamName = @TeamName";
            SqlParameter[] pms = { new SqlParameter { ParameterName = "@TeamName", Value = teamName, DbType = DbType.String } };
            DataSet ds = ExecuteReturnDS(sql, pms);
            bool r = false;
            // True as soon as one Team row has exactly this name.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                r = true;
            return r;
        }

        /// <summary>
        /// 根据教师获取被指定的分组
        /// </summary>
        /// <param name="teacherid">教师id</param>
        /// <returns>分组集合</returns>
        public DataSet GetTeamByTeacher(int teacherid)
        {
            // Because of IN, a team linked twice to the same teacher is still listed once.
            string sql = @"select TeamID, TeamName from Team where TeamID in(select TeamID from TeamTeacher where TeacherID = @TeacherID)";
            SqlParameter[] pms = { AddSqlParameter("@TeacherID", teacherid, DbType.Int32)};
            DataSet ds = ExecuteReturnDS(sql, pms);
            return ds;
        }
        #endregion
    }
}
