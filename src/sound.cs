using UnityEngine;

/// <summary>
/// One entry of AudioManager's sounds, set in the inspector; Awake gives it its own source.
/// </summary>
[System.Serializable]
public class sound
{
    public string name;
    public AudioClip clip;
    public bool loop;
    public float volume;
    public float pitch;

    public AudioSource source;
}
