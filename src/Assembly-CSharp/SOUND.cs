/*
 * Keeps one persistent sound manager with two AudioSources, one for background music and one for
 * effects, and saves mute flags and volumes in PlayerPrefs. Callers reach it through Instance,
 * which finds or spawns the object, and Init copies the saved settings onto both sources. Volumes
 * are stored inverted, as 1 minus the level, so a missing key, which reads as 0, means full
 * volume.
 */
using UnityEngine;

public class SOUND : MonoBehaviour
{
	private static SOUND instance;

	public AudioSource MusicPlayer;
	/// <summary>
	/// Finds the effects source lazily: it takes the AudioSource on the object named Camera if
	/// there is one, and otherwise adds a new one here. Init runs once a source is found, so it
	/// starts at the saved volume.
	/// </summary>
	private AudioSource SOUNDPLAYER
	{
		get
		{
			if (SoundPlayer == null)
			{
				GameObject cameraObject = GameObject.Find("Camera");
				
				if (cameraObject != null)
				{
					SoundPlayer = cameraObject.GetComponent<AudioSource>();
					if (SoundPlayer != null) Init();
				}
				
				if (SoundPlayer == null)
				{
					SoundPlayer = gameObject.AddComponent<AudioSource>();
					Init();
				}
			}
			return SoundPlayer;
		}
	}
	public AudioSource SoundPlayer;

	/// <summary>
	/// Uses a SOUND already in the scene if one exists, and otherwise instantiates the SOUND prefab
	/// from Resources.
	/// </summary>
	public static SOUND Instance
	{
		get
		{
			if (null == instance)
			{
				instance = FindObjectOfType(typeof(SOUND)) as SOUND;
			}
			
			if (null == instance)
			{	// 아직 생성 안 했으면...
				GameObject soundObject = Instantiate(Resources.Load("SOUND")) as GameObject;
				soundObject.name = "SoundManager";
				instance = soundObject.GetComponent<SOUND>();		
			}
			
			return instance;
		}
	}
	
	void Awake()
	{
		// The first SOUND to wake becomes the shared instance, and any later copy destroys its own
		// object.
		if (instance == null)
		{
			instance = GetComponent<SOUND>();
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);

		Init();
	}
	
	void Start()
	{
	}
	
	// 설정 값 불러오기
	public void Init()
	{
		if (PlayerPrefs.GetInt("BK_MUSIC_MUTE") == 1)
		{
			MusicPlayer.volume = 0.0f;
		}
		else
		{
			// A saved value of 0.3 gives a volume of 0.7.
			MusicPlayer.volume = 1.0f - PlayerPrefs.GetFloat("BK_MUSIC_VOLUME");
		}
		
		if (PlayerPrefs.GetInt("BK_SOUND_MUTE") == 1)
		{
			SOUNDPLAYER.volume = 0.0f;
		}
		else
		{
			SOUNDPLAYER.volume = 1.0f - PlayerPrefs.GetFloat("BK_SOUND_VOLUME");
		}
	}
	
	// 외부에서 사용할 함수(켜기, 끄기, 전환)
	public void MusicOn()
	{
		PlayerPrefs.SetInt("BK_MUSIC_MUTE", 0);
		MusicPlayer.volume = 1.0f - PlayerPrefs.GetFloat("BK_MUSIC_VOLUME");
	}
	public void SoundOn()
	{
		PlayerPrefs.SetInt("BK_SOUND_MUTE", 0);
		SOUNDPLAYER.volume = 1.0f - PlayerPrefs.GetFloat("BK_SOUND_VOLUME");
	}
	
	public void MusicOff()
	{
		MusicPlayer.volume = 0.0f;
		PlayerPrefs.SetInt("BK_MUSIC_MUTE", 1);
	}
	public void SoundOff()
	{
		SOUNDPLAYER.volume = 0.0f;
		PlayerPrefs.SetInt("BK_SOUND_MUTE", 1);
	}
	
	public void MusicToggle()
	{
		if (PlayerPrefs.GetInt("BK_MUSIC_MUTE") == 1)
		{
			MusicOn();
		}
		else
		{
			MusicOff();
		}
	}
	public void SoundToggle()
	{
		if (PlayerPrefs.GetInt("BK_SOUND_MUTE") == 1)
		{
			SoundOn();
		}
		else
		{
			SoundOff();
		}
	}
	
	public bool IsMusicMute()
	{
		if (PlayerPrefs.GetInt("BK_MUSIC_MUTE") == 1)
		{
			return true;			
		}
		
		return false;
	}
	public bool IsSoundMute()
	{
		if (PlayerPrefs.GetInt("BK_SOUND_MUTE") == 1)
		{
			return true;			
		}
		
		return false;
	}
	
	// 볼륨 크기(0.0 ~ 1.0)를 옵션 저장용으로 변경
	public void SetMusicVolume(float fVolume)
	{
		// Expects a level from 0 to 1. Setting 0.7 stores 0.3, which Init and MusicOn turn back
		// into 0.7.
		MusicPlayer.volume = fVolume;
		PlayerPrefs.SetFloat("BK_MUSIC_VOLUME", 1.0f - fVolume);
	}
	public void SetSoundVolume(float fVolume)
	{
		SOUNDPLAYER.volume = fVolume;	
		PlayerPrefs.SetFloat("BK_SOUND_VOLUME", 1.0f - fVolume);	
	}
		
	// 배경 음악을 재생하고자 할 경우 사용하는 함수.
	public void PlayBGM(AudioClip BGM, bool bLoop = true)
	{
		if (BGM == null)
		{
			MusicPlayer.Stop();	
		}	
		else
		{
			MusicPlayer.clip = BGM;
			MusicPlayer.loop = bLoop; 
			MusicPlayer.Play();
		}
	}
	
	public void StopBGM()
	{
		MusicPlayer.Stop();
	}
		
	// 효과음을 재생하기 위해 사용하는 함수
	public void OneShotSound(AudioClip EffSound, float pitch = 1.0f)
	{
		if (EffSound == null)
		{
			return;
		}
		
		// The pitch is set on the shared effects source, so each call overrides whatever pitch the
		// previous call left.
		SOUNDPLAYER.pitch = pitch; 
		
		SOUNDPLAYER.PlayOneShot(EffSound);
	}
		
	public void OneShotVoice(params string[] strName)
	{
		// 음성은 목소리인 경우에만 사용된다.
		string voiceName = strName[Random.Range(0, strName.Length)];
		// Picks one of the given names at random, because the int Range upper bound is exclusive,
		// and loads it from Resources. A name with no clip gives null, which OneShotSound skips.
		AudioClip clip = Resources.Load("Sound/Voice/" + voiceName) as AudioClip;
		
		OneShotSound(clip, 1.0f);
	}
}
