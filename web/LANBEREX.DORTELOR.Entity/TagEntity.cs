using System.Collections.Generic;

namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 文本框呈现的类型
    /// </summary>
    public class TagEntity
    {
        /// <summary>
        /// 限制数字就写"int",其他情形不写
        /// </summary>
        public string Validate { get; set; }
        /// <summary>
        /// 只读：disabled="disabled",禁用：readonly="readonly",不限："" 
        /// </summary>
        public string Style { get; set; }
        /// <summary>
        /// 控制textarea文本域的列数
        /// </summary>
        public string Cols { get; set; }
        /// <summary>
        /// 控制textarea文本域的行数
        /// </summary>
        public string Rows { get; set; }
        /// <summary>
        /// select下拉菜单选项(以分号隔开)
        /// </summary>
        public string ItemsStr { get; set; }

        /// <summary>
        /// select下拉菜单选项
        /// </summary>
        public List<string> Items { get; set; }
        /// <summary>
        /// 备用字段
        /// </summary>
        public string Class { get; set; }
        /// <summary>
        /// 主题
        /// </summary>
        public string skin { get; set; }
        public string dateFmt { get; set; }
        /// <summary>
        /// 是否多选
        /// </summary>
        public string multiple { get; set; }
    }
}
