/*
 * Static wrapper around PlayerPrefs that persists money, upgrade levels, hook and line selections
 * and unlocks, sound flags, money ratios and timestamps. Each getter supplies its own default when
 * the key is absent, and most setters call PlayerPrefs.Save at once so the change is flushed to
 * disk. Timestamps are DateTime binary values kept as strings, since PlayerPrefs stores only int,
 * float and string.
 */
using UnityEngine;

public class UserData
{
    public static int GetMoney()
    {
        return PlayerPrefs.GetInt("Money", 0);
    }

    /// <summary>
    /// Read-modify-write on the stored int. A negative amount subtracts, and the result is stored
    /// with no bound check.
    /// </summary>
    public static void AddMoney(int money)
    {
        int value = GetMoney();
        value += money;
        SetMoney(value);
    }

    public static void SetMoney(int money)
    {
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The length, strength and offline-earnings levels all default to 3 when never set.
    /// </summary>
    public static int GetLengthLevel()
    {
        return PlayerPrefs.GetInt("LengthLevel", 3);
    }

    public static void SetLengthLevel(int level)
    {
        PlayerPrefs.SetInt("LengthLevel", level);
        PlayerPrefs.Save();
    }

    public static int GetStrengthLevel()
    {
        return PlayerPrefs.GetInt("StrengthLevel", 3);
    }

    public static void SetStrengthLevel(int level)
    {
        PlayerPrefs.SetInt("StrengthLevel", level);
        PlayerPrefs.Save();
    }

    public static int GetOfflineEarniningsLevel()
    {
        return PlayerPrefs.GetInt("OfflineEarniningsLevel", 3);
    }

    public static void SetOfflineEarniningsLevel(int level)
    {
        PlayerPrefs.SetInt("OfflineEarniningsLevel", level);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stored as text because PlayerPrefs has no long type, and GetQuitTime parses it back.
    /// </summary>
    public static void SetQuitTime(long time)
    {
        PlayerPrefs.SetString("QuitTime", time.ToString());
        PlayerPrefs.Save();
    }

    public static long GetQuitTime()
    {
        // Yields 0 when unset, and long.Parse throws FormatException if the stored text is not a
        // valid long.
        return long.Parse(PlayerPrefs.GetString("QuitTime", "0"));
    }

    public static void SetAds(bool has)
    {
        PlayerPrefs.SetInt("Ads", has ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool HasAds()
    {
        // Ads count as enabled (default 1) until SetAds(false) stores 0.
        return PlayerPrefs.GetInt("Ads", 1) == 1;
    }

    public static void SetPlayCount(int count)
    {
        PlayerPrefs.SetInt("PlayCount", count);
        PlayerPrefs.Save();
    }

    public static int GetPlayCount()
    {
        return PlayerPrefs.GetInt("PlayCount", 0);
    }

    public static bool HasSound()
    {
        return PlayerPrefs.GetInt("HasSound", 1) == 1;
    }

    public static void SetSoundState(bool hasSound)
    {
        PlayerPrefs.SetInt("HasSound", hasSound ? 1 : 0);
        PlayerPrefs.Save();

        // Besides the HasSound flag, mirrors the choice into NGUITools.soundVolume and the stored
        // NGUIVolume, so both read 1 or 0.
        if (hasSound)
        {
            NGUITools.soundVolume = 1;
            SetNGUISoundVolume(1.0f);
        }
        else
        {
            NGUITools.soundVolume = 0;
            SetNGUISoundVolume(0.0f);
        }
    }

    public static bool HasBgm()
    {
        return PlayerPrefs.GetInt("HasBgm", 1) == 1;
    }

    public static void SetBgmState(bool hasBgm)
    {
        PlayerPrefs.SetInt("HasBgm", hasBgm ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void SetNGUISoundVolume(float volume)
    {
        PlayerPrefs.SetFloat("NGUIVolume", volume);
        PlayerPrefs.Save();
    }

    public static float GetNGUISoundVolume()
    {
        return PlayerPrefs.GetFloat("NGUIVolume", 1.0f);
    }

    public static long GetLastLoginTime()
    {
        return long.Parse(PlayerPrefs.GetString("LastLoginTime", "0"));
    }

    public static void SetLastLoginTime(long time)
    {
        PlayerPrefs.SetString("LastLoginTime", time.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Decodes both ToBinary values and compares the calendar date only, so 23:59 and 00:01 of the
    /// next day count as different days. A 0 input decodes to DateTime.MinValue and never matches a
    /// current time.
    /// </summary>
    public static bool IsSameToday(long t1, long t2)
    {
        System.DateTime dt1 = System.DateTime.FromBinary(t1);
        System.DateTime dt2 = System.DateTime.FromBinary(t2);

        if (dt1.Year == dt2.Year && dt1.Month == dt2.Month && dt1.Day == dt2.Day)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Local time encoded with ToBinary, which keeps the Kind flag, so IsSameToday and the stored
    /// login and quit times decode it back as local time.
    /// </summary>
    public static long GetTime()
    {
        System.DateTime dt = System.DateTime.Now;

        return dt.ToBinary();
    }

    public static int GetBonusCount()
    {
        return PlayerPrefs.GetInt("BonusCount", 0);
    }

    /// <summary>
    /// Writes without PlayerPrefs.Save, so the value reaches disk on the next Save from any setter
    /// or on application quit.
    /// </summary>
    public static void SetBounsCount(int count)
    {
        PlayerPrefs.SetInt("BonusCount", count);
    }

    /// <summary>
    /// Float accumulation. For example, starting from the default 1.0, two calls with 0.1f store
    /// about 1.2.
    /// </summary>
    public static void AddMoneyRatio(float delta)
    {
        float value = GetMoneyRatio();
        value += delta;
        SetMoneyRatio(value);
    }

    public static float GetMoneyRatio()
    {
        return PlayerPrefs.GetFloat("MoneyRatio", 1.0f);
    }

    public static void SetMoneyRatio(float ratio)
    {
        PlayerPrefs.SetFloat("MoneyRatio", ratio);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Defaults to 0.2 when never set.
    /// </summary>
    public static float GetGoldRatio()
    {
        return PlayerPrefs.GetFloat("GoldRatio", 0.2f);
    }

    public static void SetGoldRatio(float ratio)
    {
        PlayerPrefs.SetFloat("GoldRatio", ratio);
        PlayerPrefs.Save();
    }

    public static int GetHookType()
    {
        return PlayerPrefs.GetInt("HookType", 0);
    }

    public static void SetHookType(int type)
    {
        PlayerPrefs.SetInt("HookType", type);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The key is the prefix plus the id, for example "HookLocked2" for hook 2. Every id reads as
    /// locked until SetHookLockState(id, false) stores 0.
    /// </summary>
    public static bool IsHookLocked(int hookId)
    {
        return PlayerPrefs.GetInt("HookLocked" + hookId, 1) == 1;
    }

    public static void SetHookLockState(int hookId, bool locked)
    {
        PlayerPrefs.SetInt("HookLocked" + hookId, locked ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static int GetLineType()
    {
        return PlayerPrefs.GetInt("LineType", 0);
    }

    public static void SetLineType(int type)
    {
        PlayerPrefs.SetInt("LineType", type);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same scheme as hooks with the "LineLocked" prefix, so line ids are locked by default.
    /// </summary>
    public static bool IsLineLocked(int lineId)
    {
        return PlayerPrefs.GetInt("LineLocked" + lineId, 1) == 1;
    }

    public static void SetLineLockState(int lineId, bool locked)
    {
        PlayerPrefs.SetInt("LineLocked" + lineId, locked ? 1 : 0);
        PlayerPrefs.Save();
    }
}
