/*
 * Edits one staff record in two modes, and both run only on a request that is not a postback. On
 * an AJAX request the posted form values are read into info and the placeholder text is removed.
 * The staff number is checked for a clash and the birth date for validity, then the record is
 * added or updated and a short text reply is written. On any other request the dropdowns are
 * filled from lookup lists. When the query string has an id, that record is preloaded into the
 * controls. The info field carries the data and also runs the methods that load, check and save
 * it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Newtonsoft.Json;
using LANBEREX.Common;
using log4net;
using LANBEREX.DORTELOR.DA;
using ExtendFunctions;
using LANBEREX.DORTELOR.BL;
using System.Data.SqlClient;
using Newtonsoft.Json.Converters;


public class teacher_usermanagerinfo_edit : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected global::System.Web.UI.WebControls.DropDownList ddl_bumen;

    protected global::System.Web.UI.HtmlControls.HtmlInputText jiaogonghao;

    protected global::System.Web.UI.HtmlControls.HtmlInputText xingming;

    protected global::System.Web.UI.HtmlControls.HtmlInputText chushengnianyue;

    protected global::System.Web.UI.WebControls.DropDownList ddl_minzu;

    protected global::System.Web.UI.WebControls.DropDownList ddl_xueli;

    protected global::System.Web.UI.WebControls.DropDownList ddl_xuewei;

    protected global::System.Web.UI.WebControls.DropDownList ddl_dengji;

    protected global::System.Web.UI.HtmlControls.HtmlInputText mingcheng;

    protected global::System.Web.UI.WebControls.DropDownList ddldm1;

    protected global::System.Web.UI.WebControls.DropDownList ddldm2;

    protected global::System.Web.UI.WebControls.DropDownList ddldm3;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// bm is used only to load the department list. info is the record passed to adduserinfo and
    /// updateuserinfo, and it is also the object whose methods are called.
    /// </summary>
    LANBEREX.DORTELOR.DA.DA_BaseManagerDA bm = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA();
    /// <summary>
    /// foreid and sex are filled only in edit mode. As protected fields, the page markup can read
    /// them, and sex has no server control of its own in this class.
    /// </summary>
    protected string foreid = string.Empty;
    LANBEREX.DORTELOR.DA.usermanagerinfo info = new LANBEREX.DORTELOR.DA.usermanagerinfo();
    protected string sex = string.Empty;

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            // The AJAX branch is inside the !IsPostBack check, so it answers only requests that
            // are not postbacks. Each of its paths ends the response before any dropdown binding.
            if (CommonTent.IsAjaxRequest()) {
                //开始赋值
                info.id = CommonTent.RequestForm("ID");
                info.bumen = CommonTent.RequestForm("bumen");
                info.jiaogonghao = CommonTent.RequestForm("jiaogonghao");
                info.xingming = CommonTent.RequestForm("xingming");
                info.sex = CommonTent.RequestForm("sex");
                info.chushengnianyue = CommonTent.RequestForm("chushengnianyue");
                info.minzu = CommonTent.RequestForm("minzu");
                info.xueli = CommonTent.RequestForm("xueli");
                // Only the degree and the three specialty fields remove the placeholder, because
                // those lists are built below with a leading placeholder row. For example, an
                // unchosen degree posted as "--请选择--" is saved as an empty string.
                info.xuewei = CommonTent.RequestForm("xuewei").Replace("--请选择--", "");
                info.dengji = CommonTent.RequestForm("dengji");
                info.mingcheng = CommonTent.RequestForm("mingcheng");
                // The specialty codes also remove the text "null", so a null or unchosen selection
                // becomes an empty string.
                info.行政所属专业代码主要 = CommonTent.RequestForm("ddldm1").Replace("null", "").Replace("--请选择--", "");
                info.行政所属专业名称主要 = CommonTent.RequestForm("ddlmc1").Replace("--请选择--", "");
                info.行政所属专业代码次要 = CommonTent.RequestForm("ddldm2").Replace("null", "").Replace("--请选择--", "");
                info.行政所属专业名称次要 = CommonTent.RequestForm("ddlmc2").Replace("--请选择--", "");
                info.行政所属专业代码其他 = CommonTent.RequestForm("ddldm3").Replace("null", "").Replace("--请选择--", "");
                info.行政所属专业名称其他 = CommonTent.RequestForm("ddlmc3").Replace("--请选择--", "");
                // The staff number is passed together with info.id. Any positive result is treated
                // as a clash, and the request ends with a message before the date check and the
                // save.
                int id2 = info.getjiaogonghao(info.jiaogonghao, info.id);
                if (id2 > 0) {
                    Response.Write("教工号已经存在");
                    // Response.End stops the request here, so the save below does not run after a
                    // failed check.
                    Response.End();
                }

                // IsYearBirth validates the posted birth date string; a false result ends the
                // request the same way as a clash.
                bool ret = new StringHelper().IsYearBirth(info.chushengnianyue);
                if (ret == false) {
                    Response.Write("出生年月日不符合规定");
                    Response.End();
                }

                //保存
                if (string.IsNullOrEmpty(info.id)) {
                    // An empty ID means a new record, so it is added and the reply is "1".
                    // Otherwise the record is updated and the reply is "2".
                    info.adduserinfo(info);
                    Response.Write("1");
                    Response.End();
                    return;
                }

                info.updateuserinfo(info);
                Response.Write("2");
                Response.End();
                return;
            }

            //绑定部门信息
            DataSet ds = bm.Get_DepCode();
            ddl_bumen.DataSource = ds;
            ddl_bumen.DataTextField = "部门名称";
            ddl_bumen.DataValueField = "部门名称";
            ddl_bumen.DataBind();
            //绑定民族下拉列表
            DataSet ds2 = new LANBEREX.DORTELOR.DA.XiaLaLieBiao().getListByTypes("民族");
            ddl_minzu.DataSource = ds2;
            ddl_minzu.DataTextField = "Value";
            ddl_minzu.DataValueField = "Value";
            ddl_minzu.DataBind();
            //绑定校内兼课学历下拉列表
            DataSet ds3 = new LANBEREX.DORTELOR.DA.XiaLaLieBiao().getListByTypes("校内兼课学历");
            ddl_xueli.DataSource = ds3;
            ddl_xueli.DataTextField = "Value";
            ddl_xueli.DataValueField = "Value";
            ddl_xueli.DataBind();
            //绑定校内兼课学位下拉列表
            DataSet ds4 = new LANBEREX.DORTELOR.DA.XiaLaLieBiao().getListByTypes("校内兼课学位");
            // The degree list is copied into a new table that starts with a placeholder row. When
            // ExtendFunc.Validy returns false, the dropdown is left unbound.
            if (ExtendFunc.Validy(ds4) == true) {
                DataTable dt = new DataTable();
                dt.Columns.Add("Value");
                DataRow dr = dt.NewRow();
                dr["Value"] = "--请选择--";
                dt.Rows.Add(dr);
                foreach (DataRow dr1 in ds4.Tables[0].Rows) {
                    DataRow id = dt.NewRow();
                    id["Value"] = ExtendFunc.SafeToString(dr1["Value"], "");
                    dt.Rows.Add(id);
                }

                ddl_xuewei.DataSource = dt;
                ddl_xuewei.DataTextField = "Value";
                ddl_xuewei.DataValueField = "Value";
                ddl_xuewei.DataBind();
            }

            //绑定专业职务等级
            DataSet ds5 = new LANBEREX.DORTELOR.DA.XiaLaLieBiao().getListByTypes("专业技术职务等级");
            ddl_dengji.DataSource = ds5;
            ddl_dengji.DataTextField = "Value";
            ddl_dengji.DataValueField = "Value";
            ddl_dengji.DataBind();
            DA_BaseManagerBL bl1 = new DA_BaseManagerBL();
            //专业
            DataSet ds6 = bl1.getdistinctaspect();
            DataTable dt1 = new DataTable();
            if (ExtendFunc.Validy(ds6) == true) {
                dt1.Columns.Add("所属专业名称");
                dt1.Columns.Add("所属专业代码");
                DataRow id = dt1.NewRow();
                id["所属专业名称"] = "--请选择--";
                id["所属专业代码"] = "--请选择--";
                dt1.Rows.Add(id);
                foreach (DataRow id1 in ds6.Tables[0].Rows) {
                    DataRow dr = dt1.NewRow();
                    dr["所属专业名称"] = ExtendFunc.SafeToString(id1["所属专业名称"], "");
                    dr["所属专业代码"] = ExtendFunc.SafeToString(id1["所属专业代码"], "");
                    dt1.Rows.Add(dr);
                }

                ddldm1.DataSource = dt1;
                ddldm1.DataTextField = "所属专业名称";
                ddldm1.DataValueField = "所属专业代码";
                ddldm1.DataBind();
                ddldm2.DataSource = dt1;
                ddldm2.DataTextField = "所属专业名称";
                ddldm2.DataValueField = "所属专业代码";
                ddldm2.DataBind();
                ddldm3.DataSource = dt1;
                ddldm3.DataTextField = "所属专业名称";
                ddldm3.DataValueField = "所属专业代码";
                ddldm3.DataBind();
            }

            // Edit mode reads only the first returned row. Each dropdown is preselected by its
            // stored value, so the stored text has to match an item's value.
            string id3 = CommonTent.RequestQuery("id");
            if (string.IsNullOrEmpty(id3) == false) {
                foreid = id3;
                DataSet ds7 = info.getlistbyid(id3);
                if (ds7.Tables[0].Rows.Count > 0) {
                    ddl_bumen.SelectedValue = ds7.Tables[0].Rows[0]["所属系部"].ToString();
                    jiaogonghao.Value = ds7.Tables[0].Rows[0]["教工号"].ToString();
                    xingming.Value = ds7.Tables[0].Rows[0]["姓名"].ToString();
                    chushengnianyue.Value = ds7.Tables[0].Rows[0]["出生年月"].ToString();
                    ddl_minzu.SelectedValue = ds7.Tables[0].Rows[0]["民族"].ToString();
                    ddl_xueli.SelectedValue = ds7.Tables[0].Rows[0]["学历"].ToString();
                    ddl_xuewei.SelectedValue = ds7.Tables[0].Rows[0]["学位"].ToString();
                    ddl_dengji.SelectedValue = ds7.Tables[0].Rows[0]["专业技术职务等级"].ToString();
                    mingcheng.Value = ds7.Tables[0].Rows[0]["专业技术职务名称"].ToString();
                    // Sex is not set on a control here; it is kept in the sex field instead.
                    sex = ds7.Tables[0].Rows[0]["性别"].ToString();
                    // The specialty dropdowns are matched by stored code, because their value
                    // field is the code column bound above.
                    ddldm1.SelectedValue = ds7.Tables[0].Rows[0]["行政所属专业代码主要"].ToString();
                    ddldm2.SelectedValue = ds7.Tables[0].Rows[0]["行政所属专业代码次要"].ToString();
                    ddldm3.SelectedValue = ds7.Tables[0].Rows[0]["行政所属专业代码其他"].ToString();
                }
            }
        }
    }

    /// <summary>
    /// These are typed accessors that cast the context's profile and application instance, so those
    /// objects must be of these types.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
