/*
 * Validation and lookup helpers for imported and entered form values. The constructor loads three
 * pairs of date bounds from DB_DateTime, one pair per sign value, into private fields; IsYearDate,
 * IsYearM, IsYearMDate and IsYearBirth check input against those pairs, with defaults when a bound
 * is empty. The remaining methods are regex and number checks with no shared state, and existence
 * checks that count matching rows through the inherited ExecuteScalarCount using parameterized
 * values. Every instance queries the database once in its constructor, so creating one per check
 * repeats that load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data.SqlClient;

using LANBEREX.DORTELOR.DA;

/// <summary>
/// Derives from BaseDA so the existence checks can call ExecuteScalarCount directly; the bound
/// fields below stay empty unless the constructor finds a matching row.
/// </summary>
public class StringHelper : BaseDA
{
    /// <summary>
    /// Bound pairs filled by the constructor: the nianyueri pair comes from sign "1", the nianyue
    /// pair from sign "2", the nian pair from sign "3"; each stays empty when no row has that sign.
    /// </summary>
    private string datanianyueristarttime = string.Empty;
    private string datanianyueriendtime = string.Empty;
    private string datanianstatime = string.Empty;
    private string datanianendtime = string.Empty;
    private string nianyuestatime = string.Empty;
    private string nianyueendtime = string.Empty;

    #region 获取时间控制
    public StringHelper()
    {
        // Indexes Tables[0] without a check, so GetList must return at least one table or
        // construction throws.
        DB_DateTime bdtimes = new DB_DateTime();
        DataSet ds = bdtimes.GetList();
        string sign;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Rows are read in order, so a later row with the same sign overwrites the earlier
            // pair; signs other than 1, 2 and 3 are ignored. The start column is read as
            // "statrtime".
            sign = dr["sign"].ToString();
            switch (sign)
            {
                case "1":
                    datanianyueristarttime = dr["statrtime"].ToString();
                    datanianyueriendtime = dr["endtime"].ToString();
                    break;
                case "2":
                    nianyuestatime = dr["statrtime"].ToString();
                    nianyueendtime = dr["endtime"].ToString();
                    break;
                case "3":
                    datanianstatime = dr["statrtime"].ToString();
                    datanianendtime = dr["endtime"].ToString();
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
    #region 判断数字是不是数值
    /// <summary>
    /// True when the text parses as a double under the current culture with default number styles,
    /// so "1e3" and, per culture, thousands separators pass; the fixed placeholder text is rejected
    /// before parsing.
    /// </summary>
    public bool IsANumber(string p)
    {
        if (p == "非数字")//省厅默认值
        {
            return false;
        }
        double d;
        if (double.TryParse(p, out d))
        {
            return true;
        }
        return false;
    }
    #endregion
    #region 数字小数保留位数
    public string baoliuxiaoshu(double shuzi, int num)
    {
        string baoliuxiaoshu = "";
        int numxiaoshu = num;
        // Only 1 to 4 decimals are handled; any other count, including 0, returns an empty string.
        // Values are rounded, for example 3.14159 with 2 gives "3.14", using the current culture's
        // decimal separator.
        switch (numxiaoshu)
        {
            case 1:
                baoliuxiaoshu = shuzi.ToString("0.0");
                break;
            case 2:
                baoliuxiaoshu = shuzi.ToString("0.00");
                break;
            case 3:
                baoliuxiaoshu = shuzi.ToString("0.000");
                break;
            case 4:
                baoliuxiaoshu = shuzi.ToString("0.0000");
                break;
        }

        return baoliuxiaoshu;
    }

    #endregion
    #region 正则匹配函数
    /// <summary>
    /// 功能：检测是否为正整数
    /// </summary>
    /// <param name="P_str_num">String 正整数</param>
    /// <returns>Boolean 如果正整数，则返加true否则返加false</returns>
    /// 
    public bool validateNum(string P_str_num)
    {
        // The * quantifier also matches an empty string, so "" returns true, as does "0"; null
        // input makes Regex.IsMatch throw.
        return Regex.IsMatch(P_str_num, @"^[0-9]*$");
    }

    /// <summary>
    /// 判断大于数有没输入数字的判断
    /// </summary>
    /// <param name="num"></param>
    /// <param name="nian"></param>
    /// <returns></returns>
    public bool Panduannianxian(string num, double nian)
    {
        // Returns true when the text is empty, is not a number, or is greater than nian, and false
        // only for a number at or below nian. For example with nian 5, "7" and "abc" give true,
        // "3" and "5" give false.
        if (!string.IsNullOrEmpty(num))
        {
            try
            {
                double i = double.Parse(num);
                if (i > nian)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // double.Parse failures from unparseable text land here and count as true, the
                // same as an empty value.
                return true;
            }
        }
        else
        {
            return true;
        }
    }
    /// <summary>  
    /// 判断是否为非负整数  
    /// </summary>  
    /// <param name="value">字符串</param>  
    /// <returns></returns>  
    public bool IsInt(string value)
    {
        // Requires at least one digit and allows leading zeros, so "007" passes and "" fails; in
        // .NET the \d part also accepts non-ASCII Unicode digits after the first character.
        return Regex.IsMatch(value, @"^[0-9]\d*$");
    }
    /// <summary>
    /// Exactly six digits with a non-zero first digit, for example "100080" passes and "012345"
    /// fails.
    /// </summary>
    public bool validatePostCode(string P_str_postcode)
    {
        return Regex.IsMatch(P_str_postcode, @"^[1-9]\d{5}$");
    }
    /// <summary>
    /// 功能：检测字符串是否为合法的email地址
    /// </summary>
    /// <param name="P_str_email">String 字符串</param>
    /// <returns>Boolean 如果字符串是则返加true否则返加false</returns>
    public bool validateEmail(string P_str_email)
    {
        // Word characters, optionally joined by single - + . or ' separators, then @, a domain of
        // word groups joined by - or ., and at least one dot before the last part.
        return Regex.IsMatch(P_str_email, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
    }
    /// <summary>
    /// 验证传真号码
    /// </summary>
    /// <param name="P_str_fax"></param>
    /// <returns></returns>
    public bool validateFax(string P_str_fax)
    {
        // True for empty text or text that splitting on '-' does not cut into exactly two parts,
        // false otherwise; so "010-12345678" returns false and "01012345678" returns true.
        if (!string.IsNullOrEmpty(P_str_fax))
        {
            string[] e = P_str_fax.Split('-');
            if (e.Length != 2)//格式错误
            {
                return true;
            }
            else//格式正确
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 电话验证
    /// </summary>
    /// <param name="P_str_phone"></param>
    /// <returns></returns>
    public bool validatePhone(string P_str_phone)
    {
        // An optional 3 or 4 digit area code, bare or in parentheses, followed directly by 7 or 8
        // digits with no separator, for example "(010)12345678" or "01012345678".
        return Regex.IsMatch(P_str_phone, @"^(\(\d{3,4}\)|\d{3,4})?\d{7,8}$");
    }
    public bool IsUrl(string str_url) //检查URL格式
    {
        System.Text.RegularExpressions.Regex reg;//定义一个正则表达式对象

        reg = new System.Text.RegularExpressions.Regex(@"^((http|https)://)?(www.)?[a-z0-9\.]+(\.([a-z0-9\.]+))(:\d+)?(/[^\s\n]*)?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (!reg.IsMatch(str_url))//用对象方法判断输入的字符串是否符合正则表达式。
        {
            return false;
        }
        return true;
    }

    #endregion

    #region 年日期判断时间是否在判断范围之内
    /// <summary>
    /// 判断年份是否在指定范围之内
    /// 如果开始时间为空，开始时间按当前年份算
    /// 如果结束时间为空，结束时间按1949算
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    public bool IsYearDate(string year)
    {
        string dataniancurrenttime;
        // The sign "3" start bound is reduced to its year when it parses as a date; otherwise the
        // stored text is kept as is and must itself be an integer, or the int.Parse calls below
        // throw.
        if (!string.IsNullOrEmpty(datanianstatime))
        {
            try
            {
                DateTime con = Convert.ToDateTime(datanianstatime);
                dataniancurrenttime = con.ToString("yyyy");
            }
            catch (Exception)
            {
                dataniancurrenttime = datanianstatime;
            }
        }
        else
        {
            // With no start bound the current year is used as one end of the range.
            DateTime yuan = DateTime.Now;
            dataniancurrenttime = yuan.Year.ToString();
        }
        string datanianendtimes;
        try
        {
            if (!string.IsNullOrEmpty(datanianendtime))
            {
                datanianendtimes = Convert.ToDateTime(datanianendtime).ToString("yyyy");
            }
            else
            {
                // With no end bound the range reaches back to 1949, so with both bounds empty any
                // four-digit year from 1949 through the current year passes.
                datanianendtimes = "1949";
            }
        }
        catch (Exception)
        {
            if (!string.IsNullOrEmpty(datanianendtime))
            {
                datanianendtimes = datanianendtime;
            }
            else
            {
                datanianendtimes = "1949";
            }
            

        }
        #region
        DateTime pt;
        int num;
        if (DateTime.TryParseExact(year, "yyyy", null, System.Globalization.DateTimeStyles.None, out pt))
        {
            num = int.Parse(pt.ToString("yyyy"));
            // Math.Min and Math.Max make the check independent of which bound is earlier; both
            // ends are inclusive, for example bounds 2020 and 1990 accept "1990", "2005" and
            // "2020".
            if (num >= Math.Min(int.Parse(dataniancurrenttime), int.Parse(datanianendtimes)) && num <= Math.Max(int.Parse(dataniancurrenttime), int.Parse(datanianendtimes)) && DateTime.TryParseExact(year, "yyyy", null, System.Globalization.DateTimeStyles.None, out pt))
                return true;
            else
                return false;
        }
        else
        {
            return false;
        }
        #endregion
    }

    public bool IsYearM(string year)
    {
        string dataniancurrenttime;
        string datanianendtimes;
        if (!string.IsNullOrEmpty(nianyuestatime))
        {
            // Unlike IsYearDate, an unparseable stored bound is not caught here:
            // Convert.ToDateTime throws. The bound is compared as a yyyyMM integer, e.g.
            // 2023-05-17 becomes 202305.
            DateTime con = Convert.ToDateTime(nianyuestatime);
            dataniancurrenttime = con.ToString("yyyyMM");
        }
        else
        {
            // The integer 1949 is smaller than any six-digit yyyyMM value, so an empty start bound
            // leaves no lower limit.
            dataniancurrenttime = "1949";
           
        }
        if (!string.IsNullOrEmpty(nianyueendtime))
        {
            DateTime con1 = Convert.ToDateTime(nianyueendtime);
            datanianendtimes = con1.ToString("yyyyMM");
        }
        else
        {
            // An empty end bound defaults to the current year and month, inclusive.
            datanianendtimes = System.DateTime.Now.ToString("yyyyMM");
        }

        DateTime pt;
        int num;
        if (DateTime.TryParseExact(year, "yyyyMM", null, System.Globalization.DateTimeStyles.None, out pt))
        {
            num = int.Parse(pt.ToString("yyyyMM"));
            // Comparison is as integers and not order independent: the start bound must be at or
            // below the end bound, otherwise no input passes.
            if (num >= int.Parse(dataniancurrenttime) && num <= int.Parse(datanianendtimes) && DateTime.TryParseExact(year, "yyyyMM", null, System.Globalization.DateTimeStyles.None, out pt))
                return true;
            else
                return false;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 简写时间
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    public bool IsYearMJianxiaoRiqi(string year)
    {
        DateTime pt;
        // Only checks that the text is a valid year and month in yyyyMM form, with no range check;
        // "202313" fails because month 13 does not exist.
        if (DateTime.TryParseExact(year, "yyyyMM", null, System.Globalization.DateTimeStyles.None, out pt))
            return true;
        else
            return false;
    }

    /// <summary>
    /// 出生年月日规定
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    public bool IsYearMDate(string year)
    {
        string dataniancurrenttime;
        // Sign "1" bounds are cut to yyyy-MM-dd and reparsed below, so any time of day in the
        // stored value is dropped; an empty start defaults to today.
        if (!string.IsNullOrEmpty(datanianyueristarttime))
        {
            DateTime con = Convert.ToDateTime(datanianyueristarttime);
            dataniancurrenttime = con.ToString("yyyy-MM-dd");
        }
        else
        {
            DateTime yuan = DateTime.Now;
            dataniancurrenttime = yuan.ToString("yyyy-MM-dd");
        }
        string datanianendtimes;
        if (!string.IsNullOrEmpty(datanianyueriendtime))
        {
            datanianendtimes = Convert.ToDateTime(datanianyueriendtime).ToString("yyyy-MM-dd");
        }
        else
        {
            // With no end bound the lower limit is 1915-01-01; since IsInDateRange accepts either
            // order, the default range runs from that date to today.
            datanianendtimes = "1915-01-01";
        }
        double num = 0;
        DateTime pt;
        // Input must be six characters that parse as a number and form a real year and month; it
        // is turned into the first of that month, for example "199005" becomes 1990-05-01, then
        // checked against the bounds inclusively.
        if (!string.IsNullOrEmpty(year) && year.Length == 6 && double.TryParse(year, out num) && DateTime.TryParse(string.Format("{0}-{1}-01", year.Substring(0, 4), year.Substring(4, 2)), out pt) &&
            IsInDateRange(pt, Convert.ToDateTime(dataniancurrenttime), Convert.ToDateTime(datanianendtimes)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Same bounds and defaults as IsYearMDate, but the input is a full yyyyMMdd date.
    /// </summary>
    public bool IsYearBirth(string year)
    {
        string dataniancurrenttime;
        if (!string.IsNullOrEmpty(datanianyueristarttime))
        {
            DateTime con = Convert.ToDateTime(datanianyueristarttime);
            dataniancurrenttime = con.ToString("yyyy-MM-dd");
        }
        else
        {
            DateTime yuan = DateTime.Now;
            dataniancurrenttime = yuan.ToString("yyyy-MM-dd");
        }
        string datanianendtimes;
        if (!string.IsNullOrEmpty(datanianyueriendtime))
        {
            datanianendtimes = Convert.ToDateTime(datanianyueriendtime).ToString("yyyy-MM-dd");
        }
        else
        {
            datanianendtimes = "1915-01-01";
        }
        double num = 0;
        DateTime pt;
        // Eight characters split as 4-2-2, for example "19900517" becomes 1990-05-17; "19900231"
        // fails because DateTime.TryParse rejects the nonexistent day.
        if (!string.IsNullOrEmpty(year) && year.Length == 8 && double.TryParse(year, out num) && DateTime.TryParse(string.Format("{0}-{1}-{2}", year.Substring(0, 4), year.Substring(4, 2), year.Substring(6, 2)), out pt) &&
            IsInDateRange(pt, Convert.ToDateTime(dataniancurrenttime), Convert.ToDateTime(datanianendtimes)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Inclusive range test that works whichever of a and b is earlier, so callers can pass the
    /// bounds in either order.
    /// </summary>
    private static bool IsInDateRange(DateTime pt, DateTime a, DateTime b)
    {
        return a <= b ? (pt >= a && pt <= b) : (pt >= b && pt <= a);
    }

    #endregion

    #region 数据验证

    /// <summary>
    /// Writes, into each row's YanZheng column, one message per other column whose value does not
    /// parse as a double; the column must exist or the assignment throws. A null or empty table is
    /// returned unchanged.
    /// </summary>
    public DataTable Verify(DataTable dataTable)
    {
        string name = string.Empty;

        if (dataTable != null && dataTable.Rows.Count > 0)
        {
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                name = string.Empty;
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    double num;
                    // DBNull and empty cells become "" through ToString and therefore fail the
                    // parse and get a message; row and column numbers in the message are
                    // zero-based.
                    if (dataTable.Columns[j].ColumnName.Trim() != "YanZheng" && !double.TryParse(dataTable.Rows[i][j].ToString(), out num))
                    {
                        name += string.Format("在行号[{0}]列号[{1}]处有错误，请输入数字\n", i, j);
                    }
                }
                // Every row is overwritten, so a row whose cells all parse gets an empty message,
                // clearing any earlier text.
                dataTable.Rows[i]["YanZheng"] = name;
            }
        }

        return dataTable;
    }

    #endregion
    #region 判断是否存在
    ///<summary>
    ///在学生学分表中是否存在该学生，（存在返回true,不存在返回false）
    ///</summary>
    public bool IsStuNum(string talename, string str)
    {
        string sql;
        int i;
        // talename goes into the SQL text as given and must name a table with a 学号 column; only
        // the student number is passed as a parameter, with null sent as an empty string.
        sql = " select count(1) from " + talename + "  where 学号=@学号 ";

        SqlParameter[] parameters ={
                                  new SqlParameter("@学号",str ?? string.Empty)
                              };
        i = ExecuteScalarCount(sql, parameters);
        if (i == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool IsExist(string talename, string str)
    {
        string sql;
        int i;
        // Same pattern as IsStuNum, but matches the 教工号 column of the given table.
        sql = " select count(1) from " + talename + "  where 教工号=@教工号 ";

        SqlParameter[] parameters ={
                                  new SqlParameter("@教工号",str ?? string.Empty)
                              };
        i = ExecuteScalarCount(sql, parameters);
        if (i == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool IsZYDM(string str1)
    {
        // True when at least one DA_DisciplineAspect row has this 所属专业代码; null is searched as an
        // empty string.
        string sql = "select COUNT(1) from DA_DisciplineAspect where 所属专业代码=@所属专业代码  ";
        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",str1 ?? string.Empty)
                              };
        int i = ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool Isbumendaimabumenmingcheng(string str1, string str2)
    {
        string sql = "select COUNT(1) from 部门代码 where 部门代码=@部门代码 and 部门名称=@部门名称 ";

        // Both values are trimmed before matching, so a null argument throws
        // NullReferenceException here rather than being treated as empty.
        SqlParameter[] parameters ={
                                  new SqlParameter("@部门代码",str1.Trim()),
                                  new SqlParameter("@部门名称",str2.Trim())
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool isHave(string tabelName, string txtFiled, string value, string ID = "")
    {
        // An ID containing "_Lin" is replaced with an empty string, so the 序号 exclusion then
        // compares against an empty value instead of that ID; a null ID throws on Contains.
        if (ID.Contains("_Lin"))
        {
            ID = "";
        }
        // Table and field names are wrapped in brackets inside the SQL text; the row whose 序号
        // equals ID is left out of the count, so passing the current row's 序号 keeps it from
        // counting against itself.
        string sql = "select COUNT(1) from [" + tabelName + "] where [" + txtFiled + "]=@value and 序号!=@ID ";

        SqlParameter[] parameters ={
                                  new SqlParameter("@value",value ?? string.Empty),
                                  new SqlParameter("@ID",ID)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Two-column version of isHave: a row counts only when both columns match, with the same
    /// "_Lin" and 序号 handling.
    /// </summary>
    public bool isHave(string tabelName, string txtFiled1, string txtFile2, string value1, string value2, string ID = "")
    {
        if (ID.Contains("_Lin"))
        {
            ID = "";
        }

        string sql = "select COUNT(1) from [" + tabelName + "] where [" + txtFiled1 + "]=@value1  and  [" + txtFile2 + "]=@value2 and 序号!=@ID";

        SqlParameter[] parameters ={
                                  new SqlParameter("@value1",value1 ?? string.Empty),
                                  new SqlParameter("@value2",value2 ?? string.Empty),
                                  new SqlParameter("@ID",ID)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Three-column version of isHave; all three columns must match.
    /// </summary>
    public bool isHave(string tabelName, string txtFiled1, string txtFile2, string txtFile3, string value1, string value2, string value3, string ID = "")
    {
        if (ID.Contains("_Lin"))
        {
            ID = "";
        }
        string sql = "select COUNT(1) from [" + tabelName + "] where [" + txtFiled1 + "]=@value1  and  [" + txtFile2 + "]=@value2 and  [" + txtFile3 + "]=@value3 and 序号!=@ID";

        SqlParameter[] parameters ={
                                  new SqlParameter("@value1",value1 ?? string.Empty),
                                  new SqlParameter("@value2",value2 ?? string.Empty),
                                  new SqlParameter("@value3",value3 ?? string.Empty),
                                  new SqlParameter("@ID",ID)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public bool IsSubimtCheckSelect(string SKNJ, string ZYDM, string ZYFXDM, string KCDM, string KCLX, string KCSX, string KCXZ = "")
    {
        string sql = string.Empty;
        List<SqlParameter> parameters = new List<SqlParameter>();
        parameters.Add(new SqlParameter("@SKNJ", SKNJ ?? string.Empty));
        parameters.Add(new SqlParameter("@ZYDM", ZYDM ?? string.Empty));
        parameters.Add(new SqlParameter("@ZYFXDM", ZYFXDM ?? string.Empty));
        parameters.Add(new SqlParameter("@KCDM", KCDM ?? string.Empty));
        parameters.Add(new SqlParameter("@KCLX", KCLX ?? string.Empty));
        parameters.Add(new SqlParameter("@KCSX", KCSX ?? string.Empty));
        // 课程性质 is filtered only when KCXZ is non-empty; otherwise rows match on the six other
        // fields whatever their 课程性质. The other values are always filtered, with null sent as an
        // empty string.
        if (!string.IsNullOrEmpty(KCXZ))
        {
            sql = "select COUNT(1) from DA_LessionInfo where 授课年级=@SKNJ and 所属专业代码=@ZYDM and 专业方向代码=@ZYFXDM and 课程代码=@KCDM and 课程类型=@KCLX and 课程属性=@KCSX and 课程性质=@KCXZ";
            parameters.Add(new SqlParameter("@KCXZ", KCXZ));
        }
        else
        {
            sql = "select COUNT(1) from DA_LessionInfo where 授课年级=@SKNJ and 所属专业代码=@ZYDM and 专业方向代码=@ZYFXDM and 课程代码=@KCDM and 课程类型=@KCLX and 课程属性=@KCSX";
        }



        int i = base.ExecuteScalarCount(sql, parameters.ToArray());
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Same check as the shorter overload but also requires the major, direction and course names
    /// to match their codes.
    /// </summary>
    public bool IsSubimtCheckSelect(string SKNJ, string ZYDM, string ZYDMName, string ZYFXDM, string ZYFXDMName, string KCDM, string KCDMName, string KCLX, string KCSX, string KCXZ = "")
    {
        string sql = string.Empty;
        List<SqlParameter> parameters = new List<SqlParameter>();
        parameters.Add(new SqlParameter("@SKNJ", SKNJ ?? string.Empty));
        parameters.Add(new SqlParameter("@ZYDM", ZYDM ?? string.Empty));
        parameters.Add(new SqlParameter("@ZYDMName", ZYDMName ?? string.Empty));
        parameters.Add(new SqlParameter("@ZYFXDM", ZYFXDM ?? string.Empty));
        parameters.Add(new SqlParameter("@ZYFXDMName", ZYFXDMName ?? string.Empty));
        parameters.Add(new SqlParameter("@KCDM", KCDM ?? string.Empty));
        parameters.Add(new SqlParameter("@KCDMName", KCDMName ?? string.Empty));
        parameters.Add(new SqlParameter("@KCLX", KCLX ?? string.Empty));
        parameters.Add(new SqlParameter("@KCSX", KCSX ?? string.Empty));
        if (!string.IsNullOrEmpty(KCXZ))
        {
            sql = "select COUNT(1) from DA_LessionInfo where 授课年级=@SKNJ and 所属专业代码=@ZYDM and 所属专业名称=@ZYDMName and 专业方向代码=@ZYFXDM and 专业方向名称=@ZYFXDMName and 课程代码=@KCDM and 课程名称=@KCDMName and 课程类型=@KCLX and 课程属性=@KCSX and 课程性质=@KCXZ";
            parameters.Add(new SqlParameter("@KCXZ", KCXZ));
        }
        else
        {
            sql = "select COUNT(1) from DA_LessionInfo where 授课年级=@SKNJ and 所属专业代码=@ZYDM and 所属专业名称=@ZYDMName and 专业方向代码=@ZYFXDM and 专业方向名称=@ZYFXDMName and 课程代码=@KCDM and 课程名称=@KCDMName and 课程类型=@KCLX and 课程属性=@KCSX";
        }



        int i = base.ExecuteScalarCount(sql, parameters.ToArray());
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsDisciplineInfo(string str1, string str2)
    {
        // True when a DA_DisciplineAspect row has both this major code and this major name.
        string sql = "select COUNT(1) from DA_DisciplineAspect where 所属专业代码=@所属专业代码 and 所属专业名称=@所属专业名称 ";

        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",str1 ?? string.Empty),
                                  new SqlParameter("@所属专业名称",str2 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool ISSKNJ(string zydm, string sknj)
    {
        // True when DA_LessionInfo has any course for this major code in this teaching grade.
        string sql = " select  count(1) from DA_LessionInfo where 所属专业代码=@所属专业代码 and 授课年级=@授课年级";
        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",zydm ?? string.Empty),
                                  new SqlParameter("@授课年级",sknj ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// 导入专业方向时是否存在
    /// </summary>
    public bool IsFXDM(string str1, string str2, string str3)
    {
        // Matches major code, major name and direction code; the direction name is not checked.
        string sql = "select COUNT(1) from dbo.DA_DisciplineAspect where 所属专业代码=@所属专业代码 and 所属专业名称=@所属专业名称 and 专业方向代码=@专业方向代码 ";
        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",str1 ?? string.Empty),
                                  new SqlParameter("@所属专业名称",str2 ?? string.Empty),
                                  new SqlParameter("@专业方向代码",str3 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsDisciplineAspect(string str1, string str2, string str3, string str4)
    {
        // Like IsFXDM but also requires the direction name to match.
        string sql = "select count(1) from dbo.DA_DisciplineAspect where 所属专业代码=@所属专业代码 and 所属专业名称=@所属专业名称 and 专业方向代码=@专业方向代码 and 专业方向名称=@专业方向名称 ";

        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",str1 ?? string.Empty),
                                  new SqlParameter("@所属专业名称",str2 ?? string.Empty),
                                  new SqlParameter("@专业方向代码",str3 ?? string.Empty),
                                  new SqlParameter("@专业方向名称",str4 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 导入课程时是否存在
    /// </summary>
    /// <returns></returns>
    public bool IsKCDM(string str1, string str2, string str3, string str4, string str5)
    {
        // Matches major, direction and course code in DA_LessionInfo; the course name is not
        // checked.
        string sql = "select count(1) from dbo.DA_LessionInfo where 所属专业代码=@所属专业代码 and 所属专业名称=@所属专业名称 and 专业方向代码=@专业方向代码 and 专业方向名称=@专业方向名称 and 课程代码=@课程代码 ";
        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",str1 ?? string.Empty),
                                  new SqlParameter("@所属专业名称",str2 ?? string.Empty),
                                  new SqlParameter("@专业方向代码",str3 ?? string.Empty),
                                  new SqlParameter("@专业方向名称",str4 ?? string.Empty),
                                  new SqlParameter("@课程代码",str5 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsLessionInfo(string str1, string str2, string str3, string str4, string str5, string str6)
    {
        // Like IsKCDM but also requires the course name.
        string sql = "select count(1) from dbo.DA_LessionInfo where 所属专业代码=@所属专业代码 and 所属专业名称=@所属专业名称 and 专业方向代码=@专业方向代码 and 专业方向名称=@专业方向名称 and 课程代码=@课程代码 and 课程名称=@课程名称 ";

        SqlParameter[] parameters ={
                                  new SqlParameter("@所属专业代码",str1 ?? string.Empty),
                                  new SqlParameter("@所属专业名称",str2 ?? string.Empty),
                                  new SqlParameter("@专业方向代码",str3 ?? string.Empty),
                                  new SqlParameter("@专业方向名称",str4 ?? string.Empty),
                                  new SqlParameter("@课程代码",str5 ?? string.Empty),
                                  new SqlParameter("@课程名称",str6 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool IsLessionInfo(string str1, string str2, string str3, string str4, string str5, string str6, string str7, string str8, string str9, string str10)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        List<SqlParameter> parameters = new List<SqlParameter>();
        string sql = "select count(1) from dbo.DA_LessionInfo where 所属专业代码=@所属专业代码 and 所属专业名称=@所属专业名称 and 专业方向代码=@专业方向代码 and 专业方向名称=@专业方向名称 and 课程代码=@课程代码 and 课程名称=@课程名称";
        parameters.Add(new SqlParameter("@所属专业代码", str1 ?? string.Empty));
        parameters.Add(new SqlParameter("@所属专业名称", str2 ?? string.Empty));
        parameters.Add(new SqlParameter("@专业方向代码", str3 ?? string.Empty));
        parameters.Add(new SqlParameter("@专业方向名称", str4 ?? string.Empty));
        parameters.Add(new SqlParameter("@课程代码", str5 ?? string.Empty));
        parameters.Add(new SqlParameter("@课程名称", str6 ?? string.Empty));
        sb.Append(sql);
        // Each of str7, str8 and str9 adds its filter only when non-empty, so an empty value
        // matches any 课程类型, 课程属性 or 课程性质.
        if (!string.IsNullOrEmpty(str7))
        {
            sb.Append(" and 课程类型=@课程类型 ");
            parameters.Add(new SqlParameter("@课程类型", str7));
        }
        if (!string.IsNullOrEmpty(str8))
        {
            sb.Append(" and 课程属性=@课程属性 ");
            parameters.Add(new SqlParameter("@课程属性", str8));
        }
        if (!string.IsNullOrEmpty(str9))
        {
            sb.Append(" and 课程性质=@课程性质 ");
            parameters.Add(new SqlParameter("@课程性质", str9));
        }
        // The teaching grade filter is always added; a null str10 is searched as an empty string,
        // not skipped.
        sb.Append(" and 授课年级=@授课年级 ");
        parameters.Add(new SqlParameter("@授课年级", str10 ?? string.Empty));

        int i = base.ExecuteScalarCount(sb.ToString(), parameters.ToArray());
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool IsGZJG(string str1)
    {
        // Counts DA_Authority rows against the WHERE clause exactly as written, with the input
        // bound to @工作机构 and null sent as an empty string; true when the count is above zero.
        string sql = "select COUNT(1) from DA_Authority where 工作机构<>NULL or 工作机构<>'' AND 工作机构=@工作机构  ";
        SqlParameter[] parameters ={
                                  new SqlParameter("@工作机构",str1 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public bool IsErJYX(string str1)
    {
        // True when any 部门代码 row has this department name, whatever its code.
        string sql = "select COUNT(1) from 部门代码 where 部门名称=@部门名称  ";
        SqlParameter[] parameters ={
                                  new SqlParameter("@部门名称",str1 ?? string.Empty)
                              };
        int i = base.ExecuteScalarCount(sql, parameters);
        if (i > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    #endregion

    /// <summary>
    /// 是否合法日期
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public bool IsDate(string str)
    {
        if (string.IsNullOrEmpty(str))
            return false;

        // Only 6-character (yyyyMM) and 8-character (yyyyMMdd) input continues; everything else,
        // including a 4-digit year, returns false here.
        if (str.Length != 6 && str.Length != 8)
            return false;

        if (str.Length == 4)//年
        {
            str = str.Substring(0, 4);
        }

        // Dashes are inserted so DateTime.Parse sees "2023-02" or "2023-02-28"; non-digit
        // characters are not filtered first, so the parse decides.
        if (str.Length == 6)//年月
            str = str.Substring(0, 4) + "-" + str.Substring(4, 2);


        if (str.Length == 8)//年月日
            str = str.Substring(0, 4) + "-" + str.Substring(4, 2) + "-" + str.Substring(6, 2);

        bool isDateTime;
        try
        {
            // Any parse failure, such as "20230230", is caught and reported as false.
            DateTime dt = DateTime.Parse(str);
            isDateTime = true;
        }
        catch
        {
            isDateTime = false;
        }
        return isDateTime;
    }

    /// <summary>
    /// 时间
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string GetDateTimeString(object obj)
    {
        string returnString = string.Empty;

        try
        {
            // Values that convert to a date become yyyyMM, for example "2023-05-17" gives
            // "202305".
            returnString = Convert.ToDateTime(obj).ToString("yyyyMM");
        }
        catch
        {
            // When conversion fails, non-empty text is returned unchanged, for example "abc" stays
            // "abc"; DBNull makes Convert.ToDateTime throw and, since its text is empty, yields an
            // empty string.
            if (obj != null && obj.ToString() != "")
            {
                returnString = obj.ToString();
            }
            else
            {
                returnString = string.Empty;
            }
        }

        return returnString;
    }

    #region 截断字符串长度
    /// <summary>
    /// 截取指定长度（一个汉字2个字节）并加上指定的省略号
    /// </summary>
    /// <param name="p_SrcString">要截取的字符串</param> 
    /// <param name="p_StartIndex">起始位置</param> 
    /// <param name="p_Length">截取长度</param> 
    /// <param name="p_TailString">用于替换的字符串</param> 
    /// <returns>截取后的字符串</returns> 
    public static string GetSubString(string p_SrcString, int p_StartIndex, int p_Length, string p_TailString)
    {
        // If the byte-based branch below is skipped, for a negative length or a start at or past
        // the byte length, the source is returned unchanged without the tail.
        string myResult = p_SrcString;
        Byte[] bComments = System.Text.Encoding.UTF8.GetBytes(p_SrcString);
        // The UTF-8 round trip returns the same characters, so this scans the source for any
        // character in the two code point ranges tested below.
        foreach (char c in System.Text.Encoding.UTF8.GetChars(bComments))
        {
            // One character in these ranges switches to a plain character-based cut: p_Length
            // characters from p_StartIndex, clipped at the end, with no tail added, or "" when the
            // start is past the end.
            if ((c > '\u0800' && c < '\u4e00') || (c > '\uac00' && c < '\ud7a3'))
            {
                if (p_StartIndex >= p_SrcString.Length)
                {
                    return "";
                }
                else
                {
                    return p_SrcString.Substring(p_StartIndex,
                                                   ((p_Length + p_StartIndex) > p_SrcString.Length) ? (p_SrcString.Length - p_StartIndex) : p_Length);
                }
            }
        }
        if (p_Length >= 0)
        {
            // Lengths from here on are counted in bytes of Encoding.Default, so in a code page
            // with two bytes per Chinese character one such character uses two units of p_Length.
            byte[] bsSrcString = System.Text.Encoding.Default.GetBytes(p_SrcString);

            //当字符串长度大于起始位置
            if (bsSrcString.Length > p_StartIndex)
            {
                int p_EndIndex = bsSrcString.Length;

                //当要截取的长度在字符串的有效长度范围内
                if (bsSrcString.Length > (p_StartIndex + p_Length))
                {
                    p_EndIndex = p_Length + p_StartIndex;
                }
                else
                {   //当不在有效范围内时,只取到字符串的结尾

                    // When the request reaches the end of the source, the rest is taken and the
                    // tail is dropped, since nothing was cut off.
                    p_Length = bsSrcString.Length - p_StartIndex;
                    p_TailString = "";
                }

                int nRealLength = p_Length;
                int[] anResultFlag = new int[p_Length];
                byte[] bsResult = null;

                int nFlag = 0;
                // Marks each byte: 0 for ASCII, and for a run of high bytes alternating 1, 2, 1,
                // 2, so a 1 is the first byte of a two-byte character and a 2 is its second byte.
                for (int i = p_StartIndex; i < p_EndIndex; i++)
                {

                    if (bsSrcString[i] > 127)
                    {
                        nFlag++;
                        if (nFlag == 3)
                            nFlag = 1;
                    }
                    else
                        nFlag = 0;

                    anResultFlag[i - p_StartIndex] = nFlag;
                }

                // If the cut would end on the first byte of a two-byte character, one more byte is
                // taken so the character is kept whole. For example "ab中" in a two-byte code page
                // is 4 bytes; start 0, length 3 ends on the first half of 中, so 4 bytes are copied
                // and "ab中" plus the tail is returned.
                if ((bsSrcString[p_EndIndex - 1] > 127) && (anResultFlag[p_Length - 1] == 1))
                    nRealLength = p_Length + 1;


                bsResult = new byte[nRealLength];

                Array.Copy(bsSrcString, p_StartIndex, bsResult, 0, nRealLength);

                myResult = System.Text.Encoding.Default.GetString(bsResult);

                // The tail is appended only when the source was actually shortened, because the
                // end-of-string branch above empties it.
                myResult = myResult + p_TailString;
            }
        }

        return myResult;
    }

    /// <summary>
    /// 取指定长度的字符串
    /// </summary>
    /// <param name="p_SrcString">要检查的字符串</param>
    /// <param name="p_Length">指定长度</param>
    /// <param name="p_TailString">用于替换的字符串</param>
    /// <returns>截取后的字符串</returns>
    public static string GetSubString(string p_SrcString, int p_Length, string p_TailString)
    {
        // Convenience overload that cuts from the start of the string.
        return GetSubString(p_SrcString, 0, p_Length, p_TailString);
    }
    #endregion

}
