/*
 * Lets the page assign users to roles and remove them, mostly through static page methods called
 * from client script. Page_Load fills the role repeater once, marking alternate rows "hover".
 * getUserRole and getUserRoleByUserID return ready-made HTML tables of role and user pairs, with
 * row ids of the form roleid_userid. DelUserRole returns that same roleid_userid string on
 * success, so the caller can find the row to drop, and AddUserRole returns userid_username for the
 * row to add. The user search grid is bound through ObjectDataSource1, which takes its filter from
 * txtSeachUserName each time it selects.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Newtonsoft.Json;
using LANBEREX.Common;
using log4net;
using LANBEREX.DORTELOR.DA;
using ExtendFunctions;
using LANBEREX.DORTELOR.BL;
using System.Data.SqlClient;
using Newtonsoft.Json.Converters;


public class teacher_AdmeasurePurview : BasePage, System.Web.SessionState.IRequiresSessionState {
    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.WebControls.ListBox roleList;

    protected global::System.Web.UI.WebControls.Repeater rpRoleList;

    protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.TextBox txtSeachUserName;

    protected global::System.Web.UI.WebControls.Button SeachUserBtn;

    protected global::System.Web.UI.WebControls.GridView GridView1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Literal Literal1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Returns roleid_userid when the delete succeeds, matching the row ids built by getUserRole,
    /// and "err" otherwise. Static page methods have no page instance, so each call builds its own
    /// AdmeasurePurviewDA.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DelUserRole(string userid, string roleid) {
        LANBEREX.DORTELOR.DA.AdmeasurePurviewDA apd = new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA();
        bool result = apd.delUserRole(userid, roleid);
        if (result == true) {
            return roleid + "_" + userid;
        }

        return "err";
    }

    [System.Web.Services.WebMethod]
    public static string AddUserRole(string userid, string roleid, string username) {
        LANBEREX.DORTELOR.DA.AdmeasurePurviewDA ad = new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA();
        DataTable t = ad.getUserRole(userid);
        // A user who already has more than two role rows, so three or more, gets "duo" and nothing
        // is added. With exactly two existing rows the add still goes ahead and gives a third.
        if (t.Rows.Count > 2) {
            return "duo";
        }

        bool result = ad.addUserRole(userid, roleid);
        if (result == true) {
            return userid + "_" + username;
        }

        return "err";
    }

    [System.Web.Services.WebMethod]
    public static string getUserRole(string roleid) {
        LANBEREX.DORTELOR.DA.AdmeasurePurviewDA apd = new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA();
        DataTable ds = apd.getRoleUser(roleid);
        // i counts only the rows actually written, so striping follows the visible rows rather
        // than the source index. With source rows 0 (empty userid), 1 and 2, row 1 gets s-hover
        // and row 2 does not.
        int i = 0;
        StringBuilder strb = new StringBuilder();
        strb.Append("<table id='selectRoleList' border='1' width='100%'>");
        strb.Append("<tr><th>角色</th><th>姓名</th><th>操作</th></tr>");
        for (int id = 0; id < ds.Rows.Count; id++) {
            // Rows with an empty userid produce no table row and do not advance the stripe
            // counter.
            if (ds.Rows[id]["userid"].ToString() == "") {
                continue;
            }

            if (i % 2 == 0) {
                // The row id roleid_userid is the string DelUserRole returns. The delete button
                // passes userid first and roleid second to the client delRole function, the same
                // order DelUserRole takes.
                strb.Append("<tr class=\"s-hover\" id='" + ds.Rows[id]["角色"].ToString() + "_" + ds.Rows[id]["userid"].ToString() + "'><td>" + ds.Rows[id]["职务"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(ds.Rows[id]["username"].ToString()) + "</td><td><input id='Button2' type='button' value='删除' class='buyi_button01' onclick='delRole(" + ds.Rows[id]["userid"].ToString() + ", " + ds.Rows[id]["角色"].ToString() + ")'</td></tr>");
            } else {
                strb.Append("<tr id='" + ds.Rows[id]["角色"].ToString() + "_" + ds.Rows[id]["userid"].ToString() + "'><td>" + ds.Rows[id]["职务"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(ds.Rows[id]["username"].ToString()) + "</td><td><input id='Button2' type='button' value='删除' class='buyi_button01' onclick='delRole(" + ds.Rows[id]["userid"].ToString() + ", " + ds.Rows[id]["角色"].ToString() + ")'</td></tr>");
            }

            i++;
        }

        strb.Append("</table>");
        return strb.ToString();
    }

    [System.Web.Services.WebMethod]
    public static string getUserRoleByUserID(string userid) {
        LANBEREX.DORTELOR.DA.AdmeasurePurviewDA ad = new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA();
        DataTable ds = ad.getUserRoleByUserID(userid);
        StringBuilder strb = new StringBuilder();
        strb.Append("<table id=\"selectRoleList\" border=\"1\" width='100%'>");
        strb.Append("<tr><th>角色</th><th>姓名</th><th>操作</th></tr>");
        int id = 0;
        for (int i = 0; i < ds.Rows.Count; i++) {
            if (ds.Rows[i]["userid"].ToString() == "") {
                continue;
            }

            if (id % 2 == 0) {
                strb.Append("<tr class=\"s-hover\" id='" + ds.Rows[i]["角色"].ToString() + "_" + ds.Rows[i]["userid"].ToString() + "'><td>" + ds.Rows[i]["职务"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(ds.Rows[i]["username"].ToString()) + "</td><td><input id='Button2' type='button' value='删除' class='buyi_button01' onclick='delRole(" + ds.Rows[i]["userid"].ToString() + ", " + ds.Rows[i]["角色"].ToString() + ")'</td></tr>");
            } else {
                strb.Append("<tr id='" + ds.Rows[i]["角色"].ToString() + "_" + ds.Rows[i]["userid"].ToString() + "'><td>" + ds.Rows[i]["职务"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(ds.Rows[i]["username"].ToString()) + "</td><td><input id='Button2' type='button' value='删除' class='buyi_button01' onclick='delRole(" + ds.Rows[i]["userid"].ToString() + ", " + ds.Rows[i]["角色"].ToString() + ")'</td></tr>");
            }

            id++;
        }

        strb.Append("</table>");
        return strb.ToString();
    }

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            LANBEREX.DORTELOR.DA.AdmeasurePurviewDA apd = new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA();
            DataTable dtRole = apd.getRoleList();
            //添加一列，用于记录样式
            dtRole.Columns.Add("class");
            // Even-indexed rows (0, 2, 4 and so on) get "hover". Odd rows keep a null value in the
            // new column, which gives the repeater alternating styles.
            for (int id = 0; id < dtRole.Rows.Count; id++) {
                if (id % 2 == 0) {
                    dtRole.Rows[id]["class"] = "hover";
                }
            }

            rpRoleList.DataSource = dtRole;
            rpRoleList.DataBind();
        }
    }

    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e) { }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e) {
        // Header and footer rows have RowIndex -1, so only data rows get an id. That id is "row"
        // plus the row's DataKey value, so key 42 gives "row42".
        if (e.Row.RowIndex >= 0) {
            string id = GridView1.DataKeys[e.Row.RowIndex].Value.ToString();
            e.Row.Attributes.Add("id", "row" + id);
        }
    }

    protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e) {
        // The parameters are cleared first so that likeName is the only argument passed to the
        // select method. Its value is the trimmed search text with every '-' and apostrophe
        // removed, so "ab-c'd" becomes "abcd".
        e.InputParameters.Clear();
        e.InputParameters.Add("likeName", txtSeachUserName.Text.Trim().Replace("-", "").Replace("'", ""));
    }

    /// <summary>
    /// Rebinding the grid makes ObjectDataSource1 select again, which runs
    /// ObjectDataSource1_Selecting with the current search box text.
    /// </summary>
    protected void SeachUserBtn_Click(object sender, EventArgs e) { GridView1.DataBind(); }


    /// <summary>
    /// Gives typed access to the request's profile by casting Context.Profile to the site's
    /// DefaultProfile type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Gives typed access to the application object by casting Context.ApplicationInstance to the
    /// site's global_asax type.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
