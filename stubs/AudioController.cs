/*
 * Stands in for the audio plug-in. There is no sound device here: it keeps what plays (a name like
 * Klakson-2 is in the category Klakson) and whether sound is muted, and prints what it plays.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    public static readonly List<string> playing = new List<string>();
    public static bool muted;

    public static void Play(string name)
    {
        playing.Add(name);
        Debug.Log("Play " + name + (muted ? " (muted)" : ""));
    }

    public static void StopCategory(string category)
    {
        playing.RemoveAll(n => n.Split('-')[0] == category);
    }

    public static void MuteSound(bool mute)
    {
        muted = mute;
    }
}
