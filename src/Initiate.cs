/*
 * Starts a scene fade by building a one-off overlay canvas object whose Fader is set up with the
 * target scene, colour and speed. The static areWeFading flag lets only one fade run at a time:
 * Fade does nothing while it is set, and it stays set until DoneFading is called.
 */
using UnityEngine. UI;
using UnityEngine;

public static class Initiate
{
    static bool areWeFading = false;

    static public void Fade(string scene, Color col, float multiplier)
    {
        if (areWeFading == false)
        {
            GameObject init = new GameObject();
            init.name = "Fader";
            Canvas _canvas = init.AddComponent<Canvas>();
            _canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            init.AddComponent<Fader>();
            init.AddComponent<CanvasGroup>();
            init.AddComponent<GraphicRaycaster>();
            init.AddComponent<Image>();
            Fader fadeScript = init.GetComponent<Fader>();
            fadeScript.fadeDamp = multiplier;
            fadeScript.fadeScene = scene;
            fadeScript.fadeColor = col;
            fadeScript.start = true;
            areWeFading = true;
            fadeScript.InitiateFader();
        }
    }

    static public void DoneFading()
    {
        areWeFading = false;
    }

    static public bool isFading()
    {
        return areWeFading;
    }
}
