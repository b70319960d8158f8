/*
 * Maintains classes (teams) on top of TeamDA. Reads pass straight through. Add and Edit first run
 * CheckName, then look for a duplicate name, and only then write. AddTeacherTeams replaces a
 * teacher's assignments by deleting them all and then inserting the new list. A refusal comes back
 * as a Result with Success false and a message, not as an exception.
 */
using System.Collections.Generic;
using System.Data;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 班级(分组)业务逻辑层
    /// </summary>
    public class TeamBL
    {
        TeamDA dal = new TeamDA();

        /// <summary>
        /// 全部班级
        /// </summary>
        public DataSet GetAll()
        {
            return dal.GetAll();
        }

        /// <summary>
        /// 教师所管的班级(TeamID, TeamName), teacherID 为 -1 时为全部班级
        /// </summary>
        public DataSet GetByTeacher(int teacherID)
        {
            return dal.GetByTeacher(teacherID);
        }

        /// <summary>
        /// 全部班级及其是否已指定给该教师(列: TeamID, TeamName, IsAssigned)
        /// </summary>
        public DataSet GetAllAndIsAssigned(int teacherID)
        {
            return dal.GetAllAndIsAssigned(teacherID);
        }

        /// <summary>
        /// 按ID取班级, 不存在时为 null
        /// </summary>
        public Team GetTeam(int teamID)
        {
            return dal.GetTeam(teamID);
        }

        /// <summary>
        /// 添加班级, 名称不能为空或重复
        /// </summary>
        public Result Add(Team team)
        {
            // Only a name that passes CheckName reaches the duplicate test; otherwise its failed
            // Result is returned unchanged.
            Result r = CheckName(team);
            if (r.Success)
            {
                // The name is handed to Exists untrimmed, as entered.
                if (dal.Exists(team.TeamName))
                {
                    r.Success = false;
                    r.Message = "班级'" + team.TeamName + "'已经存在";
                }
                else
                {
                    // The data layer's Result replaces the one from CheckName, so its Success and
                    // Message are what the caller sees.
                    r = dal.Add(team);
                }
            }
            return r;
        }

        /// <summary>
        /// 修改班级名称, 名称不能为空或与其他班级重复
        /// </summary>
        public Result Edit(Team team)
        {
            Result r = CheckName(team);
            if (r.Success)
            {
                bool exists = false;
                // Edit scans every class instead of calling Exists so that the class being edited
                // can be left out. Renaming class 5 to its current name only matches the row whose
                // TeamID is 5, so the edit passes.
                foreach (DataRow dr in dal.GetAll().Tables[0].Rows)
                {
                    // Both IDs are compared as strings, and names are compared exactly, case
                    // included.
                    if (dr["TeamName"].ToString() == team.TeamName && dr["TeamID"].ToString() != team.TeamID.ToString())
                    {
                        exists = true;
                    }
                }
                if (exists)
                {
                    r.Success = false;
                    r.Message = "班级'" + team.TeamName + "'已经存在";
                }
                else
                {
                    r = dal.Edit(team);
                }
            }
            return r;
        }

        /// <summary>
        /// 指定教师所管的班级: 以勾选的班级取代原来的指定
        /// </summary>
        public Result AddTeacherTeams(int teacherID, List<int> teamIDs)
        {
            // The old assignments are deleted first, so an empty teamIDs list leaves the teacher
            // with no classes. If the delete fails, the insert is skipped and the delete's Result
            // is returned.
            Result r = dal.DelTeacherTeamByTeacherID(teacherID);
            if (r.Success)
            {
                r = dal.AddTeacherTeams(teacherID, teamIDs);
            }
            return r;
        }

        /// <summary>
        /// 班级名称不能为空
        /// </summary>
        private Result CheckName(Team team)
        {
            Result r = new Result();
            // A null team, an empty name and a whitespace-only name such as "  " all fail with the
            // same message. Otherwise the new Result is returned untouched, and Add and Edit go on
            // only if its Success reports true.
            if (team == null || string.IsNullOrEmpty(team.TeamName) || team.TeamName.Trim() == "")
            {
                r.Success = false;
                r.Message = "班级名称不能为空";
            }
            return r;
        }
    }
}
