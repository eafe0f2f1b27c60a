/*
 * Hashes a string's bytes in the platform's default encoding with MD5 and returns them as
 * uppercase hex pairs joined by dashes, 47 characters for the 16-byte digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;
	
sealed public class clsMd5
{
	public clsMd5()
	{
	}

	public string Encrypt(string originalData)
	{
		byte[] originalBytes, encodedBytes;

		System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

		originalBytes = System.Text.Encoding.Default.GetBytes(originalData);
		encodedBytes = md5.ComputeHash(originalBytes);

		return BitConverter.ToString(encodedBytes);
	}
}
