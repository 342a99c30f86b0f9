// Stand-in for the Carpa framework, which cannot be had: Carpa.Common.
using System;
using System.Text;

namespace Carpa.Common
{
    public class AbortException : Exception
    {
        public AbortException(string message) : base(message) { }
    }

    public static class StringUtils
    {
        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        // GB2312 sorts its first-level characters by pinyin: the code where each initial letter starts.
        static readonly int[] initialStarts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7,
            0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        const string initials = "ABCDEFGHJKLMNOPQRSTWXYZ";
        static Encoding gb2312;

        /// <summary>The first pinyin letter of each Chinese character; other characters as they are.</summary>
        public static string GetPinyinCode(string text)
        {
            if (text == null) return null;
            if (gb2312 == null)
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                gb2312 = Encoding.GetEncoding("gb2312");
            }
            var code = new StringBuilder();
            foreach (char c in text)
            {
                byte[] bytes = c < 0x80 ? null : gb2312.GetBytes(c.ToString());
                int value = bytes != null && bytes.Length == 2 ? bytes[0] << 8 | bytes[1] : 0;
                int letter = Array.FindLastIndex(initialStarts, start => start <= value);
                code.Append(letter >= 0 && letter < initials.Length ? initials[letter] : c);
            }
            return code.ToString();
        }
    }
}
