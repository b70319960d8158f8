/*
 * Holds one row of the 人员基本情况信息表 staff table as settable string properties, and also carries the
 * data-access methods for that table through BaseDA. Callers fill an instance and pass it to
 * adduserinfo or updateuserinfo, which bind each property to the parameter named after its column;
 * updateuserinfo also needs id, since it selects the row by ID. getjiaogonghao counts staff-number
 * clashes while leaving out one row. The delete methods remove one row, a comma-separated set of
 * rows, or the whole table, and reads come back as DataSets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    public class usermanagerinfo:BaseDA
    {
        /// <summary>
        /// Backing fields for the properties below; all are strings, including the ID and the birth
        /// date, and each stays null until set.
        /// </summary>
        private string _id;
        private string _bumen;
        private string _jiaogonghao;
        private string _xingming;
        private string _sex;
        private string _chushengnianyue;
        private string _minzu;
        private string _xueli;
        private string _xuewei;
        private string _dengji;
        private string _mingcheng;
        /// <summary>
        /// The three code and name pairs hold the main, secondary and other majors as separate
        /// columns; whether a code matches its name can be checked with
        /// getZhuanyeDaiMaMingchengcount.
        /// </summary>
        private string _行政所属专业代码主要;
        private string _行政所属专业名称主要;
        private string _行政所属专业代码次要;
        private string _行政所属专业名称次要;
        private string _行政所属专业代码其他;
        private string _行政所属专业名称其他;

        /// <summary>
        /// 所属系部
        /// </summary>
        public string bumen
        {
            get
            {
                return _bumen;
            }
            set
            {
                _bumen = value;
            }
        }
        /// <summary>
        /// 教工号
        /// </summary>
        public string jiaogonghao
        {
            get
            {
                return _jiaogonghao;
            }
            set
            {
                _jiaogonghao = value;
            }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string xingming
        {
            get
            {
                return _xingming;
            }
            set
            {
                _xingming = value;
            }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string sex
        {
            get
            {
                return _sex;
            }
            set
            {
                _sex = value;
            }
        }
        /// <summary>
        /// 出生年月
        /// </summary>
        public string chushengnianyue
        {
            get
            {
                return _chushengnianyue;
            }
            set
            {
                _chushengnianyue = value;
            }
        }
        /// <summary>
        /// 民族
        /// </summary>
        public string minzu
        {
            get
            {
                return _minzu;
            }
            set
            {
                _minzu = value;
            }
        }
        /// <summary>
        /// 学历(校内兼课学历)
        /// </summary>
        public string xueli
        {
            get
            {
                return _xueli;
            }
            set
            {
                _xueli = value;
            }
        }
        /// <summary>
        /// 学位
        /// </summary>
        public string xuewei
        {
            get
            {
                return _xuewei;
            }
            set
            {
                _xuewei = value;
            }
        }
        /// <summary>
        /// 专业技术职务等级
        /// </summary>
        public string dengji
        {
            get
            {
                return _dengji;
            }
            set
            {
                _dengji = value;
            }
        }
        /// <summary>
        /// 专业技术职务名称
        /// </summary>
        public string mingcheng
        {
            get
            {
                return _mingcheng;
            }
            set
            {
                _mingcheng = value;
            }
        }
        /// <summary>
        /// 行政所属专业代码主要
        /// </summary>
        public string 行政所属专业代码主要
        {
            get
            {
                return _行政所属专业代码主要;
            }
            set
            {
                _行政所属专业代码主要 = value;
            }
        }
        /// <summary>
        /// 行政所属专业名称主要
        /// </summary>
        public string 行政所属专业名称主要
        {
            get
            {
                return _行政所属专业名称主要;
            }
            set
            {
                _行政所属专业名称主要 = value;
            }
        }
        /// <summary>
        /// 行政所属专业代码次要
        /// </summary>
        public string 行政所属专业代码次要
        {
            get
            {
                return _行政所属专业代码次要;
            }
            set
            {
                _行政所属专业代码次要 = value;
            }
        }
        /// <summary>
        /// 行政所属专业名称次要
        /// </summary>
        public string 行政所属专业名称次要
        {
            get
            {
                return _行政所属专业名称次要;
            }
            set
            {
                _行政所属专业名称次要 = value;
            }
        }
        /// <summary>
        /// 行政所属专业代码其他
        /// </summary>
        public string 行政所属专业代码其他
        {
            get
            {
                return _行政所属专业代码其他;
            }
            set
            {
                _行政所属专业代码其他 = value;
            }
        }
        /// <summary>
        /// 行政所属专业名称其他
        /// </summary>
        public string 行政所属专业名称其他
        {
            get
            {
                return _行政所属专业名称其他;
            }
            set
            {
                _行政所属专业名称其他 = value;
            }
        }
        /// <summary>
        /// Key of the row in 人员基本情况信息表; updateuserinfo uses it in its WHERE clause, and adduserinfo
        /// leaves it out because the database assigns it.
        /// </summary>
        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public usermanagerinfo()
        { }
        public int adduserinfo(usermanagerinfo info)
        {
            StringBuilder sb = new StringBuilder();
            // The column list and the values list must stay in the same order because values match
            // columns by position; the parameter array is matched by name, so its own order does
            // not matter.
            sb.Append("insert into [人员基本情况信息表](所属系部,教工号,姓名,性别,出生年月,民族,学历,学位,专业技术职务等级,专业技术职务名称,行政所属专业代码主要,行政所属专业名称主要,行政所属专业代码次要,行政所属专业名称次要,行政所属专业代码其他,行政所属专业名称其他)");
            sb.Append("values(@所属系部,@教工号,@姓名,@性别,@出生年月,@民族,@学历,@学位,@专业技术职务等级,@专业技术职务名称,@行政所属专业代码主要,@行政所属专业名称主要,@行政所属专业代码次要,@行政所属专业名称次要,@行政所属专业代码其他,@行政所属专业名称其他);select @@IDENTITY");
            SqlParameter[] sqlp ={
                new SqlParameter("@所属系部",info.bumen),
                new SqlParameter("@教工号",info.jiaogonghao),
                new SqlParameter("@姓名",info.xingming),
                new SqlParameter("@性别",info.sex),
                new SqlParameter("@出生年月",info.chushengnianyue),
                new SqlParameter("@民族",info.minzu),
                new SqlParameter("@学历",info.xueli),
                new SqlParameter("@学位",info.xuewei),
                new SqlParameter("@专业技术职务等级",info.dengji),
                new SqlParameter("@专业技术职务名称",info.mingcheng),
                new SqlParameter("@行政所属专业代码主要",info.行政所属专业代码主要),
                new SqlParameter("@行政所属专业名称主要",info.行政所属专业名称主要),
                new SqlParameter("@行政所属专业代码次要",info.行政所属专业代码次要),
                new SqlParameter("@行政所属专业名称次要",info.行政所属专业名称次要),
                new SqlParameter("@行政所属专业代码其他",info.行政所属专业代码其他),
                new SqlParameter("@行政所属专业名称其他",info.行政所属专业名称其他),
            };
            object obj = GetSingle(sb.ToString(), sqlp);
            // A null result is returned as 0, so 0 means no id came back.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// Assigns all sixteen data columns of the row whose ID equals info.id, so changing one
        /// field still requires every property to hold the value that should be stored.
        /// </summary>
        public void updateuserinfo(usermanagerinfo info)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("update [人员基本情况信息表] set 所属系部=@所属系部,教工号=@教工号,姓名=@姓名,性别=@性别,出生年月=@出生年月,民族=@民族,学历=@学历,学位=@学位,专业技术职务等级=@专业技术职务等级,专业技术职务名称=@专业技术职务名称,行政所属专业代码主要=@行政所属专业代码主要,行政所属专业名称主要=@行政所属专业名称主要,行政所属专业代码次要=@行政所属专业代码次要,行政所属专业名称次要=@行政所属专业名称次要,行政所属专业代码其他=@行政所属专业代码其他,行政所属专业名称其他=@行政所属专业名称其他 where ID=@ID");
            SqlParameter[] sqlp ={
                new SqlParameter("@ID",info.id),
                new SqlParameter("@所属系部",info.bumen),
                new SqlParameter("@教工号",info.jiaogonghao),
                new SqlParameter("@姓名",info.xingming),
                new SqlParameter("@性别",info.sex),
                new SqlParameter("@出生年月",info.chushengnianyue),
                new SqlParameter("@民族",info.minzu),
                new SqlParameter("@学历",info.xueli),
                new SqlParameter("@学位",info.xuewei),
                new SqlParameter("@专业技术职务等级",info.dengji),
                new SqlParameter("@专业技术职务名称",info.mingcheng),
                new SqlParameter("@行政所属专业代码主要",info.行政所属专业代码主要),
                new SqlParameter("@行政所属专业名称主要",info.行政所属专业名称主要),
                new SqlParameter("@行政所属专业代码次要",info.行政所属专业代码次要),
                new SqlParameter("@行政所属专业名称次要",info.行政所属专业名称次要),
                new SqlParameter("@行政所属专业代码其他",info.行政所属专业代码其他),
                new SqlParameter("@行政所属专业名称其他",info.行政所属专业名称其他),
            };
            ExecuteNonQuery(sb.ToString(), sqlp);
        }
        /// <summary>
        /// Counts rows that already use this staff number while leaving out the row with the given
        /// ID, so an edited record is not counted against itself; a nonzero result means another
        /// row holds the number.
        /// </summary>
        public int getjiaogonghao(string jiaogonghao, string id)
        {
            SqlParameter[] param = new SqlParameter[2]; 
            // With no ID the value "0" is used, so ID!=@ID leaves out nothing unless a row has ID
            // 0; staff number T01 with id "" counts every T01 row, while id "5" counts the T01
            // rows other than ID 5.
            if (string.IsNullOrEmpty(id))
            {
                id = "0";
            }
            string sql = "select count(1) from [人员基本情况信息表] where  教工号=@教工号";
            param[0] = AddSqlParameter("@教工号", jiaogonghao, DbType.String);
            sql += " and ID!=@ID";
            param[1] = AddSqlParameter("@ID", id, DbType.String);
            int result = ExecuteScalarCount(sql, param);
            return result;
        }
        /// <summary>
        /// Removes the single row with this ID; the value returned by ExecuteScalarCount is not
        /// used.
        /// </summary>
        public void deleteuserinfo(string id)
        {
            SqlParameter[] param = new SqlParameter[1];
            string sql = "delete from [人员基本情况信息表] where  ID=@ID";
            param[0] = AddSqlParameter("@ID", id, DbType.String);
            ExecuteScalarCount(sql, param);
        }
        /// <summary>
        /// Empties the whole table with TRUNCATE; in SQL Server this also resets the identity seed,
        /// so later ids from adduserinfo start again from the seed.
        /// </summary>
        public void deletealluserinfo()
        {
            string sql = "truncate table [人员基本情况信息表]";
            ExecuteScalarCount(sql);
        }
        /// <summary>
        /// Returns every column of the row with this ID, or no rows when none matches.
        /// </summary>
        public DataSet getlistbyid(string id)
        {
            SqlParameter[] param = new SqlParameter[1]; 
            string sql = "select *  from [人员基本情况信息表] where  ID=@ID";
            param[0] = AddSqlParameter("@ID", id, DbType.String);
            return ExecuteReturnDS(sql, param);
        }

        /// <summary>
        /// Deletes several rows named in one comma-separated ID string, binding each ID as its own
        /// parameter instead of joining the text into the SQL.
        /// </summary>
        public void piliangdeleteuserinfo(string id)
        {
            List<SqlParameter> param = new List<SqlParameter>();
            List<string> names = new List<string>();
            // A null string is treated as empty; each part is trimmed of spaces, then single
            // quotes, then spaces again, so both 3,7 and '3', '7' are accepted.
            foreach (string part in (id ?? string.Empty).Split(','))
            {
                string value = part.Trim().Trim('\'').Trim();
                // Empty parts, such as from a trailing comma or from ,, in the middle, are skipped
                // and use no parameter number.
                if (value.Length == 0)
                {
                    continue;
                }
                // Names follow the parameter count, giving @ID0, @ID1 and so on; for "'3', 7,,'9'"
                // the values 3, 7 and 9 become @ID0 to @ID2, and the statement reads ID
                // in(@ID0,@ID1,@ID2).
                string name = "@ID" + param.Count;
                names.Add(name);
                param.Add(AddSqlParameter(name, value, DbType.String));
            }
            // With no usable ID the method returns before building the statement, because an empty
            // IN () list is not valid SQL.
            if (param.Count == 0)
            {
                return;
            }
            string sql = "delete from [人员基本情况信息表] where  ID in(" + string.Join(",", names.ToArray()) + ")";
            ExecuteScalarCount(sql, param.ToArray());
        }


        /// <summary>
        /// Finds staff rows where both staff number and name match exactly; unlike GetHaveStudent,
        /// the inputs are compared as given, without trimming.
        /// </summary>
        public DataSet getlistbyJGHandXM(string JGH, string XM)
        {
            SqlParameter[] param = new SqlParameter[2]; 
            string sql = "select *  from [人员基本情况信息表] where  教工号=@教工号 and 姓名=@姓名";
            param[0] = AddSqlParameter("@教工号", JGH, DbType.String);
            param[1] = AddSqlParameter("@姓名", XM, DbType.String);
            return ExecuteReturnDS(sql, param);
        }

    }
}
