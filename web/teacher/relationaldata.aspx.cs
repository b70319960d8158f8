/*
 * Builds three HTML table fragments on the first, non-postback load of the page, from three
 * DataSets that TemplateDA returns. Each fragment gets a heading and lays out the first row of the
 * DataSet's first table as label and value cell pairs. A div opens in the first fragment and
 * closes only in the third, so the three must be output together and in order.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class teacher_relationaldata : System.Web.UI.Page
{
    /// <summary>
    /// Holds the first fragment, which opens the div. All three builders stay empty on postbacks
    /// and keep whatever was appended before any exception.
    /// </summary>
    protected System.Text.StringBuilder html = new System.Text.StringBuilder();
    protected System.Text.StringBuilder html2 = new System.Text.StringBuilder();
    /// <summary>
    /// Holds the third fragment, which closes the div opened in the first.
    /// </summary>
    protected System.Text.StringBuilder html3 = new System.Text.StringBuilder();
    protected void Page_Load(object sender, EventArgs e)
    {
        log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        // The fragments are built only on the initial request; on postback nothing is fetched or
        // appended.
        if (!IsPostBack)
        {
            try
            {
                LANBEREX.DORTELOR.DA.TemplateDA p = new LANBEREX.DORTELOR.DA.TemplateDA();
                DataSet ds = p.getTableView_Relationaldata();

                html.Append(" <div class=\"tab-list\">");
                html.Append("专业（方向）数</br>");
                html.Append("<table id='datalist' style='width:98%'>");
                html.Append("<thead></thead>");
                html.Append("<tbody><tr>");
                // Each column becomes a name cell and a value cell taken from the first row only.
                // When i % 4 is 0 the current row closes and a new one starts, so four pairs fit
                // per row. With 6 columns, i=0 closes the empty opening row, columns 0–3 fill one
                // row and columns 4–5 the next.
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    // "NULL" is shown when the column is missing or the table has no rows.
                    string column = "NULL", data = "NULL";
                    if (ds.Tables[0].Columns[i] != null) {
                        column = ds.Tables[0].Columns[i].ToString();
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // The value is HTML-encoded here, while the column name is inserted as
                            // it stands.
                            data = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0][i].ToString());
                        }
                    }
                    if (i % 4 == 0)
                    {
                        html.AppendFormat("</tr><tr><td style='font-size:14px;'>{0}</td><td>{1}</td>", column, data);
                    }
                    else
                    {
                        html.AppendFormat("<td style='font-size:14px;'>{0}</td><td>{1}</td>", column, data);
                    }
                }
                html.Append("</tr></tbody></table>");

                DataSet ds2 = p.getTableView_Relational_men_data();

                html2.Append("学生人数");
                html2.Append("<table id='datalist'  style='width:98%'>");
                html2.Append("<thead></thead>");
                html2.Append("<tbody><tr>");
                // Follows the same four-pairs-per-row layout as the first table.
                for (int i = 0; i < ds2.Tables[0].Columns.Count; i++)
                {
                    string column = "NULL", data = "NULL";
                    if (ds2.Tables[0].Columns[i] != null)
                    {
                        column = ds2.Tables[0].Columns[i].ToString();
                        if (ds2.Tables[0].Rows.Count > 0)
                        {
                            data = HttpUtility.HtmlEncode(ds2.Tables[0].Rows[0][i].ToString());
                        }
                    }
                    if (i % 4 == 0)
                    {
                        html2.AppendFormat("</tr><tr><td style='font-size:14px;'>{0}</td><td>{1}</td>", column, data);
                    }
                    else
                    {
                        html2.AppendFormat("<td style='font-size:14px;'>{0}</td><td>{1}</td>", column, data);
                    }
                }
                html2.Append("</tr></tbody></table>");

                DataSet ds3 = p.getTableView_Relational_Jingfei();

                html3.Append("经费");
                html3.Append("<table id='datalist'  style='width:98%'>");
                html3.Append("<thead></thead>");
                html3.Append("<tbody><tr>");
                // Follows the same layout again.
                for (int i = 0; i < ds3.Tables[0].Columns.Count; i++)
                {
                    string column = "NULL", data = "NULL";
                    if (ds3.Tables[0].Columns[i] != null)
                    {
                        column = ds3.Tables[0].Columns[i].ToString();
                        if (ds3.Tables[0].Rows.Count > 0)
                        {
                            data = HttpUtility.HtmlEncode(ds3.Tables[0].Rows[0][i].ToString());
                        }
                    }
                    if (i % 4 == 0)
                    {
                        html3.AppendFormat("</tr><tr><td style='font-size:14px;'>{0}</td><td>{1}</td>", column, data);
                    }
                    else
                    {
                        html3.AppendFormat("<td style='font-size:14px;'>{0}</td><td>{1}</td>", column, data);
                    }
                }

                // Closes the table and the div opened at the start of the first fragment.
                html3.Append("</tr></tbody></table></div>");
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at Info level. The page still renders,
                // with any fragments built before the failure.
                log.Info(ex.Message);
            }
        }
    }
}
