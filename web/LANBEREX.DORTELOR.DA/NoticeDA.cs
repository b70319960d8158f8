/*
 * Stores rejection notices in Notice, one per 提交记录ID and NoticeType, and keeps SubmitRecord.状态 in
 * step with them. AddNotice and UpdateNotice each send the notice statement and a SubmitRecord
 * update as one command text, with NoticeType choosing both the bit stored and which 状态 text is
 * written. Exists and GetModel look a notice up by the same pair but pass NoticeType as an
 * integer, so callers give 1 for true and 0 for false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 数据访问类:NoticeDA
    /// </summary>
    public class NoticeDA : BaseDA
    {
        public NoticeDA()
        { }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int RecordID, int iNoticeType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Notice");
            strSql.Append(" where 提交记录ID=@RecordID AND NoticeType=@NoticeType");
            SqlParameter[] parameters = {
					new SqlParameter("@RecordID", SqlDbType.Int),
                    new SqlParameter("@NoticeType", SqlDbType.Int)			};
            parameters[0].Value = RecordID;
            parameters[1].Value = iNoticeType;

            DataSet dataset = ExecuteReturnDS(strSql.ToString(), parameters);
            // The single row holds count(1); any count above zero means a notice exists for this
            // record and type.
            return int.Parse(dataset.Tables[0].Rows[0][0].ToString()) > 0;
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public Result AddNotice(LANBEREX.DORTELOR.Entity.Notice model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Notice(");
            strSql.Append("提交记录ID,CompanyName,TypesName,Terms,Reason,ReceiveYear,ReceiveMonth,ReceiveDay,NoticeType)");
            strSql.Append(" values (");
            // The trailing semicolon lets the SubmitRecord update be appended to the same batch,
            // where it reuses the insert's @提交记录ID parameter.
            strSql.Append("@提交记录ID,@CompanyName,@TypesName,@Terms,@Reason,@ReceiveYear,@ReceiveMonth,@ReceiveDay,@NoticeType);");

            SqlParameter[] parameters = {
					new SqlParameter("@提交记录ID", SqlDbType.Int,4),
					new SqlParameter("@CompanyName", SqlDbType.VarChar,50),
					new SqlParameter("@TypesName", SqlDbType.VarChar,20),
					new SqlParameter("@Terms", SqlDbType.VarChar,50),
					new SqlParameter("@Reason", SqlDbType.Text),
					new SqlParameter("@ReceiveYear", SqlDbType.Int,4),
					new SqlParameter("@ReceiveMonth", SqlDbType.Int,4),
					new SqlParameter("@ReceiveDay", SqlDbType.Int,4),
                    new SqlParameter("@NoticeType", SqlDbType.Bit,1)};
            parameters[0].Value = model.提交记录ID;
            parameters[1].Value = model.CompanyName;
            parameters[2].Value = model.TypesName;
            parameters[3].Value = model.Terms;
            parameters[4].Value = model.Reason;
            parameters[5].Value = model.ReceiveYear;
            parameters[6].Value = model.ReceiveMonth;
            parameters[7].Value = model.ReceiveDay;
            // One flag sets both the bit stored in Notice and the 状态 text, so true always pairs
            // bit 1 with '审核员驳回' and false pairs 0 with '受理员驳回'.
            if (model.NoticeType)
            {
                parameters[8].Value = 1;
                strSql.Append("UPDATE SubmitRecord SET 状态='审核员驳回' WHERE 提交记录ID=@提交记录ID;");
            }
            else
            {
                parameters[8].Value = 0;
                strSql.Append("UPDATE SubmitRecord SET 状态='受理员驳回' WHERE 提交记录ID=@提交记录ID;");
            }
                // Both statements go out in a single ExecuteNonQuery call, whose Result is
                // returned unchanged.
                Result result = ExecuteNonQuery(strSql.ToString(), parameters);
                return result;
            
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public Result UpdateNotice(Notice model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Notice set ");
            strSql.Append("CompanyName=@CompanyName,");
            strSql.Append("TypesName=@TypesName,");
            strSql.Append("Terms=@Terms,");
            strSql.Append("Reason=@Reason,");
            strSql.Append("ReceiveYear=@ReceiveYear,");
            strSql.Append("ReceiveMonth=@ReceiveMonth,");
            strSql.Append("ReceiveDay=@ReceiveDay");
            // Matching on both 提交记录ID and NoticeType means an existing notice never changes type
            // here; NoticeType only picks which notice is edited and which 状态 is written.
            strSql.Append(" where 提交记录ID=@提交记录ID AND NoticeType=@NoticeType;");
            SqlParameter[] parameters = {
					new SqlParameter("@提交记录ID", SqlDbType.Int,4),
					new SqlParameter("@CompanyName", SqlDbType.VarChar,50),
					new SqlParameter("@TypesName", SqlDbType.VarChar,20),
					new SqlParameter("@Terms", SqlDbType.VarChar,50),
					new SqlParameter("@Reason", SqlDbType.Text),
					new SqlParameter("@ReceiveYear", SqlDbType.Int,4),
					new SqlParameter("@ReceiveMonth", SqlDbType.Int,4),
					new SqlParameter("@ReceiveDay", SqlDbType.Int,4),
                    new SqlParameter("@NoticeType", SqlDbType.Bit,1)};
            parameters[0].Value = model.提交记录ID;
            parameters[1].Value = model.CompanyName;
            parameters[2].Value = model.TypesName;
            parameters[3].Value = model.Terms;
            parameters[4].Value = model.Reason;
            parameters[5].Value = model.ReceiveYear;
            parameters[6].Value = model.ReceiveMonth;
            parameters[7].Value = model.ReceiveDay;
            if (model.NoticeType)
            {
                parameters[8].Value = 1;
                // The SubmitRecord update is a separate statement in the batch, so 状态 is set even
                // when no Notice row matched the update's where clause.
                strSql.Append("UPDATE SubmitRecord SET 状态='审核员驳回' WHERE 提交记录ID=@提交记录ID;");
            }
            else
            {
                parameters[8].Value = 0;
                strSql.Append("UPDATE SubmitRecord SET 状态='受理员驳回' WHERE 提交记录ID=@提交记录ID;");
            }
            Result result = ExecuteNonQuery(strSql.ToString(), parameters);
            return result;

        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LANBEREX.DORTELOR.Entity.Notice GetModel(int RecordID, int iNoticeType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select NoticeID,提交记录ID,CompanyName,TypesName,Terms,Reason,ReceiveYear,ReceiveMonth,ReceiveDay,NoticeType from Notice ");
            strSql.Append(" where 提交记录ID=@RecordID AND NoticeType=@NoticeType");
            SqlParameter[] parameters = {
					new SqlParameter("@RecordID", SqlDbType.Int),
                    new SqlParameter("@NoticeType", SqlDbType.Int)			};
            parameters[0].Value = RecordID;
            parameters[1].Value = iNoticeType;

            Notice model = new Notice();
            DataSet ds = ExecuteReturnDS(strSql.ToString(), parameters);
            // Returns null when no notice matches; otherwise only the first row is read.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // An empty ToString, as a database NULL gives, skips int.Parse and leaves the
                // model's default value in place; the same check guards each numeric field below.
                if (ds.Tables[0].Rows[0]["NoticeID"].ToString() != "")
                {
                    model.NoticeID = int.Parse(ds.Tables[0].Rows[0]["NoticeID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["提交记录ID"].ToString() != "")
                {
                    model.提交记录ID = int.Parse(ds.Tables[0].Rows[0]["提交记录ID"].ToString());
                }
                model.CompanyName = ds.Tables[0].Rows[0]["CompanyName"].ToString();
                model.TypesName = ds.Tables[0].Rows[0]["TypesName"].ToString();
                model.Terms = ds.Tables[0].Rows[0]["Terms"].ToString();
                model.Reason = ds.Tables[0].Rows[0]["Reason"].ToString();
                if (ds.Tables[0].Rows[0]["ReceiveYear"].ToString() != "")
                {
                    model.ReceiveYear = int.Parse(ds.Tables[0].Rows[0]["ReceiveYear"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ReceiveMonth"].ToString() != "")
                {
                    model.ReceiveMonth = int.Parse(ds.Tables[0].Rows[0]["ReceiveMonth"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ReceiveDay"].ToString() != "")
                {
                    model.ReceiveDay = int.Parse(ds.Tables[0].Rows[0]["ReceiveDay"].ToString());
                }
                if (ds.Tables[0].Rows[0]["NoticeType"].ToString() != "")
                {
                    // A bit column reads back as "True" or "False", so the text is lowercased
                    // before comparing; "1" is accepted too, and any other non-empty text gives
                    // false.
                    if ((ds.Tables[0].Rows[0]["NoticeType"].ToString() == "1") || (ds.Tables[0].Rows[0]["NoticeType"].ToString().ToLower() == "true"))
                    {
                        model.NoticeType = true;
                    }
                    else
                    {
                        model.NoticeType = false;
                    }
                }
                return model;
            }
            else
            {
                return null;
            }
        }

    }
}
