/*
 * Symmetric encryption and decryption with RijndaelManaged in two forms. The string form reads the
 * key and optional IV as UTF-8 text and carries ciphertext as Base64, and the byte-array form uses
 * raw bytes throughout. Each call builds a fresh provider from key, mode and padding, sets the IV
 * only when one is supplied, and runs a single TransformFinalBlock over the whole input. A round
 * trip returns the input only when both sides use the same key, mode, padding and IV.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
	public static class Aes
	{
		/// <summary>
		/// AES 加密(返回结果为Base64字符串)
		/// </summary>
		/// <param name="toEncrypt">待加密明文</param>
		/// <param name="key">密钥，必须是16、24或32位长</param>
		/// <param name="mode">默认ECB模式不需要IV</param>
		/// <param name="iv">CBC模式下的初始向量,ECB不需要这个参数</param>
		/// <returns>返回Base64字符串</returns>
		public static string Encrypt(string toEncrypt, string key, CipherMode mode = CipherMode.ECB, PaddingMode padding = PaddingMode.Zeros, string iv = null)
		{

			// The key is the UTF-8 bytes of the string, so its byte length, not its character
			// count, must be 16, 24 or 32, or setting Key throws.
			var keyArray = Encoding.UTF8.GetBytes(key);
			var toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

			using (var rDel = new RijndaelManaged { Key = keyArray, Mode = mode, Padding = padding })
			{
				// With no IV given the provider keeps its own IV; ECB mode uses none.
				if (!string.IsNullOrEmpty(iv))
					rDel.IV = Encoding.UTF8.GetBytes(iv);

				using (var cTransform = rDel.CreateEncryptor())
				{
					// With Zeros padding the input is filled out to the 16-byte block size, so 5
					// bytes of text encrypt to 16 bytes, which Base64 turns into 24 characters.
					var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
					return Convert.ToBase64String(resultArray, 0, resultArray.Length);
				}
			}
		}
		public static byte[] Encrypt(byte[] toEncryptArray, byte[] keyArray, CipherMode mode = CipherMode.ECB, PaddingMode padding = PaddingMode.Zeros, byte[] iv = null)
		{

			using (var rDel = new RijndaelManaged { Key = keyArray, Mode = mode, Padding = padding })
			{
				if (iv != null)
					rDel.IV = iv;

				using (var cTransform = rDel.CreateEncryptor())
				{
					var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
					return resultArray;
				}
			}
		}
		/// <summary>
		/// AES解密(返回结果为UTF8字符串)
		/// </summary>
		/// <param name="toDecrypt">待解密Base64字符串</param>
		/// <param name="key">密钥，必须是16、24或32位长</param>
		/// <param name="mode">默认ECB模式不需要IV</param>
		/// <param name="iv">CBC模式下的初始向量,ECB不需要这个参数</param>
		public static string Decrypt(string toDecrypt, string key, CipherMode mode = CipherMode.ECB, PaddingMode padding = PaddingMode.Zeros, string iv = null)
		{
			var keyArray = Encoding.UTF8.GetBytes(key);
			// Decryption reverses the string steps: Base64 to bytes, decrypt, then read the plain
			// bytes as UTF-8.
			var toEncryptArray = Convert.FromBase64String(toDecrypt);

			using (var rDel = new RijndaelManaged { Key = keyArray, Mode = mode, Padding = padding })
			{
				if (!string.IsNullOrEmpty(iv))
					rDel.IV = Encoding.UTF8.GetBytes(iv);

				using (var cTransform = rDel.CreateDecryptor())
				{
					var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
					return Encoding.UTF8.GetString(resultArray);
				}

			}
		}
		public static byte[] Decrypt(byte[] toDecryptArray, byte[] keyArray, CipherMode mode = CipherMode.ECB, PaddingMode padding = PaddingMode.Zeros, byte[] iv = null)
		{
			using (var rDel = new RijndaelManaged { Key = keyArray, Mode = mode, Padding = padding })
			{
				if (iv != null)
					rDel.IV = iv;

				using (var cTransform = rDel.CreateDecryptor())
				{
					var resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
					return resultArray;
				}

			}
		}
	}
}
