/*
 * Holds shared string keys and a fade duration, plus the TypeOnOff enum that lists the toggleable
 * settings.
 */
using UnityEngine;
public enum TypeOnOff { Music, Sound, WakeUp, Shake, Vibration, Mute };
public static class StaticStrings {
    // animation
    public static string SHAKE = "Shake";
    public static float timeFade = 0.2f;
    // onoff
    public static string MUSIC = "MusicVolume";
    public static string SOUND = "SoundVolume";
    public static string HIGHSCORE = "hs_";
    public static string WAKEUP = "WakeUp";
    public static string VIBRATION = "Vibration";
    public static string RATED = "HaveRated";
    public static string CONTINUE = "continueMode";
    public static string TOPLEVEL = "topLevel";
    public static string BESTSCORE = "bestScore";
    public static string HAVEHELP = "HaveHelp";
}
