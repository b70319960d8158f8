/*
 * Stores one authority entry holding 角色, 职务, 工作机构, 内容, 父角色 and 角色职责描述, with plain getters and
 * setters and no checks.
 */
namespace LANBEREX.DORTELOR.Entity
{
    using System;
    [Serializable]
    public class DA_Authority
    {
        /// <summary>
        /// 角色 is an int while 父角色 is a string, so the parent is not held in the same form as the
        /// entry's own 角色 and comparing them needs a conversion.
        /// </summary>
        private int _角色;
        private string _职务;
        private string _工作机构;
        private string _内容;
        private string _父角色;
        /// <summary>
        /// Every string member defaults to null until set; nothing is checked or trimmed.
        /// </summary>
        private string _角色职责描述;

        public int 角色
        {
            get
            {
                return this._角色;
            }
            set
            {
                this._角色 = value;
            }
        }

        public string 职务
        {
            get
            {
                return this._职务;
            }
            set
            {
                this._职务 = value;
            }
        }

        public string 工作机构
        {
            get
            {
                return this._工作机构;
            }
            set
            {
                this._工作机构 = value;
            }
        }

        public string 内容
        {
            get
            {
                return this._内容;
            }
            set
            {
                this._内容 = value;
            }
        }

        public string 父角色
        {
            get
            {
                return this._父角色;
            }
            set
            {
                this._父角色 = value;
            }
        }

        public string 角色职责描述
        {
            get
            {
                return this._角色职责描述;
            }
            set
            {
                this._角色职责描述 = value;
            }
        }
    }
}
