/*
 * Shows all shared files one page at a time and lets an admin download or delete each one. The
 * current page number is kept 1-based in the litCurrPage literal, and each paging handler changes
 * it before calling getFileList to rebind the repeater. The handlers also copy the page number
 * into the txtCurrPage box and into Session["page"], which Page_Load reads when the page is opened
 * with a tab query value. Download and delete look up the record by the ID carried in the clicked
 * link's CommandArgument.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LANBEREX.Common;
public partial class admin_AddShareFiles : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // This first bind uses whatever page number the literal starts with.
            this.getFileList();
            // Coming back with a tab parameter reopens the page before the stored one, but never
            // goes below 1. A stored 3 gives page 2, and a stored 1 gives page 1.
            if (Request.QueryString["tab"] != null && Session["page"] != null)
            {
                litCurrPage.Text = "1";
                if ((Convert.ToInt32(Session["page"].ToString()) - 1) > 0)
                {
                    litCurrPage.Text = (Convert.ToInt32(Session["page"].ToString()) - 1).ToString();
                }
                txtCurrPage.Value = litCurrPage.Text;
                this.getFileList();
            }
        }
    }

    private void getFileList()
    {
        LANBEREX.DORTELOR.BL.ShareFilesBL bl = new LANBEREX.DORTELOR.BL.ShareFilesBL();
        DataSet ds = null;
        ds = bl.GetAllFile();

        if (ds != null && ds.Tables.Count != 0)
        {
            int pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
            // The literal is 1-based, but PagedDataSource needs a 0-based index, so page 1 becomes
            // index 0.
            int currPageIndex = Convert.ToInt32(litCurrPage.Text) - 1;

            PagedDataSource objPds1 = new PagedDataSource();
            objPds1.DataSource = ds.Tables[0].DefaultView;
            objPds1.AllowPaging = true;
            objPds1.PageSize = pageSize;
            objPds1.CurrentPageIndex = currPageIndex;

            this.btnPerPage.Visible = true;
            this.btnNextPage.Visible = true;
            this.btnFirstPage.Visible = true;
            this.btnLastPage.Visible = true;
            this.endPage.Text = objPds1.PageCount.ToString();

            // Page 1 hides first and previous, and the final page hides next and last. A list that
            // fits on one page therefore shows none of the four.
            if (currPageIndex == 0)
            {
                this.btnFirstPage.Visible = false;
                this.btnPerPage.Visible = false;
            }
            if (currPageIndex == objPds1.PageCount - 1)
            {
                this.btnNextPage.Visible = false;
                this.btnLastPage.Visible = false;
            }
            this.Repeater1.DataSource = objPds1;
            this.Repeater1.DataBind();

            this.litPageSize.Text = pageSize.ToString();
            // The total counts every row, not just those on the current page.
            this.litAllCount.Text = ds.Tables[0].Rows.Count.ToString();
        }
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        LANBEREX.DORTELOR.BL.ShareFilesBL bl = new LANBEREX.DORTELOR.BL.ShareFilesBL();

        string id = ((LinkButton)sender).CommandArgument;
        DataRow model = bl.GetModel(id);
        if (model != null)
        {
            {
                //方法1：首先把要下载的文件，写入到内存，再从内存中写入到客户端
                //获取文件的路径
                string filename = model["AttachName"].ToString();//获取文件名
                string path = Server.MapPath("~/" + model["AttachPath"].ToString());

                if (System.IO.File.Exists(path))//判断文件是否存在
                {
                    System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);//
                    // The whole file is read into memory and sent to the client in one block.
                    byte[] bt = new byte[(int)fs.Length];
                    fs.Read(bt, 0, bt.Length);
                    fs.Close();

                    Response.ContentType = "application/octet-stream";
                    //通知浏览器下载文件，而不是打开
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(filename, System.Text.Encoding.UTF8));
                    Response.BinaryWrite(bt);

                    Response.Flush();
                    // Ending the response keeps the page's own markup from being appended to the
                    // file bytes.
                    Response.End();
                }
                else
                {
                    base.alert("文件不存在");
                }
            }
        }
    }
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        LANBEREX.DORTELOR.BL.ShareFilesBL bl = new LANBEREX.DORTELOR.BL.ShareFilesBL();
        string id = ((LinkButton)sender).CommandArgument;
        DataRow model = bl.GetModel(id);

        if (model != null)
        {
            // The disk file is removed before the record, and the list is then rebound on the same
            // page.
            System.IO.File.Delete(Server.MapPath("~/" + model["AttachPath"].ToString()));
            bl.Delete(id);
        }

        this.getFileList();
    }

    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = this.litCurrPage.Text;
        this.getFileList();
        // Stored so that a later visit with the tab parameter can return near this page.
        Session["page"] = litCurrPage.Text;
    }

    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = this.litCurrPage.Text;
        this.getFileList();
        Session["page"] = litCurrPage.Text;
    }

    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        txtCurrPage.Value = this.litCurrPage.Text;
        this.getFileList();
        Session["page"] = litCurrPage.Text;
    }

    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = this.endPage.Text;
        txtCurrPage.Value = this.litCurrPage.Text;
        this.getFileList();
        Session["page"] = litCurrPage.Text;
    }

    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        // Input that is not a number resets the box to the current page and leaves the list as it
        // was.
        if (!int.TryParse(txtCurrPage.Value.Trim(), out page))
        {
            txtCurrPage.Value = this.litCurrPage.Text;
            return;
        }
        this.litCurrPage.Text = page.ToString();
        this.getFileList();
        Session["page"] = litCurrPage.Text;
    }
}
