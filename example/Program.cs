using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: loads StartUp, runs the frames and feeds a player's input through the
/// scripts' own handlers, printing what happens.
/// </summary>
public static class Program
{
	static readonly string[] StateNames = { "placing", "ready", "failed", "won", "playing" };
	static int state = GameManager.STATE_SELECTION_LEVEL;
	static GameManager Game { get { return UnityEngine.Object.FindObjectsOfType<GameManager>()[0]; } }

	public static void Main()
	{
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== scene " + scene.name);
		Scenes.Hook();
		SceneManager.LoadScene("StartUp");
		RunUntil(() => SceneManager.GetActiveScene().name.StartsWith("LV") && !Initiate.isFading());

		// Pull the particle through the goal with a negative charge placed past it.
		Counts();
		Place("negative", new Vector3(2, 1, 0));
		Game.GameStart();
		RunUntil(() => GameManager.State == GameManager.STATE_PLAY_WON);
		Engine.Frame();
		Console.WriteLine("won: Next button shown " + Game.BtnNext.activeSelf);
		Game.Next();
		RunUntil(() => !Initiate.isFading());

		// A charge dropped in the delete area is refunded; one on the particle's path fails the try.
		Counts();
		Place("negative", new Vector3(0, -9.4f, 0));
		Place("negative", new Vector3(-3, -3, 0));
		Game.GameStart();
		RunUntil(() => GameManager.State == GameManager.STATE_SELECTION_LEVEL);
		GameObject lastTry = GameObject.Find("particle(Clone)");
		Console.WriteLine("failed: back to placing, the last try kept at " + lastTry.transform.position);
		Counts();

		Game.Pre();
		RunUntil(() => !Initiate.isFading());
		LevelCellController[] cells = UnityEngine.Object.FindObjectsOfType<LevelCellController>();
		Console.WriteLine("level select: " + cells.Length + " cells, locked: " + cells.Count(c => c.lockMask.activeSelf));
		Console.WriteLine("clicking cell " + cells[0].levelNo);
		cells[0].jumpToLevel();
		RunUntil(() => !Initiate.isFading());
		Console.WriteLine("current level " + ProgressManager.getCurrentLevelNo() + ", highest unlocked " + ProgressManager.getMaxVisibleLevelNo());
	}

	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++)
		{
			Engine.Frame();
			if (GameManager.State != state)
			{
				state = GameManager.State;
				Console.WriteLine("state: " + StateNames[state]);
			}
		}
	}

	static void Counts()
	{
		Console.WriteLine("charges left: positive " + SettingManager.getPositiveNum() + ", negative " + SettingManager.getNegativeNum());
	}

	/// <summary>Drags a charge out of its palette button to a point, as the event system would.</summary>
	public static GameObject Place(string type, Vector3 target)
	{
		DragCreate palette = (type == "positive" ? Game.PositiveBtnObj : Game.NegativeBtnObj).GetComponent<DragCreate>();
		GameObject[] before = GameObject.FindGameObjectsWithTag(type);
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(-3, -8, 0));
		palette.OnBeginDrag(null);
		GameObject placed = GameObject.FindGameObjectsWithTag(type).Except(before).FirstOrDefault();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(Vector3.Lerp(new Vector3(-3, -8, 0), target, i / 10f));
			palette.OnDrag(null);
			Engine.Frame();
		}
		palette.OnEndDrag(null);
		Engine.Frame();
		Console.WriteLine(type + " dropped at " + target + ": " + (placed == null ? "removed" : "snapped to " + placed.transform.position));
		Counts();
		return placed;
	}
}
