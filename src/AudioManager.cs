/*
 * Gives each configured sound its own AudioSource at Awake, copying clip, loop, volume and pitch.
 * Other scripts can then play, stop or set the volume of a sound by its name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public sound[] sounds;

    void Awake()
    {
        foreach(sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }
    public void Play(string name)
    {
        // Find returns the first entry with this name, or null if none matches, so callers must
        // pass a configured name.
        sound s = System.Array.Find(sounds, sound => sound.name == name);


        s.source.Play();

    }
    
    public void Stop(string name)
    {
        sound s = System.Array.Find(sounds, sound => sound.name == name);


        s.source.Stop();

    }

    public void FadeOut(string name,float volume)
    {
        sound s = System.Array.Find(sounds, sound => sound.name == name);


        s.source.volume = volume;
    }
}
