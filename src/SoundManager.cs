/*
 * Persistent audio hub. Awake stores itself in _instance, keeps its GameObject across scene loads,
 * indexes every clip under Resources/Audios by name, and starts the background source. The static
 * play methods look clips up by that name and route them to one of three AudioSource components,
 * so Awake must run before any of them is called. Unknown names are ignored. Awake also
 * initialises the ad SDK and preloads an ad for showAD.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {	
	private SoundManager() {
	}

	private static Dictionary<string, AudioClip> _soundDictionary;
	public static SoundManager _instance = null;

    // first we grab all the sounds(AudioSource) and setup a dictionary
    // to access the music/sounds quickly 
    void Awake() {
		_instance = this;
		DontDestroyOnLoad(_instance.gameObject);        

		_soundDictionary = new Dictionary<string, AudioClip>();
		AudioClip[] audioList = Resources.LoadAll<AudioClip>("Audios");

        // The GameObject needs at least three AudioSource components, in this order: background,
        // effects, UI.
        audioSources = GetComponents<AudioSource>();
        bgAudioSource = audioSources[0];

        audioSourceEffect = audioSources[1];
        UIAudioSource = audioSources[2];

        //要播放的音乐保存到音乐库（字典_soundDictionary）中
        foreach (AudioClip clip in audioList)
        {
            // Dictionary.Add throws if two loaded clips share a name.
            _soundDictionary.Add(clip.name, clip);
        }

        bgAudioSource.Play();

        Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        Together.TGSDK.PreloadAd();
    }

	private AudioSource[] audioSources;
	private static AudioSource bgAudioSource;
	private static AudioSource audioSourceEffect;
    private static AudioSource UIAudioSource;

	public static void PlayBGaudio(string audioName){
		if (_soundDictionary.ContainsKey(audioName)){
			bgAudioSource.clip = _soundDictionary[audioName];
			bgAudioSource.Play();
		}
	}

	public static void PlayAudioEffect(string audioEffectName){
        if (_soundDictionary.ContainsKey(audioEffectName))
        {
            audioSourceEffect.clip = _soundDictionary[audioEffectName];
            audioSourceEffect.PlayOneShot(audioSourceEffect.clip);
        }
	}
    
    private static bool isHaveAudio;
    public static void PlayUIAudioSource(string audioEffectName)
    {
        // When the name matches the clip already loaded, Play restarts that clip. This differs
        // from effects, where PlayOneShot lets plays overlap.
        if (UIAudioSource.clip != null && UIAudioSource.clip.name == audioEffectName)
        {
            UIAudioSource.Play();
        }
        else if (_soundDictionary.ContainsKey(audioEffectName))
        {
            UIAudioSource.clip = _soundDictionary[audioEffectName];
            UIAudioSource.Play();
        }
    }
    public static void showAD()
    {
        if (Together.TGSDK.CouldShowAd("YOUR_TGSDK_AD_SCENE_ID"))
        {
            Together.TGSDK.ShowAd("YOUR_TGSDK_AD_SCENE_ID");

        }

    }
}
