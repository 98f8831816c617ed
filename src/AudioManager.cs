/*
 * Plays level music on this object's AudioSource. Through the static PlaySoundEffect it also plays
 * one-off clips, which any script can call without a reference to this component.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private AudioSource bgm;

    public AudioClip[] clips;

    private void Start()
    {
        bgm = GetComponent<AudioSource>();
    }

    /// <summary>
    /// lv counts from 1, so lv 3 plays clips[2].
    /// </summary>
    public void PlayLevelSound(int lv)
    {
        if(lv > clips.Length)
        {
            Debug.LogError("数组下标越界");
            return;
        }
        bgm.clip = clips[lv - 1];
        bgm.Play();
    }


    /// <summary>
    /// 只有一个AudioListener 不要用 PlayOneShot
    /// </summary>
    public static void PlaySoundEffect(AudioClip clip, float volume = 1, Vector3 pos = default)
    {
        // The default pos is the origin, so a clip asked for at (0,0,0) plays at the main camera
        // instead.
        if (pos.Equals(default))
        {
            AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volume);
        }
        else
        {
            AudioSource.PlayClipAtPoint(clip, pos, volume);
        }
    }
}
