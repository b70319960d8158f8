using System.Text.RegularExpressions;

namespace LANBEREX.DORTELOR.BLL
{
    /// <summary>
    /// NorlaVan 的字符串判断 (网站的 StringHelper 派生自网站的 BaseDA, 构造时读库, 不在 NorlaVan 中)
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// 是否为非负整数 (部门、院系的 ID)
        /// </summary>
        public bool IsInt(string value)
        {
            return Regex.IsMatch(value, @"^[0-9]\d*$");
        }
    }
}
