/*
 * Works in one of two modes on a first request and does nothing on postbacks. When both RoleID and
 * dataID are given, it applies a batch change to which users hold the role and returns. When only
 * RoleID is given, it builds zNodes, a JSON array of tree nodes in which each second-level
 * department is followed by its users, with users who hold the role marked checked.
 */
#pragma warning disable 1591

/// <summary>
/// admin_AddUserRole 的控件类。
/// </summary>
/// <remarks>
/// 自动生成的字段。
/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
/// </remarks>
public partial class admin_AddUserRole : global::System.Web.UI.Page {
    
    /// <summary>
    /// hidRoleId 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidRoleId;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Stays empty on postbacks and on the batch-update path; only the tree-building path fills it.
    /// </summary>
    public string zNodes = string.Empty;

    protected void Page_Load(object sender, global::System.EventArgs e) {
        if (IsPostBack) {
            return;
        }

        string roleId = Request.Params["RoleID"];
        if (!string.IsNullOrEmpty(roleId)) {
            hidRoleId.Value = roleId;
        }

        string dataId = Request.Params["dataID"];
        if (!string.IsNullOrEmpty(dataId) && !string.IsNullOrEmpty(roleId)) {
            // dataID has the form flag@ids. For example, "true@5,7" adds the role to users 5 and
            // 7, and "false@5,7" removes it from them. Any other shape or flag changes nothing.
            string[] parts = dataId.Split('@');
            if (parts.Length == 2) {
                string isChecked = parts[0];
                foreach (string userId in parts[1].Split(',')) {
                    if (isChecked == "true") {
                        // Users who already hold the role are skipped, so repeating a request adds
                        // no duplicate pairs.
                        if (new global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().BoolUserRoleByUseridandRoleId(userId, roleId) > 0) {
                            continue;
                        }
                        new global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().addUserRole(userId, roleId);
                    } else if (isChecked == "false") {
                        new global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().delUserRole(userId, roleId);
                    }
                }
            }
            // The update path ends here without building the tree.
            return;
        }

        global::System.Text.StringBuilder nodes = new global::System.Text.StringBuilder();
        global::System.Data.DataSet departments = new global::LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().Get_TwoDepartemt("");
        new global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().getRoleConfig();
        nodes.Append("[");
        for (int depIndex = 0; depIndex < departments.Tables[0].Rows.Count; depIndex++) {
            string depName = departments.Tables[0].Rows[depIndex]["二级院系"].ToString().Trim();
            string depId = departments.Tables[0].Rows[depIndex]["ID"].ToString().Trim();

            // The users from this first query are emitted checked, and those from the second
            // query, which passes "not", are emitted unchecked.
            global::System.Data.DataSet assignedUsers = new global::LANBEREX.DORTELOR.DA.UserDA().getUserListByErjiyuanxiandRoleID(depName, roleId, "");
            if (assignedUsers.Tables[0].Rows.Count > 0 && assignedUsers != null) {
                // A department node uses its own ID as its pId, and it is marked checked when at
                // least one of its users holds the role. Names are escaped for a JavaScript string
                // so that quotes or backslashes in them do not break the array.
                nodes.Append("{ \"id\": \"").Append(depId)
                     .Append("\", \"pId\": \"").Append(depId)
                     .Append("\", \"name\": \"").Append(global::System.Web.HttpUtility.JavaScriptStringEncode(depName))
                     .Append("\",\"checked\":\"true\" },");
                for (int userIndex = 0; userIndex < assignedUsers.Tables[0].Rows.Count; userIndex++) {
                    string userName = assignedUsers.Tables[0].Rows[userIndex]["UserName"].ToString().Trim();
                    string userId = assignedUsers.Tables[0].Rows[userIndex]["UserID"].ToString().Trim();
                    nodes.Append("{ \"id\": \"").Append(userId)
                         .Append("\", \"pId\": \"").Append(depId)
                         .Append("\", \"name\": \"").Append(global::System.Web.HttpUtility.JavaScriptStringEncode(userName))
                         .Append("\", \"open\": \"true\",\"checked\":\"true\" },");
                }
            }

            global::System.Data.DataSet otherUsers = new global::LANBEREX.DORTELOR.DA.UserDA().getUserListByErjiyuanxiandRoleID(depName, roleId, "not");
            // A department with no such user gets one unchecked node here, so each department
            // appears once.
            if (assignedUsers.Tables[0].Rows.Count == 0 && assignedUsers != null) {
                nodes.Append("{ \"id\": \"").Append(depId)
                     .Append("\", \"pId\": \"").Append(depId)
                     .Append("\", \"name\": \"").Append(global::System.Web.HttpUtility.JavaScriptStringEncode(depName))
                     .Append("\" },");
            }
            // Users without the role follow under the same department, unchecked.
            for (int userIndex = 0; userIndex < otherUsers.Tables[0].Rows.Count; userIndex++) {
                string userName = otherUsers.Tables[0].Rows[userIndex]["UserName"].ToString().Trim();
                string userId = otherUsers.Tables[0].Rows[userIndex]["UserID"].ToString().Trim();
                nodes.Append("{ \"id\": \"").Append(userId)
                     .Append("\", \"pId\": \"").Append(depId)
                     .Append("\", \"name\": \"").Append(global::System.Web.HttpUtility.JavaScriptStringEncode(userName))
                     .Append("\", \"open\": \"true\" },");
            }
        }
        nodes.Append("]");
        // Every node is written with a trailing comma, and this removes the last one before the
        // closing bracket. With no departments the text stays "[]".
        nodes.Replace("},]", "}]");
        zNodes = nodes.ToString();
    }
}

#pragma warning restore 1591
