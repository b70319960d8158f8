/*
 * Edits one user account chosen by the login query parameter. The first load fills a role dropdown
 * from the 工作机构 names of all authority records and a second-level department dropdown, then copies
 * the user's login, name, state, type and audit level into the form. It also shows or hides the
 * role row (yiji), the department row (erji) and the level row. Save checks the selections
 * required by the visible rows and the chosen level, builds a new Users object for
 * UserBL.EditTeacher, and also links a first-level auditor to the chosen role. The level row's
 * visibility, kept in view state across postbacks, drives both validation and the saved audit
 * level.
 */
#pragma warning disable 1591

/// <summary>
/// aspx_teacher_StudentInfo 的控件类。
/// </summary>
/// <remarks>
/// 自动生成的字段。
/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
/// </remarks>
public partial class admin_TeacherInfo : BasePage {
    
    /// <summary>
    /// txtLoginId 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtLoginId;
    
    /// <summary>
    /// txtRealname 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtRealname;
    
    /// <summary>
    /// ddlUserState 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlUserState;
    
    /// <summary>
    /// ltUserType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Literal ltUserType;
    
    /// <summary>
    /// rbtAuditLevel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButtonList rbtAuditLevel;
    
    /// <summary>
    /// level 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow level;
    
    /// <summary>
    /// ddl_jg 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddl_jg;
    
    /// <summary>
    /// yiji 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow yiji;
    
    /// <summary>
    /// ddl_erjiyuanxi 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddl_erjiyuanxi;
    
    /// <summary>
    /// erji 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow erji;
    
    /// <summary>
    /// btnSave 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    /// btnReset 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnReset;
    
    /// <summary>
    /// hidLoginName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField hidLoginName;
    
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
    /// Holds the raw status parameter on every request, postbacks included; the field is protected
    /// so page markup can read it.
    /// </summary>
    protected string statushtml = string.Empty;

    protected void Page_Load(object sender, global::System.EventArgs e) {
        statushtml = Request.Params["status"];
        if (!Page.IsPostBack) {
            // DataValueField is not set, so each item's value equals its text, the 工作机构 name;
            // every SelectedValue comparison on ddl_jg therefore uses the name.
            ddl_jg.DataSource = new global::LANBEREX.DORTELOR.DA.DA_Authority().getAllModel();
            ddl_jg.DataTextField = "工作机构";
            ddl_jg.DataBind();
            // Department items likewise carry the 二级部门院系名称 text as their value.
            ddl_erjiyuanxi.DataSource = new global::LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel();
            ddl_erjiyuanxi.DataTextField = "二级部门院系名称";
            ddl_erjiyuanxi.DataBind();
            // Runs after both bindings so the selections it sets refer to loaded items.
            getUserInfo();
        }
    }

