/*
 * Lists forms for a chosen year in a paged repeater and, for each row, shows how many users should
 * fill the form, how many have, and how many have not. Nonzero counts get a popup list and a
 * spreadsheet download. Page_Load has an Ajax branch, open only to the admin account, that updates
 * per-form toexamine flags. Otherwise Page_Load fills the year list, restores the page number from
 * session and calls Get_ManagerList. Get_ManagerList queries the forms, adds display columns,
 * records every form 编号 in sSN, then binds one page, which fires repForm_ItemDataBound for each
 * row. Download links post back to LinkButton_Click, and the 审核 toggle posts back to
 * lbShenhe_Click.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.Common;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR;

public partial class teacher_Data_Search : BasePage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Ajax calls arrive as non-postback requests, so this branch runs before any of the
            // page setup below and ends the response without rendering the page.
            if (CommonTent.IsAjaxRequest())
            {
                //判断是否是新增、审核、导入 
                string toexamine = CommonTent.RequestForm("toexamine");
                string value = CommonTent.RequestForm("value");
                string cmd = CommonTent.RequestForm("cmd");
                string ID = CommonTent.RequestForm("ID");

                Users au = base.getUser();
                // Only the account whose LoginName is exactly admin may change flags; any other
                // user, or no session user, gets an empty response and nothing is changed.
                if (au == null || au.LoginName != "admin")
                {
                    Response.End();
                    return;
                }
                // Ticked checkboxes rendered in repForm_ItemDataBound carry code=add and unticked
                // ones carry code=update, the two cmd values handled here: add goes to
                // deletea_infotoexamine and update goes to addda_infotoexamine. Any other cmd
                // changes nothing but still answers 1.
                if (cmd == "add")
                {
                    //delete
                    bl.deletea_infotoexamine(toexamine, ID);
                }
                else if (cmd == "update")
                {
                    ////insert
                    bl.addda_infotoexamine(value, toexamine, ID);
                }
                Response.Write("1");
                Response.End();
                return;
            }


            // Without current-school info the year list stays empty and no list is loaded.
            CurrentSchool CSINFO = new DA_BaseManagerBL().Get_CurrentInfo();
            if (CSINFO != null)
            {

                // Offers eight years, from five ahead of the current year down to two behind it:
                // for a current year Y the items run Y+5, Y+4 and so on down to Y-2.
                int NewstYear = DateTime.Now.Year + 5;
                for (int i = NewstYear; i > NewstYear - 8; i--)
                {
                    txtYear.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
                // A year query parameter takes precedence over the school's current year; either
                // value must match one of the eight items, or the list control rejects the
                // selection.
                if (Request.Params["year"] != null && Request.Params["year"] != "")
                {
                    txtYear.SelectedValue = Request.Params["year"];
                }
                else
                {
                    txtYear.SelectedValue = CSINFO.currentYear;
                }

                // Restores the page number that Get_ManagerList saved on an earlier request, so
                // coming back to the page keeps the same page.
                if (Session["pageIndex"] != null && Session["pageIndex"].ToString() != "")
                {
                    litCurrPage.Text = Session["pageIndex"].ToString();
                }
                Get_ManagerList();
            }
        }
    }
    /// <summary>
    /// Running index used in the ids of the download anchors written into the popups; it grows once
    /// per child row that gets counts and once per parent row, and starts at zero for each page
    /// instance.
    /// </summary>
    private int Numi;
    TemplateDA t = new TemplateDA();
    LANBEREX.DORTELOR.BL.DA_BaseManagerBL bl = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
    //加载方法
    public void Get_ManagerList()
    {
        // Runs on first load and after every paging, search or year change; with no logged-in
        // user, or no rows, it returns without touching the repeater or the pager controls.
        string xy = string.Empty;
        DataSet ds = null;
        Users us = base.getUser();
        if (us != null)
        {
            string filter = txtFromName.Text.Trim();
            // The box's placeholder text counts as no filter, so an untouched box searches with an
            // empty string.
            if ("表单编号/名称".Equals(txtFromName.Text.Trim())) filter = "";
            // Users of type 二级院系用户 go through Get_AllForm2 with their UserID and AuditLevel; every
            // other user type goes through Get_AllForm with a null second argument.
            if (us.UserType == UserTypeEnum.二级院系用户)
            {
                ds = bl.Get_AllForm2(filter, us.UserID.ToString(), us.AuditLevel.ToString());
            }
            else
            {
                ds = bl.Get_AllForm(filter, null);
            }
            // Stores the LoginName in hid so it goes out with the rendered page.
            hid.Value = us.LoginName;
        }

        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
        {
            // These six columns are display-only and are filled per row below; for non-parent
            // rows, only divtxt is set.
            ds.Tables[0].Columns.Add("class");
            ds.Tables[0].Columns.Add("click");
            ds.Tables[0].Columns.Add("img");
            ds.Tables[0].Columns.Add("open");
            ds.Tables[0].Columns.Add("divtxt");
            ds.Tables[0].Columns.Add("nameclass");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sign = ds.Tables[0].Rows[i]["Sign"].ToString();
                string m_id = ds.Tables[0].Rows[i]["编号"].ToString();
                // A Sign with exactly two dash-separated parts, such as x-y, marks a parent row.
                // It gets the title class, a trShow click handler with the Sign, an img id of the
                // Sign plus -1, and an icon wrapper around its 编号. Child signs such as x-y-z show
                // only the 编号.
                if (sign.Split('-').Length == 2)
                {
                    ds.Tables[0].Rows[i]["class"] = "title";
                    ds.Tables[0].Rows[i]["click"] = "trShow('" + sign + "')";
                    ds.Tables[0].Rows[i]["open"] = "打开";
                    ds.Tables[0].Rows[i]["img"] = "id=\"" + sign + "-1\"";
                    ds.Tables[0].Rows[i]["divtxt"] = "<div class=\"review_sort\"><span class=\"review_icon\"></span><i>" + m_id + "</i></div>";
                    ds.Tables[0].Rows[i]["nameclass"] = "review_icon";
                }
                else
                {
                    ds.Tables[0].Rows[i]["divtxt"] = m_id;
                }
                // Every 编号 of the whole result, not just the current page, goes into sSN with a
                // trailing comma. This must happen before DataBind, because repForm_ItemDataBound
                // reads sSN while rows are bound.
                sSN.Append(m_id + ",");
            }
            DataTable dt = new DataTable();
            // The pageSize setting must be a valid integer, or int.Parse throws.
            int PageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
            if (Session["Resolution"] != null && Session["Resolution"].ToString() != "" && int.Parse(Session["Resolution"].ToString()) < 700 && PageSize > 10)
            {
                PageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
            }
            int index = 0;
            // The page number comes from litCurrPage. A missing, non-numeric, zero or negative
            // value falls back to the first page, so 3 gives index 2 and abc gives index 0.
            if (litCurrPage.Text != "")
            {
                int goPage;
                if (int.TryParse(litCurrPage.Text, out goPage) && goPage > 0)
                    index = goPage - 1;
            }
            // Saves the one-based page number for Page_Load to restore on a later request.
            Session["pageIndex"] = index + 1;

            PagedDataSource objPage = new PagedDataSource();
            objPage.DataSource = ds.Tables[0].DefaultView;
            objPage.AllowPaging = true;
            objPage.PageSize = PageSize;
            objPage.CurrentPageIndex = index;

            btnPerPage.Enabled = true;
            btnNextPage.Enabled = true;
            btnFirstPage.Enabled = true;
            btnLastPage.Enabled = true;

            // endPage shows the page count, which btnLastPage_Click copies back into litCurrPage.
            endPage.Text = objPage.PageCount.ToString();
            // On the first page, First and Previous are disabled; on the last page, Next and Last
            // are disabled. With a single page, all four are off.
            if (index == 0)
            {
                btnFirstPage.Enabled = false;
                btnPerPage.Enabled = false;
            }
            if (index == objPage.PageCount - 1)
            {
                btnNextPage.Enabled = false;
                btnLastPage.Enabled = false;
            }


            // Binding fires repForm_ItemDataBound once for each row on this page.
            repForm.DataSource = objPage;
            repForm.DataBind();
        }
    }
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // Next and Previous rely on litCurrPage holding a number and on the disabled buttons to
        // stay in range; txtCurrPage mirrors the new value so the Go box shows it.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        // First and Last set the page directly, Last taking the page count from endPage.
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }

    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        // Takes whatever the reader typed; Get_ManagerList treats non-numeric or non-positive
        // input as page 1.
        litCurrPage.Text = txtCurrPage.Value.Trim();
        Get_ManagerList();
    }

    /// <summary>
    /// Fills one repeater row. A child form gets its own should-fill, filled and not-filled counts
    /// with popups and download links, plus the 审核 toggle and the admin checkboxes. A parent form
    /// sums its children's counts but hides the results.
    /// </summary>
    protected void repForm_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        Users us = base.getUser();
        DataSet ds2 = null;
        string wherecsd = string.Empty;
        string admin = string.Empty;
        // radmin and sadmin are passed to the data layer as admin; everyone else passes their
        // UserType name. For 二级院系用户, ds2 holds a user list that later narrows the counts:
        // SearchUser4 by ErJiYuanxi for 审核员, SearchUser2 by UserID otherwise. wherecsd limits
        // record counts to their ErJiYuanxi, with single quotes doubled.
        if (us.LoginName == "radmin" || us.LoginName == "sadmin")
        {
            admin = "admin";
        }
        else
        {
            if (us.UserType == UserTypeEnum.二级院系用户)
            {
                if (us.AuditLevel == UserLevelEnum.审核员)
                    ds2 = new UserDA().SearchUser4(us.ErJiYuanxi);
                else
                    ds2 = new UserDA().SearchUser2(us.UserID);
            }
            admin = us.UserType.ToString();
            if (us.UserType == UserTypeEnum.二级院系用户)
            {
                string erji = us.ErJiYuanxi;

                if (!string.IsNullOrEmpty(erji))
                {
                    wherecsd = " and 二级院系='" + us.ErJiYuanxi.Replace("'", "''") + "'";
                }
            }
        }
        int applyok = 0;
        int editok = 0;
        int noedit = 0;

        // Each toexamine column is compared with its own digit (toexamine0 with 0, through
        // toexamine4 with 4) to decide whether the matching admin checkbox is ticked.
        string toexamine0 = DataBinder.Eval(e.Item.DataItem, "toexamine0").ToString();
        string toexamine1 = DataBinder.Eval(e.Item.DataItem, "toexamine1").ToString();
        string toexamine2 = DataBinder.Eval(e.Item.DataItem, "toexamine2").ToString();
        string toexamine3 = DataBinder.Eval(e.Item.DataItem, "toexamine3").ToString();
        string toexamine4 = DataBinder.Eval(e.Item.DataItem, "toexamine4").ToString();

        string sign = DataBinder.Eval(e.Item.DataItem, "Sign").ToString();
        string m_Iid = DataBinder.Eval(e.Item.DataItem, "ID ").ToString();
        string m_id = DataBinder.Eval(e.Item.DataItem, "编号 ").ToString();
        string m_name = DataBinder.Eval(e.Item.DataItem, "表单名称 ").ToString();
        LinkButton HyperLinkapplyok = (LinkButton)e.Item.FindControl("LinkButton4");
        LinkButton HyperLinkeditok = (LinkButton)e.Item.FindControl("LinkButton5");
        LinkButton LinkButton6 = (LinkButton)e.Item.FindControl("LinkButton6");

        #region 子表单分析
        // More than two dash-separated parts in Sign means a child form, which gets its own
        // figures.
        if (sign.Split('-').Length > 2)
        {
            DataSet d10 = new DA_BaseManagerDA().gettablerecord(m_name, wherecsd);
            HyperLink HyperLinkrecord = e.Item.FindControl("LabelRecord") as HyperLink;
            HyperLinkrecord.Attributes.Add("style", "color:#000");
            // The record column shows how many rows gettablerecord returns for the form name with
            // the ErJiYuanxi clause.
            HyperLinkrecord.Text = d10.Tables[0].Rows.Count.ToString();

            HyperLink HyperLinkapplyok2 = e.Item.FindControl("Label4") as HyperLink;
            HyperLink HyperLinkeditok2 = e.Item.FindControl("Label5") as HyperLink;
            HyperLink editno2 = e.Item.FindControl("Label6") as HyperLink;
            Label yourequst = e.Item.FindControl("lbYesOrNo") as Label;
            // 招生情况 and 就业情况 skip the user counts; their count and download controls are left as
            // they were.
            if (m_name != "招生情况" && m_name != "就业情况")
            {

                Label lbltext = e.Item.FindControl("Label2") as Label;
                lbltext.Text = "复核";

                HyperLinkapplyok2.Attributes.Add("style", "color:#000");
                applyok = 0;
                // applyok is set through the ref argument. When ds2 exists and AuditLevel is
                // empty, 一级 or 审核员, RemoveUser narrows the list and the count is taken from the
                // narrowed rows instead. For example, 10 should-fill users of whom 4 appear in ds2
                // shows 4.
                DataSet d13 = new DA_BaseManagerDA().getTableEditUserCount(m_Iid, us.ErJiYuanxi, admin, us.AuditLevel, ref applyok, "");
                // LinkButton4 is the download trigger: CommandName carries the form ID and
                // CommandArgument yingtian, which LinkButton_Click uses to choose the export.
                HyperLinkapplyok.CommandName = m_Iid;
                HyperLinkapplyok.CommandArgument = "yingtian";
                if (string.IsNullOrEmpty(us.AuditLevel.ToString()) || us.AuditLevel == UserLevelEnum.一级 || us.AuditLevel == UserLevelEnum.审核员)
                {
                    if (ds2 != null)
                    {
                        d13 = RemoveUser(d13, ds2);
                        applyok = d13.Tables[0].Rows.Count;
                    }
                }
                HyperLinkapplyok2.Text = applyok.ToString();
                if (applyok != 0)
                {
                    string homeUsers2 = "";
                    for (int i = 0; i < d13.Tables[0].Rows.Count; i++)
                    {
                        homeUsers2 += HttpUtility.HtmlEncode(d13.Tables[0].Rows[i]["UserName"].ToString()) + "(" + HttpUtility.HtmlEncode(d13.Tables[0].Rows[i]["LoginName"].ToString()) + ")；";
                    }
                    // The popup lists each user as HTML-encoded UserName(LoginName), followed by a
                    // 下载 link that posts back as LinkButton4 and so reaches LinkButton_Click.
                    HyperLinkapplyok2.Attributes.Add("onclick", "return hs.htmlExpand(this, { headingText: '应填用户数 表单编号:" + m_id + " ',align: 'center' })");
                    HtmlGenericControl lhp = (HtmlGenericControl)e.Item.FindControl("Label4Content");
                    lhp.InnerHtml = homeUsers2 + "<a id=\"repForm_LinkButton4_" + Numi + "\" href=\"javascript: __doPostBack('" + HyperLinkapplyok.UniqueID + "', '')\">下载</a>";
                }


                HyperLinkeditok2.Attributes.Add("style", "color:#000");

                editok = 0;
                // The filled count works the same way but is keyed by form name and the selected
                // year, and each popup entry also shows the user's cou value.
                DataSet homeUsers = new DA_BaseManagerDA().getTableEdited(m_name, txtYear.SelectedValue, us.ErJiYuanxi, admin, us.AuditLevel, ref editok, "");
                // LinkButton5 downloads by form name, with CommandArgument yitian.
                HyperLinkeditok.CommandName = m_name;
                HyperLinkeditok.CommandArgument = "yitian";
                if (string.IsNullOrEmpty(us.AuditLevel.ToString()) || us.AuditLevel == UserLevelEnum.一级 || us.AuditLevel == UserLevelEnum.审核员)
                {
                    if (ds2 != null)
                    {
                        homeUsers = RemoveUser(homeUsers, ds2);
                        editok = homeUsers.Tables[0].Rows.Count;
                    }
                }
                HyperLinkeditok2.Text = editok.ToString();
                if (editok != 0)
                {
                    string homeUsers2 = "";
                    for (int i = 0; i < homeUsers.Tables[0].Rows.Count; i++)
                    {
                        homeUsers2 += "填写数据量:[" + homeUsers.Tables[0].Rows[i]["cou"].ToString() + "] " + HttpUtility.HtmlEncode(homeUsers.Tables[0].Rows[i]["UserName"].ToString()) + "(" + HttpUtility.HtmlEncode(homeUsers.Tables[0].Rows[i]["LoginName"].ToString()) + ")；";
                    }
                    HyperLinkeditok2.Attributes.Add("onclick", "return hs.htmlExpand(this, { headingText: '填写用户数 表单编号:" + m_id + "',align: 'center' })");
                    HtmlGenericControl lhp = (HtmlGenericControl)e.Item.FindControl("Label5Content");

                    lhp.InnerHtml = homeUsers2 + " <a id=\"repForm_LinkButton5_" + Numi + "\" href=\"javascript: __doPostBack('" + HyperLinkeditok.UniqueID + "', '')\">下载</a>";
                }

                editno2.Attributes.Add("style", "color:#000");
                // Not-filled users are derived from the should-fill and filled sets after any
                // RemoveUser narrowing, so all three counts share the same user scope.
                DataSet homeUsers3 = new DA_BaseManagerDA().getTableNoEdit(d13, homeUsers);
                // weitian needs both keys, so CommandName packs them as ID,name for
                // LinkButton_Click to split.
                LinkButton6.CommandName = m_Iid + "," + m_name;
                LinkButton6.CommandArgument = "weitian";
                int cou = homeUsers3.Tables[0].Rows.Count;
                // Any not-filled user shows the count in red and 否 in lbYesOrNo. With none, the
                // answer is 是 only when getCountByTable returns a non-zero value for the form
                // name.
                if (cou > 0)
                {
                    editno2.Text = "<span style='color:red;'>" + cou.ToString() + "</span>";
                    yourequst.Attributes.Add("style", "color:#000");
                    yourequst.Text = "否";
                }
                else
                {
                    yourequst.Attributes.Add("style", "color:#000");
                    int c = new TemplateDA().getCountByTable(m_name);
                    if (c == 0)
                    {
                        yourequst.Text = "否";
                    }
                    else
                        yourequst.Text = "是";
                    editno2.Text = cou.ToString();
                }
                if (homeUsers3.Tables[0].Rows.Count != 0)
                {
                    string homeUsers4 = "";
                    for (int i = 0; i < homeUsers3.Tables[0].Rows.Count; i++)
                    {
                        homeUsers4 += HttpUtility.HtmlEncode(homeUsers3.Tables[0].Rows[i]["UserName"].ToString()) + "(" + HttpUtility.HtmlEncode(homeUsers3.Tables[0].Rows[i]["LoginName"].ToString()) + ")；";
                    }
                    editno2.Attributes.Add("onclick", "return hs.htmlExpand(this, { headingText: '未填用户数 表单编号:" + m_id + "',align: 'center' })");
                    HtmlGenericControl lhp = (HtmlGenericControl)e.Item.FindControl("Label6Content");

                    lhp.InnerHtml = homeUsers4 + " <a id=\"repForm_LinkButton6_" + Numi + "\" href=\"javascript: __doPostBack('" + LinkButton6.UniqueID + "', '')\">下载</a>";
                }
                Numi++;
            }
            // Table names containing View_ get no 审核 toggle, and all their counts and download
            // links are hidden.
            if (!m_name.Contains("View_"))
            {
                //审核
                LinkButton lbtnShenhe = e.Item.FindControl("lbShenhe") as LinkButton;
                // A positive flag from GetShenhezhuangtaiByTableName shows 开启审核 with argument 0;
                // otherwise the button shows 关闭审核 with argument 1. lbShenhe_Click maps these
                // arguments to the update it performs.
                int flag = t.GetShenhezhuangtaiByTableName(m_name);
                if (flag > 0)
                {
                    lbtnShenhe.CommandArgument = "0";
                    lbtnShenhe.Text = "开启审核";
                }
                else
                {
                    lbtnShenhe.CommandArgument = "1";
                    lbtnShenhe.Text = "关闭审核";
                }
                // Only the admin account sees the five checkboxes; each one's value and toexamine
                // attribute name its flag, and codeid holds the form ID.
                if (us.LoginName == "admin")
                {
                    Literal lttext = e.Item.FindControl("lttext") as Literal;
                    StringBuilder htmlText = new StringBuilder();
                    if (toexamine0 == "0")
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"0\" checked=\"checked\" name=\"checkbox\" code=\"add\" toexamine=\"toexamine0\" codeid=\"" + m_Iid + "\">新建&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    else
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"0\" name=\"checkbox\" code=\"update\" toexamine=\"toexamine0\" codeid=\"" + m_Iid + "\">新建&nbsp;&nbsp;&nbsp;&nbsp;");
                    }

                    if (toexamine1 == "1")
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"1\" checked=\"checked\" name=\"checkbox\" code=\"add\" toexamine=\"toexamine1\" codeid=\"" + m_Iid + "\">查看&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    else
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"1\" name=\"checkbox\"  toexamine=\"toexamine1\" code=\"update\" codeid=\"" + m_Iid + "\">查看&nbsp;&nbsp;&nbsp;&nbsp;");
                    }

                    if (toexamine2 == "2")
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"2\" checked=\"checked\" name=\"checkbox\" code=\"add\" toexamine=\"toexamine2\" codeid=\"" + m_Iid + "\">更新&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    else
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"2\" name=\"checkbox\" code=\"update\" toexamine=\"toexamine2\" codeid=\"" + m_Iid + "\">更新&nbsp;&nbsp;&nbsp;&nbsp;");
                    }

                    if (toexamine3 == "3")
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"3\" checked=\"checked\" name=\"checkbox\" code=\"add\" toexamine=\"toexamine3\" codeid=\"" + m_Iid + "\">导入&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    else
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"3\" code=\"update\" name=\"checkbox\" toexamine=\"toexamine3\" codeid=\"" + m_Iid + "\">导入&nbsp;&nbsp;&nbsp;&nbsp;");
                    }

                    if (toexamine4 == "4")
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"4\" checked=\"checked\" name=\"checkbox\" code=\"add\" toexamine=\"toexamine4\" codeid=\"" + m_Iid + "\">删除&nbsp;&nbsp;&nbsp;&nbsp;");
                    }
                    else
                    {
                        htmlText.Append("<input type=\"checkbox\" value=\"4\" name=\"checkbox\" code=\"update\" toexamine=\"toexamine4\" codeid=\"" + m_Iid + "\">删除&nbsp;&nbsp;&nbsp;&nbsp;");
                    }

                    lttext.Text = htmlText.ToString();
                }
            }
            else
            {
                HyperLinkrecord.Visible = false;
                HyperLinkapplyok2.Visible = false;
                HyperLinkeditok2.Visible = false;
                editno2.Visible = false;
                yourequst.Visible = false;
                HyperLinkapplyok.Visible = false;
                HyperLinkeditok.Visible = false;
                LinkButton6.Visible = false;
            }
        }
        #endregion
        else
        {

            #region 母表单分析
            string sign1 = "";
            // A parent Sign x-y becomes x-y-y before getbiaodanlist is called; a Sign with no dash
            // passes an empty string.
            if (sign.Split('-').Length == 2)
            {
                sign1 = sign + "-" + sign.Split('-')[1];
            }
            DataSet ds = new DA_BaseManagerDA().getbiaodanlist(sign1);
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {

                m_Iid = ds.Tables[0].Rows[j]["ID"].ToString();
                m_id = ds.Tables[0].Rows[j]["编号"].ToString();
                m_name = ds.Tables[0].Rows[j]["表单名称"].ToString();
                if (m_name != "招生情况" && m_name != "就业情况")
                {
                    #region 应填
                    int g1 = 0;
                    DataSet d13 = new DA_BaseManagerDA().getTableEditUserCount(m_Iid, us.ErJiYuanxi, admin, us.AuditLevel, ref g1, "");
                    if (string.IsNullOrEmpty(us.AuditLevel.ToString()) || us.AuditLevel == UserLevelEnum.一级 || us.AuditLevel == UserLevelEnum.审核员)
                    {
                        if (ds2 != null)
                        {
                            d13 = RemoveUser(d13, ds2);
                            g1 = d13.Tables[0].Rows.Count;
                        }
                    }
                    // Only children whose 编号 is in sSN, that is in the current search result, add
                    // to the totals. Wrapping both sides in commas keeps out partial matches, so
                    // 12 does not match the list ,112,5, but does match ,5,12,.
                    if (("," + sSN.ToString()).Contains("," + m_id + ","))
                    {
                        applyok += g1;
                    }
                    #endregion



                    #region 已填
                    int g2 = 0;
                    DataSet homeUsers = new DA_BaseManagerDA().getTableEdited(m_name, txtYear.SelectedValue, us.ErJiYuanxi, admin, us.AuditLevel, ref g2, "");
                    if (string.IsNullOrEmpty(us.AuditLevel.ToString()) || us.AuditLevel == UserLevelEnum.一级 || us.AuditLevel == UserLevelEnum.审核员)
                    {
                        if (ds2 != null)
                        {
                            homeUsers = RemoveUser(homeUsers, ds2);
                            g2 = homeUsers.Tables[0].Rows.Count;
                        }
                    }
                    if (("," + sSN.ToString()).Contains("," + m_id + ","))
                    {
                        editok += g2;
                    }
                    #endregion

                    #region 未填
                    // Not-filled users are worked out per child, from that child's own should-fill
                    // and filled sets.
                    DataSet homeUsers3 = new DA_BaseManagerDA().getTableNoEdit(d13, homeUsers);
                    int c = homeUsers3.Tables[0].Rows.Count;
                    if (("," + sSN.ToString()).Contains("," + m_id + ","))
                    {
                        noedit += c;
                    }
                    #endregion

                }
            }
            #region 总数据

            HyperLink HyperLinkapplyok2 = e.Item.FindControl("Label4") as HyperLink;
            HyperLinkapplyok2.Attributes.Add("style", "color:#000");
            HyperLinkapplyok2.Text = applyok.ToString();
            // Parent totals are written to the controls, but the controls are hidden, so parent
            // rows show no counts. Below, the 审核 button is hidden by style and the three download
            // buttons are made invisible.
            HyperLinkapplyok2.Visible = false;

            HyperLink HyperLinkeditok2 = e.Item.FindControl("Label5") as HyperLink;
            HyperLinkeditok2.Attributes.Add("style", "color:#000");
            HyperLinkeditok2.Text = editok.ToString();
            HyperLinkeditok2.Visible = false;


            HyperLink editno2 = e.Item.FindControl("Label6") as HyperLink;
            editno2.Attributes.Add("style", "color:#000");
            if (noedit > 0)
            {
                editno2.Text = "<span style='color:red;'>" + noedit.ToString() + "</span>";
            }
            else
                editno2.Text = noedit.ToString();
            editno2.Visible = false;

            //审核
            LinkButton bt2 = e.Item.FindControl("lbShenhe") as LinkButton;
            bt2.Attributes.Add("style", "display:none");
            HyperLinkapplyok.Visible = false;
            HyperLinkeditok.Visible = false;
            LinkButton6.Visible = false;
            #endregion
            // Parent rows advance Numi as well.
            Numi++;
            #endregion
        }
        
    }
    protected void seachBtn_Click(object sender, EventArgs e)
    {
        // A new search or year selection restarts at page 1.
        litCurrPage.Text = "1";
        Get_ManagerList();
    }
    protected void txtYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        litCurrPage.Text = "1";
        Get_ManagerList();
    }

    /// <summary>
    /// Keeps, rather than drops, the ds1 rows whose LoginName also appears in ds2, in ds1 order, in
    /// a table with ds1's schema. A LoginName listed twice in ds2 copies the row twice, and an
    /// empty ds2 gives an empty table. Values are copied as strings.
    /// </summary>
    protected DataSet RemoveUser(DataSet ds1, DataSet ds2)
    {
        DataSet ds = ds1.Clone();
        for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
        {
            for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
            {
                if (ds1.Tables[0].Rows[i]["LoginName"].ToString() == ds2.Tables[0].Rows[j]["LoginName"].ToString())
                {
                    DataRow dr = ds.Tables[0].NewRow();
                    for (int k = 0; k < ds.Tables[0].Columns.Count; k++)
                    {
                        dr[k] = ds1.Tables[0].Rows[i][k].ToString();
                    }
                    ds.Tables[0].Rows.Add(dr);
                }
            }
        }
        return ds;
    }

    /// <summary>
    /// Handles the 审核 toggle. CommandArgument 0 sets the table to 未审核 with an empty level, and 1
    /// sets it to 已审核 with 一级审核, both recorded with the user's UserName. Any other argument updates
    /// nothing and shows an empty message. The reply is a script that alerts and reloads
    /// Data_Search.aspx.
    /// </summary>
    protected void lbShenhe_Click(object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        string tablename = lb.CommandName;
        string shenqzt = lb.CommandArgument;

        Users us = base.getUser();
        string _strMsg = string.Empty;
        string url = "Data_Search.aspx";
        switch (shenqzt)
        {
            case "0":
                t.UpdateTableShenHe(tablename, "未审核", "", us.UserName);
                _strMsg = "开启审核成功!";
                break;
            case "1":
                t.UpdateTableShenHe(tablename, "已审核", "一级审核", us.UserName);
                _strMsg = "关闭审核成功!";
                break;
        }
        Response.Write("<script>alert('" + _strMsg + "!');window.location.href='" + url + "'</script>");
    }

    /// <summary>
    /// Exports a user list as an .xls download chosen by CommandArgument. yingtian takes the form
    /// ID, yitian takes the form name and the selected year, and weitian takes an ID,name pair that
    /// must split on the comma into exactly two parts.
    /// </summary>
    protected void LinkButton_Click(object sender, EventArgs e)
    {


        LinkButton MyLinkButton = sender as LinkButton;
        string tablename = MyLinkButton.CommandName;
        string type = MyLinkButton.CommandArgument;

        Users us = base.getUser();
        string wherestring = string.Empty;
        string wherecsd = string.Empty;
        string admin = string.Empty;
        // admin is derived as in repForm_ItemDataBound, but the exported lists are not narrowed by
        // RemoveUser.
        if (us.LoginName == "radmin" || us.LoginName == "sadmin")
        {
            admin = "admin";
        }
        else
        {
            if (us.UserType == UserTypeEnum.二级院系用户)
            {
                if (us.AuditLevel == UserLevelEnum.审核员)
                    new UserDA().SearchUser4(us.ErJiYuanxi);
                else
                    new UserDA().SearchUser2(us.UserID);
            }
            admin = us.UserType.ToString();
            if (us.UserType == UserTypeEnum.二级院系用户)
            {
                string erji = us.ErJiYuanxi;

                if (!string.IsNullOrEmpty(erji))
                {
                    wherecsd = " and 二级院系='" + us.ErJiYuanxi + "'";
                }
            }
        }
        int applycount = 0;
        int editok = 0;
        DataSet ds = new DataSet();
        string _stradd = string.Empty;
        switch (type)
        {
            case "yingtian":
                // The download calls pass xiazai as the last argument where the on-page counts
                // pass an empty string, and weitian uses getTableNoEditxiazai.
                ds = new DA_BaseManagerDA().getTableEditUserCount(tablename, us.ErJiYuanxi, admin, us.AuditLevel, ref applycount, "xiazai");
                _stradd = "应填写账号";
                break;
            case "yitian":
                ds = new DA_BaseManagerDA().getTableEdited(tablename, txtYear.SelectedValue, us.ErJiYuanxi, admin, us.AuditLevel, ref editok, "xiazai");
                _stradd = "已填写账号";
                break;
            case "weitian":
                string[] ids = tablename.Split(',');
                if (ids.Length == 2)
                {
                    DataSet d13 = new DA_BaseManagerDA().getTableEditUserCount(ids[0], us.ErJiYuanxi, admin, us.AuditLevel, ref applycount, "xiazai");
                    DataSet homeUsers = new DA_BaseManagerDA().getTableEdited(ids[1], txtYear.SelectedValue, us.ErJiYuanxi, admin, us.AuditLevel, ref editok, "xiazai");
                    _stradd = "未填写账号";
                    ds = new DA_BaseManagerDA().getTableNoEditxiazai(d13, homeUsers);
                }
                break;
        }
        // Only a non-empty first table is exported; the file is named from _stradd plus .xls.
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            ExcelHelper.ExportByWeb(ds.Tables[0], "", _stradd + ".xls");
        }
    }
    /// <summary>
    /// Comma-terminated list of every 编号 in the current result. Get_ManagerList fills it before
    /// binding and repForm_ItemDataBound reads it; it lives for one request, with the page
    /// instance.
    /// </summary>
    StringBuilder sSN = new StringBuilder();
}
