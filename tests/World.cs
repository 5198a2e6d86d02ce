using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with an empty world and no saved progress, and builds its scenes with example/'s builders.</summary>
public abstract class World
{
	protected World()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Hook();
		SceneManager.LoadScene("StartUp");
	}

	/// <summary>Loads a scene after StartUp, as a fade would, and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Fade(System.Action action)
	{
		action();
		Program.RunUntil(() => !Initiate.isFading());
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static GameManager Game { get { return Object.FindObjectsOfType<GameManager>()[0]; } }
	protected static AudioSource[] Sources { get { return GameObject.Find("SoundManager").GetComponents<AudioSource>(); } }
	protected static int Tries { get { return Object.FindObjectsOfType<Attrating>().Count(a => a.name == "particle(Clone)"); } }
}
