/*
 * Splash timer: plays the BGM clip on start. Once Clock passes SleepTime seconds, it fades to the
 * current level's scene unless a fade is already running.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {
	
	public float SleepTime;	
	private float Clock;
	
	void Start ()
	{
		SoundManager.PlayBGaudio("BGM");
	}
	
	// Update is called once per frame
	void Update () {
		if (Clock > SleepTime && Initiate.isFading() == false)
		{
			Initiate.Fade("LV" + ProgressManager.getCurrentLevelNo().ToString(), new Color(0.15686275f, 0.23529412f, 0.23529412f), 1.5f);
		}
		else
		{
			Clock = Clock + Time.deltaTime;
		}
	}
}		