    private void getUserInfo() {
        string loginName = Request.QueryString["login"];
        // With no login parameter the form is left blank.
        if (string.IsNullOrEmpty(loginName)) {
            return;
        }

        global::LANBEREX.DORTELOR.BL.UserBL userBL = new global::LANBEREX.DORTELOR.BL.UserBL();
        global::LANBEREX.DORTELOR.Entity.Users user = userBL.GetByLoginName(loginName);
        txtLoginId.Text = user.LoginName;
        txtRealname.Text = user.UserName;

        // State maps to dropdown values as active 2, inactive 1, blocked 3; btnSave_Click maps
        // them back the same way, and any other state leaves the markup's default selection.
        switch (user.UserSate) {
            case global::LANBEREX.DORTELOR.Entity.UserSateEnum.active:
                ddlUserState.SelectedValue = "2";
                break;
            case global::LANBEREX.DORTELOR.Entity.UserSateEnum.inactive:
                ddlUserState.SelectedValue = "1";
                break;
            case global::LANBEREX.DORTELOR.Entity.UserSateEnum.blocked:
                ddlUserState.SelectedValue = "3";
                break;
        }

        // A collector has the level row hidden, both the role row and the department row shown,
        // and level 0.
        if (user.UserType == global::LANBEREX.DORTELOR.Entity.UserTypeEnum.Collector) {
            ltUserType.Text = "采集人员";
            level.Visible = false;
            yiji.Visible = true;
            erji.Visible = true;
            rbtAuditLevel.SelectedValue = "0";
        } else if (user.UserType == global::LANBEREX.DORTELOR.Entity.UserTypeEnum.Auditor) {
            ltUserType.Text = "数据审核人员";
            // A first-level auditor sees only the role row and a second-level auditor only the
            // department row; any other auditor level hides the level row. User types other than
            // these two keep the markup's label and visibility.
            if (user.AuditLevel == global::LANBEREX.DORTELOR.Entity.UserLevelEnum.FirstLevel) {
                yiji.Visible = true;
                erji.Visible = false;
                level.Visible = true;
                rbtAuditLevel.SelectedValue = "1";
            } else if (user.AuditLevel == global::LANBEREX.DORTELOR.Entity.UserLevelEnum.SecondLevel) {
                yiji.Visible = false;
                erji.Visible = true;
                level.Visible = true;
                rbtAuditLevel.SelectedValue = "2";
            } else {
                level.Visible = false;
            }
        }

        // The hidden field keeps the login for btnReset_Click, which does not reread the query
        // string.
        hidLoginName.Value = user.LoginName;
        if (user.DepName != null && user.DepName != "") {
            // Doubling single quotes keeps a name that contains a quote inside the SQL literal:
            // a'b becomes 'a''b'. The role is preselected only when a matching record exists.
            global::System.Data.DataSet authority = new global::LANBEREX.DORTELOR.DA.DA_Authority().GetList(" 工作机构='" + user.DepName.Replace("'", "''") + "'");
            if (authority != null && authority.Tables[0].Rows.Count > 0) {
                ddl_jg.SelectedValue = authority.Tables[0].Rows[0]["工作机构"].ToString();
            }
        }
        if (user.ErJiYuanxi != null && user.ErJiYuanxi != "") {
            // The stored department name is used directly as the dropdown value, since values
            // equal item text.
            ddl_erjiyuanxi.SelectedValue = user.ErJiYuanxi;
        }
    }

