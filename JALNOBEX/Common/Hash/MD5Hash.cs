using System.Security.Cryptography;
using System.Text;

namespace JALNOBEX.Common.Hash
{
    /// <summary>
    /// MD5 of text as lower-case hex, as HTTP/RTSP digest authentication uses it.
    /// </summary>
    public static class MD5Hash
    {
        public static string Compute(string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
