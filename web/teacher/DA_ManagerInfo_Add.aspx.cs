/*
 * Serves as the add and edit form for the same six kinds of base record as the listing page,
 * chosen by the query values type and flag. On the first request, an Ajax call with a flag form
 * value returns one level of the major catalogue cascade as JSON. A normal request binds the
 * major, direction and department dropdowns. Page_Init then sets labels, visible rows and the back
 * link for the type, and when flag is "edit" it loads the record named by the id query value.
 * btnSave_Click and btnEdit_Click read the fields, call the matching DA_BaseManagerBL add or
 * update method for ViewState["type"], and report the outcome through MessageBox. All the cascade
 * queries share the page's TemplateBL instance ta.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;

using LANBEREX.Common;

public partial class teacher_DA_ManagerInfo_Add : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 页面加载
        if (!IsPostBack)
        {
            // Answers the client's cascading dropdown requests. Each flag returns the next level
            // down, based on the codes posted so far.
            if (CommonTent.IsAjaxRequest())//Ajax请求类
            {
                string flag = CommonTent.RequestForm("flag");
                DataSet dSet = null;
                // The three codes are read from the posted form, and each flag uses only as many
                // of them as its level needs.
                string daleidaima = CommonTent.RequestForm("daleidaima");
                string xiaoleidaima = CommonTent.RequestForm("xiaoleidaima");
                string zhuanyedaima = CommonTent.RequestForm("zhuanyedaima");
                // getlist_dalei returns the small categories of a big category. getlist_xiaolei
                // returns the majors of a big and a small category. getlist_zhuanyedaima returns
                // the major names for a big category, a small category and a code. Any other flag
                // leaves dSet null, and the next line then throws.
                switch (flag)
                {
                    case "getlist_dalei":
                        dSet = ta.getzhuanyekubiao_xiaoleilist(daleidaima);
                        break;
                    case "getlist_xiaolei":
                        dSet = ta.getzhuanyekubiao_zhuanyelist(daleidaima, xiaoleidaima);
                        break;
                    case "getlist_zhuanyedaima":
                        dSet = ta.getzhuanyekubiao_zhuanyemingchenglist(daleidaima, xiaoleidaima, zhuanyedaima);
                        break;
                }
                // Only the first table is serialized. Response.End stops the page so that no
                // markup follows the JSON.
                Response.Write(ConvertJson.ToJson(dSet.Tables[0]));
                Response.End();
            }
            else //非Ajax请求类
            {
                // The order matters here. Asp_DataBind reads ddlDis.SelectedValue, so the majors
                // must be bound first. getDDL must fill the department list before Page_Init sets
                // its SelectedValue in edit mode.
                Dis_DataBind();

                Asp_DataBind();

                getDDL(); // 获取下拉框

                // Both type and flag must be present. Without them the form gets no type-specific
                // setup and ViewState["type"] stays unset, yet the save and edit handlers read
                // that value.
                if (Request["type"] != null && Request["flag"] != null)
                {
                    string type = Request["type"].ToString();
                    string flag = Request["flag"].ToString();

                    ViewState["type"] = type;
                    // viewtype is static, so this write is seen by every page instance in the
                    // application, not only by this request.
                    viewtype = type;
                    Page_Init(type, flag);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Called from Page_Load, not wired as a page event. The first switch sets up the form for the
    /// type. The second, which runs only when flag is "edit", fills the form from the stored record
    /// and swaps the save button for the edit button.
    /// </summary>
    private void Page_Init(string type, string flag)
    {
        viewtype = type;
        switch (type)
        {
            case "1":
                ltrTitle.Text = "专业维护 >> 添加专业";
                lab_TxtID.Text = "专业代码";
                lab_TxtName.Text = "专业名称";
                trAsp.Visible = false;
                trDis.Visible = false;
                // The department row is shown for types 1, 2 and 7, the types whose add and update
                // calls pass ddlerjiyuanxi.SelectedValue.
                erjiyuanxi.Visible = true;
                // The back button returns to the listing page for the same type, so type 1 goes to
                // DA_BaseInfoManeger.aspx?type=1.
                btnBack.PostBackUrl = "DA_BaseInfoManeger.aspx?type=1";
                break;
            case "2":
                ltrTitle.Text = "专业及专业方向维护 >> 添加专业及专业方向";
                lab_TxtID.Text = "专业方向代码";
                lab_TxtName.Text = "专业方向名称";
                trAsp.Visible = false;
                trDis.Visible = true;
                // trDis is set twice in this case, and the later false is the value that takes
                // effect.
                trDis.Visible = false;
                erjiyuanxi.Visible = true;
                zhuanyedaima.Visible = true;
                zhuanyemingcheng.Visible = true;
                zhuanyedalei.Visible = true;
                zhuanyexiaolei.Visible = true;
                #region 专业'大'类
                // The four major catalogue lists cascade, and each query uses the SelectedValue of
                // the lists above it. After DataBind that value is the first item, so a new form
                // opens on the first small category of the first big category, and so on down the
                // chain.
                DataSet dset_zhuanye_dalei = ta.getzhuanyekubiao_daleilist();
                ddl_zhuanye_dalei.Items.Clear();
                ddl_zhuanye_dalei.DataTextField = "dalei";
                ddl_zhuanye_dalei.DataValueField = "专业大类代码";
                ddl_zhuanye_dalei.DataSource = dset_zhuanye_dalei;
                ddl_zhuanye_dalei.DataBind();
                #endregion 专业'大'类

                #region 专业'小'类
                DataSet dset_zhuanye_xiaolei = ta.getzhuanyekubiao_xiaoleilist(ddl_zhuanye_dalei.SelectedValue);
                ddl_zhuanye_xiaolei.Items.Clear();
                ddl_zhuanye_xiaolei.DataTextField = "xiaolei";
                ddl_zhuanye_xiaolei.DataValueField = "专业小类代码";
                ddl_zhuanye_xiaolei.DataSource = dset_zhuanye_xiaolei;
                ddl_zhuanye_xiaolei.DataBind();
                #endregion 专业'小'类

                #region 专业代码
                DataSet dset_zhuanyedaima = ta.getzhuanyekubiao_zhuanyelist(ddl_zhuanye_dalei.SelectedValue, ddl_zhuanye_xiaolei.SelectedValue);
                ddl_Zhuanyedaima.Items.Clear();
                ddl_Zhuanyedaima.DataTextField = "专业代码";
                ddl_Zhuanyedaima.DataValueField = "专业代码";
                ddl_Zhuanyedaima.DataSource = dset_zhuanyedaima;
                ddl_Zhuanyedaima.DataBind();
                #endregion 专业代码

                #region 专业名称
                DataSet dset_zhuanyemingcheng = ta.getzhuanyekubiao_zhuanyemingchenglist(ddl_zhuanye_dalei.SelectedValue, ddl_zhuanye_xiaolei.SelectedValue, ddl_Zhuanyedaima.SelectedValue);
                ddl_zhuanyemingcheng.Items.Clear();
                ddl_zhuanyemingcheng.DataTextField = "专业名称";
                ddl_zhuanyemingcheng.DataValueField = "专业名称";
                ddl_zhuanyemingcheng.DataSource = dset_zhuanyemingcheng;
                ddl_zhuanyemingcheng.DataBind();
                #endregion 专业名称
                btnBack.PostBackUrl = "DA_BaseInfoManeger.aspx?type=2";
                break;
            case "3":
                ltrTitle.Text = "课程代码维护 >> 添加课程";
                lab_TxtID.Text = "课程代码";
                lab_TxtName.Text = "课程名称";
                // Course records are the only type that shows both the major and direction rows.
                // They also show the course type, attribute, nature and grade rows, which
                // ddlKecheng fills.
                trAsp.Visible = true;
                trDis.Visible = true;
                ddlKecheng();
                trKechengleixing.Visible = true;
                trKechengshuxing.Visible = true;
                trKechengxingzhi.Visible = true;
                SKNJ.Visible = true;

                btnBack.PostBackUrl = "DA_BaseInfoManeger.aspx?type=3";
                break;
            case "5":
                ltrTitle.Text = "学生信息维护 >> 添加学生信息";
                lab_TxtID.Text = "班级代码";
                lab_TxtName.Text = "班级名称";
                zhuanyefangxiangdaima.Visible = true;
                trAsp.Visible = false;
                trDis.Visible = false;
                btnBack.PostBackUrl = "DA_BaseInfoManeger.aspx?type=5";
                break;
            case "6":
                ltrTitle.Text = "二级部门院系 >> 添加二级部门院系";
                lab_TxtID.Text = "部门代码";
                lab_TxtName.Text = "二级部门院系";
                trAsp.Visible = false;
                trDis.Visible = false;
                btnBack.PostBackUrl = "DA_BaseInfoManeger.aspx?type=6";
                break;
            case "7":
                ltrTitle.Text = "基地信息维护 >> 添加基地信息";
                erjiyuanxi.Visible = true;
                lab_TxtID.Text = "基地编号";
                lab_TxtName.Text = "校内实训基地名称/校外实训基地依托单位";
                trAsp.Visible = false;
                trDis.Visible = false;
                btnBack.PostBackUrl = "DA_BaseInfoManeger.aspx?type=7";
                break;
            // Any other type leaves the form in the state its markup defines.
            default:
                break;
        }
        if ("edit".Equals(flag))
        {
            // In edit mode the key field is read-only, so an update keeps the loaded code. Type 5
            // turns this back off further down.
            txtID.ReadOnly = true;
            btnSave.Visible = false;
            btnEdit.Visible = true;
            LANBEREX.DORTELOR.BL.DA_BaseManagerBL bl = new DA_BaseManagerBL();
            DataSet ds = null;
            switch (type)
            {
                case "1":
                    ltrTitle.Text = "专业维护 >> 编辑专业";
                    // The id is passed to the same lookup that the listing page uses for its
                    // search text, and only the first returned row is loaded. When nothing comes
                    // back, the edit button stays hidden and an alert shows the id encoded for use
                    // in a script string.
                    ds = bl.Get_Disciplin(Request["id"].ToString());
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        txtID.Text = ds.Tables[0].Rows[0]["专业代码"].ToString();

                        txtName.Text = ds.Tables[0].Rows[0]["专业名称"].ToString();
                        // Assigning a SelectedValue that is not among the items getDDL bound
                        // throws when the list has items, so the record's department must appear
                        // in that list.
                        ddlerjiyuanxi.SelectedValue = ds.Tables[0].Rows[0]["TwoDepartmentID"].ToString();
                    }
                    else
                    {
                        btnEdit.Visible = false;
                        alert("专业代码为：" + HttpUtility.JavaScriptStringEncode(Request["id"].ToString()) + "的相关信息不存在");
                    }
                    break;
                case "2":
                    ltrTitle.Text = "专业及专业方向维护 >> 编辑专业及专业方向";
                    // The id is passed as both arguments to Get_Aspect.
                    ds = bl.Get_Aspect(Request["id"].ToString(), Request["id"].ToString());
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        #region 基本信息
                        txtID.Text = ds.Tables[0].Rows[0]["专业方向代码"].ToString();
                        txtName.Text = ds.Tables[0].Rows[0]["专业方向名称"].ToString();
                        ddlerjiyuanxi.SelectedValue = ds.Tables[0].Rows[0]["TwoDepartmentID"].ToString();
                        #endregion 基本信息
                        #region 专业'大'类
                        // Unlike the new-record path, each level is set to the stored value before
                        // the next level is queried. This way the lower lists are built from the
                        // record's own categories and code.
                        DataSet dset_zhuanye_dalei = ta.getzhuanyekubiao_daleilist();
                        ddl_zhuanye_dalei.Items.Clear();
                        ddl_zhuanye_dalei.DataTextField = "dalei";
                        ddl_zhuanye_dalei.DataValueField = "专业大类代码";
                        ddl_zhuanye_dalei.DataSource = dset_zhuanye_dalei;
                        ddl_zhuanye_dalei.DataBind();
                        // The stored big category must be present in the freshly bound list, as
                        // with every SelectedValue assignment in this method.
                        ddl_zhuanye_dalei.SelectedValue = ds.Tables[0].Rows[0]["专业大类"].ToString();
                        #endregion 专业'大'类

                        #region 专业'小'类
                        DataSet dset_zhuanye_xiaolei = ta.getzhuanyekubiao_xiaoleilist(ddl_zhuanye_dalei.SelectedValue);
                        ddl_zhuanye_xiaolei.Items.Clear();
                        ddl_zhuanye_xiaolei.DataTextField = "xiaolei";
                        ddl_zhuanye_xiaolei.DataValueField = "专业小类代码";
                        ddl_zhuanye_xiaolei.DataSource = dset_zhuanye_xiaolei;
                        ddl_zhuanye_xiaolei.DataBind();
                        ddl_zhuanye_xiaolei.SelectedValue = ds.Tables[0].Rows[0]["专业小类"].ToString();
                        #endregion 专业'小'类

                        #region 专业代码
                        DataSet dset_zhuanyedaima = ta.getzhuanyekubiao_zhuanyelist(ddl_zhuanye_dalei.SelectedValue, ddl_zhuanye_xiaolei.SelectedValue);
                        ddl_Zhuanyedaima.Items.Clear();
                        ddl_Zhuanyedaima.DataTextField = "专业代码";
                        ddl_Zhuanyedaima.DataValueField = "专业代码";
                        ddl_Zhuanyedaima.DataSource = dset_zhuanyedaima;
                        ddl_Zhuanyedaima.DataBind();
                        ddl_Zhuanyedaima.SelectedValue = ds.Tables[0].Rows[0]["所属专业代码"].ToString();
                        #endregion 专业代码

                        #region 专业名称
                        DataSet dset_zhuanyemingcheng = ta.getzhuanyekubiao_zhuanyemingchenglist(ddl_zhuanye_dalei.SelectedValue, ddl_zhuanye_xiaolei.SelectedValue, ddl_Zhuanyedaima.SelectedValue);
                        ddl_zhuanyemingcheng.Items.Clear();
                        ddl_zhuanyemingcheng.DataTextField = "专业名称";
                        ddl_zhuanyemingcheng.DataValueField = "专业名称";
                        ddl_zhuanyemingcheng.DataSource = dset_zhuanyemingcheng;
                        ddl_zhuanyemingcheng.DataBind();
                        ddl_zhuanyemingcheng.SelectedValue = ds.Tables[0].Rows[0]["所属专业名称"].ToString();
                        #endregion 专业名称
                    }
                    else
                    {
                        btnEdit.Visible = false;
                        alert("专业方向代码为：" + HttpUtility.JavaScriptStringEncode(Request["id"].ToString()) + "的相关信息不存在");
                    }
                    break;
                case "3":
                    ltrTitle.Text = "课程信息维护 >> 编辑课程";
                    // Courses are loaded through Edit_Lession rather than Get_Lession. The row's
                    // ID goes into hidID so that btnEdit_Click can send it back with the update.
                    ds = bl.Edit_Lession(Request["id"].ToString());
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        hidID.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                        txtID.Text = ds.Tables[0].Rows[0]["课程代码"].ToString();
                        txtName.Text = ds.Tables[0].Rows[0]["课程名称"].ToString();
                        ddlDis.SelectedValue = ds.Tables[0].Rows[0]["所属专业代码"].ToString();
                        // ddlAsp is cut down to the record's own direction as its only item,
                        // replacing the list that Asp_DataBind built for the first major.
                        ddlAsp.Items.Clear();
                        ddlAsp.Items.Add(new ListItem(ds.Tables[0].Rows[0]["专业方向名称"].ToString(), ds.Tables[0].Rows[0]["专业方向代码"].ToString()));
                        ddl_Kechengleixing.SelectedValue = ds.Tables[0].Rows[0]["课程类型"].ToString();
                        ddl_Kechengshuxing.SelectedValue = ds.Tables[0].Rows[0]["课程属性"].ToString();
                        ddl_Kechengxingzhi.SelectedValue = ds.Tables[0].Rows[0]["课程性质"].ToString();
                        // ddlKecheng filled the four course lists in the first switch, so the
                        // stored values can be selected here.
                        ddlSKNJ.SelectedValue = ds.Tables[0].Rows[0]["授课年级"].ToString();
                    }
                    else
                    {
                        btnEdit.Visible = false;
                        alert("专业方向代码为：" + HttpUtility.JavaScriptStringEncode(Request["id"].ToString()) + "的相关信息不存在");
                    }
                    break;
                case "5":
                    ltrTitle.Text = "学生信息维护 >> 编辑学生信息";
                    ds = bl.Get_ClassCode(Request["id"].ToString());
                    txtID.ReadOnly = false; //词句修改班级代码可以修改， 学生学号不能修改
                    stuNo.ReadOnly = true;//学生学号不能修改
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        txtID.Text = ds.Tables[0].Rows[0]["班级代码"].ToString();
                        txtName.Text = ds.Tables[0].Rows[0]["班级名称"].ToString();
                        stuNo.Text = ds.Tables[0].Rows[0]["学生学号"].ToString();
                        stuName.Text = ds.Tables[0].Rows[0]["学生姓名"].ToString();
                        // ddlZhuanyefangxiang was filled with every direction by Asp_DataBind
                        // during Page_Load.
                        ddlZhuanyefangxiang.SelectedValue = ds.Tables[0].Rows[0]["DisciplineAspect"].ToString();
                    }
                    else
                    {
                        btnEdit.Visible = false;
                        alert("学生学号为：" + HttpUtility.JavaScriptStringEncode(Request["id"].ToString()) + "的相关信息不存在");
                    }
                    break;
                case "6":
                    ltrTitle.Text = "二级部门院系 >> 编辑二级部门院系信息";
                    ds = bl.Get_DepCode(Request["id"].ToString());
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        txtID.Text = ds.Tables[0].Rows[0]["部门代码"].ToString();
                        txtName.Text = ds.Tables[0].Rows[0]["部门名称"].ToString();
                    }
                    else
                    {
                        btnEdit.Visible = false;
                        alert("部门代码为：" + HttpUtility.JavaScriptStringEncode(Request["id"].ToString()) + "的相关信息不存在");
                    }
                    break;
                case "7":
                    ltrTitle.Text = "基地信息维护 >> 编辑基地信息";
                    ds = bl.Get_BaseCode(Request["id"].ToString());
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        txtID.Text = ds.Tables[0].Rows[0]["基地编号"].ToString();
                        txtName.Text = ds.Tables[0].Rows[0]["基地名称"].ToString();
                        ddlerjiyuanxi.SelectedValue = ds.Tables[0].Rows[0]["TwoDepartmentID"].ToString();
                    }
                    else
                    {
                        btnEdit.Visible = false;
                        alert("基地编号为：" + HttpUtility.JavaScriptStringEncode(Request["id"].ToString()) + "的相关信息不存在");
                    }
                    break;
            }
        }
        else
        {
            btnSave.Visible = true;
            btnEdit.Visible = false;
        }
    }

    /// <summary>
    /// 课程管理维护--课程类型下拉框
    /// </summary>
    private void ddlKecheng()
    {
        // Each of the four course lists comes from XiaLaLieBiaoBL.getListByTypes with a fixed
        // category name. Each list shows the Keys column and stores the Value column.
        XiaLaLieBiaoBL bl = new XiaLaLieBiaoBL();

        #region ddl_Kechengleixing 课程类型
        DataSet ds = bl.getListByTypes("开课设置课程类型"); ;
        ddl_Kechengleixing.Items.Clear();
        ddl_Kechengleixing.DataTextField = "Keys";
        ddl_Kechengleixing.DataValueField = "Value";
        ddl_Kechengleixing.DataSource = ds;
        ddl_Kechengleixing.DataBind();
        #endregion
        #region ddl_Kechengshuxing 课程属性
        DataSet ds2 = bl.getListByTypes("课程属性类别"); ;
        ddl_Kechengshuxing.Items.Clear();
        ddl_Kechengshuxing.DataTextField = "Keys";
        ddl_Kechengshuxing.DataValueField = "Value";
        ddl_Kechengshuxing.DataSource = ds2;
        ddl_Kechengshuxing.DataBind();
        #endregion
        #region ddl_Kechengxingzhi 课程性质
        DataSet ds3 = bl.getListByTypes("开课设置课程性质"); ;
        ddl_Kechengxingzhi.Items.Clear();
        ddl_Kechengxingzhi.DataTextField = "Keys";
        ddl_Kechengxingzhi.DataValueField = "Value";
        ddl_Kechengxingzhi.DataSource = ds3;
        ddl_Kechengxingzhi.DataBind();
        // An extra item "无" with an empty value is appended after binding, so the nature can be
        // left blank. Because it is added after binding, it always ends up last in the list.
        ddl_Kechengxingzhi.Items.Add(new ListItem("无", ""));
        #endregion
        #region ddlSKNJ 授课年级
        DataSet ds4 = bl.getListByTypes("校内专任教师授课情况授课年级"); ;
        ddlSKNJ.Items.Clear();
        ddlSKNJ.DataTextField = "Keys";
        ddlSKNJ.DataValueField = "Value";
        ddlSKNJ.DataSource = ds4;
        ddlSKNJ.DataBind();
        #endregion
    }
    public void getDDL()
    {
        // Fills the department list, which shows the second-level department name and stores the
        // department code. That code is saved as TwoDepartmentID for types 1, 2 and 7.
        ddlerjiyuanxi.Items.Clear();
        ddlerjiyuanxi.DataTextField = "二级部门院系名称";
        ddlerjiyuanxi.DataValueField = "部门代码";
        ddlerjiyuanxi.DataSource = new DA_TwoDepartemtDA().getAllBumenModel().Tables[0];
        ddlerjiyuanxi.DataBind();

    }
    /// <summary>
    /// 专业下拉框
    /// </summary>
    private void Dis_DataBind() //专业
    {
        // Builds ddlDis item by item from getZhuanyefangxiang2, with 专业名称 as the text and 专业代码 as
        // the value. When there are no rows, the list holds a single placeholder with the value
        // "-1", so it is never empty.
        ddlDis.Items.Clear();
        string Code = string.Empty;
        LANBEREX.DORTELOR.BL.DA_BaseManagerBL dis = new DA_BaseManagerBL();

        DataSet ds = null;


        ds = new DA_BaseManagerDA().getZhuanyefangxiang2();

        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ListItem dt = new ListItem();
                dt.Text = dr["专业名称"].ToString();
                dt.Value = dr["专业代码"].ToString();
                ddlDis.Items.Add(dt);
            }
        }
        else
        {
            ddlDis.Items.Add(new ListItem(" -- 请选择 -- ", "-1"));
        }
    }
    /// <summary>
    /// 专业方向下拉框
    /// </summary>
    private void Asp_DataBind()//专业方向
    {
        // ddlZhuanyefangxiang, which student records use, gets every direction. ddlAsp gets only
        // the directions of the major selected in ddlDis, or the "-1" placeholder when there are
        // none. ddlDis_SelectedIndexChanged also calls this method, so both lists are rebuilt, and
        // their selections reset, whenever the major changes.
        ddlAsp.Items.Clear();

        ddlZhuanyefangxiang.Items.Clear();
        ddlZhuanyefangxiang.DataTextField = "专业方向名称";
        ddlZhuanyefangxiang.DataValueField = "专业方向代码";
        ddlZhuanyefangxiang.DataSource = new DA_BaseManagerDA().getZhuanyefangxiang();
        ddlZhuanyefangxiang.DataBind();

        string Code = ddlDis.SelectedValue.ToString();
        LANBEREX.DORTELOR.BL.DA_BaseManagerBL ASP = new DA_BaseManagerBL();

        DataSet ds = null;

        // Code is the selected major, or "-1" when ddlDis holds only its placeholder.
        // Get_AspectByID is queried with that value in either case.
        ds = ASP.Get_AspectByID(Code);
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ListItem dt = new ListItem();
                dt.Text = dr["专业方向名称"].ToString();
                dt.Value = dr["专业方向代码"].ToString();
                ddlAsp.Items.Add(dt);
            }
        }
        else
        {
            ddlAsp.Items.Add(new ListItem(" -- 请选择 -- ", "-1"));
        }
    }
    protected void ddlDis_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Keeps ddlAsp in step with the chosen major.
        Asp_DataBind();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // SelectedItem is not null here, because the bind methods always leave at least one item
        // in ddlDis and ddlAsp. Did, Dname, Aid and Aname are read for every type, but only course
        // records use them.
        string Did = ddlDis.SelectedValue.Trim();
        string Dname = ddlDis.SelectedItem.Text;
        string Aid = ddlAsp.SelectedValue.Trim();
        string Aname = ddlAsp.SelectedItem.Text;
        string Zid = txtID.Text.Trim();
        string Zname = txtName.Text.Trim();

        LANBEREX.DORTELOR.BL.DA_BaseManagerBL DA = new DA_BaseManagerBL();

        LANBEREX.DORTELOR.Entity.Result result = null;
        // val also serves as the outcome flag. It keeps this exact text only when nothing has
        // failed, and the final comparison uses that to choose the success box.
        string val = "数据添加成功";
        switch (ViewState["type"].ToString())
        {
            #region 1
            case "1":
                try
                {
                    DA_Discipline model = new DA_Discipline();
                    model.DisciplineNo = Zid;
                    model.DisciplineName = Zname;
                    model.TwoDepartmentID = ddlerjiyuanxi.SelectedValue;
                    // Type 1 has no empty-field check. Any failed result is reported as a
                    // duplicate major code, whatever result.Message says.
                    result = DA.Add_Discipline(model);
                    if (!result.Success)
                    {
                        val = "数据提交失败-已经存在[" + Zid + "]专业代码";
                    }
                }
                catch (Exception error)
                {
                    // An exception from the business layer is caught and its message replaces val,
                    // which sends the outcome to the failure box.
                    val = error.Message;
                }
                break;
            #endregion 1
            #region 2
            case "2":
                try
                {
                    // An empty code or name shows an alert and returns before any save is
                    // attempted, so no MessageBox appears.
                    if (string.IsNullOrEmpty(Zid))
                    {
                        alert("请填写" + lab_TxtID.Text.Trim());
                        return;
                    }
                    if (string.IsNullOrEmpty(Zname))
                    {
                        alert("请填写" + lab_TxtName.Text.Trim());
                        return;
                    }

                    DA_Aspect model = new DA_Aspect();
                    model.AspectNo = Zid;
                    model.AspectName = Zname;
                    // The major code, major name and small category come from the hidden fields
                    // h_zhuanyedaima, h_zhuanyemingcheng and h_zhuanyexiaolei, not from the
                    // matching dropdowns. Only the big category is read from a dropdown,
                    // ddl_zhuanye_dalei.
                    model.DisciplineNo = h_zhuanyedaima.Value;
                    model.DisciplineName = h_zhuanyemingcheng.Value;
                    model.TwoDepartmentID = ddlerjiyuanxi.SelectedValue;
                    model.zhuanye_dalei = ddl_zhuanye_dalei.SelectedValue;
                    model.zhuanye_xiaolei = h_zhuanyexiaolei.Value;
                    result = DA.Add_Aspect(model);
                    if (!result.Success)
                    {
                        // Unlike types 1 and 7, these types report result.Message after the
                        // "数据提交失败-" prefix.
                        val = "数据提交失败-" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 2
            #region 3
            case "3":
                if (string.IsNullOrEmpty(Zid))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(Zname))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }

                try
                {
                    LANBEREX.DORTELOR.Entity.DA_LessionInfo model = new DA_LessionInfo();
                    model.LessionNo = Zid;
                    model.LessionName = Zname;
                    // The major and direction may still be the "-1" placeholders. Unlike
                    // btnEdit_Click, the add path does not check for them.
                    model.DisciplineNo = Did;
                    model.DisciplineName = Dname;
                    model.AspectNo = Aid;
                    model.AspectName = Aname;
                    model.kclx = ddl_Kechengleixing.SelectedValue;
                    model.kcsx = ddl_Kechengshuxing.SelectedValue;
                    model.kcxz = ddl_Kechengxingzhi.SelectedValue;
                    model.sknj = ddlSKNJ.SelectedValue;
                    result = DA.Add_Lession(model);
                    if (!result.Success)
                    {
                        val = "数据提交失败-" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 3
            #region 5
            case "5":
                if (string.IsNullOrEmpty(Zid))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(Zname))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }

                // Student records also require the student number and name, both checked after
                // trimming.
                if (string.IsNullOrEmpty(stuNo.Text.Trim()))
                {
                    alert("请填写学号");
                    return;
                }
                if (string.IsNullOrEmpty(stuName.Text.Trim()))
                {
                    alert("请填写姓名");
                    return;
                }
                try
                {
                    // The class code and name come from txtID and txtName, and the direction comes
                    // from ddlZhuanyefangxiang.
                    result = DA.Add_ClassCode(Zid, Zname, ddlZhuanyefangxiang.SelectedValue, stuNo.Text.Trim(), stuName.Text.Trim());
                    if (!result.Success)
                    {
                        val = "数据提交失败-" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;

            #endregion 5
            #region 6
            case "6":
                if (string.IsNullOrEmpty(Zid))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(Zname))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }
                try
                {
                    result = DA.Add_DepCode(Zid, Zname);
                    if (!result.Success)
                    {
                        val = "数据提交失败-" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 6
            #region 7
            case "7":
                if (string.IsNullOrEmpty(Zid))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(Zname))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }
                try
                {
                    // Base records save the selected department together with the code and name.
                    result = DA.Add_BaseCode(Zid, Zname, ddlerjiyuanxi.SelectedValue);
                    if (!result.Success)
                    {
                        // As with type 1, any failure is reported as an existing base number.
                        val = "数据提交失败-已经存在[" + Zid + "]基地编号";
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 7

        }
        // A type outside the switch leaves val unchanged, so the success box appears even though
        // no add method ran.
        if (val == "数据添加成功")
        {
            MessageBox.Show(this, val, AlertType.Success, "SaveCallBack");
        }
        else
        {
            MessageBox.Show(this, val);
        }

    }
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        // Reads the same fields as btnSave_Click. The key comes from txtID, which Page_Init made
        // read-only for every type except student records.
        string id = txtID.Text.Trim();
        string name = txtName.Text.Trim();
        string Did = ddlDis.SelectedValue.Trim();
        string Dname = ddlDis.SelectedItem.Text;
        string Aid = ddlAsp.SelectedValue.Trim();
        string Aname = ddlAsp.SelectedItem.Text;

        LANBEREX.DORTELOR.BL.DA_BaseManagerBL DA = new DA_BaseManagerBL();

        LANBEREX.DORTELOR.Entity.Result result = null;
        string val = "数据修改成功";
        switch (ViewState["type"].ToString())
        {
            #region 1
            case "1":
                try
                {
                    DA_Discipline model = new DA_Discipline();
                    model.DisciplineNo = id;
                    model.DisciplineName = name;
                    model.TwoDepartmentID = ddlerjiyuanxi.SelectedValue;
                    result = DA.Update_Discipline(model);
                    if (!result.Success)
                    {
                        // Update failures append result.Message directly after the prefix with no
                        // dash, unlike the add messages.
                        val = "数据提交失败" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 1
            #region 2
            case "2":
                try
                {
                    if (string.IsNullOrEmpty(id))
                    {
                        alert("请填写" + lab_TxtID.Text.Trim());
                        return;
                    }
                    if (string.IsNullOrEmpty(name))
                    {
                        alert("请填写" + lab_TxtName.Text.Trim());
                        return;
                    }
                    DA_Aspect model = new DA_Aspect();
                    model.AspectNo = id;
                    model.AspectName = name;
                    model.DisciplineNo = h_zhuanyedaima.Value;
                    model.DisciplineName = h_zhuanyemingcheng.Value;
                    model.TwoDepartmentID = ddlerjiyuanxi.SelectedValue;
                    model.zhuanye_dalei = ddl_zhuanye_dalei.SelectedValue;
                    model.zhuanye_xiaolei = h_zhuanyexiaolei.Value;
                    // Direction updates read the same hidden fields as the add path.
                    result = DA.Update_Aspect(model);
                    if (!result.Success)
                    {
                        val = "数据提交失败" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 2
            #region 3
            case "3":
                if (string.IsNullOrEmpty(id))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(name))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }
                // Course updates also reject the "-1" placeholders in the major and direction
                // lists.
                if ("-1".Equals(Did))
                {
                    alert("请选择所属专业");
                    return;
                }
                if ("-1".Equals(Aid))
                {
                    alert("请选择专业方向");
                    return;
                }
                try
                {
                    LANBEREX.DORTELOR.Entity.DA_LessionInfo model = new DA_LessionInfo();
                    // hidID carries the ID that Edit_Lession loaded, which identifies the row to
                    // update.
                    model.ID = hidID.Value;
                    model.LessionNo = id;
                    model.LessionName = name;
                    model.DisciplineNo = Did;
                    model.DisciplineName = Dname;
                    model.AspectNo = Aid;
                    model.AspectName = Aname;
                    model.kclx = ddl_Kechengleixing.SelectedValue;
                    model.kcsx = ddl_Kechengshuxing.SelectedValue;
                    model.kcxz = ddl_Kechengxingzhi.SelectedValue;
                    model.sknj = ddlSKNJ.SelectedValue;
                    result = DA.Update_Lession(model);
                    if (!result.Success)
                    {
                        val = "数据提交失败" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 3
            #region 5
            case "5":
                if (string.IsNullOrEmpty(id))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(name))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(stuNo.Text.Trim()))
                {
                    alert("请填写学号");
                    return;
                }
                if (string.IsNullOrEmpty(stuName.Text.Trim()))
                {
                    alert("请填写姓名");
                    return;
                }
                try
                {
                    // The student number box is read-only in edit mode, so the loaded number is
                    // sent back together with the class code and name, which may have changed.
                    result = DA.Update_ClassCode(id, name, ddlZhuanyefangxiang.SelectedValue, stuNo.Text.Trim(), stuName.Text.Trim());
                    if (!result.Success)
                    {
                        val = "数据提交失败" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 5
            #region 6
            case "6":
                if (string.IsNullOrEmpty(id))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(name))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }
                try
                {
                    result = DA.Update_DepCode(id, name);
                    if (!result.Success)
                    {
                        val = "数据提交失败" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 6
            #region 7
            case "7":
                if (string.IsNullOrEmpty(id))
                {
                    alert("请填写" + lab_TxtID.Text.Trim());
                    return;
                }
                if (string.IsNullOrEmpty(name))
                {
                    alert("请填写" + lab_TxtName.Text.Trim());
                    return;
                }
                try
                {
                    result = DA.Update_BaseCode(id, name, ddlerjiyuanxi.SelectedValue);
                    if (!result.Success)
                    {
                        val = "数据提交失败" + result.Message;
                    }
                }
                catch (Exception error)
                {
                    val = error.Message;
                }
                break;
            #endregion 7
        }
        // Success is judged the same way as in btnSave_Click, by comparing val against this
        // method's own starting text.
        if (val == "数据修改成功")
        {
            MessageBox.Show(this, val, AlertType.Success, "SaveCallBack");
        }
        else
        {
            MessageBox.Show(this, val);
        }

    }
    /// <summary>
    /// A static field, so a single value is shared by all requests. Page_Load and Page_Init write
    /// to it.
    /// </summary>
    protected static string viewtype = string.Empty;
    /// <summary>
    /// A per-instance TemplateBL used for the major catalogue queries in both the Ajax branch and
    /// Page_Init.
    /// </summary>
    LANBEREX.DORTELOR.BL.TemplateBL ta = new TemplateBL();
}
