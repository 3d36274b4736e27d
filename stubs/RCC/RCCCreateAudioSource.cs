// Stand-in for RCCCreateAudioSource (the Realistic Car Controller plugin); not that library.
// Makes a child object holding a set-up AudioSource.
using UnityEngine;

public class RCCCreateAudioSource : MonoBehaviour
{
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject audioSourceObject = new GameObject(audioName);
        audioSourceObject.transform.SetParent(go.transform, false);
        AudioSource source = audioSourceObject.AddComponent<AudioSource>();
        source.minDistance = minDistance;
        source.maxDistance = maxDistance;
        source.volume = volume;
        source.clip = audioClip;
        source.loop = loop;
        source.spatialBlend = 1f;
        if (playNow) source.Play();
        if (destroyAfterFinished && audioClip != null) Destroy(audioSourceObject);
        return source;
    }
}