    protected void btnSave_Click(object sender, global::System.EventArgs e) {
        global::LANBEREX.DORTELOR.Entity.Users user = new global::LANBEREX.DORTELOR.Entity.Users();
        // The user type comes from the label text written by getUserInfo and carried in view
        // state, not from the database.
        if (ltUserType.Text == "采集人员") {
            if (ddl_jg.SelectedValue == "") {
                alert("请选择角色名称!");
                return;
            }
            user.UserType = global::LANBEREX.DORTELOR.Entity.UserTypeEnum.Collector;
        } else {
            // A hidden level row on an auditor means neither level was stored, so both a role and
            // a department are required.
            if (!level.Visible) {
                if (ddl_jg.SelectedValue == "") {
                    alert("请选择对应角色名称!");
                    return;
                }
                if (ddl_erjiyuanxi.SelectedValue == "") {
                    alert("请选择二级部门院系信息!");
                    return;
                }
            } else if (rbtAuditLevel.SelectedValue == "1") {
                if (ddl_jg.SelectedValue == "") {
                    alert("请选择对应角色名称!");
                    return;
                }
                ddl_erjiyuanxi.SelectedValue = "";
            } else {
                if (ddl_erjiyuanxi.SelectedValue == "") {
                    alert("请选择二级部门院系信息!");
                    return;
                }
                // For a second-level auditor DepName is read below from SelectedItem.Text, so
                // blanking that text stores an empty role name.
                ddl_jg.SelectedValue = "";
                ddl_jg.SelectedItem.Text = "";
            }
            user.UserType = global::LANBEREX.DORTELOR.Entity.UserTypeEnum.Auditor;
        }

        // Only the fields set here are filled on the new Users object sent to EditTeacher.
        user.LoginName = txtLoginId.Text.Trim();
        user.UserName = txtRealname.Text.Trim();
        // DepName takes the displayed role name, which here equals its value.
        user.DepName = ddl_jg.SelectedItem.Text;

        global::LANBEREX.DORTELOR.Entity.UserSateEnum state = global::LANBEREX.DORTELOR.Entity.UserSateEnum.inactive;
        // int.Parse throws on a non-numeric value; values 1, 2 and 3 mirror the mapping in
        // getUserInfo, and any other number keeps inactive.
        switch (int.Parse(ddlUserState.SelectedValue)) {
            case 1:
                state = global::LANBEREX.DORTELOR.Entity.UserSateEnum.inactive;
                break;
            case 2:
                state = global::LANBEREX.DORTELOR.Entity.UserSateEnum.active;
                break;
            case 3:
                state = global::LANBEREX.DORTELOR.Entity.UserSateEnum.blocked;
                break;
        }
        user.UserSate = state;
        user.ErJiYuanxi = ddl_erjiyuanxi.SelectedValue.ToString();

        global::LANBEREX.DORTELOR.Entity.UserLevelEnum auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.None;
        // A hidden level row saves None, and a visible row with a value other than 1 or 2 also
        // leaves None.
        if (!level.Visible) {
            auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.None;
        } else {
            switch (rbtAuditLevel.SelectedValue) {
                case "1":
                    auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.FirstLevel;
                    break;
                case "2":
                    auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.SecondLevel;
                    break;
            }
        }
        user.AuditLevel = auditLevel;

        global::LANBEREX.DORTELOR.BL.UserBL userBL = new global::LANBEREX.DORTELOR.BL.UserBL();
        global::LANBEREX.DORTELOR.Entity.Result result = userBL.EditTeacher(user);
        if (result.Success) {
            string roleMessage = "";
            // Only first-level auditors get a role link. The UserID comes from the first row
            // SearchUser returns for the saved login, and the role ID is looked up by role name;
            // when none is found, the name itself is passed as the role ID.
            if (level.Visible && rbtAuditLevel.SelectedValue == "1") {
                string userId = new global::LANBEREX.DORTELOR.BL.UserBL().SearchUser(txtLoginId.Text.Trim()).Tables[0].Rows[0]["UserID"].ToString();
                global::LANBEREX.DORTELOR.DA.UserDA userDA = new global::LANBEREX.DORTELOR.DA.UserDA();
                string roleId = userDA.GetRoleIDByName(ddl_jg.SelectedValue);
                if (string.IsNullOrEmpty(roleId)) {
                    roleId = ddl_jg.SelectedValue;
                }
                if (new global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().EditUserRole(userId, roleId)) {
                    roleMessage = ";角色维护成功！";
                } else {
                    roleMessage = ";角色维护失败,请联系管理员！";
                }
            }
            // The role outcome is appended to the alert; the message box then runs the
            // SaveCallBack callback.
            alert("信息修改成功" + roleMessage);
            global::LANBEREX.Common.MessageBox.Show(this, "信息修改成功", global::LANBEREX.Common.AlertType.Success, "SaveCallBack");
            return;
        }
        alert(result.Message);
    }

    protected void btnReset_Click(object sender, global::System.EventArgs e) {
        string loginName = hidLoginName.Value;
        // The fixed text is passed through Utils.MD5 twice, giving MD5(MD5(text)), and that value
        // goes to RePassword; the success alert shows the plain text.
        string password = "123456";
        for (int round = 0; round < 2; round++) {
            password = global::LANBEREX.Common.Utils.MD5(password);
        }
        global::LANBEREX.DORTELOR.BL.UserBL userBL = new global::LANBEREX.DORTELOR.BL.UserBL();
        global::LANBEREX.DORTELOR.Entity.Result result = userBL.RePassword(loginName, password);
        if (!result.Success) {
            alert(result.Message);
            return;
        }
        alert("密码重置成功，新密码为：123456");
    }

    /// <summary>
    /// Value 1 shows only the role row, and any other value shows only the department row; the
    /// level row itself is left unchanged.
    /// </summary>
    protected void rbtAuditLevel_SelectedIndexChanged(object sender, global::System.EventArgs e) {
        if (rbtAuditLevel.SelectedValue == "1") {
            yiji.Visible = true;
            erji.Visible = false;
            return;
        }
        yiji.Visible = false;
        erji.Visible = true;
    }
}

#pragma warning restore 1591
