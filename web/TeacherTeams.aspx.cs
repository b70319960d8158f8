/*
 * Shows a teacher, identified by the "login" query-string value, every team as a checkbox list
 * with their already assigned teams pre-checked, and saves a new selection. On first load,
 * Page_Load calls getTeacherTeam, which binds the rows from TeamBL.GetAllAndIsAssigned and then
 * ticks the assigned ones. btnBindTeam_Click collects the checked team ids and passes them with
 * the teacher id to AddTeacherTeams. Both methods parse the query string again each time, and
 * report outcomes through alert.
 */
#pragma warning disable 1591

/// <summary>
/// TeacherTeams 的控件类。
/// </summary>
/// <remarks>
/// 自动生成的字段。
/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
/// </remarks>
public partial class TeacherTeams : BasePage {
    
    /// <summary>
    /// ckbTeamList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBoxList ckbTeamList;
    
    /// <summary>
    /// btnBindTeam 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnBindTeam;
    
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
    /// Single business-layer instance used for both loading and saving teams.
    /// </summary>
    private global::LANBEREX.DORTELOR.BL.TeamBL teamBL = new global::LANBEREX.DORTELOR.BL.TeamBL();

    protected void Page_Load(object sender, global::System.EventArgs e) {
        // Binding only on the first request keeps the user's ticks across the button postback;
        // rebinding here would reset the selection before the click handler reads it.
        if (!Page.IsPostBack) {
            // Outside any try, a missing or non-numeric "login" value throws here rather than
            // showing an alert.
            ViewState["teacherID"] = int.Parse(Request.QueryString["login"].ToString());
            getTeacherTeam();
        }
    }

    private void getTeacherTeam() {
        try {
            global::System.Data.DataSet teams = teamBL.GetAllAndIsAssigned(int.Parse(Request.QueryString["login"].ToString()));
            ckbTeamList.DataSource = teams.Tables[0].DefaultView;
            ckbTeamList.DataValueField = "TeamID";
            ckbTeamList.DataTextField = "TeamName";
            ckbTeamList.DataBind();
            // Column 0 holds the team id and column 2 the assigned flag; a row (5, "Class A",
            // true) ticks the item whose value is "5".
            foreach (global::System.Data.DataRow row in teams.Tables[0].Rows) {
                string teamId = row.ItemArray[0].ToString();
                bool assigned = global::System.Convert.ToBoolean(row.ItemArray[2]);
                foreach (global::System.Web.UI.WebControls.ListItem item in ckbTeamList.Items) {
                    if (teamId == item.Value && assigned) {
                        item.Selected = true;
                    }
                }
            }
        } catch (global::System.Exception) {
            // Any failure, including a bad query string or an empty DataSet, ends up here.
            alert("班级加载失败");
        }
    }

    protected void btnBindTeam_Click(object sender, global::System.EventArgs e) {
        try {
            global::System.Collections.Generic.List<int> teamIds = new global::System.Collections.Generic.List<int>();
            foreach (global::System.Web.UI.WebControls.ListItem item in ckbTeamList.Items) {
                if (item.Selected) {
                    teamIds.Add(int.Parse(item.Value));
                }
            }
            // The list holds only the ticked ids and may be empty.
            global::LANBEREX.DORTELOR.Entity.Result result = teamBL.AddTeacherTeams(int.Parse(Request.QueryString["login"].ToString()), teamIds);
            if (!result.Success) {
                alert(result.Message);
            } else {
                alert("班级指定成功");
            }
        } catch (global::System.Exception) {
            alert("班级指定失败");
        }
    }
}

#pragma warning restore 1591
