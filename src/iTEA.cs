/// <summary>
/// The public face of TEA: text in, lowercase hex out, and back again, under a key text.
/// </summary>
public interface iTEA
{
	string Encrypt(string Data, string Key);
	string Decrypt(string Data, string Key);
}
