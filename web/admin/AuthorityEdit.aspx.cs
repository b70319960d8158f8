/*
 * Adds or edits one authority record. With a non-empty id parameter the first load copies that
 * record into the role box, the description box and the hidden txtRoleIDList, and Save updates it;
 * without one, Save adds a new record. Both modes bind repForm with the forms the current user may
 * see. Save runs a duplicate check on the trimmed role text before writing. On success, a
 * pageIndex parameter sends the user back to that page of Authority.aspx.
 */
#pragma warning disable 1591

/// <summary>
/// admin_AuthorityEdit 的控件类。
/// </summary>
/// <remarks>
/// 自动生成的字段。
/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
/// </remarks>
public partial class admin_AuthorityEdit : BasePage {
    
    /// <summary>
    /// Head1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    /// txtRole 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtRole;
    
    /// <summary>
    /// txtDescription 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    
    /// <summary>
    /// repForm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Repeater repForm;
    
    /// <summary>
    /// btnSave 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    /// txtRoleIDList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField txtRoleIDList;
    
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
            // The cast throws InvalidCastException if the context's profile is not a
            // DefaultProfile.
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
    /// Loading runs only on the first request; on a postback the boxes keep the user's edits from
    /// view state, and reloading would overwrite them.
    /// </summary>
    protected void Page_Load(object sender, global::System.EventArgs e) {
        if (!IsPostBack) {
            // An empty id is treated like a missing one, so the page opens in add mode.
            if (Request.Params["id"] != null && Request.Params["id"] != "") {
                getUpdateData(Request.Params["id"]);
            }
            // The form list is bound in both add and edit mode.
            Get_ManagerList();
        }
    }

    /// <summary>
    /// Auditors get forms from Get_AllForm2, filtered by their own UserID, and every other user
    /// type gets Get_AllForm. With no logged-in user, forms stays null and nothing is bound.
    /// </summary>
    public void Get_ManagerList() {
        global::LANBEREX.DORTELOR.BL.DA_BaseManagerBL managerBL = new global::LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
        global::System.Data.DataSet forms = null;
        global::LANBEREX.DORTELOR.Entity.Users user = getUser();
        if (user != null) {
            string keyword = "";
            if (user.UserType == global::LANBEREX.DORTELOR.Entity.UserTypeEnum.Auditor) {
                forms = managerBL.Get_AllForm2(keyword, user.UserID.ToString(), "");
            } else {
                forms = managerBL.Get_AllForm(keyword, null);
            }
        }

        // Binding is skipped when there is no table or the first table has no rows, so repForm
        // stays as the markup left it.
        if (forms != null && forms.Tables.Count != 0 && forms.Tables[0].Rows.Count != 0) {
            // These four columns exist only for the repeater template; rows whose Sign does not
            // match below keep them as DBNull.
            forms.Tables[0].Columns.Add("class");
            forms.Tables[0].Columns.Add("click");
            forms.Tables[0].Columns.Add("img");
            forms.Tables[0].Columns.Add("open");
            for (int rowIndex = 0; rowIndex < forms.Tables[0].Rows.Count; rowIndex++) {
                global::System.Data.DataRow row = forms.Tables[0].Rows[rowIndex];
                string sign = row["Sign"].ToString();
                // Only a Sign with exactly one dash marks a group row. For example, 'A-B' splits
                // into 2 parts and gets class hover, a trShow('A-B') click handler, the text 打开
                // and an img attribute string with id A-B-1. Signs such as 'A' or 'A-B-C' get none
                // of these.
                if (sign.Split('-').Length == 2) {
                    row["class"] = "hover";
                    row["click"] = "trShow('" + sign + "')";
                    row["open"] = "打开";
                    row["img"] = "style=\"background:url(../images/js-j1.jpg) no-repeat 0px 5px #ffefef;width:6%\" id=\"" + sign + "-1\"";
                }
            }
            repForm.DataSource = forms;
            repForm.DataBind();
        }
    }

    private void getUpdateData(string id) {
        global::LANBEREX.DORTELOR.Entity.DA_Authority authority = new global::LANBEREX.DORTELOR.DA.DA_Authority().GetModel(int.Parse(id));
        // 工作机构 feeds the role box, 角色职责描述 the description, and 内容 the hidden ID list that the Save
        // handler writes back.
        txtRole.Text = authority.工作机构;
        txtDescription.Text = authority.角色职责描述;
        txtRoleIDList.Value = authority.内容;
    }

    protected void btnSave_Click(object sender, global::System.EventArgs e) {
        global::LANBEREX.DORTELOR.Entity.Result result;
        if (Request.Params["id"] != null && Request.Params["id"] != "") {
            // Edit mode passes the id being edited as the third argument; add mode passes an empty
            // string there.
            if (new global::LANBEREX.DORTELOR.BL.DA_BaseManagerBL().checkFieldIsRepeat(txtRole.Text.Trim(), "", Request.Params["id"].ToString()) > 0) {
                alert("修改失败!-数据有重复，请检查！");
                return;
            }
            // The stored record is reloaded so fields the form does not show keep their values;
            // only 职务 is still overwritten with an empty string.
            global::LANBEREX.DORTELOR.Entity.DA_Authority authority = new global::LANBEREX.DORTELOR.DA.DA_Authority().GetModel(int.Parse(Request.Params["id"]));
            authority.职务 = "";
            authority.工作机构 = txtRole.Text.Trim();
            authority.角色职责描述 = txtDescription.Text.Trim();
            authority.内容 = txtRoleIDList.Value.Trim();
            result = new global::LANBEREX.DORTELOR.DA.DA_Authority().Update(authority);
        } else {
            if (new global::LANBEREX.DORTELOR.BL.DA_BaseManagerBL().checkFieldIsRepeat(txtRole.Text.Trim(), "", "") > 0) {
                alert("保存失败!-数据有重复，请检查！");
                return;
            }
            // Add mode starts from a fresh entity, so only the four fields set here are filled.
            global::LANBEREX.DORTELOR.Entity.DA_Authority authority = new global::LANBEREX.DORTELOR.Entity.DA_Authority();
            authority.职务 = "";
            authority.工作机构 = txtRole.Text.Trim();
            authority.角色职责描述 = txtDescription.Text.Trim();
            authority.内容 = txtRoleIDList.Value.Trim();
            result = new global::LANBEREX.DORTELOR.DA.DA_Authority().Add(authority);
        }

        if (result.Success) {
            alert("保存成功!");
            // When a pageIndex was passed in, the user returns to that page of the list instead of
            // seeing the success box.
            if (Request.Params["pageIndex"] != null && Request.Params["pageIndex"] != "") {
                Response.Redirect("Authority.aspx?pageIndex=" + Request.Params["pageIndex"]);
                return;
            }
            // Without a pageIndex, a success box is shown with the back callback.
            global::LANBEREX.Common.MessageBox.Show(this, "添加成功", global::LANBEREX.Common.AlertType.Success, "back");
            return;
        }
        // Every failure from Update or Add shows its own message after the prefix.
        alert("保存失败!-" + result.Message);
    }

    protected void btnBack_Click(object sender, global::System.EventArgs e) {
        // Mirrors the redirect after a save: it keeps the list page when pageIndex is present and
        // otherwise opens the list from its start.
        if (Request.Params["pageIndex"] != null && Request.Params["pageIndex"] != "") {
            Response.Redirect("Authority.aspx?pageIndex=" + Request.Params["pageIndex"]);
            return;
        }
        Response.Redirect("Authority.aspx");
    }
}

#pragma warning restore 1591
