/*
 * Static helpers that turn an array of strings or integers into one string of single-quoted items
 * joined by a given separator.
 */
using System.Linq;
using System.Text;

namespace LANBEREX.DORTELOR.Entity
{
    public class Comm
    {
        #region 将string[]转换成options中string类型输出
        /// <summary>
        /// 将string[]转换成options中string类型输出
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static string ArrayToStr(string[] array, string sign)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string item in array)
            {

                sb.Append(sign+"'" + item + "'");
            }
            // Each item gets the separator in front, so the leading separator is cut off here;
            // e.g. {"a","b"} with "," builds ",'a','b'" and returns "'a','b'", while an empty
            // array returns an empty string.
            string str = sb.Length > 0 ? sb.ToString().Substring(sign.Length) : string.Empty;
            return str;
        }
        #endregion
        #region 将string[]转换成options中string类型输出
        /// <summary>
        /// 将string[]转换成options中string类型输出
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static string ArrayToStr(int[] array,string sign)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int item in array)
            {

                sb.Append(sign+"'" + item.ToString() + "'");
            }
            // Same trimming as the string overload; e.g. {1,2} with "," gives "'1','2'".
            string str = sb.Length > 0 ? sb.ToString().Substring(sign.Length) : string.Empty;
            return str;
        }
        #endregion
    }
}
