/*
 * Holds one message between two users: sender and recipient IDs with their display names, title,
 * content, send date, a read flag and a separate delete flag for each side. Nothing here links the
 * flags to the IDs, so readers must pair UserDel with UserID and AddresseeDel with AddresseeID.
 */
namespace LANBEREX.DORTELOR.Entity
{
    using System;
    [Serializable]
    public class EMail
    {
        private int _smid;
        /// <summary>
        /// UserID is the sending side, the one whose deletion UserDel records.
        /// </summary>
        private int _userid;
        /// <summary>
        /// AddresseeID is the receiving side, paired with AddresseeDel.
        /// </summary>
        private int _addresseeid;
        private string _messagetitle;
        private string _messagecontent;
        /// <summary>
        /// Non-nullable, so an unset send date reads DateTime.MinValue.
        /// </summary>
        private DateTime _messagedate;
        /// <summary>
        /// Held as bool: the 0/1 in the summary maps to false for unread and true for read.
        /// </summary>
        private bool _isread;
        private bool _userdel;
        /// <summary>
        /// One flag per side, so marking the message deleted for one party leaves the other party's
        /// flag unchanged.
        /// </summary>
        private bool _addresseedel;
        /// <summary>
        /// UserName and AddressName are display text beside the two IDs; setting an ID does not
        /// change them.
        /// </summary>
        private string _UserName;
        private string _AddressName;

        public int SMID
        {
            get
            {
                return this._smid;
            }
            set
            {
                this._smid = value;
            }
        }

        public int UserID
        {
            get
            {
                return this._userid;
            }
            set
            {
                this._userid = value;
            }
        }

        public int AddresseeID
        {
            get
            {
                return this._addresseeid;
            }
            set
            {
                this._addresseeid = value;
            }
        }

        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                this._UserName = value;
            }
        }

        public string AddressName
        {
            get
            {
                return this._AddressName;
            }
            set
            {
                this._AddressName = value;
            }
        }

        public string MessageTitle
        {
            get
            {
                return this._messagetitle;
            }
            set
            {
                this._messagetitle = value;
            }
        }

        public string MessageContent
        {
            get
            {
                return this._messagecontent;
            }
            set
            {
                this._messagecontent = value;
            }
        }

        public DateTime MessageDate
        {
            get
            {
                return this._messagedate;
            }
            set
            {
                this._messagedate = value;
            }
        }
        /// <summary>
        /// o:未读 1=已读
        /// </summary>
        public bool IsRead
        {
            get
            {
                return this._isread;
            }
            set
            {
                this._isread = value;
            }
        }
        /// <summary>
        /// 发件人是否删除
        /// </summary>
        public bool UserDel { get { return this._userdel; } set { this._userdel = value; } }

        /// <summary>
        /// 收件人是否删除
        /// </summary>
        public bool AddresseeDel { get { return this._addresseedel; } set { this._addresseedel = value; } }
    }
}
