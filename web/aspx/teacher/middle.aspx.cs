/*
 * Edits or adds a bulletin depending on the ID request parameter. With a numeric ID the page loads
 * that bulletin into the title and content boxes, and saving updates it. Without one, saving
 * inserts a new bulletin stamped with the current time. titlehtml holds the heading text for
 * whichever mode applies.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using LANBEREX.Common;

public partial class aspx_teacher_middle : BasePage
{
    UserBL user = new UserBL();
    protected string titlehtml = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (base.getUser() != null)
            {
                // Users of type ESchool_Exit_Result are sent to Data_Search.aspx instead of the
                // editor.
                if (base.getUser().UserType == UserTypeEnum.ESchool_Exit_Result)
                {
                    Response.Redirect("Data_Search.aspx");
                }
            }
            string id = Request.Params["ID"];
            int bulletinId;
            if (!string.IsNullOrEmpty(id) && int.TryParse(id, out bulletinId))
            {
                BulletinModel model = new BulletinDAL().GetModel(bulletinId);
                content2.Text = model.Bulletin;
                this.tbTitle.Text = model.title;
                titlehtml = "编辑公告";
            }
            else
            {
                titlehtml = "添加公告";
            }
        }
    }
    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        // On save the mode is decided again from the request, not from anything kept since load.
        string id = Request.Params["ID"];
        string msg=string.Empty;
        int bulletinId;
        if (!string.IsNullOrEmpty(id) && int.TryParse(id, out bulletinId))
        {
            BulletinModel model = new BulletinDAL().GetModel(bulletinId);
            model.Bulletin = this.content2.Text;
            model.title = this.tbTitle.Text;
            new BulletinDAL().Update(model);
            msg="修改公告成功";
        }
        else
        {
            BulletinModel model = new BulletinModel();
            model.title = this.tbTitle.Text;
            model.AddDate = DateTime.Now;
            model.Bulletin = this.content2.Text;
            new BulletinDAL().Add(model);
            // Only the add path clears the content box, ready for another bulletin; an edit keeps
            // its text.
            content2.Text = "";
            msg = "新增公告成功";
        }
        MessageBox.Show(this, msg, AlertType.Success, "SaveCallBack");
    }
}
