/*
 * Holds one notice: its ID, the linked 提交记录ID, company and type names, terms, a reason, a receive
 * date split into year, month and day, and a flag for its type. All members are stored as given,
 * with no checks or derived values.
 */
using System;
namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 通知表
    /// </summary>
    [Serializable]
    public class Notice
    {
        private int _noticeid;
        /// <summary>
        /// Holds the 提交记录ID as a plain int; 0 until set.
        /// </summary>
        private int _提交记录id;
        private string _companyname;
        private string _typesname;
        private string _terms;
        private string _reason;
        /// <summary>
        /// Year, month and day are separate ints, so nothing here checks that they form a real
        /// date; all three read 0 until set.
        /// </summary>
        private int _receiveyear;
        private int _receivemonth;
        private int _receiveday;
        /// <summary>
        /// false通知类型为通知
        /// </summary>
        private bool _noticetype;

        /// <summary>
        /// Empty constructor; NoticeType starts false, which the field comment marks as the notice
        /// type.
        /// </summary>
        public Notice()
        { }
        /// <summary>
        /// 主键ID
        /// </summary>
        public int NoticeID
        {
            set { _noticeid = value; }
            get { return _noticeid; }
        }
        /// <summary>
        /// 提交记录ID
        /// </summary>
        public int 提交记录ID
        {
            set { _提交记录id = value; }
            get { return _提交记录id; }
        }
        public string CompanyName
        {
            set { _companyname = value; }
            get { return _companyname; }
        }
        public string TypesName
        {
            set { _typesname = value; }
            get { return _typesname; }
        }
        public string Terms
        {
            set { _terms = value; }
            get { return _terms; }
        }
        public string Reason
        {
            set { _reason = value; }
            get { return _reason; }
        }
        public int ReceiveYear
        {
            set { _receiveyear = value; }
            get { return _receiveyear; }
        }
        public int ReceiveMonth
        {
            set { _receivemonth = value; }
            get { return _receivemonth; }
        }
        public int ReceiveDay
        {
            set { _receiveday = value; }
            get { return _receiveday; }
        }
        public bool NoticeType
        {
            set { _noticetype = value; }
            get { return _noticetype; }
        }


    }
}
