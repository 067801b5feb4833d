/*
 * Static properties over the ES2 save file: the bus choices and unlocks that LobbyBusManager saves,
 * the last session, the lobby settings and the player's statistics. An absent key reads as its
 * default: 0, false, an empty name, -1 (none) for the bumpers and the strobe.
 */
using UnityEngine;

/// <summary>
/// Wraps the save file in static properties, each reading one ES2 key through Get so that a missing
/// key gives a fixed default instead of a failed load. Properties without a setter only read here.
/// Those with a setter write the value straight back under the same key, so the next read returns
/// it. The unlock checks build their key from a prefix and an item index.
/// </summary>
public static class EasySaveManager
{
    /// <summary>
    /// Asks Exists first and loads only when the key is there; otherwise defaultValue comes back
    /// unchanged. T is inferred from the default, so Get("velg", 0) loads an int.
    /// </summary>
    static T Get<T>(string key, T defaultValue)
    {
        return ES2.Exists(key) ? ES2.Load<T>(key) : defaultValue;
    }

    public static int Livery { get { return Get("buslivery", 0); } }
    public static int Velg { get { return Get("velg", 0); } }
    public static int Klakson { get { return Get("klakson", 0); } }
    public static int FRONT_BUMPER { get { return Get("fBumper", -1); } }
    public static int REAR_BUMPER { get { return Get("rBumper", -1); } }

    /// <summary>
    /// Each item has its own flag under prefix-index: IsLiveryUnlocked(3) reads "livery-3" and is
    /// false until that key is saved.
    /// </summary>
    public static bool IsLiveryUnlocked(int i)
    {
        return Get("livery-" + i, false);
    }

    public static bool IsVelgUnlocked(int i)
    {
        return Get("velg-" + i, false);
    }

    public static bool IsKlaksonUnlocked(int i)
    {
        return Get("klakson-" + i, false);
    }

    public static bool IsTeloletUnlocked(int i)
    {
        return Get("telolet-" + i, false);
    }

    public static bool IsFBumperUnlocked(int i)
    {
        return Get("fBumper-" + i, false);
    }

    public static bool IsRBumperUnlocked(int i)
    {
        return Get("rBumper-" + i, false);
    }

    public static bool IsStroboUnlocked(int i)
    {
        return Get("strobo-" + i, false);
    }

    public static bool SDD_Unlocked { get { return Get("sddunlocked", false); } }
    public static bool SHD_Upgraded { get { return Get("shdupgraded", false); } }

    /// <summary>
    /// The defaults are the origin and the identity rotation, so ContinueLastSession with no saved
    /// session puts the bus at the origin, unturned.
    /// </summary>
    public static Vector3 LastPosition { get { return Get("lastposition", Vector3.zero); } }
    public static Quaternion LastRotation { get { return Get("lastrotation", Quaternion.identity); } }

    public static int USED_STROBO { get { return Get("usedstrobo", -1); } set { ES2.Save(value, "usedstrobo"); } }
    public static int TeloletA { get { return Get("teloletA", 0); } set { ES2.Save(value, "teloletA"); } }
    /// <summary>
    /// Unlike TeloletA, an absent key gives 1, so the two telolet slots start on different entries,
    /// 0 and 1.
    /// </summary>
    public static int TeloletB { get { return Get("teloletB", 1); } set { ES2.Save(value, "teloletB"); } }
    public static bool IsSDD { get { return Get("issdd", false); } set { ES2.Save(value, "issdd"); } }
    public static string PlayerName { get { return Get("playername", ""); } set { ES2.Save(value, "playername"); } }
    public static int Quality { get { return Get("quality", 0); } set { ES2.Save(value, "quality"); } }
    public static bool Mute { get { return Get("mute", false); } set { ES2.Save(value, "mute"); } }
    public static bool Spion { get { return Get("spion", false); } set { ES2.Save(value, "spion"); } }
    public static bool Notification { get { return Get("notification", false); } set { ES2.Save(value, "notification"); } }
    public static int SteerInput { get { return Get("steerinput", 0); } set { ES2.Save(value, "steerinput"); } }
    public static bool ReverseControl { get { return Get("reversecontrol", false); } set { ES2.Save(value, "reversecontrol"); } }

    public static float Distance { get { return Get("distance", 0f); } }
    public static int Income { get { return Get("income", 0); } }
    public static int Passenger { get { return Get("passenger", 0); } }
    public static int PlayTime { get { return Get("playtime", 0); } }
    /// <summary>
    /// An absent key gives the map name "Jakarta" rather than an empty string.
    /// </summary>
    public static string LastMap { get { return Get("lastmap", "Jakarta"); } }
}
