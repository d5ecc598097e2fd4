/*
 * Hashes text or bytes and returns the digest as a hex string in the requested case, encoding text
 * as UTF-8 first; HmacSha1 instead returns Base64.
 */
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class Hash
    {
        public static string Md5(string data, CaseOption option = CaseOption.Lower)
        {
            using (var md5 = MD5.Create())
            {
                var bytes = Encoding.UTF8.GetBytes(data);
                return HexConvert.ToString(md5.ComputeHash(bytes), option);
            }
        }

        public static string Md5(byte[] data, CaseOption option = CaseOption.Lower)
        {
            using (var md5 = MD5.Create())
            {
                return HexConvert.ToString(md5.ComputeHash(data), option);
            }
        }

        public static string Md5Short(string data, CaseOption option = CaseOption.Lower)
        {
            var md5 = Md5(data, option);
            // Keeps characters 8 through 23 of the 32-character MD5 hex digest, which are its
            // middle 16 characters.
            return md5.Substring(8, 16);
        }

        public static string Sha256(string data, CaseOption option = CaseOption.Lower)
        {
            var bytes = Encoding.UTF8.GetBytes(data);
            using (var sha = SHA256.Create())
            {
                return HexConvert.ToString(sha.ComputeHash(bytes), option);
            }
        }

        public static string HmacSha1(string data, string key)
        {
            using (var hmac = new HMACSHA1())
            {
                // The key is UTF-8 encoded and the digest is returned as Base64 rather than hex,
                // so SHA-1's 20 bytes always become 28 characters.
                hmac.Key = Encoding.UTF8.GetBytes(key);
                var bytes = Encoding.UTF8.GetBytes(data);
                return System.Convert.ToBase64String(hmac.ComputeHash(bytes));
            }
        }
    }
}
