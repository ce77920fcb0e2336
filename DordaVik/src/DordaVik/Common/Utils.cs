/*
 * Removes every character other than ASCII letters and digits, so A-12 becomes A12; null gives an
 * empty string.
 */
using System.Text.RegularExpressions;

namespace DordaVik.Common
{
    public static class Utils
    {
        /// <summary>
        /// HIS就诊号转为上传中心的住院/门诊号：去掉分隔符（如 1024||1 转为 10241）
        /// </summary>
        public static string convertAdmDr(string admDr)
        {
            return Regex.Replace(admDr ?? "", "[^0-9A-Za-z]", "");
        }
    }
}
