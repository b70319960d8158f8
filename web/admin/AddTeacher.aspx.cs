/*
 * Code-behind for an admin page that creates a user account: the first load fills the organization
 * and department dropdowns, and the save handler builds a Users object from the form and hands it
 * to UserBL.Add. The new account gets a fixed default password, and the page reports either the
 * business layer's failure message or a success box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

// 命名空间 bll完成对表Authority的操作
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;

using LANBEREX.Common;
using LANBEREX.DORTELOR.Entity;

public partial class admin_AddTeacher : BasePage
{
    private readonly LANBEREX.DORTELOR.Entity.DA_Authority dal = new LANBEREX.DORTELOR.Entity.DA_Authority();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding runs only on the first request, so postbacks keep the user's dropdown choices.
        if (!IsPostBack)
        {
            this.getLoad();
        }
    }
    /// <summary>
    /// No DataValueField is set, so each item's value is its display text; the save handler
    /// therefore stores names, not ids.
    /// </summary>
    public void getLoad()
    {
        LANBEREX.DORTELOR.DA.DA_Authority tml = new LANBEREX.DORTELOR.DA.DA_Authority();
        DataSet ds = tml.getAllModel();
        this.ddl_jg.DataSource = ds;
        this.ddl_jg.DataTextField = "工作机构";
        this.ddl_jg.DataBind();

        DA_TwoDepartemtDA la = new DA_TwoDepartemtDA();
        DataSet ds_erjiyuanxi = la.getAllBumenModel();
        this.ddl_erjiyuanxi.DataSource = ds_erjiyuanxi;
        this.ddl_erjiyuanxi.DataTextField = "二级部门院系名称";
        this.ddl_erjiyuanxi.DataBind();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string loginName = this.hidLoginName.Value;//当前登录用户
        //默认密码设置
        string pwd = "123123";
        // Applies Utils.MD5 twice, feeding the first result back in, so the stored value is a
        // double hash of the default.
        for (int i = 0; i < 2; i++)
        {
            pwd = Utils.MD5(pwd);
        }

        Users userInfo = new Users();
        userInfo.UserName = txtRealname.Text.Trim();
        userInfo.LoginName = txtLoginId.Text.Trim();
        // Values other than 2, 4 or 5 leave UserType unassigned here.
        if (txtUserType.SelectedValue == "2")
        {
            userInfo.UserType = UserTypeEnum.bumenzhuanren;
        }
        else if (txtUserType.SelectedValue == "4")
        {
            userInfo.UserType = UserTypeEnum.zongbuzhuanren;
        }
        else if (txtUserType.SelectedValue == "5")
        {
            userInfo.UserType = UserTypeEnum.superadmin;
        }

        userInfo.DepName = ddl_jg.SelectedValue.ToString();

        UserSateEnum userState = UserSateEnum.wait;
        // int.Parse throws on a non-numeric value; numbers outside 1–3 keep the wait state.
        switch (int.Parse(ddlUserState.SelectedValue))
        {
            case 1://未激活
                userState = UserSateEnum.wait;
                break;
            case 2://激活
                userState = UserSateEnum.ok;
                break;
            case 3://冻结
                userState = UserSateEnum.no;
                break;
        }
        userInfo.UserSate = userState;
        userInfo.LoginPassWord = pwd;
        userInfo.ErJiYuanxi = ddl_erjiyuanxi.SelectedValue;
        UserBL userBL = new UserBL();
        Result result = userBL.Add(userInfo); //调用BLL的Add方法添加用户，返回值判断是否保存成功
        // Returning here keeps the success box from also appearing after a failure.
        if (!result.Success)
        {
            //保存失败，弹出提示框
            base.alert(result.Message);
            return;
        }
        MessageBox.Show(this, "添加成功", AlertType.Success, "SaveCallBack");
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //关闭时跳转到账号维护页面
        Response.Redirect("TeacherList.aspx?status=0");
    }
}
