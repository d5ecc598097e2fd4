/*
 * Turns bytes into a hex string with two digits per byte in the chosen case, so 0x0A becomes "0a"
 * or "0A" and a 16-byte input gives 32 characters.
 */
using System.Text;

namespace Common
{
    public static class HexConvert
    {
        public static string ToString(byte[] data, CaseOption option = CaseOption.Lower)
        {
            var format = string.Empty;
            switch (option)
            {
                case CaseOption.Lower:
                    format = "x2";
                    break;
                case CaseOption.Upper:
                    format = "X2";
                    break;
            }

            var mergeString = new StringBuilder();
            for (var i = 0; i < data.Length; i++)
            {
                mergeString.Append(data[i].ToString(format));
            }
            return mergeString.ToString();
        }
    }
}
