using UnityEngine;

/// <summary>
/// Plays the game's music and sounds. One manager lives across levels, so the volumes the menu's
/// switches set hold in the game too; it is made on first use when no scene holds one.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;

	/// <summary>
	/// The manager; found in the scene or made on first use.
	/// </summary>
	public static AudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				if (instance == null)
				{
					GameObject go = new GameObject("AudioManager", typeof(AudioManager));
					instance = go.GetComponent<AudioManager>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Clips for Play(Sound), indexed by the Sound value.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];

	/// <summary>
	/// Music looped from the start.
	/// </summary>
	public AudioClip music;

	private AudioSource musicSource;
	private AudioSource soundSource;

	/// <summary>
	/// Music volume: 1 on, 0 off.
	/// </summary>
	public float MusicVolume
	{
		get { return musicSource.volume; }
		set { musicSource.volume = value; }
	}

	/// <summary>
	/// Sound volume: 1 on, 0 off.
	/// </summary>
	public float SoundVolume
	{
		get { return soundSource.volume; }
		set { soundSource.volume = value; }
	}

	private void Awake()
	{
		// A level that holds its own manager keeps the one already running.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		musicSource.clip = music;
		musicSource.Play();
		soundSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the clip kept for the sound, if any.
	/// </summary>
	public void Play(Sound sound)
	{
		if ((int)sound < sounds.Length)
		{
			Play(sounds[(int)sound]);
		}
	}

	/// <summary>
	/// Plays the clip once, unless sound is off or the audio is paused.
	/// </summary>
	public void Play(AudioClip clip)
	{
		if (clip != null && soundSource.volume > 0 && !AudioListener.pause)
		{
			Logger.Log("Sound " + clip.name);
			soundSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Pauses all audio.
	/// </summary>
	public void Pause()
	{
		AudioListener.pause = true;
	}

	/// <summary>
	/// Resumes all audio.
	/// </summary>
	public void UnPause()
	{
		AudioListener.pause = false;
	}
}
