/*
 * Plays sound clips by name or by reference through one static instance. GetInstance creates the
 * component on the main camera when none exists, and Start points the instance at whichever
 * component starts. Play stops the current sound and reuses a single AudioSource, while PlayAsync
 * uses PlayClipAtPoint so sounds overlap, and it skips playing when the source is muted. A lookup
 * by name first scans audioClips and then falls back to Resources under "Sound/".
 */
using UnityEngine;

public class GlobalSoundPlayer : MonoBehaviour 
{
    private static GlobalSoundPlayer instance;
	public AudioClip[] audioClips;
	private AudioSource audioSource;

    /// <summary>
    /// Lazily adds the player to Camera.main's object and gives it an AudioSource, so a camera
    /// tagged MainCamera must exist.
    /// </summary>
    public static GlobalSoundPlayer GetInstance()
    {
        if (instance == null)
        {
            instance = Camera.main.gameObject.AddComponent<GlobalSoundPlayer>();
            instance.audioSource = instance.gameObject.GetComponent<AudioSource>();
            if (instance.audioSource == null)
            {
                instance.audioSource = instance.gameObject.AddComponent<AudioSource>();
            }
        }
        return instance;
    }

    void Start()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }
	void Update () 
    {
	}

    //播放音效
	public bool Play(string clipName)
	{
		//停止之前的播放
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}

        //播放已经加载进来的语音文件
        if (audioClips != null)
        {
            foreach (AudioClip clip in audioClips)
            {
                // Names must match exactly, and the first matching clip is the one played.
                if (clip.name == clipName)
                {
                    audioSource.clip = clip;
                    audioSource.Play();
                    return true;
                }
            }
        }
		
		//播放新的语音文件
		AudioClip newClip = Resources.Load("Sound/" + clipName) as AudioClip;
		// A name not in audioClips is loaded from Resources, e.g. "click" loads Sound/click. False
		// means neither place had it.
		if (newClip != null)
		{
			audioSource.clip = newClip;
			audioSource.Play();

			return true;
		}
        return false;
	}
    //异步模式 不管有没有语音播放,播放新的效果
    public bool PlayAsync(string clipName)
    {
        // The mute check is needed because PlayClipAtPoint plays on its own temporary source,
        // which would not inherit this source's mute.
        if (audioSource.mute)
        {
            return false;
        }

        //播放已经加载进来的语音文件
        if (audioClips != null)
        {
            foreach (AudioClip clip in audioClips)
            {
                if (clip.name == clipName)
                {
                    // Plays at this object's position on a one-shot source, so sounds already
                    // playing carry on.
                    AudioSource.PlayClipAtPoint(clip, this.transform.position);
                    return true;
                }
            }
        }

        //播放新的语音文件
        AudioClip newClip = Resources.Load("Sound/" + clipName) as AudioClip;
        if (newClip != null)
        {
            AudioSource.PlayClipAtPoint(newClip, this.transform.position);

            return true;
        }
        return false;
    }

    public bool PlayAsync(AudioClip clip)
    {
        if (audioSource.mute)
        {
            return false;
        }
        AudioSource.PlayClipAtPoint(clip, this.transform.position);

        return true;
    }

    public bool Play(AudioClip clip)
    {
        //停止之前的播放
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.clip = clip;
        audioSource.Play();
        return true;
    }

    /// <summary>
    /// The static shortcuts go through GetInstance, so they work even before any player exists in
    /// the scene.
    /// </summary>
    public static bool PlaySound(string clipName)
    {
        return GlobalSoundPlayer.GetInstance().Play(clipName);
    }
    //加载音效后直接通过实例调用
    public static bool PlaySound(AudioClip clip)
    {
        return GlobalSoundPlayer.GetInstance().Play(clip);
    }

    public static bool PlaySoundAsync(string clipName)
    {
        return GlobalSoundPlayer.GetInstance().PlayAsync(clipName);
    }
    public static bool PlaySoundAsync(AudioClip clip)
    {
        return GlobalSoundPlayer.GetInstance().PlayAsync(clip);
    }
    
}
