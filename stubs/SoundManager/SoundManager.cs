// Replacement of the sound library's SoundManager, written from the calls in src/: it sits on a
// persistent object with the sound groups its inspector would hold. The audio is missing art, so
// every clip is a silent placeholder one second long; each play prints the clip's name.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum SoundDuckingSetting { DoNotDuck, OnlyDuckMusic, OnlyDuckSFX, DuckAll }

public class SoundManager : MonoBehaviour
{
  /// <summary>Clip names by group name.</summary>
  public Dictionary<string, string[]> groups = new Dictionary<string, string[]>();

  static SoundManager current;

  static SoundManager Instance
  {
    get
    {
      if (current == null) current = FindObjectOfType<SoundManager>();
      return current;
    }
  }

  public static AudioSource PlaySFX(string clipName, bool looping = false, float delay = 0, float volume = 1, float pitch = 1,
    Vector3 location = default(Vector3), Action<AudioSource> callback = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck,
    float duckVolume = 0, float duckPitch = 1)
  {
    return PlaySFX(new AudioClip { name = clipName });
  }

  public static AudioSource PlaySFX(AudioClip clip)
  {
    Engine.Print("[sound] " + clip.name);
    AudioSource source = Instance.gameObject.AddComponent<AudioSource>();
    source.clip = clip;
    source.end = Engine.time + clip.length;
    return source;
  }

  /// <summary>A random clip of the group.</summary>
  public static AudioClip LoadFromGroup(string group)
  {
    string[] clips = Instance.groups[group];
    return new AudioClip { name = clips[UnityEngine.Random.Range(0, clips.Length)] };
  }

  public static void StopSFX()
  {
    foreach (AudioSource source in Instance.GetComponents<AudioSource>()) source.Stop();
  }

  public static void StopSFXObject(AudioSource source)
  {
    source.Stop();
  }
}
