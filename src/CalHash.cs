using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SHashTool
{
    static class CalHash
    {
        // "字符串" is the only type the program passes: the UTF-8 bytes of the string.
        public static byte[] byteArr(string str, string type)
        {
            return Encoding.UTF8.GetBytes(str);
        }
        public static string OneHash(Stream fs, string type)
        {
            using (HashAlgorithm hash = HashAlgorithm.Create(type))
            {
                return BitConverter.ToString(hash.ComputeHash(fs)).Replace("-", "");
            }
        }
    }
}
