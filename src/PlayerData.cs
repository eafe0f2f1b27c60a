/*
 * Keeps the high score, achievement flags and consumable counts in Unity PlayerPrefs across
 * sessions, each stored as an encrypted string. Every property uses a PlayerPrefs key spelled the
 * same as the property. The setter turns the value into text, passes it through TEA with the fixed
 * class key and saves at once. The getter decrypts and parses it, or returns a built-in default
 * when the key has never been written. Each access builds a new TEA instance, so no cipher state
 * is shared between calls.
 */
using UnityEngine;

static public class PlayerData
{
	// our en/decrypt key, isn't sweet
	private static string _key = "PLAYERDATA_KEY_PLACEHOLDER";
	
	// multi session encrypted values...
	public static int HI_SCORE
	{
		
		get{
			// A missing key means nothing was saved yet, so the score starts at 0; a stored 1234
			// is the text "1234", padded to 8 bytes and kept as 16 hex characters.
			if (PlayerPrefs.HasKey("HI_SCORE"))
				return int.Parse(Decrypt(PlayerPrefs.GetString("HI_SCORE")));
			else
				return 0;
			}
		set{
			PlayerPrefs.SetString("HI_SCORE", Encrypt(value.ToString()));
			// Save writes the preferences out immediately, so the value persists even if the game
			// stops before its normal shutdown.
			PlayerPrefs.Save();
			}
	}
	
	public static bool achievement_THROWUP
	{
		get{
			// bool.ToString gives True or False, which bool.Parse reads back once Decrypt has
			// stripped the zero padding.
			if (PlayerPrefs.HasKey("achievement_THROWUP"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_THROWUP")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_THROWUP", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	public static bool achievement_THROWUP_ONPED
	{
		get{
			if (PlayerPrefs.HasKey("achievement_THROWUP_ONPED"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_THROWUP_ONPED")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_THROWUP_ONPED", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	public static bool achievement_PUNCHPED
	{
		get{
			if (PlayerPrefs.HasKey("achievement_PUNCHPED"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_PUNCHPED")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_PUNCHPED", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	public static bool achievement_LIGHTNING
	{
		get{
			if (PlayerPrefs.HasKey("achievement_LIGHTNING"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_LIGHTNING")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_LIGHTNING", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	public static bool achievement_BEATDOWN
	{
		get{
			if (PlayerPrefs.HasKey("achievement_BEATDOWN"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_BEATDOWN")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_BEATDOWN", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}

	public static bool achievement_FACEBOOK_SCORE
	{
		get{
			if (PlayerPrefs.HasKey("achievement_FACEBOOK_SCORE"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_FACEBOOK_SCORE")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_FACEBOOK_SCORE", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}

	public static bool achievement_FACEBOOK_SHOT
	{
		get{
			if (PlayerPrefs.HasKey("achievement_FACEBOOK_SHOT"))
				return bool.Parse(Decrypt(PlayerPrefs.GetString("achievement_FACEBOOK_SHOT")));
			else
				return false;
			}
		set{
			PlayerPrefs.SetString("achievement_FACEBOOK_SHOT", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}

	public static int consumable_BEER
	{
		get{
			// Unlike the achievements, consumables start with a nonzero stock when nothing is
			// saved: 6 here, then 5 burgers, 10 smokes and 5 phone credit.
			if (PlayerPrefs.HasKey("consumable_BEER"))
				return int.Parse(Decrypt(PlayerPrefs.GetString("consumable_BEER")));
			else
				return 6;
			}
		set{
			PlayerPrefs.SetString("consumable_BEER", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	
	public static int consumable_BURGER
	{
		get{
			if (PlayerPrefs.HasKey("consumable_BURGER"))
				return int.Parse(Decrypt(PlayerPrefs.GetString("consumable_BURGER")));
			else
				return 5;
			}
		set{
			PlayerPrefs.SetString("consumable_BURGER", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	
	public static int consumable_SMOKES
	{
		get{
			if (PlayerPrefs.HasKey("consumable_SMOKES"))
				return int.Parse(Decrypt(PlayerPrefs.GetString("consumable_SMOKES")));
			else
				return 10;
			}
		set{
			PlayerPrefs.SetString("consumable_SMOKES", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}
	
	public static int consumable_PHONECREDIT
	{
		get{
			if (PlayerPrefs.HasKey("consumable_PHONECREDIT"))
				return int.Parse(Decrypt(PlayerPrefs.GetString("consumable_PHONECREDIT")));
			else
				return 5;
			}
		set{
			PlayerPrefs.SetString("consumable_PHONECREDIT", Encrypt(value.ToString()));
			PlayerPrefs.Save();
			}
	}

	// encrypts a string
	private static string Encrypt(string data)
	{
		// The same key serves both directions; changing it would make values saved earlier decrypt
		// to different text.
		return new TEA().Encrypt(data, _key);
	}
	
	// decrypts an encrypted string
	private static string Decrypt(string data)
	{
		return new TEA().Decrypt(data, _key);
	}
}
