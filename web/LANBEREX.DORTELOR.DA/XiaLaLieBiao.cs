/*
 * Reads dropdown option lists, course attributes and class rows joined to their discipline
 * direction into DataSets, and counts matching rows to check whether a given value exists.
 * XiaLaLieBiao returns rows, while YanzhengZiduan returns counts from ExecuteScalarCount, where 0
 * means no match. Both classes take their database calls from BaseDA. Every input value reaches
 * SQL as a parameter rather than being joined into the query text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    public class XiaLaLieBiao : BaseDA
    {
        /// <summary>
        /// Returns the options of one dropdown category from 下拉选择数据, sorted by OrderNo ascending,
        /// with ID as well as the key and value; an unknown category gives no rows.
        /// </summary>
        public DataSet getListByTypes(string types)
        {
            string sql = "select Types,Keys,Value,ID from dbo.下拉选择数据 where Types=@Types order by OrderNo asc";
            SqlParameter[] param ={
                                      new SqlParameter("@Types",types)
                                  };
            DataSet ds = ExecuteReturnDS(sql, param);
            return ds;
        }

        /// <summary>
        /// Looks up a course's name, type, attribute and nature by course code within one
        /// discipline direction; the teaching-grade filter is added only when SKNJ carries a real
        /// value.
        /// </summary>
        public DataSet getListByKechengdaima(string daima,string zyfxdm,string SKNJ)
        {
            string sql = "select 课程名称,课程类型,课程属性,课程性质 from DA_LessionInfo where 课程代码=@课程代码 and 专业方向代码=@专业方向代码";
            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@课程代码", daima));
            param.Add(new SqlParameter("@专业方向代码", zyfxdm));
            // Null, empty and the literal text "undefined" all count as no grade, so the course
            // then matches in every grade and may return several rows; SKNJ "2021" instead adds
            // and 授课年级=@授课年级 bound to "2021".
            if (!string.IsNullOrEmpty(SKNJ)&&SKNJ!="undefined")
            {
                sql = sql + " and 授课年级=@授课年级";
                param.Add(new SqlParameter("@授课年级", SKNJ));
            }
            DataSet ds = ExecuteReturnDS(sql, param.ToArray());
            return ds;
        }

        /// <summary>
        /// Joins the class table to DA_DisciplineAspect on the direction code, giving one row for
        /// each matching 班级代码 row with the direction columns attached; a class whose
        /// DisciplineAspect has no match returns no rows.
        /// </summary>
        public DataSet getListgetZYZYFXByBJDM(string BJDM)
        {
            string sql = "select * from 班级代码 A inner join DA_DisciplineAspect B on A.DisciplineAspect=B.专业方向代码 where 班级代码=@班级代码";

            SqlParameter[] param ={
                                      new SqlParameter("@班级代码",BJDM)
                                  };
            DataSet ds = ExecuteReturnDS(sql, param);
            return ds;
        }
    }

    /// <summary>
    /// 验证字段
    /// </summary>
    public class YanzhengZiduan : BaseDA
    {
        /// <summary>
        /// 判断部门名称是否存在
        /// </summary>
        public int getbumenmingcheng(string mingcheng)
        {
            SqlParameter[] param = new SqlParameter[1];
            string sql = "select count(1) from [部门代码] where  部门名称=@部门名称";
            param[0] = AddSqlParameter("@部门名称", mingcheng, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }

        /// <summary>
        /// 验证民族是否存在
        /// </summary>
        public int getminzucount(string minzu)
        {
            SqlParameter[] param = new SqlParameter[1];
            // The count is limited to the 民族 category, so the same text stored under another
            // category does not count; the three methods below work the same way with their own
            // category names.
            string sql = "select count(1) from [下拉选择数据] where [types]='民族' and value=@value";
            param[0] = AddSqlParameter("@value", minzu, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }

        /// <summary>
        /// 验证学历是否存在
        /// </summary>
        public int getxuelicount(string xueli)
        {
            SqlParameter[] param = new SqlParameter[1];
            string sql = "select count(1) from [下拉选择数据] where [types]='校内兼课学历' and value=@value";
            param[0] = AddSqlParameter("@value", xueli, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }
        /// <summary>
        /// 验证学位是否存在
        /// </summary>
        public int getxeweicount(string xuewei)
        {
            SqlParameter[] param = new SqlParameter[1];
            string sql = "select count(1) from [下拉选择数据] where [types]='校内兼课学位' and value=@value";
            param[0] = AddSqlParameter("@value", xuewei, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }
        /// <summary>
        /// 验证等级是否存在
        /// </summary>
        public int getdengjicount(string dengji)
        {
            SqlParameter[] param = new SqlParameter[1];
            string sql = "select count(1) from [下拉选择数据] where [types]='专业技术职务等级' and value=@value";
            param[0] = AddSqlParameter("@value", dengji, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;

        }
        /// <summary>
        /// 判断专业代码与专业名称是否匹配
        /// </summary>
        public int getZhuanyeDaiMaMingchengcount(string daima,string mingcheng)
        {
            SqlParameter[] param = new SqlParameter[2];
            // Code and name must match on the same row, so a valid code paired with another
            // major's name gives 0; the result can exceed 1 because it counts direction rows that
            // share one major.
            string sql = "select count(1) from DA_DisciplineAspect where 所属专业代码=@value1 and 所属专业名称=@value2;";
            param[0] = AddSqlParameter("@value1", daima, DbType.String);
            param[1] = AddSqlParameter("@value2", mingcheng, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }
        /// <summary>
        /// 判断学生是否在指定班级和专业方向中
        /// </summary>
        public int GetHaveStudent(string xuehao,string xingming, string bjdm, string bjmc, string zyfxdm)
        {
            SqlParameter[] param = new SqlParameter[5];
            string sql = "select count(1) from 班级代码 where 班级代码=@班级代码 and 班级名称=@班级名称 and 学生学号=@学生学号 and 学生姓名=@学生姓名 and DisciplineAspect=@DisciplineAspect;";
            // Every argument is trimmed before binding, so leading or trailing spaces do not
            // prevent a match, and a null argument throws NullReferenceException before any query
            // runs.
            param[0] = AddSqlParameter("@班级代码", bjdm.Trim(), DbType.String);
            param[1] = AddSqlParameter("@班级名称", bjmc.Trim(), DbType.String);
            param[2] = AddSqlParameter("@学生学号", xuehao.Trim(), DbType.String);
            param[3] = AddSqlParameter("@学生姓名", xingming.Trim(), DbType.String);
            param[4] = AddSqlParameter("@DisciplineAspect", zyfxdm.Trim(), DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }
        /// <summary>
        /// 判断学生是否存在
        /// </summary>
        public int GetHaveStudent(string xuehao, string xingming)
        {
            SqlParameter[] param = new SqlParameter[2];
            // Matches student number and name together without regard to class, so a student
            // listed in several classes gives a count above 1.
            string sql = "select count(1) from 班级代码 where 学生学号=@学生学号 and 学生姓名=@学生姓名;";
            param[0] = AddSqlParameter("@学生学号", xuehao.Trim(), DbType.String);
            param[1] = AddSqlParameter("@学生姓名", xingming.Trim(), DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }
    }
}
