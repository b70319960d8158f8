/*
 * Data access for the Bulletin table: each method builds a SQL string, hands it to the inherited
 * BaseDA helpers (GetSingle, ExecuteSql, ExecuteReturnDS) and turns the scalar, row count or
 * DataSet they return into an int, bool, model or DataSet. Single-record operations pass their
 * values through SqlParameter objects. The list, count and bulk-delete methods splice
 * caller-supplied SQL fragments (filters, orderings, ID lists) straight into the text. GetModel
 * reuses DataRowToModel to turn the first row of its result into a BulletinModel.
 */
namespace LANBEREX.DORTELOR.DA
{
    using LANBEREX.DORTELOR.Entity;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    public class BulletinDAL : BaseDA
    {
        public int Add(BulletinModel model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("insert into Bulletin(");
            builder.Append("title,Bulletin,AddDate)");
            builder.Append(" values (");
            builder.Append("@title,@Bulletin,@AddDate)");
            // The trailing select makes the batch return the identity value the insert generated,
            // so GetSingle yields the new ID (for example 42) rather than an affected-row count.
            builder.Append(";select @@IDENTITY");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@title", SqlDbType.Text), new SqlParameter("@Bulletin", SqlDbType.Text), new SqlParameter("@AddDate", SqlDbType.DateTime) };
            parameters[0].Value = model.title;
            parameters[1].Value = model.Bulletin;
            parameters[2].Value = model.AddDate;
            object single = base.GetSingle(builder.ToString(), parameters);
            // A null scalar is reported as 0, so callers can treat 0 as "no ID obtained".
            if (single == null)
            {
                return 0;
            }
            return Convert.ToInt32(single);
        }

        public bool Delete(int ID)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("delete from Bulletin ");
            builder.Append(" where ID=@ID");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4) };
            parameters[0].Value = ID;
            // True only when at least one row was removed; an ID that does not exist gives false
            // rather than an error.
            if (base.ExecuteSql(builder.ToString(), parameters) > 0)
            {
                return true;
            }
            return false;
        }

        public bool DeleteList(string IDlist)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("delete from Bulletin ");
            // IDlist is inserted verbatim, so it must be a comma-separated list of integers:
            // "3,5,8" becomes "where ID in (3,5,8)".
            builder.Append(" where ID in (" + IDlist + ")  ");
            if (base.ExecuteSql(builder.ToString()) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The row must have columns named ID, Bulletin, title and AddDate, because the DataRow
        /// string indexer throws when a column is absent; a null row yields a model holding only
        /// default values.
        /// </summary>
        public BulletinModel DataRowToModel(DataRow row)
        {
            BulletinModel model = new BulletinModel();
            if (row != null)
            {
                // A database NULL arrives as DBNull, whose ToString is empty, so the empty-string
                // check leaves ID and AddDate unset instead of letting the Parse calls throw.
                if ((row["ID"] != null) && (row["ID"].ToString() != ""))
                {
                    model.ID = int.Parse(row["ID"].ToString());
                }
                // Text columns are copied without an empty check, so a NULL Bulletin or title
                // becomes an empty string.
                if (row["Bulletin"] != null)
                {
                    model.Bulletin = row["Bulletin"].ToString();
                }
                if (row["title"] != null)
                {
                    model.title = row["title"].ToString();
                }
                if ((row["AddDate"] != null) && (row["AddDate"].ToString() != ""))
                {
                    // AddDate is nullable and stays null when the column is NULL.
                    model.AddDate = new DateTime?(DateTime.Parse(row["AddDate"].ToString()));
                }
            }
            return model;
        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select ID,title,Bulletin,AddDate ");
            builder.Append(" FROM Bulletin ");
            // strWhere is a bare predicate without the WHERE keyword, such as "title like '%x%'";
            // pass an empty string for no filter, since Trim on null throws.
            if (strWhere.Trim() != "")
            {
                builder.Append(" where " + strWhere);
            }
            return base.ExecuteReturnDS(builder.ToString());
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select ");
            // A Top of zero or less omits the TOP clause and returns every matching row; unlike
            // the other queries this one does not select title.
            if (Top > 0)
            {
                builder.Append(" top " + Top);
            }
            builder.Append(" ID,Bulletin,AddDate ");
            builder.Append(" FROM Bulletin ");
            if (strWhere.Trim() != "")
            {
                builder.Append(" where " + strWhere);
            }
            // The ORDER BY is always appended, so filedOrder must be a non-empty ordering such as
            // "AddDate desc".
            builder.Append(" order by " + filedOrder);
            return base.ExecuteReturnDS(builder.ToString());
        }

        public BulletinModel GetModel(int ID)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select  top 1 ID,title,Bulletin,AddDate from Bulletin ");
            builder.Append(" where ID=@ID");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4) };
            parameters[0].Value = ID;
            DataSet set = base.ExecuteReturnDS(builder.ToString(), parameters);
            // Returns null when no row has the ID, so callers must check before using the model.
            if (set.Tables[0].Rows.Count > 0)
            {
                return this.DataRowToModel(set.Tables[0].Rows[0]);
            }
            return null;
        }

        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT * FROM ( ");
            builder.Append(" SELECT ROW_NUMBER() OVER (");
            // The ordering gets the table alias as a prefix, so it must start with a Bulletin
            // column name: "AddDate desc" becomes "order by T.AddDate desc". A blank value falls
            // back to the highest ID first.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                builder.Append("order by T." + orderby);
            }
            else
            {
                builder.Append("order by T.ID desc");
            }
            builder.Append(")AS Row, T.*  from Bulletin T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                builder.Append(" WHERE " + strWhere);
            }
            builder.Append(" ) TT");
            // Row numbers start at 1 and BETWEEN is inclusive, so page 2 at 10 rows per page means
            // startIndex 11 and endIndex 20; each result row also carries the extra Row column.
            builder.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return base.ExecuteReturnDS(builder.ToString());
        }

        public int GetRecordCount(string strWhere)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select count(1) FROM Bulletin ");
            if (strWhere.Trim() != "")
            {
                builder.Append(" where " + strWhere);
            }
            // Returns 0 when the scalar is null.
            object single = base.GetSingle(builder.ToString());
            if (single == null)
            {
                return 0;
            }
            return Convert.ToInt32(single);
        }

        /// <summary>
        /// Only Bulletin and title are rewritten, so AddDate keeps its stored value. Returns false
        /// when no row has model.ID.
        /// </summary>
        public bool Update(BulletinModel model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("update Bulletin set ");
            builder.Append("Bulletin=@Bulletin,");
            builder.Append("title=@title");
            builder.Append(" where ID=@ID");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@Bulletin", SqlDbType.Text), new SqlParameter("@title", SqlDbType.Text), new SqlParameter("@ID", SqlDbType.Int, 4) };
            parameters[0].Value = model.Bulletin;
            parameters[1].Value = model.title;
            parameters[2].Value = model.ID;
            if (base.ExecuteSql(builder.ToString(), parameters) > 0)
            {
                return true;
            }
            return false;
        }
    }
}
