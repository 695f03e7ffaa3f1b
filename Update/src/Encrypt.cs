/*
 * Provides reversible string encodings and MD5 hashing as stateless static methods. JiaMi appends
 * a fixed suffix, Base64-encodes the bytes of the machine's default encoding, then passes the
 * result through JmStrToAsc, which turns each character into a position-shifted three-digit
 * number. JieMi runs the same steps backwards through JmAscToStr, Base64 decoding and suffix
 * removal, and MySql_DbHelper uses it to decode its connection settings. The remaining methods
 * stand alone: plain Base64, "//u" hex escapes, decimal character codes and three MD5 hex forms.
 */
using System;

using System.Text;

namespace Update
{
    /// <summary>
    /// 加密解密
    /// </summary>
    public  class Encrypt
    {
        #region 编码解码

        /// 
        /// 编码_Base64
        /// 
        public static string EncodeBase64(string code)
        {
            string outCode = "";
            // Encoding.Default follows the machine's code page, so the text decodes as written
            // only where the default encoding matches. A null input throws here, outside the try.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(code);
            try
            {
                outCode = Convert.ToBase64String(bytes);
            }
            catch
            {
                outCode = code;
            }
            return outCode;
        }

        /// 
        /// 解码_Base64
        /// 
        public static string DecodeBase64(string code)
        {
            string outCode = "";
            // Invalid Base64 throws FormatException to the caller, because this call sits before
            // the try; only the byte-to-text step falls back to returning the input.
            byte[] bytes = Convert.FromBase64String(code);
            try
            {
                outCode = System.Text.Encoding.Default.GetString(bytes);
            }
            catch
            {
                outCode = code;
            }
            return outCode;
        }
        /// 
        /// 数据库操作登陆密码加密
        /// 
        public static string JiaMi(string code)
        {
            string outCode = "";
            // The suffix is added before encoding so that JieMi can strip it again after decoding.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(code + "@ralrilio.org"); //增加后缀
            try
            {
                outCode = Convert.ToBase64String(bytes);
            }
            catch
            {
                outCode = code;
            }
            //转换成ASCII码
            outCode = JmStrToAsc(outCode);
            return outCode;
        }

        /// 
        /// 数据库操作登陆密码解密
        /// 
        public static string JieMi(string code)
        {
            string outCode = "";
            //由ASCII码转换回字符串
            outCode = JmAscToStr(code);
            // This runs outside the try, so digits that do not decode to valid Base64 throw to the
            // caller.
            byte[] bytes = Convert.FromBase64String(outCode);
            try
            {
                outCode = System.Text.Encoding.Default.GetString(bytes);
                // Replace removes every occurrence of the suffix, including any inside the
                // original text.
                outCode = outCode.Replace("@ralrilio.org",""); //解密后去除后缀
            }
            catch
            {
                outCode = code;
            }
            return outCode;
        }
        #endregion

        #region 字符串转Unicode编码
        /// 
        /// 字符串转Unicode编码
        /// 
        /// 源字符串
        /// 
        public static string StrToUnicode(string strA)
        {
            string outCode = "";
            if (!string.IsNullOrEmpty(strA))
            {
                for (int i = 0; i < strA.Length; i++)
                {
                    // Hex is lowercase and unpadded, so "A" becomes "//u41"; null or empty input
                    // yields an empty string.
                    outCode += "//u" + ((int)strA[i]).ToString("x");
                }
            }
            return outCode;
        }

