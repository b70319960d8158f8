/*
 * Runs the batch upload, download and clear screens for base data, chosen by the type query value
 * (1 to 7), with a status value that splits type 4 into collection staff (0) and audit staff (1).
 * On first load Page_Init sets the heading and template link. For some types updateUserImportExcel
 * first writes current lookup tables (departments, roles, major directions) into sheets of the
 * matching template workbook, so a downloaded template carries up-to-date codes. btnSave_Click
 * saves the uploaded .xls under UpLoad with a unique name and imports it. Type 4 rows are checked
 * and inserted here one by one, and if any row fails, every user inserted in that run is deleted
 * again. Other types go to DA_BaseManagerBL.Import_ItemExecl, whose "message@ids" result drives
 * the same kind of rollback through deleteauthouritybyid. The remaining handlers export current
 * data, clear data, build the 2015 major-code workbook and navigate back to the list pages.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Text;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.DA;
using LANBEREX.Common;

public partial class teacher_DA_BaseInfoManeger_Batch : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on the first request; a postback leaves the labels and templates as they were
        // rendered.
        if (!IsPostBack)
        {
            if (Request["type"] != null)
            {
                Page_Init(Request["type"].ToString());
            }
            else
            {
                // Without a type there is nothing to show, so the user is sent back to the menu.
                Response.Redirect("menu.aspx?t=3");
            }
        }
    }

    /// <summary>
    /// Refreshes lookup sheets inside the template files on the server before they are offered for
    /// download; types 3 and 6 have no case here, so their templates are never touched.
    /// </summary>
    protected void updateUserImportExcel(string type)
    {
        try
        {
            switch (type)
            {
                case "1":
                    string filePath1 = Server.MapPath("../Template/专业信息批量维护.xls");
                    // The department list is read from the first table of getAllBumenModel and
                    // written into the department sheet of the major template.
                    DataTable dt1 = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel().Tables[0];
                    ExcelHelper.ExportRoleData(filePath1, "二级部门院系", dt1);
                    break;
                case "2":
                    string filePath2 = Server.MapPath("../Template/专业方向批量维护.xls");
                    DataTable dt2 = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel().Tables[0];
                    ExcelHelper.ExportRoleData(filePath2, "二级部门院系", dt2);
                    break;
                case "4":
                    // Status values other than "0" and "1", including a missing status, write
                    // nothing.
                    string _status = Request.Params["status"];
                    if (_status == "0")   //采集人员信息批量维护
                    {
                        string filePath5 = Server.MapPath("../Template/采集人员信息批量维护.xls");
                        DataTable dt5 = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().getRoleTable();
                        ExcelHelper.ExportRoleData(filePath5, "角色-附件", dt5);
                        // A second write into the same workbook, so the collection-staff template
                        // ends up with both a role sheet and a department sheet.
                        DataTable dt9 = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel().Tables[0];
                        ExcelHelper.ExportRoleData(filePath5, "二级部门院系", dt9);
                    }
                    else if (_status == "1")     //审核人员信息批量维护
                    {
                        string filePath = Server.MapPath("../Template/审核人员信息批量维护.xls");
                        DataTable dt = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().getRoleTable();
                        ExcelHelper.ExportRoleData(filePath, "角色-附件", dt);
                        DataTable dt6 = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel().Tables[0];
                        ExcelHelper.ExportRoleData(filePath, "二级部门院系", dt6);
                    }
                    break;
                case "5":            //学生信息批量维护
                    string filePath7 = Server.MapPath("../Template/学生信息批量维护.xls");
                    DataTable dt7 = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().getZhuanyefangxiang();
                    ExcelHelper.ExportRoleData(filePath7, "专业方向代码", dt7);
                    break;
                case "7":            //基地信息批量维护
                    string filePath10 = Server.MapPath("../Template/基地信息批量维护.xls");
                    DataTable dt10 = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getAllBumenModel().Tables[0];
                    ExcelHelper.ExportRoleData(filePath10, "二级部门院系", dt10);
                    break;
                default:
                    break;
            }

        }
        catch (Exception ex)
        {
            // Backslashes and double quotes are escaped so the exception text cannot break the
            // script string that alert builds.
            alert(ex.Message.Replace("\\", "\\\\").Replace("\"", "\\\""));
        }
    }
    /// <summary>
    /// Called from Page_Load with the query type; it sets the heading, template link text and URL,
    /// and for types 1, 2, 4, 5 and 7 it refreshes the template first. An unknown type leaves every
    /// control as the markup defined it.
    /// </summary>
    public void Page_Init(string type)
    {
        switch (type)
        {
            case "1":
                updateUserImportExcel("1");
                ltrTitle.Text = "专业代码维护";
                hl_Template.Text = "专业信息批量维护模版下载";
                hl_Template.NavigateUrl = "../Template/专业信息批量维护.xls";
                break;
            case "2":
                ltrTitle.Text = "专业及专业方向维护";
                updateUserImportExcel("2");
                hl_Template.Text = "专业及专业方向维护批量维护模版下载";
                // LinkButton2, the 2015 major-code export, is made visible only for type 2.
                LinkButton2.Visible = true;
                hl_Template.NavigateUrl = "../Template/专业方向批量维护.xls";
                break;
            case "3":
                ltrTitle.Text = "课程代码维护";
                hl_Template.Text = "课程信息批量维护模版下载";
                hl_Template.NavigateUrl = "../Template/课程信息批量维护.xls";
                break;
            case "4":
                updateUserImportExcel("4");
                // Any status other than "0", even a missing one, shows the audit-staff labels and
                // link.
                string status = Request.Params["status"];
                if (status == "0")
                {
                    ltrTitle.Text = "采集人员信息维护";
                    hl_Template.Text = "采集人员信息批量维护模版下载";
                    hl_Template.NavigateUrl = "../Template/采集人员信息批量维护.xls";
                }
                else
                {
                    ltrTitle.Text = "审核人员信息维护";
                    hl_Template.Text = "审核人员信息批量维护模版下载";
                    hl_Template.NavigateUrl = "../Template/审核人员信息批量维护.xls";
                }
                break;
            case "5":
                updateUserImportExcel("5");
                ltrTitle.Text = "学生信息维护";
                hl_Template.Text = "学生信息批量维护模版下载";
                hl_Template.NavigateUrl = "../Template/学生信息批量维护.xls";
                break;
            case "6":
                ltrTitle.Text = "部门信息维护";
                hl_Template.Text = "部门信息批量维护模版下载";
                hl_Template.NavigateUrl = "../Template/部门信息批量维护.xls";
                break;
            case "7":
                updateUserImportExcel("7");
                ltrTitle.Text = "基地编码维护";
                hl_Template.Text = "基地信息批量维护模版下载";
                hl_Template.NavigateUrl = "../Template/基地信息批量维护.xls";
                break;
            default:
                break;
        }
    }
    #region 参数
    /// <summary>
    /// Imports the uploaded workbook for the current type; every path that saved a file deletes it
    /// again before returning or on exception.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string tpath = string.Empty;
        try
        {
            string result = string.Empty;
            string iname = fu_Files.PostedFile.FileName.Trim();
            // An empty FileName means no file was chosen in the upload control.
            if (iname == "")
            {
                alert("请选择文件!");
                return;
            }
            // Uploads go to an UpLoad folder under the site root, created on demand.
            tpath = Server.MapPath("../") + "UpLoad/";
            if (!Directory.Exists(tpath))
            {
                Directory.CreateDirectory(tpath);
            }
            string tablename_db = string.Empty;
            string primarykey = string.Empty;
            // The check is case-sensitive and exact, so names ending in ".XLS" or ".xlsx" fall
            // through to the "choose a suitable Excel file" message.
            if (iname.Length >= 1 && iname.EndsWith(".xls"))
            {

                DirectoryInfo Dir = new DirectoryInfo(tpath);
                if (!Dir.Exists)
                {
                    Dir.Create();
                }
                // Get_ExeclName gives each upload its own name, so two uploads never overwrite
                // each other's file.
                tpath = tpath + Get_ExeclName();
                try
                {
                    // If saving fails, the escaped message is alerted and the import stops before
                    // anything is read.
                    fu_Files.PostedFile.SaveAs(tpath);
                }
                catch (Exception ex)
                {
                    alert(ex.Message.Replace("\\", "\\\\").Replace("\"", "\\\""));
                    return;
                }
                DA_BaseManagerBL basebll = new DA_BaseManagerBL();
                DA_TwoDepartemtBL twoDt = new DA_TwoDepartemtBL();
                if (Request["type"].ToString() == "4")
                {
                    #region 如果是导入用户类型
                    // Reads the saved workbook into a table; each data row is then handled by
                    // column position, not by header name.
                    DataTable dt = ExcelHelper.Import(tpath);
                    string loginnames = "";
                    tablename_db = "user";
                    primarykey = "loginname";
                    string _status = Request.Params["status"];
                    StringBuilder strerrmsg = new StringBuilder();
                    StringBuilder strmsg = new StringBuilder();
                    if (_status == "0") //采集人员
                    {
                        #region  采集人员不需要赋值
                        // Collection staff layout: column 0 name, 1 login name, 2 role id, 3
                        // phone, 4 department.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The name only has newlines and tabs removed; the other columns go
                            // through StringPlus.Zhuanghangfu.
                            string _username = dt.Rows[i][0].ToString().Replace("\n", "").Replace("\t", "");
                            string _loginname = StringPlus.Zhuanghangfu(dt.Rows[i][1].ToString());
                            string _roleid = StringPlus.Zhuanghangfu(dt.Rows[i][2].ToString());
                            string _phone = StringPlus.Zhuanghangfu(dt.Rows[i][3].ToString());
                            string _email = StringPlus.Zhuanghangfu(dt.Rows[i][3].ToString());
                            string _organByid = StringPlus.Zhuanghangfu(dt.Rows[i][4].ToString());
                            // Every imported collection user gets the same fixed value "2" for
                            // this field.
                            string _mypage = "2";

                            try
                            {
                                // The department text must map to an id through getIDByBumen,
                                // otherwise the row is reported and skipped.
                                if (string.IsNullOrEmpty(twoDt.getIDByBumen(_organByid)))
                                {
                                    strerrmsg.Append("第" + (i + 1) + "行二级部门院系不存在；");
                                    continue;
                                }
                                // A non-numeric role id makes int.Parse throw; the catch below
                                // reports it as a format error for the row.
                                LANBEREX.DORTELOR.Entity.DA_Authority author = new LANBEREX.DORTELOR.DA.DA_Authority().GetModel(int.Parse(_roleid));
                                if (author != null)
                                {
                                    new DA_BaseManagerDA().ImportUserInfo(_username, _loginname, int.Parse(_roleid).ToString(), _phone, _organByid, _email,_mypage);
                                    // Each inserted login name is remembered with a trailing comma
                                    // so it can be deleted again if another row fails.
                                    strmsg.Append(_loginname + ",");
                                }
                                else
                                {
                                    strerrmsg.Append("第" + (i + 1) + "行角色编号不存在；");
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {

                                // Row numbers count data rows from 1, so i = 0 is reported as row
                                // 1.
                                strerrmsg.Append("第" + (i + 1) + "行数据格式有误；");
                                continue;
                            }
                        }
                        // Any row error undoes the whole run: for example, if rows 1 and 3 insert
                        // but row 2 has an unknown department, the logins from rows 1 and 3 are
                        // deleted and only the row 2 message is shown.
                        if (!string.IsNullOrEmpty(strerrmsg.ToString()))
                        {
                            loginnames = strmsg.ToString();
                            if (!string.IsNullOrEmpty(loginnames))
                            {
                                // The trailing comma leaves an empty last element after Split,
                                // which the IsNullOrEmpty check below skips.
                                foreach (string loginname in loginnames.Split(','))
                                {
                                    result = StringPlus.Zhuanghangfu(loginname);
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        new DA_BaseManagerDA().Del_usersbyloginname(result);
                                    }
                                }
                            }
                            MessageBox.Show(this,strerrmsg.ToString());
                        }
                        else
                        {
                            MessageBox.Show(this, "数据导入成功");
                            // A clean run deletes the upload and returns here, so it never reaches
                            // the generic result handling further down.
                            File.Delete(tpath);
                            return;
                        }
                        #endregion
                    }

                    // Audit staff layout: column 0 name, 1 login name, 2 audit level text, 3
                    // department (used for level two), 4 role (used for level one).
                    if (_status == "1") //审核人员
                    {
                        #region 审核人员需要判断审核等级
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string _username = dt.Rows[i][0].ToString().Replace("\n", "").Replace("\t", "");
                            string _loginname = StringPlus.Zhuanghangfu(dt.Rows[i][1].ToString());
                            string _third_audit_state = StringPlus.Zhuanghangfu(dt.Rows[i][2].ToString());
                            string _roleid = string.Empty;
                            string _organByid = string.Empty;
                            // All of name, login name and level must be filled, otherwise the row
                            // is reported as incomplete.
                            if (!string.IsNullOrEmpty(_username) && !string.IsNullOrEmpty(_loginname) && !string.IsNullOrEmpty(_third_audit_state))
                            {
                                // The level text is replaced by "1" or "2" before the insert; any
                                // other text is passed through unchanged.
                                if (_third_audit_state == "一级审核")
                                {
                                    _roleid = StringPlus.Zhuanghangfu(dt.Rows[i][4].ToString());
                                    // A level-one row needs a role that IsGZJG accepts; a
                                    // level-two row needs a department that getIDByBumen resolves.
                                    if (!twoDt.IsGZJG(_roleid))
                                    {
                                        strerrmsg.Append("第" + (i + 1) + "行角色名称不存在；");
                                        continue;
                                    }
                                    if (string.IsNullOrEmpty(_roleid))
                                    {
                                        loginnames += _username + ",";
                                        break;
                                    }
                                    _third_audit_state = "1";
                                }
                                else if (_third_audit_state == "二级审核")
                                {
                                    _organByid = StringPlus.Zhuanghangfu(dt.Rows[i][3].ToString());
                                    if (string.IsNullOrEmpty(twoDt.getIDByBumen(_organByid)))
                                    {
                                        strerrmsg.Append("第" + (i + 1) + "行二级部门院系不存在；");
                                        continue;
                                    }
                                    if (string.IsNullOrEmpty(_organByid))
                                    {
                                        loginnames += _username + ",";
                                        break;
                                    }
                                    _third_audit_state = "2";
                                }
                                try
                                {
                                    // Any exception from the insert is reported as a duplicate
                                    // row, and the row is not added to the rollback list.
                                    new DA_BaseManagerDA().ImportSHUserInfo(_username, _loginname, _third_audit_state, _organByid, _roleid);//结果
                                    strmsg.Append(_loginname + ",");
                                }
                                catch (Exception ex)
                                {
                                    strerrmsg.Append("第" + (i + 1) + "行数据重复；");
                                    continue;
                                }
                            }
                            else
                            {
                                strerrmsg.Append("请检查" + (i + 1) + "行数据是否填写完整；");
                                continue;
                            }
                        }
                        // Same all-or-nothing rollback as for collection staff: one bad row
                        // deletes every login inserted in this run.
                        if (!string.IsNullOrEmpty(strerrmsg.ToString()))
                        {
                            loginnames = strmsg.ToString();
                            if (!string.IsNullOrEmpty(loginnames))
                            {
                                foreach (string loginname in loginnames.Split(','))
                                {
                                    result = StringPlus.Zhuanghangfu(loginname);
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        new DA_BaseManagerDA().Del_usersbyloginname(result);
                                    }
                                }
                            }
                            MessageBox.Show(this, strerrmsg.ToString());
                        }
                        else
                        {
                            MessageBox.Show(this, "数据导入成功");
                            File.Delete(tpath);
                            return;
                        }
                        #endregion
                    }
                    // Reached after a failed audit or collection run, or when status is neither
                    // value; the upload is removed and the generic result handling is skipped.
                    File.Delete(tpath);
                    return;
                    #endregion
                }
                #region 导入其他
                else if (Request["type"].ToString() == "1" || Request["type"].ToString() == "5"
                    || Request["type"].ToString() == "6" || Request["type"].ToString() == "7")
                {
                    //专业 学生班级 部分代码 
                    DataTable dt = ExcelHelper.Import(tpath);
                    // Types 1, 5, 6 and 7 pass an already-read DataTable to Import_ItemExecl,
                    // while the branch below passes the file path instead.
                    result = basebll.Import_ItemExecl(Request["type"].ToString(), dt);
                    // The table name and key column chosen here are what deleteauthouritybyid uses
                    // to remove rows from a partly failed import.
                    switch (Request["type"].ToString())
                    {
                        case "1":
                            tablename_db = "DA_DisciplineInfo"; primarykey = "专业代码"; break;
                        case "5":
                            tablename_db = "班级代码"; primarykey = "班级代码"; break;
                        case "6":
                            tablename_db = "部门代码"; primarykey = "部门代码"; break;
                        case "7":
                            tablename_db = "DA_BaseCode"; primarykey = "基地编号"; break;

                    }

                }
                #endregion
                else
                {
                    result = basebll.Import_ItemExecl(Request["type"].ToString(), tpath);
                    switch (Request["type"].ToString())
                    {
                        case "1":
                            tablename_db = "DA_DisciplineInfo"; primarykey = "专业代码"; break;
                        case "2":
                            tablename_db = "DA_DisciplineAspect"; primarykey = "专业方向代码"; break;
                        case "3":
                            tablename_db = "DA_LessionInfo"; primarykey = "ID"; break;
                        case "4":
                            tablename_db = "User"; primarykey = "UserID"; break;
                    }
                }
                if (iname.Length >= 1 && iname.EndsWith(".xls"))
                {
                    // The upload is deleted as soon as the import has read it, before its result
                    // is inspected.
                    File.Delete(tpath);
                }
                // The result is expected as "message@ids". For example, "Row 3 bad@A01,A02,"
                // splits into two parts; the last comma is removed, A01 and A02 are deleted by
                // key, and the message is shown. An empty message with empty ids means a template
                // error, an empty message with ids means success, and any other number of parts is
                // a template error.
                string[] results = result.Split('@');
                if (results.Length == 2)
                {
                    if (!string.IsNullOrEmpty(results[0].ToString()))
                    {
                        string _UserID = results[1].ToString();
                        if (!string.IsNullOrEmpty(_UserID))
                        {
                            string aut = StringPlus.DelLastChar(_UserID, ",");
                            new DA_BaseManagerDA().deleteauthouritybyid(tablename_db, primarykey, aut);
                        }
                        MessageBox.Show(this, results[0].ToString());
                    }
                    else if (string.IsNullOrEmpty(results[0].ToString()) && string.IsNullOrEmpty(results[1].ToString()))
                    {
                        MessageBox.Show(this, "模板错误请检查模板");
                    }
                    else
                    {
                        MessageBox.Show(this, "数据导入成功");
                    }
                }
                else
                {
                    MessageBox.Show(this, "模板错误请检查模板");
                }
            }
            else
            {
                MessageBox.Show(this, "请选择合适的EXCEL表格");
            }
        }
        catch (Exception ex)
        {
            // Any failure that was not caught earlier removes the saved upload, if there is one,
            // and shows the exception text as a template error.
            if (File.Exists(tpath))
            {
                File.Delete(tpath);
            }
            MessageBox.Show(this, "模板错误请检查模板-" + ex.Message);

        }
    }
    /// <summary>
    /// Joins year, month, day, hour, minute and second without zero padding, then adds a 32-digit
    /// Guid in "N" format, so uniqueness rests on the Guid part.
    /// </summary>
    private string Get_ExeclName()
    {
        string execlname;
        execlname = DateTime.Now.Year.ToString();
        execlname += System.DateTime.Now.Month.ToString();
        execlname += System.DateTime.Now.Day.ToString();
        execlname += System.DateTime.Now.Hour.ToString();
        execlname += System.DateTime.Now.Minute.ToString();
        execlname += System.DateTime.Now.Second.ToString();
        execlname += Guid.NewGuid().ToString("N") + ".xls";
        return execlname;
    }
    protected void btnClearData_Click(object sender, EventArgs e)
    {
        // Clears data for the current type and, for type 4, the status; the outcome or its error
        // message is alerted.
        Result re = new DA_BaseManagerDA().Clear_Manager(Request["type"].ToString(), Request.Params["status"]);
        if (re.Success)
        {
            alert("操作成功");
        }
        else
        {
            alert("操作失败-" + re.Message);
        }
    }
    #endregion
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        DownExcel(Request["type"].ToString());
    }
    /// <summary>
    /// Sends the current data for the type to the browser as a named .xls file; type 4 passes
    /// status so only that staff group is exported. Unknown types produce no response.
    /// </summary>
    public void DownExcel(string type)
    {
        DataSet ds;
        switch (type)
        {
            case "1":
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_Disciplin();
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "专业代码.xls");
                break;
            case "2":
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_Disciplin1();
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "专业方向.xls");
                break;
            case "3":
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_Lession();
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "课程代码.xls");
                break;
            case "4":
                string _status = Request.Params["status"];
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_UserInfo(_status);
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "人员信息.xls");
                break;
            case "5":
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_ClassCode();
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "学生信息.xls");
                break;
            case "6":
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_DepCode();
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "部门信息.xls");
                break;
            case "7":
                ds = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA().Get_BaseCode();
                ExcelHelper.ExportByWeb(ds.Tables[0], "", "基地编码.xls");
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Returns to the list page for the type; type 4 goes to the admin teacher list and keeps the
    /// status value.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        string _type = Request["type"].ToString();
        switch (_type)
        {
            case "1":
                Response.Redirect("DA_BaseInfoManeger.aspx?type=1");
                break;
            case "2":
                Response.Redirect("DA_BaseInfoManeger.aspx?type=2");
                break;
            case "3":
                Response.Redirect("DA_BaseInfoManeger.aspx?type=3");
                break;
            case "4":
                Response.Redirect("../admin/TeacherList.aspx?type=4&status=" + Request.Params["status"]);
                break;
            case "5":
                Response.Redirect("DA_BaseInfoManeger.aspx?type=5");
                break;
            case "6":
                Response.Redirect("DA_BaseInfoManeger.aspx?type=6");
                break;
            case "7":
                Response.Redirect("DA_BaseInfoManeger.aspx?type=7");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Builds the 2015 major-code workbook on demand. Records are fetched with an always-true " 1=1
    /// " condition and arguments 10000, 1, 1. The first column is dropped, and the rest is written
    /// from cell A2 into a copy of the empty template, leaving row 1 as the template's header. The
    /// result is saved under Template, and the browser is then sent to that file.
    /// </summary>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        int recordCount = 0;
        DataSet ds = new LANBEREX.DORTELOR.DA.TemplateDA().P_GetRecordByPage("2015_专业库表", "ID", 10000, 1, 1, " 1=1 ", new SqlParameter[] { }, ref recordCount);
        ds.Tables[0].Columns.RemoveAt(0);

        ExcelHelp.ReadOrWriteExcel export =
            new ExcelHelp.ReadOrWriteExcel(Server.MapPath("../Template/EmptyExcel/2015版新专业代码.xls"));
        export.BeginWrite(ds.Tables[0], "2015版新专业代码", "A2");
        export.SavePath(Server.MapPath("../Template/2015版新专业代码.xls"));
        MessageBox.ResponseScript(this, "window.location.href='/Template/2015版新专业代码.xls'");
    }
}
