// Stand-in for LTRect, LTBezierPath, LTSpline, LeanAudio, LeanAudioOptions and LeanAudioStream (LeanTween).
using UnityEngine;

/// <summary>Held by LTDescrImpl for Lua; nothing reads its contents.</summary>
public class LTRect
{
}

/// <summary>Held by LTDescrImpl for Lua; nothing reads its contents.</summary>
public class LTBezierPath
{
}

/// <summary>Held by LTDescrImpl for Lua; nothing reads its contents.</summary>
public class LTSpline
{
}

public class LeanAudioOptions
{
}

public class LeanAudioStream
{
}

/// <summary>Generated sound: plain (no audio is made here, so the generators give no clip).</summary>
public class LeanAudio
{
    public static float MIN_FREQEUNCY_PERIOD;
    public static int PROCESSING_ITERATIONS_MAX;
    public static float[] generatedWaveDistances;
    public static int generatedWaveDistancesCount;

    public static LeanAudioOptions options()
    {
        return new LeanAudioOptions();
    }

    public static LeanAudioStream createAudioStream(AnimationCurve volume, AnimationCurve frequency, LeanAudioOptions options)
    {
        return new LeanAudioStream();
    }

    public static AudioClip createAudio(AnimationCurve volume, AnimationCurve frequency, LeanAudioOptions options)
    {
        return null;
    }

    public static AudioClip generateAudioFromCurve(AnimationCurve curve, int frequencyRate)
    {
        return null;
    }

    public static void play(AudioClip audio)
    {
        playClipAt(audio, Vector3.zero);
    }

    public static void play(AudioClip audio, Vector3 pos)
    {
        playClipAt(audio, pos);
    }

    public static void play(AudioClip audio, Vector3 pos, float volume)
    {
        playClipAt(audio, pos).volume = volume;
    }

    /// <summary>A new object at pos with a playing AudioSource holding the clip, destroyed after the clip's length.</summary>
    public static AudioSource playClipAt(AudioClip clip, Vector3 pos)
    {
        GameObject go = new GameObject("LeanAudio");
        go.transform.position = pos;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        Object.Destroy(go, clip != null ? clip.length : 0f);
        return source;
    }

    public static void printOutAudioClip(AudioClip audioClip, ref AnimationCurve curve, float scaleX)
    {
    }
}
