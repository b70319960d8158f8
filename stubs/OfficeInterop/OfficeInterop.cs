// Stand-in for the Office interop types that ConvertTools (web/convert.cs) names: Office is a host program and
// can't be had here. Only those members; opening a document says that Office is not there.
using System;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatPDF = 17 }

    public interface _Document
    {
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class Documents
    {
        public _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument,
            ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format,
            ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Opening always throws NotSupportedException here, and creating ApplicationClass
            // starts no Word process, so no document is ever returned; real Word opens the file.
            throw new NotSupportedException("Microsoft Word is not installed");
        }
    }

    public interface _Application
    {
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : _Application
    {
        public Documents Documents { get { return new Documents(); } }
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF = 0 }

    public interface Range
    {
        Range get_Resize(object RowSize, object ColumnSize);
        object get_Value(object RangeValueDataType);
        object this[object RowIndex, object ColumnIndex] { get; set; }
    }

    public interface Worksheet
    {
        Range get_Range(object Cell1, object Cell2);
        Range Cells { get; }
    }

    public interface Sheets
    {
        object get_Item(object Index);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties, object IgnorePrintAreas,
            object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            // Opening a workbook always throws here and Quit does nothing, where Excel would open
            // the file and close its running process.
            throw new NotSupportedException("Microsoft Excel is not installed");
        }
    }

    public interface _Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : _Application
    {
        public Workbooks Workbooks { get { return new Workbooks(); } }
        public void Quit() { }
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpSlideLayout { ppLayoutBlank = 12 }
    public enum PpSaveAsFileType { ppSaveAsPDF = 32 }

    public interface Slides
    {
        int Count { get; }
        object Add(int Index, PpSlideLayout Layout);
    }

    public interface Presentation
    {
        Slides Slides { get; }
        void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts);
        void Close();
    }

    public class Presentations
    {
        /// <summary>
        /// Count is always 0, and both the indexer and Open always throw, where PowerPoint lists
        /// and opens real presentations.
        /// </summary>
        public int Count { get { return 0; } }
        public Presentation this[int Index] { get { throw new NotSupportedException("Microsoft PowerPoint is not installed"); } }
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            throw new NotSupportedException("Microsoft PowerPoint is not installed");
        }
    }

    public interface Application
    {
        Presentations Presentations { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        public Presentations Presentations { get { return new Presentations(); } }
        public void Quit() { }
    }
}
