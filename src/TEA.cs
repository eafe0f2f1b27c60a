/*
 * Encrypts and decrypts text with a 64-bit block cipher keyed by the MD5 digest of a passphrase.
 * Encrypt takes the ASCII bytes, pads them with zero bytes to a multiple of 8, and runs each
 * 8-byte block through code. It then writes every 32-bit half as 8 lowercase hex digits, low byte
 * first. Decrypt reverses this path: hex to bytes, decode per block, each half back to four
 * characters, then it drops the NUL padding. Both catch any exception, log it and return an empty
 * string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
	
sealed public class TEA : iTEA
{
		public TEA()
		{
	
		}
		
		
		public string Encrypt(string Data, string Key)
		{
			try
			{						
						clsMd5 md5 = new clsMd5();
						uint[] k = FormatKey(md5.Encrypt(Key));

						byte[] l = System.Text.Encoding.ASCII.GetBytes(Data);

						// pad the data...
						if (l.Length % 8 != 0)
						{
								int n = l.Length;
								while (n % 8 != 0) n++; // round up to nearest point
								// ReDimPreserve fills the new slots with zeros, so "12345" becomes
								// 8 bytes and one block, giving 16 hex characters; empty input
								// skips the loop and returns an empty string.
								l = (byte[])ArrayHelper.ReDimPreserve(l, n);	
						}

						string str = string.Empty;
						uint[] v = new uint[2];
						for (int i = 0; i < l.Length; i += 8)
						{
								v[0] = ConvertBytesToUInt(l[i], l[i + 1], l[i + 2], l[i + 3]);
								v[1] = ConvertBytesToUInt(l[i + 4], l[i + 5], l[i + 6], l[i + 7]);

								code(v, k);

								str += ConvertUIntToHexString(v[0]) + ConvertUIntToHexString(v[1]);
						}

						return str;
			}
			catch (Exception ex)
			{
						Debug.LogError(ex.Message);
						return string.Empty;
			}
		}	
		
		
		public string Decrypt(string Data, string Key)
		{
			try
			{
						clsMd5 md5 = new clsMd5();
						uint[] k = FormatKey(md5.Encrypt(Key));
						int Length = 0;
						byte[] l = HexEncoding.GetBytes(Data, out Length);

						// pad the data...
						if (l.Length % 8 != 0)
						{
								int n = l.Length;
								while (n % 8 != 0) n++; // round up to nearest point
								l = (byte[])ArrayHelper.ReDimPreserve(l, n);	
						}

						string str = string.Empty;
						uint[] v = new uint[2];
						for (int i = 0; i < l.Length; i += 8)
						{
								v[0] = ConvertBytesToUInt(l[i], l[i + 1], l[i + 2], l[i + 3]);
								v[1] = ConvertBytesToUInt(l[i + 4], l[i + 5], l[i + 6], l[i + 7]);
								decode(v, k);

								// Characters come out low byte first, matching how
								// ConvertBytesToUInt packed them during encryption.
								str += ConvertUIntToString(v[0]) + ConvertUIntToString(v[1]);
						}

						return str.Replace("\0", string.Empty);
			}
			catch (Exception ex)
			{
						Debug.LogError(ex.Message);
						return string.Empty;
			}
		}

		private void code(uint[] v, uint[] k)
		{
			
			uint y = v[0];
			uint z = v[1];
			uint sum = 0;
			uint delta = 0x9e3779b9;
			uint n = 8;
			
			// Delta is odd, so its multiples all differ modulo 2^32 and the loop ends after
			// exactly 8 cycles, each updating both halves.
			while (sum != delta * n)
			{
				y += (z << 4 ^ z >> 5) + z ^ sum + k[sum & 3];
				sum += delta;
				z += (y << 4 ^ y >> 5) + y ^ sum + k[sum >> 11 & 3];
			}
			
			v[0] = y;
			v[1] = z;
		}

		private void decode(uint[] v, uint[] k)
		{
			uint y = v[0];
			uint z = v[1];
			uint delta = 0x9e3779b9;
			uint n = 8;
			uint sum = delta * n;
			
			// Starts from the sum that code ends with and undoes its steps in reverse order,
			// reaching zero after the same 8 cycles.
			while (sum > 0)
			{
				z -= (y << 4 ^ y >> 5) + y ^ sum + k[sum >> 11 & 3];
				sum -= delta;
				y -= (z << 4 ^ z >> 5) + z ^ sum + k[sum & 3];
			}
			
			v[0] = y;
			v[1] = z;
		}
		
		private string ConvertUIntToString(uint Input)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append((char)(Input & 0xff));
			builder.Append((char)((Input >> 8) & 0xff));
			builder.Append((char)((Input >> 16) & 0xff));
			builder.Append((char)((Input >> 24) & 0xff));
			
			return builder.ToString();
		}

		private string ConvertUIntToHexString(uint Input)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(ConvertByteToHex((byte)(Input & 0xff)));
			builder.Append(ConvertByteToHex((byte)((Input >> 8) & 0xff)));
			builder.Append(ConvertByteToHex((byte)((Input >> 16) & 0xff)));
			builder.Append(ConvertByteToHex((byte)((Input >> 24) & 0xff)));

			return builder.ToString();
		}

		private string ConvertByteToHex(byte bByte)
		{
			string bHexByte = string.Empty;

			int bInt = bByte;
			bHexByte = String.Format("{0:x2}",
							Convert.ToUInt32(bInt.ToString()));
			return bHexByte;
		}

		private uint ConvertStringToUInt_OLD(string Input)
		{
			uint result = (uint)Input[0];
			result += ((uint)Input[1] << 8);
			result += ((uint)Input[2] << 16);
			result += ((uint)Input[3] << 24);

			return result;
		}
		
		private uint ConvertHexStringToUInt(string Input)
		{
			int Length = 0;
			byte[] inputBytes = HexEncoding.GetBytes(Input, out Length);
            
			uint result = (uint)(inputBytes[0]);
			result += ((uint)inputBytes[1] << 8);
			result += ((uint)inputBytes[2] << 16);
			result += ((uint)inputBytes[3] << 24);
			
			return result;
		}

		private uint ConvertBytesToUInt(byte a, byte b, byte c, byte d)
		{
			// Packs four bytes little-endian: a becomes bits 0-7 and d becomes bits 24-31.
			uint Result = (char)a;
			Result += (uint)((char)b << 8);
			Result += (uint)((char)c << 16);
			Result += (uint)((char)d << 24);
			
			return Result;
		}
		
		private uint[] FormatKey(string Key)
		{
			if (Key.Length == 0)
			{
				throw new ArgumentException("Key must be between 1 and 16 characters in length");
			}
			
			// The dashed MD5 text has 47 characters; removing the dashes leaves 32 hex digits, and
			// the pad and cut keep exactly 32.
			Key = Key.Replace("-", string.Empty);
			Key = Key.PadRight(32, ' ').Substring(0, 32);

			uint[] Result = new uint[4];
			int Pos = 0;
			for (int Chunk = 0; Chunk < Key.Length; Chunk += 8)
			{
				// Each 8-digit chunk becomes one key word, so the 16-byte digest fills all four
				// words.
				Result[Pos++] = ConvertHexStringToUInt(Key.Substring(Chunk, 8));
			}

			return Result;
		}
}
