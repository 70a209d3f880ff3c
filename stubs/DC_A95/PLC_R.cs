// Stand-in for the maker's PLC value helpers (which cannot be had).
using System.Text;

namespace DC_A95
{
    public static class PLC_R
    {
        /// <summary>PLC 字符串去乱码：去掉 NUL、控制字符和 U+FFFD，再去首尾空白；null 得 ""</summary>
        public static string GetString_CleanGarbled(object value)
        {
            if (value == null) return "";
            var sb = new StringBuilder();
            foreach (char c in value.ToString())
                if (!char.IsControl(c) && c != '\uFFFD')
                    sb.Append(c);
            return sb.ToString().Trim();
        }
    }
}
