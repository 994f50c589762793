/*
 * Persists game values in PlayerPrefs, passing each through Crypt with kkey except the sound flag,
 * which is a plain int. Getters return 0 or false when a key is missing or its text doesn't parse.
 * Setters either overwrite (SavOld, SavSelect), keep the maximum (SavBest), or add to the stored
 * total (SavTotal, SavGold, SavKnock, SavBatl). Unlocked heroes are kept under "OONS" as indices,
 * each followed by "|".
 */
using UnityEngine;
 
public class Settings : MonoBehaviour
{

    static int kkey = 1010084;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only a stored value of exactly 1 means true; noAds(false) stores "33", which parses but is
    /// not 1.
    /// </summary>
    public static bool noAds()
    {
        if (PlayerPrefs.HasKey("RBA"))
        {
            int YYY = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("RBA"), kkey), out YYY))
            {
                if (YYY == 1)
                    return true;
            }
            else return false;

        }
 
        return false;
    }
    public static bool noAds(bool ads)
    {
        if(ads == true)
        {
            PlayerPrefs.SetString("RBA", Crypt("1",kkey));
            return true;
        }
        else
        {
            PlayerPrefs.SetString("RBA", Crypt("33", kkey));
            return false;
        }

    }
    public static int SavBest()
    {
        if (PlayerPrefs.HasKey("RB"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("RB"), kkey), out value))
                return value;
            else return 0;

        }
        return 0;
    }
    public static int SavBest(int sb)
    {
        // Writes only when sb beats the stored best, yet always returns sb: with 12 stored,
        // SavBest(9) writes nothing and returns 9.
        if (SavBest() < sb)
            PlayerPrefs.SetString("RB", Crypt(sb.ToString(), kkey));
        return sb;
    }
    public static int SavOld()
    {
        if (PlayerPrefs.HasKey("OB"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("OB"), kkey), out value))
                return value;
            else return 0;

        }
      
        return 0;
    }
    public static int SavOld(int sb)
    {
 
            PlayerPrefs.SetString("OB", Crypt(sb.ToString(), kkey));
        return sb;
    }
    public static int SavTotal()
    {
        if (PlayerPrefs.HasKey("TO"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("TO"), kkey), out value))
                return value;
            else return 0;

        }
        return 0;
    }
    public static int SavTotal(int sb)
    {
        int totl = SavTotal();
        sb = sb + totl;
        PlayerPrefs.SetString("TO", Crypt(sb.ToString(), kkey));
        return sb;
    }
    public static int SavGold()
    {
        if (PlayerPrefs.HasKey("TOG"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("TOG"), kkey), out value))
                return value;
            else return 0;

        }
        return 0;
    }
    /// <summary>
    /// Adds sb to the stored gold and returns the new total, so a negative sb spends gold: 30
    /// stored and -20 gives 10. Menu checks the price before spending.
    /// </summary>
    public static int SavGold(int sb)
    {
        int totl = SavGold();
        sb = sb + totl;
        PlayerPrefs.SetString("TOG", Crypt(sb.ToString(), kkey));
        return sb;
    }
    public static int SavKnock()
    {
        if (PlayerPrefs.HasKey("TOK"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("TOK"), kkey), out value))
                return value;
            else return 0;

        }
        return 0;
    }
    public static int SavKnock(int sb)
    {
        int totl = SavKnock();
        sb = sb + totl;
        PlayerPrefs.SetString("TOK", Crypt(sb.ToString(), kkey));
        return sb;
    }
    public static int SavBatl()
    {
        if (PlayerPrefs.HasKey("TOB"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("TOB"), kkey), out value))
                return value;
            else return 0;

        }
        return 0;
    }
    public static int SavBatl(int sb)
    {
        int totl = SavBatl();
        sb = sb + totl;
        PlayerPrefs.SetString("TOB", Crypt(sb.ToString(), kkey));
        return sb;
    }

    public static int SavSelect()
    {
        if (PlayerPrefs.HasKey("SL"))
        {
            int value = 0;
            if (int.TryParse(Crypt(PlayerPrefs.GetString("SL"), kkey), out value))
                return value;
            else return 0;

        }
        return 0;
    }
    public static int SavSelect(int sb)
    {
        
        PlayerPrefs.SetString("SL", Crypt(sb.ToString(), kkey));
        return sb;
    }
    public static bool OpenOrNotSel(int ind)
    {
        // Hero 0 counts as unlocked without any stored entry.
        if (ind == 0)
        {
            return true;
        }
        if (PlayerPrefs.HasKey("OONS"))
        {
           string stored = Crypt(PlayerPrefs.GetString("OONS"), kkey).Trim();
            // Stored text such as "2|5|" splits into "2", "5" and a trailing empty piece, which
            // fails TryParse and is skipped.
            string[] pieces = stored.Split(new char[] { '|'});
            foreach ( string piece in pieces)
            {
                int ch = 0;
                if (int.TryParse(piece.Replace("|", string.Empty), out ch))
                    if (ind == ch)
                    {
                        return true;
                    }

            }
                 
        }
            return false;
    }
    public static void OpenSel(int indSel)
    {
        // Decodes the stored list, appends the index and "|", and encodes the whole string again.
        if (PlayerPrefs.HasKey("OONS"))
        {
            string stored = Crypt(PlayerPrefs.GetString("OONS"), kkey);
            print(stored);
            string str = stored + indSel.ToString() + "|";
            PlayerPrefs.SetString("OONS", Crypt(str, kkey));
        }
        else
            PlayerPrefs.SetString("OONS", Crypt(indSel.ToString() + "|", kkey));
    }
    public static bool SoundOnOf()
    {
        if (PlayerPrefs.HasKey("soundOnOf"))
        {
            // Any stored value other than 1 reads as false.
            if (PlayerPrefs.GetInt("soundOnOf") == 1)
                return true;
            else return false;
        }
        else
            return false;
        
    }
    public static bool SoundOnOf(int so)
    {
        PlayerPrefs.SetInt("soundOnOf", so);
        if (so == 1)
            return true;
        else return false;
 
    }
    /// <summary>
    /// XORs each character with the key, and the cast to char keeps the low 16 bits, so applying
    /// Crypt twice with the same key returns the original text and one method both encodes and
    /// decodes.
    /// </summary>
    static string Crypt(string text, int key)
    {
        string result = string.Empty;
        for (int i = 0; i < text.Length; i++)
            result += (char)(text[i] ^ key);

        return result;
    }
}
