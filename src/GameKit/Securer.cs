/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding: text is UTF-8 encoded,
 * encrypted and returned as Base64, and decryption reverses those steps. The one-argument
 * overloads use the shared Key.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace GameKit
{
	public class Securer
	{
		public static class AES
		{
			/// <summary>
			/// Its UTF-8 bytes are the key, so it must encode to 16, 24 or 32 bytes or setting Key
			/// throws.
			/// </summary>
			public static string Key = "REPLACE_WITH_32_CHARACTER_KEY___";


			public static string encrypt(string datas)
			{
				return encrypt (Key,datas);
			}

			public static string decrypt(string datas)
			{
				return decrypt (Key,datas);
			}


			/// <summary>
			/// AES加密
			/// </summary>
			/// <returns>The encrypt.</returns>
			/// <param name="datas">Datas.</param>
			public static string encrypt(string key,string datas)
			{
				byte[] result;
				var keyArray = Encoding.UTF8.GetBytes(key);
				var toEncryptArray = Encoding.UTF8.GetBytes(datas);
				using var rDel = new RijndaelManaged();
				rDel.Key = keyArray;
				// ECB uses no IV, so equal plaintexts under the same key give equal ciphertexts.
				rDel.Mode = CipherMode.ECB;
				rDel.Padding = PaddingMode.PKCS7;
				using var cTransform = rDel.CreateEncryptor();
				result = cTransform.TransformFinalBlock(toEncryptArray, 0,toEncryptArray.Length);

				return Convert.ToBase64String(result);
			}

			/// <summary>
			/// AES解密
			/// </summary>
			/// <returns>The decrypt.</returns>
			/// <param name="datas">Datas.</param>
			public static string decrypt(string key,string datas)
			{
				byte[] result;
				var keyArray = Encoding.UTF8.GetBytes(key);
				// Input that is not valid Base64 throws FormatException here.
				var toDecryptArray = Convert.FromBase64String(datas);
				using var rDel = new RijndaelManaged();
				rDel.Key = keyArray;
				rDel.Mode = CipherMode.ECB;
				rDel.Padding = PaddingMode.PKCS7;
				using var cTransform = rDel.CreateDecryptor();
				result = cTransform.TransformFinalBlock(toDecryptArray, 0,toDecryptArray.Length);
				return Encoding.UTF8.GetString(result);
			}	
		}
	}
}
