/*
 * Maintains the current-school record, which holds the school code and current year. Year_Init
 * fills the year list and loads the saved record, locking the code field once a code exists.
 * btnSave_Click loads or creates the record, applies the form values, saves it through
 * School_Manager, and on success refreshes the session user's SchoolID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;

public partial class teacher_SchoolInfo_Manager : BasePage
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.Year_Init();    
        }
    }

    private void Year_Init() {
        string year1 = "";

        int y;
        y = DateTime.Now.Year;
        int year2 = 0;
        year1 = y.ToString();

        year2 = int.Parse(year1) - 5;
       
        int year3 = int.Parse(year1) + 5;
        this.ddlYear.Items.Clear();
        this.ddlYear.Items.Add(" ---请选择--- ");
        // Eleven years are listed, from five before to five after the current year. Text carries
        // the "年" suffix and the value is the bare number.
        for (int i = year2; i <= year3;i++ )
        {
            this.ddlYear.Items.Add(new ListItem(i.ToString()+"年",i.ToString()));
            
        }
        DA_BaseManagerBL bllte = new DA_BaseManagerBL();
       CurrentSchool model = bllte.Get_CurrentInfo();
      
        if (model != null)
        {
            if (!string.IsNullOrEmpty(model.currentSchoolID)){
                this.txtID.Text = model.currentSchoolID;
                this.txtID.ReadOnly = true;
                this.LabelID.Text = "已维护学校代码,禁止再次修改";
            }
            // A saved year outside this range is not selected, so the placeholder stays selected.
            if(!string.IsNullOrEmpty(model.currentYear) && this.ddlYear.Items.FindByValue(model.currentYear) != null){
                this.ddlYear.SelectedValue = model.currentYear;
            }
        }

    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        CurrentSchool model = new DA_BaseManagerBL().Get_CurrentInfo();
        if(model==null){
            // The first save starts a fresh record with an empty Bulletin.
            model =new CurrentSchool();
            model.Bulletin = "";
        }
           if (!this.txtID.ReadOnly) model.currentSchoolID=this.txtID.Text.Trim(); // 已维护的学校代码不再修改 (Mono 的只读 TextBox 仍接受提交的值)
           model.currentYear = this.ddlYear.SelectedValue;
           Result res=new DA_BaseManagerBL().School_Manager(model);
           if (res.Success)
           {
               // The user is reloaded by login name and given the freshly read SchoolID, so the
               // session reflects the saved school code.
               Users user = new UserBL().GetByLoginName(this.getUser().LoginName);
               user.SchoolID = new DA_BaseManagerBL().Get_SchoolID();
               Session["user"] = user;
               MessageBox.Show(this, "学校信息已经保存", AlertType.Success, "SaveCallBack");
           }
           else
           {
               MessageBox.Show(this, "系统异常，学校信息未能保存");
           }
    }
 
}
