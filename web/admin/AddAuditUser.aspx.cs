/*
 * Creates an auditor account from the form. The chosen audit level decides what is required: a
 * role for level 1, a second-level department for any other level. The user is then saved through
 * UserBL with a preset initial password, and for level 1 the role is also written to the user-role
 * table. getLoad fills both drop-down lists on the first request, and
 * rbtAuditLevel_SelectedIndexChanged shows only the row that matches the chosen level.
 * btnSave_Click finds the new user's ID afterwards by looking it up by login name.
 */
#pragma warning disable 1591

/// <summary>
/// admin_AddAuditUser 的控件类。
/// </summary>
/// <remarks>
/// 自动生成的字段。
/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
/// </remarks>
public partial class admin_AddAuditUser : BasePage {
    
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
    /// txtUserType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButtonList txtUserType;
    
    /// <summary>
    /// rbtAuditLevel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButtonList rbtAuditLevel;
    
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
    /// btnClose 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnClose;
    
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

    private readonly global::LANBEREX.DORTELOR.Entity.DA_Authority dal = new global::LANBEREX.DORTELOR.Entity.DA_Authority();

    /// <summary>
    /// Lists are bound only on the first request. On postbacks their items and selections come back
    /// from view state, so rebinding here would discard the user's choices.
    /// </summary>
    protected void Page_Load(object sender, global::System.EventArgs e) {
        if (!IsPostBack) {
            getLoad();
        }
    }

    public void getLoad() {
        // Role list: each item's value is the 角色 column and its text is the 工作机构 column. The text,
        // not the value, is later saved as the user's DepName.
        ddl_jg.DataSource = new global::LANBEREX.DORTELOR.DA.DA_Authority().getAllRoleModel();
        ddl_jg.DataValueField = "角色";
        ddl_jg.DataTextField = "工作机构";
        ddl_jg.DataBind();
        // No DataValueField is set, so each item's value is its displayed name, and ErJiYuanxi
        // below stores the department name itself.
        ddl_erjiyuanxi.DataSource = new global::LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel();
        ddl_erjiyuanxi.DataTextField = "二级部门院系名称";
        ddl_erjiyuanxi.DataBind();
    }

    protected void btnSave_Click(object sender, global::System.EventArgs e) {
        // Level 1 needs a role and no department, and any other level needs a department and no
        // role. The list that does not apply is blanked so its selection is not stored on the
        // user.
        if (rbtAuditLevel.SelectedValue == "1") {
            if (ddl_jg.SelectedValue == "") {
                alert("请选择对应角色名称!");
                return;
            }
            // Selects the empty-valued entry so that the department stored below is empty for a
            // first-level auditor.
            ddl_erjiyuanxi.SelectedValue = "";
        } else {
            if (ddl_erjiyuanxi.SelectedValue == "") {
                alert("请选择二级部门院系信息!");
                return;
            }
            ddl_jg.SelectedValue = "";
            // The selected item's text is blanked as well, because DepName is read from
            // SelectedItem.Text and not from the value.
            ddl_jg.SelectedItem.Text = "";
        }

        // Each round hashes the previous round's output, so the stored LoginPassWord is the MD5 of
        // the MD5 of the initial text.
        string password = "123123";
        for (int round = 0; round < 2; round++) {
            password = global::LANBEREX.Common.Utils.MD5(password);
        }

        global::LANBEREX.DORTELOR.Entity.Users user = new global::LANBEREX.DORTELOR.Entity.Users();
        user.UserName = txtRealname.Text.Trim();
        user.LoginName = txtLoginId.Text.Trim();
        user.UserType = global::LANBEREX.DORTELOR.Entity.UserTypeEnum.Auditor;

        global::LANBEREX.DORTELOR.Entity.UserLevelEnum auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.None;
        // "1" maps to FirstLevel, "2" to SecondLevel and "0" to None. Any other value keeps the
        // None default.
        switch (rbtAuditLevel.SelectedValue) {
            case "1":
                auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.FirstLevel;
                break;
            case "2":
                auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.SecondLevel;
                break;
            case "0":
                auditLevel = global::LANBEREX.DORTELOR.Entity.UserLevelEnum.None;
                break;
        }
        user.AuditLevel = auditLevel;
        user.DepName = ddl_jg.SelectedItem.Text;
        user.ErJiYuanxi = ddl_erjiyuanxi.SelectedValue.ToString();

        global::LANBEREX.DORTELOR.Entity.UserSateEnum state = global::LANBEREX.DORTELOR.Entity.UserSateEnum.inactive;
        // int.Parse throws if the selected value is not numeric. The values 1, 2 and 3 map to
        // inactive, active and blocked, and any other number leaves the default inactive.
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
        user.LoginPassWord = password;

        global::LANBEREX.DORTELOR.BL.UserBL userBL = new global::LANBEREX.DORTELOR.BL.UserBL();
        global::LANBEREX.DORTELOR.Entity.Result result = userBL.Add(user);
        // If the add fails, the business layer's message is shown and no role row is written.
        if (!result.Success) {
            alert(result.Message);
            return;
        }

        string message = "";
        if (rbtAuditLevel.SelectedValue == "1") {
            bool roleSaved = false;
            // The new user's ID is read back by searching on the trimmed login name and taking the
            // first row returned.
            string userId = new global::LANBEREX.DORTELOR.BL.UserBL().SearchUser(txtLoginId.Text.Trim()).Tables[0].Rows[0]["UserID"].ToString();
            global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA purviewDA = new global::LANBEREX.DORTELOR.DA.AdmeasurePurviewDA();
            global::System.Data.DataTable userRoles = purviewDA.getUserRole(userId);
            // A user who already has a role row gets it updated, and otherwise a new row is added.
            // In both cases the role written is the selected 角色 value.
            if (userRoles != null && userRoles.Rows.Count > 0) {
                if (purviewDA.EditUserRole(userId, ddl_jg.SelectedValue)) {
                    roleSaved = true;
                }
            } else if (purviewDA.addUserRole(userId, ddl_jg.SelectedValue)) {
                roleSaved = true;
            }
            if (roleSaved) {
                message = "用户添加成功！";
            } else {
                // The user record already exists at this point; only the role step failed.
                alert("用户添加失败,请联系管理员！");
                return;
            }
        } else {
            message = "用户添加成功！";
        }
        // Shows the success message and names SaveCallBack as the client-side callback to run
        // after it.
        global::LANBEREX.Common.MessageBox.Show(this, message, global::LANBEREX.Common.AlertType.Success, "SaveCallBack");
    }

    protected void btnClose_Click(object sender, global::System.EventArgs e) {
        Response.Redirect("TeacherList.aspx?status=1");
    }

    protected void rbtAuditLevel_SelectedIndexChanged(object sender, global::System.EventArgs e) {
        // Level 1 shows the role row (yiji) and hides the department row (erji). Every other value
        // does the opposite.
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
