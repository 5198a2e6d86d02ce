using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's scene loader: builds a scene's objects in code when SceneManager loads it,
/// with only the objects and fields that the scripts use. The tests use the same builders.
/// </summary>
public static class Scenes
{
	public const int ChargeLayer = 8;
	static bool hooked;

	public static void Hook()
	{
		if (!hooked)
			SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		hooked = true;
	}

	static void Build(string name)
	{
		if (name == "StartUp")
			StartUp();
		else if (name == "LevelSelect")
			LevelSelect();
		else if (name.StartsWith("LV"))
			Level();
	}

	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.SetParent(parent);
		return go;
	}

	static GameObject Make(string name, Vector3 position, string tag, params Type[] types)
	{
		GameObject go = new GameObject(name, types) { tag = tag };
		go.transform.position = position;
		return go;
	}

	/// <summary>Sets a private serialized field, as the editor would.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void StartUp()
	{
		// Music, effects, UI, in that order; SoundManager keeps this object across loads.
		new GameObject("SoundManager", typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(SoundManager));
		new GameObject("StartUp", typeof(StartUp)).GetComponent<StartUp>().SleepTime = 1.0f;
	}

	static void LevelSelect()
	{
		// Inactive while its fields are set, since the manager builds the cells in Awake.
		GameObject root = new GameObject("LevelSelect");
		root.SetActive(false);
		LevelSelectUIManager manager = root.AddComponent<LevelSelectUIManager>();
		manager.contentContainer = Make("ContentContainer", root.transform, typeof(RectTransform));
		manager.content = Make("Content", manager.contentContainer.transform, typeof(RectTransform), typeof(AutoGridLayout));
		manager.content.GetComponent<RectTransform>().rect = new Rect(0, 0, Screen.width, Screen.height);
		AutoGridLayout grid = manager.content.GetComponent<AutoGridLayout>();
		Set(grid, "m_IsColumn", true);
		Set(grid, "m_Column", 3);
		manager.sampleCell = Make("Cell", root.transform, typeof(LevelCellController));
		manager.sampleCell.SetActive(false);
		LevelCellController cell = manager.sampleCell.GetComponent<LevelCellController>();
		cell.lockMask = Make("Lock", cell.transform);
		cell.lockMask.SetActive(false);
		cell.levelTitle = Make("Title", cell.transform, typeof(Text));
		cell.levelThumbnail = Make("Thumbnail", cell.transform, typeof(Image));
		cell.selectLevelButton = Make("Button", cell.transform, typeof(Image));
		manager.backButton = Make("Back", root.transform, typeof(Image));
		root.SetActive(true);
	}

	/// <summary>One board for every level, for a 1080 x 1920 screen that shows x from -5.6 to 5.6 and y from -10 to 10.</summary>
	static void Level()
	{
		Make("Main Camera", new Vector3(0, 0, -10), "MainCamera", typeof(Camera)).GetComponent<Camera>().orthographicSize = 10;
		GameObject canvas = new GameObject("Canvas", typeof(CutUpMap));
		CutUpMap map = canvas.GetComponent<CutUpMap>();
		map.MapX = Make("x", canvas.transform);
		map.MapY = Make("y", canvas.transform);
		map.columnNum = 10;
		map.rowNum = 15;
		map.XPath = 1;
		map.YPath = 1;
		map.cutNum = 5;

		GameObject ui = new GameObject("UI");
		GameManager game = Make("GameManager", ui.transform, typeof(GameManager)).GetComponent<GameManager>();
		game.ReadyPanel = Make("ReadyPanel", ui.transform);
		game.PlayingPanel = Make("PlayingPanel", ui.transform);
		game.DeletePanel = Make("DeletePanel", ui.transform);
		game.PositiveNumObj = Make("PositiveNum", ui.transform, typeof(Text));
		game.NegativeNumObj = Make("NegativeNum", ui.transform, typeof(Text));
		game.PositiveBtnObj = Make("PositiveBtn", ui.transform, typeof(Image), typeof(DragCreate));
		game.NegativeBtnObj = Make("NegativeBtn", ui.transform, typeof(Image), typeof(DragCreate));
		game.Mapx = Make("Mapx", Vector3.zero, "map");
		game.Mapy = Make("Mapy", Vector3.zero, "map");
		game.BtnNext = Make("BtnNext", ui.transform);
		game.LevelText = Make("LevelText", ui.transform);
		game.ResetObj = Make("Reset", ui.transform);
		game.TipsObj = Make("Tips", ui.transform);
		game.PlayingPanel.SetActive(false);
		game.DeletePanel.SetActive(false);
		game.BtnNext.SetActive(false);
		game.TipsObj.SetActive(false);
		game.PositiveNum = 1;
		game.NegativeNum = 1;

		// The charge prefabs sit under an inactive holder, so only their copies are in play.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		foreach (string type in new[] { "positive", "negative" })
		{
			GameObject charge = Make(type, prefabs.transform, typeof(SphereCollider), typeof(DragMove));
			charge.tag = type;
			charge.layer = ChargeLayer;
			charge.GetComponent<SphereCollider>().isTrigger = true;
			charge.GetComponent<DragMove>().rangeObj = Make("range", charge.transform, typeof(SpriteRenderer));
			DragCreate palette = (type == "positive" ? game.PositiveBtnObj : game.NegativeBtnObj).GetComponent<DragCreate>();
			palette.Type = type;
			palette.sourceObj = charge;
		}

		game.m_Hero = Make("particle", new Vector3(-3, -6, 0), "Untagged", typeof(Rigidbody), typeof(SpriteRenderer), typeof(TrailRenderer), typeof(LineRenderer), typeof(SphereCollider), typeof(Attrating));
		Make("hint", game.m_Hero.transform, typeof(LineRenderer));
		game.m_Hero.GetComponent<SphereCollider>().radius = 0.3f;
		game.m_Hero.GetComponent<SphereCollider>().enabled = false;
		Attrating particle = game.m_Hero.GetComponent<Attrating>();
		particle.enabled = false;
		particle.m_MagneticLayers = 1 << ChargeLayer;
		particle.m_Radius = 30;
		particle.m_Factor = 2000;
		particle.m_Loss = 0.8f;

		Make("goal", new Vector3(0, -2, 0), "end", typeof(SphereCollider)).GetComponent<SphereCollider>().isTrigger = true;
		Make("forbidden", new Vector3(3, 5, 0), "forbidden", typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
		foreach (Vector3 wall in new[] { new Vector3(-5.6f, 0, 0), new Vector3(5.6f, 0, 0), new Vector3(0, 10, 0), new Vector3(0, -10, 0) })
			Make("wall", wall, "wall", typeof(BoxCollider)).GetComponent<BoxCollider>().size = wall.x == 0 ? new Vector3(12, 0.2f, 1) : new Vector3(0.2f, 21, 1);

		LevelShow show = Make("LevelShow", ui.transform, typeof(LevelShow)).GetComponent<LevelShow>();
		show.Level1 = Make("Level1", show.transform, typeof(Image));
		show.Level10 = Make("Level10", show.transform, typeof(Image));
		GuildManager guide = Make("Guide", ui.transform, typeof(GuildManager)).GetComponent<GuildManager>();
		guide.GuildSet = Make("GuildSet", guide.transform);
		guide.GuildPlay1 = Make("GuildPlay1", guide.transform);
		guide.GuildPlay2 = Make("GuildPlay2", guide.transform);
	}
}
