/*
 * Reads and edits rows of DB_DateTime, each a collection period with a sign kind and start and end
 * times, through BaseDA's parameterised query helpers. GetList and GetListbyid return DataSets,
 * and updatedatalist writes new bounds and passes back ExecuteNonQuery's Result.
 */
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 采集时间段(表 DB_DateTime): sign 1 年月日, 2 年月, 3 年; statrtime 起, endtime 止
    /// </summary>
    public class DB_DateTime : BaseDA
    {
        /// <summary>
        /// 全部时间段
        /// </summary>
        public DataSet GetList()
        {
            // Sorting by sign groups periods by kind, so year-month-day rows (sign 1) come before
            // year-month (2) and year (3).
            return ExecuteReturnDS("select ID,sign,名称,statrtime,endtime from DB_DateTime order by sign");
        }

        /// <summary>
        /// 按ID取一个时间段
        /// </summary>
        public DataSet GetListbyid(string id)
        {
            // A null id becomes an empty string and is sent as a string parameter.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", id ?? "", DbType.String) };
            return ExecuteReturnDS("select ID,sign,名称,statrtime,endtime from DB_DateTime where ID=@ID", paras);
        }

        /// <summary>
        /// 修改时间段的起止时间
        /// </summary>
        public Result updatedatalist(string id, string statrtime, string endtime)
        {
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@StartTime", statrtime ?? "", DbType.String),
                                                          AddSqlParameter("@EndTime", endtime ?? "", DbType.String),
                                                          AddSqlParameter("@ID", id ?? "", DbType.String)
                                                      };
            // Only statrtime and endtime change, and the times go in as strings exactly as the
            // caller passed them.
            return ExecuteNonQuery("update DB_DateTime set statrtime=@StartTime,endtime=@EndTime where ID=@ID", paras);
        }
    }
}
