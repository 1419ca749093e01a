/*
 * Keeps a single sound manager that owns a pool of AudioSource channels, plays sound effects and
 * background music on them, and keeps the pool alive across scene loads. A play request takes the
 * first channel that is not playing. Timed volume changes are not applied at once: each channel
 * records a start volume, a target, a start time and a length, and Update moves the volume toward
 * the target every frame. Update also stops any channel that has faded to silence. Music uses one
 * tracked channel, so starting a new track crossfades from the old one. Effect and music levels
 * are scaled by the player settings on Global.Instance.newPlayer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class SoundManager : MonoBehaviour 
{
	/// <summary>
	/// Cached instance returned by inst; it is static, so every caller shares it.
	/// </summary>
	static SoundManager sm_pInst;

    public BGMusicType mCurMusicType;

    /// <summary>
    /// GameObject that owns the live instance; Awake compares its own object against this to detect
    /// duplicates.
    /// </summary>
    static GameObject sm_pGameObject;

    /// <summary>
    /// Rotating index into the ogg file list used by ShuffleMusic, wrapped by a modulo on the file
    /// count.
    /// </summary>
    int m_iCurrentRandomMusic;

    /// <summary>
    /// A channel number anywhere in this class is an index into this array and into the four
    /// parallel fade arrays below.
    /// </summary>
    AudioSource[] audioSources;

    /// <summary>
    /// Fade start volume per channel; Update only works on a channel while this differs from
    /// volumeTo by more than 0.0001.
    /// </summary>
    float[] volumeFrom;

    float[] volumeTo;

    /// <summary>
    /// Time.time when each channel's fade began; with timeLength, which holds the fade duration in
    /// seconds, it gives the elapsed fraction.
    /// </summary>
    float[] timeStart;

    float[] timeLength;

    Transform cameraTransform;

	public static SoundManager inst
	{
		get
		{
			// Lazy lookup: reuse an instance already in the scene, otherwise create one; either
			// way sm_pGameObject is set so Awake can recognise the owner.
			if(sm_pInst == null)
			{
				sm_pInst = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if (sm_pInst == null)
				{
					sm_pGameObject = new GameObject();
					sm_pGameObject.name = "SoundManager";
                    // sm_pGameObject is assigned before AddComponent, so the new component's
                    // Awake, which Unity runs inside AddComponent, finds its own object and does
                    // not destroy itself.
                    sm_pInst = (SoundManager)sm_pGameObject.AddComponent(typeof(SoundManager));
				}
				else
				{
					sm_pGameObject = sm_pInst.gameObject;
				}
			}
			return sm_pInst;
		}
	}

    /// <summary>
    /// 전체 배경 음악 설정
    /// </summary>
	public List<BGAudioData> bgAudioDatas = new List<BGAudioData>();

    /// <summary>
    /// 음악을 바꾸는 시간 
    /// </summary>
    public float timeToChangeMusic = 2.0f;
	/// <summary>
	/// 효과음 설정
	/// </summary>
	public List<AudioData> audioDatas = new List<AudioData>();

    /// <summary>
    /// 사운드 플레이어 개수
    /// </summary>
	int m_iMaxAudioSources = 16;	// 사운드 플레이어 개수

    /// <summary>
    /// 배경음악의 볼륨
    /// </summary>
    float m_fMusicVolume = 1.0f;

    /// <summary>
    /// 현재 배경 음악 채널
    /// </summary>
    int m_iMusicChannel = -1;

    public void PlayMainBG()
    {
        // Plays the first entry whose type matches mCurMusicType; if none matches, the current
        // music continues.
        for (int i = 0; i < bgAudioDatas.Count; i++)
        {
            if (bgAudioDatas[i].bgMusicType == mCurMusicType)
            {
                PlayMusic(bgAudioDatas[i].audio, bgAudioDatas[i].maxVolume);
                break;
            }
        }
    }

    /// <summary>
    /// 사운드 얻기 - 발생된 음악에서 찾는다
    /// </summary>
    private AudioData GetSound(SoundEffect effect)
	{
		// The first entry with a matching effect wins; null is returned when there is no match.
		for(int i=0; i<audioDatas.Count; i++)
		{
            AudioData aData = audioDatas[i];
			if(aData.effectType==effect)
			{
				return aData;
			}
		}
		return null;
	}


    /// <summary>
    /// 전체 볼륨 설정
    /// </summary>
    public void SetGlobalVolume(float fVolume)
    {
        // AudioListener.volume scales all output on top of the per-channel volumes.
        AudioListener.volume = fVolume;
    }


    /// <summary>
    /// 사운드 볼륨 설정 - 사운드 에 본륨 설정
    /// </summary>
    public void SetSoundVolume(SoundEffect effect, float fVolume, float fTime)
    {
        AudioData aData = GetSound(effect);
        SetVolume(aData.clip, fVolume, fTime);
    }

    public void SetSoundVolume(float value)
    {
        // Only stores the setting; effects already playing keep their volume, and the next
        // PlaySound uses the new value.
        Global.Instance.newPlayer.effectSound = value;
    }


    /// <summary>
    /// 배경 음 볼륨 설정
    /// </summary>
	public void SetMusicVolume(float fVolume, float fTime)
	{
        // Floored at 0.01, so 0 becomes 0.01, which keeps the music target above the zero level at
        // which Update stops a channel.
        if (fVolume <= 0.01f)
            fVolume = 0.01f;

        Global.Instance.newPlayer.bgMusicSound = fVolume;

        if (m_iMusicChannel >= 0)
        {
            // Target is setting times the track's maxVolume, e.g. 0.5 * 0.8 fades to 0.4 over
            // fTime.
            SetVolume(m_iMusicChannel, Global.Instance.newPlayer.bgMusicSound * m_fMusicVolume, fTime);
        }
	}


    /// <summary>
    /// 재생 시작
    /// </summary>
    public int PlaySound(SoundEffect effect)
    {
        if (effect == SoundEffect.None)
            return -1;

        AudioData aData = GetSound(effect);
        // Throttle: with a delay of 0.1 and a last play at 3.00, a call at 3.05 is dropped and
        // returns -1.
        float tLastTime = Time.time - aData.iLastPlayTime;
        if (tLastTime >= aData.iSoundDelayTime)
        {
            aData.iLastPlayTime = Time.time;
            int iChannel = PlayClip(aData.clip, false);
            if (iChannel != -1) { // 사운드 리미팅
                // PlayClip set the new channel to 1.0; this sets every channel holding the clip,
                // including earlier copies still playing, to the effect volume times the player
                // setting.
                SetVolume(aData.clip, aData.audioVolume * Global.Instance.newPlayer.effectSound, 0.0f);
            }
            return iChannel;
        }
        return -1;
    }

    /// <summary>
    /// 사운드 상태 확인
    /// </summary>
    public bool IsSoundPlaying(int iChannel, SoundEffect effect)
    {
        AudioData aData = GetSound(effect);
        // Channels are reused, so the number alone proves nothing; the channel must still hold
        // this effect's clip.
        if (audioSources[iChannel].clip != aData.clip)
            return false;

        return audioSources[iChannel].isPlaying;
    }


    /// <summary>
    /// 음악 재생
    /// </summary>
    public void PlayMusic(AudioClip clip, float maxVolume)
    {
        // The old channel's fade-out starts before PlayClip; because it is still playing, PlayClip
        // cannot pick it. Once its volume reaches 0, Update stops it.
        int iOldMusicChannel = m_iMusicChannel;
        if (iOldMusicChannel >= 0)
        {
            SetVolume(iOldMusicChannel, 0.0f, timeToChangeMusic);
        }

        m_fMusicVolume = maxVolume; 
        // Gets -1 when all channels are busy; SetMusicVolume then skips the music channel.
        m_iMusicChannel = PlayClip(clip, true);
        if (m_iMusicChannel != -1)
        {
            if (iOldMusicChannel >= 0)
            {
                // PlayClip left the channel at 1.0, so it is reset to 0 first and the fade-in
                // starts from silence.
                SetVolume(m_iMusicChannel, 0.0f);
                SetVolume(m_iMusicChannel, Global.Instance.newPlayer.bgMusicSound * m_fMusicVolume, timeToChangeMusic);
            }
            else
            {
                SetVolume(m_iMusicChannel, Global.Instance.newPlayer.bgMusicSound * m_fMusicVolume);
            }
        }
    }

    /// <summary>
    /// 채널의 볼륨을 설정한다
    /// </summary>
    public void SetVolume(int iChannel, float fVolume)
    {
        // Making from and to equal marks the channel as not fading, so Update leaves it alone.
        volumeFrom[iChannel] = fVolume;
        volumeTo[iChannel] = fVolume;
        audioSources[iChannel].volume = fVolume;
    }

    /// <summary>
    /// 채널의 볼륨을 설정한다 
    /// </summary>
    public void SetVolume(int iChannel, float fVolume, float fTime)
    {
        // The fade starts from the current real volume, so an interrupted fade continues from
        // where it stands.
        volumeFrom[iChannel] = audioSources[iChannel].volume;
        volumeTo[iChannel] = fVolume;
        timeStart[iChannel] = Time.time;
        timeLength[iChannel] = fTime;

        // Near-zero durations apply the volume at once instead of waiting for Update.
        if (fTime <= 0.0001f)
        {
            audioSources[iChannel].volume = fVolume;
            volumeFrom[iChannel] = fVolume;
        }
    }


    /// <summary>
    /// 실행중인 클립의 볼륨을 설정한다
    /// </summary>
    public void SetVolume(AudioClip clip, float fVolume)
    {
        // Matches by clip, so every channel holding it changes, whether it is playing or not.
        for (int i = 0; i < audioSources.Length; i++)
        {
            AudioSource audio = audioSources[i];
            if (audio.clip == clip)
            {
                volumeFrom[i] = fVolume;
                volumeTo[i] = fVolume;
                audio.volume = fVolume;
            }
        }
    }


    /// <summary>
    /// 실행중인 클립의 볼륨을 설정한다
    /// </summary>
    public void SetVolume(AudioClip clip, float fVolume, float fTime)
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            AudioSource audio = audioSources[i];
            if (audio.clip == clip)
            {
                volumeFrom[i] = audio.volume;
                volumeTo[i] = fVolume;

                if (fTime <= 0.0001f)
                {
                    audio.volume = fVolume;
                    volumeFrom[i] = fVolume;
                }

                timeStart[i] = Time.time;
                timeLength[i] = fTime;
            }
        }
    }


    /// <summary>
    /// 클립에 할당된 채널을 찾는다
    /// </summary>
    public int PlayClip(AudioClip clip, bool bLoop)
    {
        // A stopped channel is reused even if it still holds another clip; -1 means all channels
        // are busy. SetVolume(i, 1.0f) clears any fade left from the channel's previous use.
        for (int i = 0; i < audioSources.Length; i++)
        {
			AudioSource S = audioSources[i];
			if (!S.isPlaying) {
				S.clip = clip;
				S.loop = bLoop;
				S.Play();
				SetVolume(i, 1.0f);
				return i;
			}
        }
        return -1;
    }

    /// <summary>
    /// 클립에 할당된 채널을 찾는다.  이미 재생중인 클립이 겹쳐서는 안ㄷ ㅚㄴ다. 
    /// </summary>
    public int PlayClip(AudioClip clip, int iIgnoreChannels, bool bLoop)
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            // 특정 채널은 제외 
            if ((iIgnoreChannels & (1 << i)) != 0)
            {
                continue;
            }

            if (audioSources[i].isPlaying)
            {
                continue;
            }
            audioSources[i].clip = clip;
            audioSources[i].loop = bLoop;
            audioSources[i].Play();
            SetVolume(i, 1.0f);
            return i;
        }
        return -1;
    }

    /// <summary>
    /// 실해중인 클립이 있으면 정지
    /// </summary>
    public void StopClip(AudioClip clip)
    {
        // Only channels playing this clip stop; their fade values are left unchanged.
        foreach (AudioSource S in audioSources)
            if (S.clip==clip && S.isPlaying)
                S.Stop();
    }

    public void StopChannel(int iChannel)
    {
        // The channel must be a valid index from PlayClip, not -1.
        audioSources[iChannel].Stop();
    }

    public IEnumerator ShuffleMusic()
    {
        // Reads .ogg files from a "music" folder relative to the working directory; the coroutine
        // waits for the WWW load before touching any channel.
        DirectoryInfo pDirectory = new DirectoryInfo("music");
        FileInfo[] files = pDirectory.GetFiles("*.ogg");
		WWW pel = new WWW("file://" + files[m_iCurrentRandomMusic++ % files.Length].FullName);

        yield return pel;

        int iOldMusicChannel = m_iMusicChannel;
        if (iOldMusicChannel >= 0)
        {
            // Same crossfade as PlayMusic, but with a fixed 5 second fade and a fixed target of
            // 0.5, without the player's music setting.
            SetVolume(iOldMusicChannel, 0.0f, 5.0f);
        }

		// The clip is requested as 2D and streamed.
		m_iMusicChannel = PlayClip(pel.GetAudioClip(false, true), true);
        if (m_iMusicChannel != -1)
        {
            if (iOldMusicChannel >= 0)
            {
                SetVolume(m_iMusicChannel, 0.0f);
                SetVolume(m_iMusicChannel, 0.5f, 5.0f);
            }
            else
            {
                SetVolume(m_iMusicChannel, 0.5f);
            }
        }
    }

    /// <summary>
    /// 씬이 로드된 경우 
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        // A new scene brings a new main camera, so the listener is added to it again and Update
        // follows its position.
        cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;

        if (cameraTransform.GetComponent<AudioListener>() == null)
        {
            cameraTransform.gameObject.AddComponent(typeof(AudioListener));
        }

        // 배경 음악은 멈추지면 않게
        for (int i=0; i<audioSources.Length; i++)
        {
            // Only looping sources, such as music, survive a scene change; one-shot effects are
            // cut.
            if (!audioSources[i].loop)
            {
                audioSources[i].Stop();
            }
        }

    }

    /// <summary>
    /// 초기화 
    /// </summary>
    void Awake()
    {
        // A random start means ShuffleMusic need not begin with the same file every run.
        m_iCurrentRandomMusic = (int)(UnityEngine.Random.value * 0x7FFFFFFF);

        // The first Awake claims the owner through inst; a SoundManager on any other object
        // destroys itself, leaving one pool.
        if (sm_pGameObject == null)
        {
            sm_pGameObject = SoundManager.inst.gameObject;
        }
        else if (sm_pGameObject != gameObject)
        {
            Destroy(gameObject);
            return;
        }

        // 신전환에서 데이터가 파괴되지 않도록 처리
        DontDestroyOnLoad(sm_pGameObject);

        // 오디오 소스 추가
        audioSources = new AudioSource[m_iMaxAudioSources];
        for (int i=0; i<audioSources.Length; i++)
        {
            audioSources[i] = (AudioSource)sm_pGameObject.AddComponent(typeof(AudioSource));
        }

        // 카메라 설정 
        cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
        if (cameraTransform.GetComponent<AudioListener>() == null)
        {
            cameraTransform.gameObject.AddComponent(typeof(AudioListener));
        }

        // 볼륨 설정 초기화
        this.transform.position = cameraTransform.position;
        volumeFrom = new float[audioSources.Length];
        volumeTo = new float[audioSources.Length];
        timeStart = new float[audioSources.Length];
        timeLength = new float[audioSources.Length];

        for (int i=0; i<audioSources.Length; i++)
        {
            volumeFrom[i] = 1.0f;
            volumeTo[i] = 1.0f;
            timeStart[i] = 0;
            // from equal to to plus a tiny length means no fade is pending.
            timeLength[i] = 0.00001f;
        }
    }



    /// <summary>
    /// 작동
    /// </summary>
    void Update()
    {
        // Keeps the sources at the listener's position.
        transform.position = cameraTransform.position;

        // 볼륨 조절
        for (int i=0; i<audioSources.Length; i++)
        {
            if (Mathf.Abs(volumeFrom[i] - volumeTo[i]) > 0.0001f) 
            {
                if (timeLength[i] < 0.00001f)
                {
                    audioSources[i].volume = volumeTo[i];
                    volumeFrom[i] = volumeTo[i];
                }
                else
                {
                    // Elapsed fraction capped at 1: a fade from 1 to 0 over 2 s, 0.5 s in, gives
                    // delta 0.25 and volume 0.75.
                    float delta = Mathf.Min(1.0f, (Time.time - timeStart[i]) / timeLength[i]);

                    audioSources[i].volume = Mathf.Lerp(volumeFrom[i], volumeTo[i], delta);
                    // Snaps to the exact target and marks the fade finished.
                    if (delta >= 0.9999f)
                    {
                        audioSources[i].volume = volumeTo[i];
                        volumeFrom[i] = volumeTo[i];
                    }
                }
            }

            // A channel faded fully to silence is stopped, which frees it for PlayClip; this is
            // how old music ends after a crossfade.
            if (volumeTo[i] <= 0.0f && audioSources[i].volume <= 0.0f && audioSources[i].isPlaying)
            {
                audioSources[i].Stop();
            }
        }
    }
}