        /// 
        /// Unicode编码转字符串
        /// 
        /// 源字符串
        /// 
        public static string UnicodeToStr(string strA)
        {
            string outCode = "";
            //判断输入是否正确
            if (strA.IndexOf(@"//", 0) < 0)
            {
                return "格式不正确！";
            }
            if (!string.IsNullOrEmpty(strA))
            {
                // Dropping "//" and splitting on 'u' turns "//u41//u42" into "", "41", "42". Index
                // 0 is skipped and the rest parse to "AB". Any other 'u' in the input also splits.
                string[] strCode = strA.Replace(@"//", "").Split(new char[] { 'u'});

                try
                {
                    for (int i = 1; i < strCode.Length; i++)
                    {
                        outCode += (char)int.Parse(strCode[i], System.Globalization.NumberStyles.HexNumber);
                    }
                }
                catch (FormatException ex)
                {
                    // Only FormatException is caught, and its message then replaces the whole
                    // result.
                    outCode = ex.Message;
                }
            }
            return outCode;
        }
        #endregion

        #region 字符串转ASCII码

        /// 
        /// 字符串转ASCII码
        /// 
        /// 源字符串
        /// 
        public static string StrToAsc(string strA)
        {
            string outCode = "";
            for (int k = 0; k < strA.Length; k++)
            {
                int i = strA[k];
                // Codes are joined with no separator, so "Az" gives "65122" and the output cannot
                // be split back into characters.
                outCode += i.ToString();
            }
            return outCode;
        }

        /// 
        /// 字符串转ASCII码
        /// 
        /// 源字符串
        /// 
        public static string JmStrToAsc(string strA)
        {
            int position = 1;
            string outCode = "";
            for (int k = 0; k < strA.Length; k++)
            {
                // Position starts at 1 and rises by one per character, matching the i + 1 term in
                // JmAscToStr. For example, "QQ" gives (81+1)*5+1 = 411 and (81+2)*5+1 = 416, so
                // "411416".
                int i = (strA[k] + position) * 5 + 1;
                position = position + 1;
                outCode += i.ToString();
            }
            return outCode;
        }
        public static char AscToStr(int i)
        {
            char cha;
            // Codes 0 to 255 map directly to a char; anything else returns a fixed placeholder
            // character.
            if ((i >= 0) && (i <= 255))
            {
                cha = Convert.ToChar(i);
            }
            else
            {
                cha = '空';
            }
            return cha;
        }

        /// 
        /// asc转字符串
        /// 
        /// 
        /// 
        public static string JmAscToStr(string strA)
        {
            string outCode = "";
            //剪切出的长度
            int count = strA.Length / 3;
            for (int i = 0; i < count; i++)
            {
                // This reverses JmStrToAsc for each group: (411-1)/5 - 1 = 81, which is 'Q'. The
                // division at count ignores trailing digits that do not fill a group of three.
                char ch = (char)((int.Parse(strA.Substring(i * 3, 3)) - 1) / 5 - (i + 1));
                outCode += ch;
            }
            return outCode;
        }
        #endregion

        #region MD5加密

        /// 
        /// 将字符串转换成MD5码
        /// 
        /// 用于加密的字符串
        /// 返回转换过后的MD5码
        public static string StrToMd5_32(string myString)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider tMD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] encoded = System.Text.Encoding.UTF8.GetBytes(myString);
            byte[] inArray = tMD5.ComputeHash(encoded);
            string outString = null;

            for (int i = 0; i < inArray.Length; i++)
            {
                // Two lowercase hex digits a byte, so the result is always 32 characters.
                outString += inArray[i].ToString("x2");
            }
            return outString;
        }

        /// 
        /// 将string转换成MD5 值 （32）
        /// 
        /// 要转换的字符串
        /// 返回转换后的值
        public static string StrToMD5_32(string ConvertString)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Gives 32 uppercase hex digits, unlike the lowercase form of StrToMd5_32.
            return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(ConvertString))).Replace("-", "");
        }

        /// 
        /// 将string再次转换成MD5 值 （32）
        /// 
        /// 要转换的字符串
        /// 返回转换后的值
        public static string MD5JiaMi(string ConvertString)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // A fixed salt is appended before hashing, so the 32 uppercase hex digits differ from
            // StrToMD5_32 for the same input.
            return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(ConvertString + "@ralrilio.org@20170219"))).Replace("-", "");
        }

        #endregion
    }
}
