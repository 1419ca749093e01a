/*
 * Serializable inspector records pairing sound-effect and background-music types with clips and
 * volumes, plus a replay delay and unserialized last-play time for effects.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;


[System.Serializable]
public class AudioData
{
    //这个是音效枚举类型
    public SoundEffect effectType;
    //这个是音效
    public AudioClip clip;
    //这个是回放这个音效的延迟时间
    public float iSoundDelayTime;
    //这个是音乐的音量值
    public float audioVolume;
    //上一次回放音效的时间点
    [NonSerialized]
    public float iLastPlayTime;
}
    


[System.Serializable]
public class BGAudioData
{
    public BGMusicType bgMusicType;
    public AudioClip audio;
    public float maxVolume;
}
