/*
 * Fades an AudioSource by the player's distance, either looping continuously or replaying a
 * one-shot clip every playTime seconds.
 */
using UnityEngine;

public class EnvironmentSound : MonoBehaviour {

    public float audioDistance = 20f;

    public float maxVolume = 1f;

    private float volume;

    public float playTime = -1;

    private float time;

    public AudioClip audio;

    public AudioSource source;

    void Start()
    {
        source.clip = audio;
        // The source starts silent; Update sets the real volume on its first pass.
        source.volume = 0;
        if(playTime > 0f)
        {
            source.loop = false;
            time = Time.time;
        }
        else
        {
            source.loop = true;
            source.Play();
        }

    }

	void Update ()
    {
        // With playTime at or below zero the elapsed time always exceeds it, so volume updates
        // every frame; with a positive playTime the volume is set and the clip replayed once per
        // period. Volume is (audioDistance - distance) / audioDistance clamped to [0, maxVolume]:
        // with 20 and a distance of 5 it is 0.75, and at 25 it is 0.
        if(Time.time - time > playTime)
        {
            float distance = Vector3.Distance(MonoSingleton<GameSceneManager>.Instance.Player.transform.position, this.gameObject.transform.position);

            distance = audioDistance - distance;

            volume = distance / audioDistance;

            if (volume > maxVolume)
            {
                volume = maxVolume;
            }

            if (volume < 0)
            {
                volume = 0;
            }

            source.volume = volume;

            if (!source.loop)
            {
                source.Play();
            }

            time = Time.time;
        }
    }
}
