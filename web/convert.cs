/*
 * Turns uploaded files into forms a web page can show. Word, Excel and PowerPoint files are saved
 * as PDF through Office automation, and each PDF is then made into SWF by an external tool. Videos
 * become FLV through ffmpeg or mencoder, and images are returned as they are. Convert is the entry
 * point: it maps the configured folders, picks a branch from the extension and calls helpers. Each
 * helper starts a process, waits for it to end and checks its output file or its console text.
 * Tool paths, folders and sizes are read once from AppSettings into static fields shared by every
 * call.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;

public class ConvertTools: System.Web.UI.Page
{
    /// <summary>
    /// A missing key leaves the tool and size fields null. The three folder fields below become
    /// just "/", because concatenating null with "/" gives "/".
    /// </summary>
    public static string ffmpegtool = System.Configuration.ConfigurationManager.AppSettings["ffmpeg"];
    public static string mencodertool = System.Configuration.ConfigurationManager.AppSettings["mencoder"];
    public static string swftool = System.Configuration.ConfigurationManager.AppSettings["swftool"];
    public static string upFile = System.Configuration.ConfigurationManager.AppSettings["upfile"] + "/";
    public static string imgFile = System.Configuration.ConfigurationManager.AppSettings["imgfile"] + "/";
    public static string playFile = System.Configuration.ConfigurationManager.AppSettings["playfile"] + "/";
    /// <summary>
    /// Used as the ffmpeg -s value for thumbnails, so it must be in width-x-height form such as
    /// 320x240.
    /// </summary>
    public static string sizeOfImg = System.Configuration.ConfigurationManager.AppSettings["catchFlvImgSize"];
    public static string widthOfFile = System.Configuration.ConfigurationManager.AppSettings["widthSize"];
    public static string heightOfFile = System.Configuration.ConfigurationManager.AppSettings["heightSize"];
    /// <summary>
    /// CheckExtension checks this list before strArrMencoder. Entries are compared exactly, so they
    /// must be lowercase and carry no dot.
    /// </summary>
    public static string[] strArrFfmpeg = new string[] { "asf", "avi", "mpg", "3gp", "mov", "mp4" };
    public static string[] strArrMencoder = new string[] { "wmv", "rm", "rmvb" };
    public static string[] fileExt = new string[] { "asf", "avi", "mpg", "3gp", "flv", "mov", "wmv", "rm", "rmvb", "mp4", "doc", "xls", "ppt", "docx", "xlsx", "pptx", "pdf", "png", "gif", "jpg" };

    public ConvertTools()
	{
	}

    #region 获取文件名 
    /// <summary>
    /// 获取路径里的文件全名 
    /// </summary>
    /// <param name="fileName">旧文件名</param> 
    public static string GetFileName(string fileName)
    {
        int iIndex = fileName.LastIndexOf("\\") + 1;
        return fileName.Substring(iIndex);
    }
    #endregion

    #region 获取文件扩展名 
    /// <summary>
    /// 获取路径里文件扩展名
    /// </summary>
    /// <param name="fileName">原文件名</param> 
    public static string GetExtension(string fileName)
    {
        // With no dot the whole string is returned. Only the last dot counts, so "a.b.avi" gives
        // "avi" and "x.dir\file" gives "dir\file".
        int iIndex = fileName.LastIndexOf(".") + 1;
        return fileName.Substring(iIndex);
    }
    #endregion

    /// <summary>
    /// 将参数按命令行规则加引号并转义
    /// </summary>
    private static string QuoteArgument(string arg)
    {
        // Follows Windows command-line parsing: backslashes are literal unless a quote follows
        // them. So a run of them is held back until the next character shows how many to write.
        // Null is treated as empty and becomes "".
        StringBuilder sb = new StringBuilder("\"");
        int backslashes = 0;
        foreach (char c in arg ?? "")
        {
            if (c == '\\')
            {
                backslashes++;
                continue;
            }
            // Before a quote, each held backslash is doubled and one more escapes the quote
            // itself, so a\"b becomes "a\\\"b".
            if (c == '"')
                sb.Append('\\', backslashes * 2 + 1);
            else
                sb.Append('\\', backslashes);
            backslashes = 0;
            sb.Append(c);
        }
        // Trailing backslashes sit before the closing quote, so they are doubled; C:\dir\ becomes
        // "C:\dir\\".
        sb.Append('\\', backslashes * 2);
        sb.Append('"');
        return sb.ToString();
    }

    /// <summary>
    /// 检查文件格式,查看用何种工具转换，如果文件格式用ffmpeg支持返回ffmpeg，
    /// 如果文件格式用ffmpeg不支持，用mencoder支持，返回mencoder，
    /// 如两种都不支持，返回空字符
    /// </summary>
    /// <param name="extension">文件格式</param>
    /// <returns>返回工具名称</returns>
    string CheckExtension(string extension)
    {
        
        // Returns "" when neither list matches, which makes Convert throw. The match is
        // case-sensitive, which is why Convert lowercases the name first.
        string strName = "";
       
        foreach (string t in strArrFfmpeg)
        {
            if (t == extension)
            {
                strName = "ffmpeg";
                break;
            }
        }
        if (strName == "")
        {
            
            foreach (string t in strArrMencoder)
            {
                if (t == extension)
                {
                    strName = "mencoder";
                    break;
                }
            }
        }
        return strName;
    }

    #region ffmpeg转换为flv视频
    /// <summary>
    /// 转换视频格式为flv视频
    /// </summary>
    /// <param name="fileName">原文件</param>
    /// <param name="playFile">播放文件</param>
    /// <param name="imgFile">图片文件</param>
    /// <returns></returns>
    public string ChangeFilePhy(string fileName, string playFile, string imgFile)
    {
        // Returns "" before starting anything if the mapped tool or the source file does not
        // exist.
        string strApp = Server.MapPath(ffmpegtool);
        if (!System.IO.File.Exists(strApp) || !System.IO.File.Exists(fileName)) { return ""; }
        // ChangeExtension appends .flv to a name with no extension. If the name still holds a dot,
        // the part after that dot is replaced instead.
        string strPlayFileName = System.IO.Path.ChangeExtension(playFile, ".flv");
        string strImgSize = sizeOfImg;

        // -y overwrites an existing output, -ar 22050 sets the audio sample rate, -r 25 the frame
        // rate, and -s the frame size from widthSize and heightSize.
        ProcessStartInfo si = new ProcessStartInfo(strApp)
        {
            WindowStyle = ProcessWindowStyle.Hidden,
            Arguments = " -i " + QuoteArgument(fileName) + " -y -qscale 0.01" + " "
                +  " -ar 22050" + " -b 500" + " -r 25" +
                " -s " + widthOfFile + "x" + heightOfFile + " " + QuoteArgument(strPlayFileName)
        };
        Process p;
        try
        {
            p = Process.Start(si);
            // Blocks the request thread with no timeout until the encoder exits. The exit code is
            // not read: success is judged only by whether the output file exists.
            p.WaitForExit();//set has finished convent, or wiil not go here
            p.Close();
        }
        catch (Exception)
        {
            // A failure to start the process is reported as "" like any other failure.
            return "";
        }
        if (System.IO.File.Exists(strPlayFileName))
        {
            return strPlayFileName;
        }
        return "";
    }
    #endregion

    #region ffmpeg生成视频截图
    /// <summary>
    /// Grabs one frame at the one-second mark (-ss 1, -vframes 1) as a JPEG at sizeOfImg. It saves
    /// it as imgFile plus ".jpg" and returns that path, or "" if no file appeared. The tool path is
    /// not checked first, so a missing tool surfaces as a Process.Start exception and returns "".
    /// </summary>
    public string CatchImg(string fileName, string imgFile)
    {
        string strApp = Server.MapPath(ffmpegtool);
        string strImgFileName = imgFile + ".jpg";
        string strImgSize = sizeOfImg;

        ProcessStartInfo si = new ProcessStartInfo(strApp)
        {
            WindowStyle = ProcessWindowStyle.Hidden,
            Arguments = " -i " + QuoteArgument(fileName) + " -y -f image2 -ss 1" +
                " -vframes 1 -s " + strImgSize + " " + QuoteArgument(strImgFileName)
        };
        Process p;
        try
        {
            p = Process.Start(si);
            p.WaitForExit();//set has finished convent, or wiil not go here
            p.Close();
        }
        catch (Exception)
        {
            return "";

        }
        if (System.IO.File.Exists(strImgFileName))
        {
            return strImgFileName;
        }
        return "";
    }
    #endregion

    #region mencoder转换为flv视频
    /// <summary>
    /// 用mencoder将视频文件转换为flv文件
    /// </summary>
    /// <param name="vFileName">原文件</param>
    /// <param name="playFile">播放文件</param>
    /// <param name="imgFile">图片文件</param>
    /// <returns></returns>
    public string MChangeFilePhy(string vFileName, string playFile, string imgFile)
    {
        // Same pattern as ChangeFilePhy, but run through mencoder for formats in strArrMencoder.
        string strApp = Server.MapPath(mencodertool);
        if (!System.IO.File.Exists(strApp) || !System.IO.File.Exists(vFileName)) { return ""; }
        string strPlayFileName = System.IO.Path.ChangeExtension(playFile, ".flv");
        string strImgSize = sizeOfImg;

        // Muxes through lavf with MP3 audio at an average 56 kbit/s and the lavc flv video codec,
        // scaled to widthSize:heightSize. The final lavf option declares the stream has no
        // B-frames, as mencoder requires before writing FLV through lavf.
        ProcessStartInfo si = new ProcessStartInfo(strApp)
        {
            WindowStyle = ProcessWindowStyle.Hidden,
            Arguments = " " + QuoteArgument(vFileName) + " -o " + QuoteArgument(strPlayFileName) + " -of lavf -oac mp3lame -lameopts abr:br=56" +
                " -ovc lavc -vf scale=" + widthOfFile + ":" + heightOfFile + " -lavcopts vcodec=flv:vqscale=11:mbd=2:mv0:trell:v4mv:cbp:last_pred=3" +
                " -srate 22050 -lavfopts i_certify_that_my_video_stream_does_not_use_b_frames"
        };
        Process p;
        try
        {
            p = Process.Start(si);
            p.WaitForExit();
            p.Close();
        }
        catch (Exception)
        {
            return "";
        }
        if (System.IO.File.Exists(strPlayFileName))
        {
            return strPlayFileName;
        }
        return "";
    }

    #endregion

    #region swftool转换为swf
    /// <summary>
    /// extArguments is appended with no separator, so callers must begin it with a space, as
    /// Convert does with " -t".
    /// </summary>
    public bool DocConvertSWF(string pfdFilePath, string swfFilePath, string extArguments = "")
    {
        Process process = new Process();
        ProcessStartInfo start = new ProcessStartInfo
        {
            FileName = Server.MapPath(swftool),
            Arguments = QuoteArgument(pfdFilePath) + " -s flashversion=9 -o " + QuoteArgument(swfFilePath) + extArguments,
            UseShellExecute = false,
            RedirectStandardInput = false,
            RedirectStandardOutput = true,
            CreateNoWindow = true,
            RedirectStandardError = false
        };
        process.StartInfo = start;
        bool success = false;
        try
        {
            process.Start();
        }
        catch (Exception)
        {
            return false;
        }
        // Output is read to the end before WaitForExit, so the tool cannot stall on a full pipe
        // while this thread waits. Success means only that the text contains "Writing SWF file";
        // the exit code is ignored.
        string message = process.StandardOutput.ReadToEnd();
        if (message.IndexOf("Writing SWF file") > -1)
        {
            success = true;
        }
        process.WaitForExit();
        process.Close();
        return success;
    }
    #endregion

    #region 转换入口
    /// <summary>
    /// 转换入口
    /// </summary>
    /// <param name="filename">文件名</param>
    /// <param name="isServerFile">是否为服务器上的绝对路径</param>
    /// <returns></returns>
    public string Convert(string filename, bool isServerFile = false)
    {
        // The whole path is lowercased, so every name returned is lowercase. With isServerFile the
        // absolute path is split at the last backslash, and fileDir keeps the trailing backslash;
        // otherwise the name is taken to be inside the upload folder.
        filename = filename.ToLower();
        string newFile = "";
        string fileDir = "";
        if (isServerFile)
        {
            fileDir = filename.Substring(0, filename.LastIndexOf("\\") + 1);
            filename = filename.Substring(filename.LastIndexOf("\\") + 1);
        }
        else
            fileDir = Server.MapPath(upFile);

        string playDir = Server.MapPath(playFile);
        string imgDir = Server.MapPath(imgFile);
        string ext = GetExtension(filename);
        // Substring tests, so docx, xlsx and pptx fall in here with doc, xls and ppt. Because this
        // test comes first, an extension holding both "doc" and "pdf" takes the Office route.
        if (ext.IndexOf("doc") > -1 || ext.IndexOf("xls") > -1 || ext.IndexOf("ppt") > -1)
        {
            // Replace removes every occurrence, so "report.docx" gives report.pdf beside the
            // source and report.swf in the play folder, while "a.doc.doc" shrinks to "a".
            string pdfFile = fileDir + filename.Replace("." + ext, "") + ".pdf";
            string swfFile = playDir + filename.Replace("." + ext, "") + ".swf";
            bool success = OfficeToPdf(fileDir + filename, pdfFile);
            if (success)
            {
                bool canplay = false;
                // Presentations pass the extra " -t" switch to the SWF tool.
                if (ext.IndexOf("ppt") > -1)
                    canplay = DocConvertSWF(pdfFile, swfFile, " -t");
                else
                    canplay = DocConvertSWF(pdfFile, swfFile, "");
                // The intermediate PDF is removed whether or not the SWF was made, and errors from
                // deleting it are ignored.
                try
                {
                    File.Delete(pdfFile);
                }
                catch { }
                if (canplay)
                {
                    newFile = filename.Replace("." + ext, "") + ".swf";
                }
            }
        }
        else if (ext.IndexOf("pdf") > -1)
        {
            string swfFile = playDir + filename.Replace("." + ext, "") + ".swf";
            if (DocConvertSWF(fileDir + filename, swfFile, ""))
                newFile = filename.Replace("." + ext, "") + ".swf";
        }
        else if (ext.IndexOf("flv") > -1)
        {
            // An FLV is already playable, so only a thumbnail is attempted. The CatchImg result is
            // not checked, and the original name is returned either way.
            CatchImg(fileDir + filename, imgDir + filename.Replace(".flv", ""));
            newFile = filename;
        }
        else if (ext.IndexOf("rar") > -1)
        {
            // Archives go through the same unchecked thumbnail call and are returned under their
            // own name.
            CatchImg(fileDir + filename, imgDir + filename.Replace(".rar", ""));
            newFile = filename;
        }
        else if (ext.IndexOf("zip") > -1)
        {
            CatchImg(fileDir + filename, imgDir + filename.Replace(".zip", ""));
            newFile = filename;
        }
        else if (ext.IndexOf("png") > -1 || ext.IndexOf("jpg") > -1 || ext.IndexOf("gif") > -1)
        {
            // Images need no conversion and nothing is copied; the uploaded name is returned.
            newFile = filename;
        }
        else
        {
            // This local shadows the static playFile field. It is the play-folder path without an
            // extension, and the converters add .flv to it.
            string playFile = playDir + filename.Replace("." + ext, "");
            string toolName = CheckExtension(ext);
            string result = "";
            if (toolName == "ffmpeg")
            {
                result = ChangeFilePhy(fileDir + filename, playFile, imgDir + filename.Replace("." + ext, ""));
            }
            else if (toolName == "mencoder")
            {
                result = MChangeFilePhy(fileDir + filename, playFile, imgDir + filename.Replace("." + ext, ""));
            }
            else
            {
                // Any extension outside both video lists ends here, for example "mkv".
                throw new Exception("文件格式不支持！格式错误：" + ext);
            }
            // The name returned is built from the input name, not from the path the converter
            // returned.
            if (result != "")
                newFile = filename.Replace("." + ext, "") + ".flv";
        }
        return newFile;
    }
    #endregion

    #region officeToPdf
    /// <summary>
    /// Office转换PDF
    /// </summary>
    /// <param name="path">源文件路径</param>
    /// <param name="sPath">生成的PDF路径</param>
    /// <returns>如果生成没有异常则返回true，如果异常则返回false</returns>
    public bool OfficeToPdf(string path, string sPath)
    {
        // COM calls take object arguments, several of them by ref, and Missing.Value fills the
        // optional ones. IsRead is passed as the SaveChanges flag when documents are closed, so
        // the source is never saved back. Any extension outside the switch skips it and returns
        // true without writing a PDF.
        object FileName = path;
        object oMissing = System.Reflection.Missing.Value;
        object IsRead = false;
        object SaveFileName = sPath;
        System.IO.FileInfo fi = new System.IO.FileInfo(path);
        string FileEx = fi.Extension;//扩展名
        string FileFullName = fi.Name;//文件全名
        switch (FileEx.ToLower())
        {
            case ".docx":
            case ".doc":
                FileEx = "pdf";
                // Each call starts its own Word instance and quits it on both the success and the
                // failure path, so no instance is left running after an exception.
                Microsoft.Office.Interop.Word._Application wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                Microsoft.Office.Interop.Word._Document wordDoc = null;
                try
                {
                    wordDoc = wordApp.Documents.Open(ref FileName, 
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                    SaveFileName = sPath;
                    // Saving with wdFormatPDF writes the PDF directly to sPath.
                    object format = WdSaveFormat.wdFormatPDF;
                    wordDoc.SaveAs(ref SaveFileName, 
                        ref format, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                    wordDoc.Close(ref IsRead, ref oMissing, ref oMissing);
                    wordApp.Quit(ref oMissing, ref oMissing, ref oMissing);
                }
                catch (Exception)
                {
                    if (wordDoc != null)
                        wordDoc.Close(ref IsRead, ref oMissing, ref oMissing);
                    wordApp.Quit(ref oMissing, ref oMissing, ref oMissing);
                    return false;
                }
                break;

            case ".xls":
            case ".xlsx":
                FileEx = "pdf";
                Microsoft.Office.Interop.Excel._Application ExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Workbook ExcelDoc = null;
                try
                {
                    // The third argument opens the workbook read-only.
                    ExcelDoc = ExcelApp.Workbooks.Open(FileName.ToString(),
                    oMissing, true, oMissing, oMissing, oMissing,
                    oMissing, oMissing, oMissing, true, oMissing, oMissing, oMissing, oMissing, oMissing);
                    // If cell A1 of the first worksheet is empty, a space is written there, so
                    // that sheet always holds one non-empty cell before export. Because the
                    // workbook is read-only and closed without saving, the source file is left
                    // unchanged.
                    Sheets shs = ExcelDoc.Worksheets;
                    Worksheet mysheet = (Worksheet)shs.get_Item(1);
                    Microsoft.Office.Interop.Excel.Range rrr = mysheet.get_Range("A1", oMissing);
                    rrr = rrr.get_Resize(1, 1);
                    object rrrr = rrr.get_Value(oMissing);

                    if (rrrr == null)
                    {
                        mysheet.Cells[1, 1] = " ";
                    }
                    SaveFileName = sPath;
                    // The whole workbook is exported as one PDF at sPath.
                    ExcelDoc.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, SaveFileName, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
                    ExcelDoc.Close(IsRead, oMissing, oMissing);
                    ExcelApp.Quit();
                }
                catch (Exception)
                {
                    // The workbook is closed only if Open succeeded; Excel is quit in every
                    // failure case before returning false.
                    if (ExcelDoc != null)
                        ExcelDoc.Close(IsRead, oMissing, oMissing);
                    ExcelApp.Quit();
                    return false;
                }
                break;

            case ".ppt":
            case ".pptx":
                FileEx = "pdf";
                Microsoft.Office.Interop.PowerPoint.Application ppApplication = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                Presentation ppt;
                try
                {
                    // Opened read-only and without a window. A presentation with no slides gets
                    // one blank slide so that there is something to save.
                    ppt = ppApplication.Presentations.Open(FileName.ToString(), Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);
                    if (ppt.Slides.Count < 1)
                    {
                        ppt.Slides.Add(1, PpSlideLayout.ppLayoutBlank);
                    }
                    if (ppApplication.Presentations.Count < 0)
                    {
                        ppApplication.Quit();
                        return true;
                    }
                    if (ppApplication.Presentations[ppApplication.Presentations.Count].Slides.Count < 1)
                    {
                        return true;
                    }
                    SaveFileName = sPath;
                    // Presentations is indexed from 1, so index Count is the last one opened,
                    // which is this file in a freshly started instance. The PDF is saved with
                    // TrueType fonts embedded.
                    ppApplication.Presentations[ppApplication.Presentations.Count].SaveAs(SaveFileName.ToString(), PpSaveAsFileType.ppSaveAsPDF, Microsoft.Office.Core.MsoTriState.msoTrue);
                    ppApplication.Presentations[ppApplication.Presentations.Count].Close();
                    ppApplication.Quit();
                }
                catch (Exception)
                {
                    // Closes the last opened presentation if there is one, then quits PowerPoint
                    // so that no instance is left behind after a failure.
                    if (ppApplication.Presentations.Count > 0)
                        ppApplication.Presentations[ppApplication.Presentations.Count].Close();
                    ppApplication.Quit();
                    return false;
                }
                break;
        }
        // Reached after a successful Office branch, or directly for an extension the switch does
        // not list.
        return true;
    }
    #endregion
}
