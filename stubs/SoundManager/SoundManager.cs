// Stand-in for the sound manager add-on: a device that keeps the volumes and the paused flag and logs each effect it plays.
using System;
using System.Globalization;
using UnityEngine;

public static class SoundManager
{
    static float musicVolume = 1f, sfxVolume = 1f;
    static bool paused;

    public static void SetVolumeMusic(float volume) { musicVolume = volume; }
    public static void SetVolumeSFX(float volume) { sfxVolume = volume; }
    public static float GetVolumeMusic() { return musicVolume; }
    public static float GetVolumeSFX() { return sfxVolume; }
    public static bool IsPaused() { return paused; }
    public static void Pause() { paused = true; }
    public static void UnPause() { paused = false; }

    // At the SFX volume.
    public static void PlaySFX(string clipName) { Play(clipName, false, 0f, sfxVolume, 1f); }
    // At the volume given, which callers have already scaled by GetVolumeSFX.
    public static void PlaySFX(string clipName, bool looping, float delay, float volume, float pitch) { Play(clipName, looping, delay, volume, pitch); }
    public static void PlaySFX(AudioClip clip, bool looping, float delay, float volume) { if (clip != null) Play(clip.name, looping, delay, volume, 1f); }

    // Nothing plays while the sound is paused.
    static void Play(string clipName, bool looping, float delay, float volume, float pitch)
    {
        if (paused) return;
        string line = string.Format(CultureInfo.InvariantCulture, "sfx: {0} vol {1:F2}", clipName, volume);
        if (pitch != 1f) line += string.Format(CultureInfo.InvariantCulture, " pitch {0:F2}", pitch);
        if (delay > 0f) line += string.Format(CultureInfo.InvariantCulture, " delay {0:F2}", delay);
        if (looping) line += " loop";
        Console.Error.WriteLine(line);
    }
}
