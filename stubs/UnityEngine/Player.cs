// Stand-in for the engine's input, screen, camera, scenes, resources, PlayerPrefs, audio and
// renderers. Renderers only hold their values; AudioSource prints a line for each sound played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Input
	{
		static bool[] buttons = new bool[3];
		/// <summary>Settable here: example/ and the tests feed the mouse.</summary>
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			if (clip != null)
				Console.WriteLine("[sound] " + gameObject.name + ": " + clip.name);
		}

		public void PlayOneShot(AudioClip one)
		{
			Console.WriteLine("[sound] " + gameObject.name + ": " + one.name);
		}
	}

	/// <summary>Loads the files under Resources/ beside the build output: audio as AudioClip, images as Sprite.</summary>
	public static class Resources
	{
		static Object Asset(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			return Path.GetExtension(file) == ".wav" ? new AudioClip { name = name } : new Sprite { name = name };
		}

		static string[] Files(string folder)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
			return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
		}

		public static Object Load(string path)
		{
			string file = Files(Path.GetDirectoryName(path)).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			return file == null ? null : Asset(file);
		}

		public static T[] LoadAll<T>(string path) where T : Object { return Files(path).Select(Asset).OfType<T>().ToArray(); }
	}

	/// <summary>Kept in a plain file beside the build output, so it survives a restart.</summary>
	public static class PlayerPrefs
	{
		static string File { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Read()
		{
			return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Read().TryGetValue(key, out int value) ? value : defaultValue; }
		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static void DeleteAll() { System.IO.File.Delete(File); }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth, endWidth;
		Vector3[] positions = new Vector3[2];
		public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() { return active; }

		/// <summary>Destroys the root objects not kept by DontDestroyOnLoad, then raises sceneLoaded.</summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray())
				Object.DestroyNow(go);
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class GraphicRaycaster : MonoBehaviour { }

	public abstract class LayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
		protected RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void CalculateLayoutInputHorizontal() { }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize, spacing;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
