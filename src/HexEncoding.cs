using System;

public static class HexEncoding
{
	/// <summary>
	/// Reads hex digit pairs into bytes in order, e.g. "0aff" gives 10, 255. Characters that are
	/// not hex digits are skipped and counted in discarded, as is an odd last digit.
	/// </summary>
	public static byte[] GetBytes(string hexString, out int discarded)
	{
		discarded = 0;
		string digits = string.Empty;
		foreach (char c in hexString)
		{
			if (Uri.IsHexDigit(c))
				digits += c;
			else
				discarded++;
		}
		
		// an odd digit out has no pair
		if (digits.Length % 2 != 0)
		{
			discarded++;
			digits = digits.Substring(0, digits.Length - 1);
		}
		
		byte[] bytes = new byte[digits.Length / 2];
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
		
		return bytes;
	}
}
