using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Covers the screen with fadeColor at fadeDamp per second, loads fadeScene once covered, then
/// fades back out and ends the fade that Initiate started.
/// </summary>
public class Fader : MonoBehaviour
{
	public bool start = false;
	public float fadeDamp = 0.0f;
	public string fadeScene;
	public Color fadeColor;
	private float alpha = 0.0f;
	private bool isFadeIn = false;
	private CanvasGroup myCanvas;

	public void InitiateFader()
	{
		// Kept across the scene load so that it can fade the new scene in.
		DontDestroyOnLoad(gameObject);
		myCanvas = GetComponent<CanvasGroup>();
		GetComponent<Image>().color = fadeColor;
		myCanvas.alpha = alpha;
		isFadeIn = true;
	}

	void Update()
	{
		if (!start)
			return;
		if (isFadeIn)
		{
			alpha += fadeDamp * Time.deltaTime;
			if (alpha >= 1.0f)
			{
				alpha = 1.0f;
				isFadeIn = false;
				SceneManager.LoadScene(fadeScene);
			}
		}
		else
		{
			alpha -= fadeDamp * Time.deltaTime;
			if (alpha <= 0.0f)
			{
				alpha = 0.0f;
				start = false;
				Initiate.DoneFading();
				Destroy(gameObject);
			}
		}
		myCanvas.alpha = alpha;
	}
}
