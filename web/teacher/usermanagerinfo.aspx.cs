/*
 * Shows the personnel table in pages, answers AJAX requests for search, delete and delete-all, and
 * offers a template and a full Excel export. The first non-AJAX load binds page one to rplist.
 * AJAX requests pick an action by the posted flag and end the response. The shared TemplateDA
 * field T serves both the paged listing and the export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.Common;
using LANBEREX.DORTELOR.DA;

public partial class teacher_usermanagerinfo : System.Web.UI.Page
{
    TemplateDA T = new TemplateDA();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing or non-integer pageSize setting makes Parse throw.
            int PageSize = Int32.Parse(Utils.getConfigValue("pageSize"));
            int permissionId = 0;
            // The AJAX branch always returns before the repeater binding below.
            if (CommonTent.IsAjaxRequest())//如果上传的AJAX请求
            {
                string flag = CommonTent.RequestForm("flag");
                switch (flag)
                {
                    case "getlist":
                        int pagindex = int.Parse(CommonTent.RequestForm("pageindex"));
                        string searchName = CommonTent.RequestForm("searchname");
                        // The "1=1" base lets optional conditions be appended with " and ".
                        string searchItem = "1=1";
                        List<SqlParameter> list_param = new List<SqlParameter>();
                        if (!string.IsNullOrEmpty(searchName))
                        {
                            searchItem += " and (([所属系部] like @search) or ( [教工号] like @search)  or ([姓名] like @search))";
                            // The search text is passed as a parameter wrapped in wildcards, so
                            // "li" becomes "%li%" and is matched against department, staff number
                            // or name.
                            list_param.Add(new SqlParameter("@search", "%" + searchName + "%"));
                        }
                        DataSet ds = T.P_GetRecordByPage("人员基本情况信息表", "ID", PageSize, pagindex, 1, searchItem, list_param.ToArray(),
                                ref permissionId);
                        // Only the first table of the result set is serialized for the client.
                        string result = ConvertJson.ToJson(ds.Tables[0]);
                        Response.Write(result);
                        Response.End();
                        break;
                    case "delete":
                        string foreignid = CommonTent.RequestForm("foreignid");
                        LANBEREX.DORTELOR.DA.usermanagerinfo deluser = new LANBEREX.DORTELOR.DA.usermanagerinfo();
                        deluser.deleteuserinfo(foreignid);
                        // The client receives "1" once the delete call returns.
                        Response.Write("1");
                        Response.End();
                        break;
                    case "deleteall":
                        LANBEREX.DORTELOR.DA.usermanagerinfo deleteall = new LANBEREX.DORTELOR.DA.usermanagerinfo();
                        deleteall.deletealluserinfo();
                        Response.Write("1");
                        Response.End();
                        break;
                }
                // An unknown or empty flag writes nothing and skips the binding.
                return;
            }
            int pageindex = 1;
            // The first non-AJAX view shows page one with no filter and an empty parameter array.
            DataSet ds_single = T.P_GetRecordByPage("人员基本情况信息表", "ID", PageSize, pageindex, 1,
                   " 1=1 ", new System.Data.SqlClient.SqlParameter[0], ref permissionId);

            rplist.DataSource = ds_single;
            rplist.DataBind();
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // The download only redirects to a static template file.
        Response.Redirect("/Template/人员基本情况信息表.xls");
    }
    protected void btnImport_Click(object sender, EventArgs e)
    {
        int permissionId = 0;
        // A page size of 1000000 on page 1 fetches every row up to that count in one page.
        DataSet ds = T.P_GetRecordByPage("人员基本情况信息表", "ID", 1000000, 1, 1,
                   " 1=1 ", new System.Data.SqlClient.SqlParameter[0], ref permissionId);
        string DownLoadPath = "/ExcelTemplate/Down/";
        // The export is written under the parent folder of this page's directory.
        string path = Server.MapPath("../").ToString();
        List<LANBEREX.DORTELOR.Entity.ExcelTable> list = new List<LANBEREX.DORTELOR.Entity.ExcelTable>();
        list.Add(new LANBEREX.DORTELOR.Entity.ExcelTable(2, 1, ds.Tables[0]));
        ExcelHelper.ExportExcelData(path, "人员基本情况信息表", list, "人员基本情况信息表");
        string filePaths = DownLoadPath + "人员基本情况信息表.xls";
        DownLoad downloadfile = new DownLoad(this);
        // Sends the exported workbook under its file name from the download virtual path.
        downloadfile.DownLoadFile2("人员基本情况信息表.xls", filePaths);
    }

}
