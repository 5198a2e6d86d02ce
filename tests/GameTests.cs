using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each part of play, in the order a player meets it, then the rules they rest on.</summary>
public class GameTests : World
{
	[Fact]
	public void StartUpPlaysMusicThenFadesToTheCurrentLevel()
	{
		// No frame has run since World loaded StartUp, so the level set here is the one StartUp is
		// expected to fade to, with BGM on the first AudioSource.
		ProgressManager.setCurrentLevelNo(3);
		Program.RunUntil(() => Scene == "LV3" && !Initiate.isFading());
		Assert.Equal("LV3", Scene);
		Assert.Equal("BGM", Sources[0].clip.name);
	}

	[Fact]
	public void FadeLoadsTheSceneIgnoresASecondFadeAndEnds()
	{
		Initiate.Fade("LevelSelect", Color.black, 2.0f);
		// This second Fade is called while the first is still active, and LevelSelect being the
		// scene after the wait shows it was dropped.
		Initiate.Fade("LV5", Color.black, 2.0f);
		Assert.True(Initiate.isFading());
		Program.RunUntil(() => !Initiate.isFading());
		Assert.Equal("LevelSelect", Scene);
		// One frame after the fade ends the Fader object is expected to be gone, and the LV5 fade
		// that follows then starts normally.
		Engine.Frame();
		Assert.Null(GameObject.Find("Fader"));
		Fade(() => Initiate.Fade("LV5", Color.black, 2.0f));
		Assert.Equal("LV5", Scene);
	}

	[Fact]
	public void SoundPlaysClipsByNameAndIgnoresUnknownNames()
	{
		SoundManager.PlayBGaudio("Settle");
		SoundManager.PlayAudioEffect("WIN");
		SoundManager.PlayUIAudioSource("DragMove1");
		// Two of the five names have no clip, so only three sources are expected, in call order.
		SoundManager.PlayBGaudio("nothing");
		SoundManager.PlayAudioEffect("nothing");
		Assert.Equal(new[] { "Settle", "WIN", "DragMove1" }, Sources.Select(s => s.clip.name));
	}

	[Fact]
	public void TipsShowAnAdAndThePanel()
	{
		Load("LV1");
		Game.showTips();
		Assert.True(Game.TipsObj.activeSelf);
		// The ad check is expected to answer false while showTips still opens the tips panel.
		Assert.False(Together.TGSDK.CouldShowAd("YOUR_TGSDK_AD_SCENE_ID"));
	}

	[Fact]
	public void LevelSelectLocksCellsAboveTheHighestUnlockedAndJumps()
	{
		ProgressManager.setCurrentLevelNo(4);
		Load("LevelSelect");
		LevelCellController[] cells = Object.FindObjectsOfType<LevelCellController>();
		// Cells are expected in title order 1 to 23, and each shows its lock exactly when levelNo
		// is above 4, the highest level unlocked here.
		Assert.Equal(Enumerable.Range(1, 23).Select(n => n.ToString()), cells.Select(c => c.levelTitle.GetComponent<Text>().text));
		Assert.Equal(cells.Select(c => c.levelNo > 4), cells.Select(c => c.lockMask.activeSelf));
		// 1080 wide, cells 108 apart and from the edges: three columns of 216, eight rows.
		Assert.Equal(216, Object.FindObjectsOfType<AutoGridLayout>()[0].cellSize.x);
		// cells[1] is level 2, so the jump ends in LV2, and returnToLevel afterwards is expected
		// to go back to that level, not to the 4 set at the start.
		Fade(cells[1].jumpToLevel);
		Assert.Equal("LV2", Scene);
		Load("LevelSelect");
		Fade(Object.FindObjectsOfType<LevelSelectUIManager>()[0].returnToLevel);
		Assert.Equal("LV2", Scene);
	}

	[Fact]
	public void ProgressIsKeptAndTheHighestUnlockedOnlyRises()
	{
		// Setting 5 then 2 lowers the current level to 2 while the highest unlocked stays 5, and
		// the increment gives 3.
		ProgressManager.setCurrentLevelNo(5);
		ProgressManager.setCurrentLevelNo(2);
		ProgressManager.incrementCurrentLevel();
		Assert.Equal(3, ProgressManager.getCurrentLevelNo());
		Assert.Equal(5, ProgressManager.getMaxVisibleLevelNo());
		// A request for 30 is expected to clamp to 23, the last level, for both values.
		ProgressManager.setCurrentLevelNo(30);
		Assert.Equal(23, ProgressManager.getCurrentLevelNo());
		Assert.Equal(23, ProgressManager.getMaxVisibleLevelNo());
		// With cleared prefs the axes start shown, so one setShowMap is expected to read false.
		ProgressManager.setShowMap();
		Assert.False(ProgressManager.getIsShowMap());
		// setCharDiscovered gives false the first time a character is recorded and true on a
		// repeat.
		Assert.False(ProgressManager.setCharDiscovered('光'));
		Assert.True(ProgressManager.setCharDiscovered('光'));
	}

	[Fact]
	public void LevelScreenShowsCountsAxesDigitsAndHints()
	{
		ProgressManager.setCurrentLevelNo(23);
		ProgressManager.setShowMap();
		Load("LV23");
		Assert.False(Game.Mapx.activeSelf);
		Text positive = Game.PositiveNumObj.GetComponent<Text>();
		// The positive palette starts with one charge shown in green, and once it is used the
		// count reads 0 in red and the button greys.
		Assert.Equal(("1", Color.green), (positive.text, positive.color));
		LevelShow show = Object.FindObjectsOfType<LevelShow>()[0];
		// Digit d is sprite (d + 8) % 10: 3 is sprite 1 and 2 is sprite 0.
		Assert.Equal("数字_1", show.Level1.GetComponent<Image>().sprite.name);
		Assert.Equal("数字_0", show.Level10.GetComponent<Image>().sprite.name);
		GuildManager guide = Object.FindObjectsOfType<GuildManager>()[0];
		Assert.True(guide.GuildSet.activeSelf);

		// Placing the positive charge moves the guide from GuildSet to GuildPlay1, and 50 more
		// frames (one second at the stub's fixed 0.02 step) move it on to GuildPlay2.
		Program.Place("positive", new Vector3(2, 4, 0));
		Engine.Frame();
		Assert.Equal(("0", Color.red, Color.gray), (positive.text, positive.color, Game.PositiveBtnObj.GetComponent<Image>().color));
		Assert.Equal((false, true, false), (guide.GuildSet.activeSelf, guide.GuildPlay1.activeSelf, guide.GuildPlay2.activeSelf));
		Engine.Frames(50);
		Assert.Equal((false, true), (guide.GuildPlay1.activeSelf, guide.GuildPlay2.activeSelf));
	}

	[Fact]
	public void LevelShowHidesTheTensDigitBelowTen()
	{
		Load("LV5");
		// Below level ten the tens image is expected disabled rather than showing a zero.
		Assert.False(Object.FindObjectsOfType<LevelShow>()[0].Level10.GetComponent<Image>().enabled);
	}

	[Fact]
	public void ChargeIsDraggedOutSnappedAndMovedWithTheMouse()
	{
		// LoadScene runs no frame, so columnNum can be changed before the first frame builds the
		// grid.
		SceneManager.LoadScene("LV1");
		// A smaller grid, with lines from x = -4 to 3.
		Object.FindObjectsOfType<CutUpMap>()[0].columnNum = 4;
		Engine.Frame();
		// Placed at (2.4, 1.2), the charge rounds to the grid point (2, 1), and the single
		// negative in the palette is used up.
		GameObject charge = Program.Place("negative", new Vector3(2.4f, 1.2f, 0));
		Assert.Equal(new Vector3(2, 1, 0), charge.transform.position);
		Assert.Equal(0, SettingManager.getNegativeNum());

		// The button is pressed over the charge for one frame before the mouse moves, and two held
		// frames later the drag and the delete panel are active.
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(2, 1, 0));
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(-1.5f, 3.5f, 0));
		Engine.Frames(2);
		Assert.True(SettingManager.isSetting && Game.DeletePanel.activeSelf);
		// At x = -1.5 the nearest line is -2 (see the .5 rule below), so only x/-2 takes
		// validLineColor while x/2 stays weak.
		Assert.Equal(SettingManager.weakLineColor, GameObject.Find("Canvas/x/2").GetComponent<LineRenderer>().startColor);
		Assert.Equal(SettingManager.validLineColor, GameObject.Find("Canvas/x/-2").GetComponent<LineRenderer>().startColor);
		Input.SetMouseButton(0, false);
		Engine.Frames(2);
		// An exact .5 goes down.
		Assert.Equal(new Vector3(-2, 3, 0), charge.transform.position);
		Assert.False(Game.DeletePanel.activeSelf);

		// Dragged past the last line, the charge still snaps there and the highlight is cleared.
		Input.mousePosition = Camera.main.WorldToScreenPoint(charge.transform.position);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(4.6f, 3, 0));
		Engine.Frames(2);
		Input.SetMouseButton(0, false);
		Engine.Frames(2);
		// 4.6 rounds up to 5, beyond the last grid line at 3.
		Assert.Equal(new Vector3(5, 3, 0), charge.transform.position);
		Assert.Equal(SettingManager.weakLineColor, GameObject.Find("Canvas/x/-2").GetComponent<LineRenderer>().startColor);
	}

	[Theory]
	[InlineData(0, -9.4f)]
	[InlineData(0, -2)]
	[InlineData(3, 5)]
	public void ChargeDroppedOnTheDeleteAreaGoalOrForbiddenZoneIsRefunded(float x, float y)
	{
		Load("LV1");
		// Each point lies in one of the three zones the name lists, so Place returns null and the
		// positive count is back at 1.
		Assert.True(Program.Place("positive", new Vector3(x, y, 0)) == null);
		Assert.Equal(1, SettingManager.getPositiveNum());
	}

	[Fact]
	public void PaletteWithNoChargeLeftCreatesNothing()
	{
		Load("LV1");
		Program.Place("negative", new Vector3(2, 1, 0));
		// LV1 gives one negative charge, so this second Place finds the palette empty and returns
		// null, leaving one tagged object.
		Assert.Null(Program.Place("negative", new Vector3(-2, 1, 0)));
		Assert.Single(GameObject.FindGameObjectsWithTag("negative"));
	}

	[Fact]
	public void LaunchedParticleIsPulledIntoTheGoalAndWins()
	{
		Load("LV1");
		Program.Place("negative", new Vector3(2, 1, 0));
		Game.GameStart();
		// Right after GameStart the state is STATE_PLAY_READY, and the win comes only as frames
		// run.
		Assert.Equal(GameManager.STATE_PLAY_READY, GameManager.State);
		Program.RunUntil(() => GameManager.State == GameManager.STATE_PLAY_WON);
		Engine.Frame();
		// One frame after the win the next button shows and m_Hero is hidden.
		Assert.True(Game.BtnNext.activeSelf);
		Assert.False(Game.m_Hero.activeSelf);
	}

	[Fact]
	public void TouchingANegativeChargeFailsAndOnlyTheLatestTryStays()
	{
		Load("LV1");
		GameObject charge = Program.Place("negative", new Vector3(-3, -3, 0));
		// Two launches in a row, each ending back in STATE_SELECTION_LEVEL after touching the
		// charge at (-3, -3).
		for (int i = 0; i < 2; i++)
		{
			Game.GameStart();
			Program.RunUntil(() => GameManager.State == GameManager.STATE_SELECTION_LEVEL);
		}
		Engine.Frame();
		Assert.True(Game.m_Hero.activeSelf && Game.ResetObj.activeSelf);
		// Only one particle(Clone) is left, so the first try's particle was removed, and the one
		// remaining stopped on the charge.
		Assert.Equal(1, Tries);
		Assert.Equal(charge.transform.position, GameObject.Find("particle(Clone)").transform.position);
	}

	[Fact]
	public void ParticleBouncesOffAWallLosingSpeed()
	{
		Load("LV1");
		Game.GameStart();
		Rigidbody body = GameObject.Find("particle(Clone)").GetComponent<Rigidbody>();
		// The particle is sent left at speed 5, and after the first reversal x is expected to be
		// 4, so the wall keeps four fifths of the speed.
		body.velocity = new Vector3(-5, 0, 0);
		Program.RunUntil(() => body.velocity.x > 0);
		Assert.Equal(4, body.velocity.x, 3);
	}

	[Fact]
	public void TriggersAfterTheResultAreIgnored()
	{
		Load("LV1");
		GameObject charge = Program.Place("negative", new Vector3(2, 1, 0));
		Game.GameStart();
		// The state is forced to STATE_PLAY_WON before the particle is moved onto the charge, so
		// the trigger that frame must leave Attrating enabled.
		GameManager.State = GameManager.STATE_PLAY_WON;
		GameObject particle = GameObject.Find("particle(Clone)");
		particle.transform.position = charge.transform.position;
		Engine.Frame();
		Assert.True(particle.GetComponent<Attrating>().enabled);
	}

	[Fact]
	public void NavigationFadesToTheRightScene()
	{
		ProgressManager.setCurrentLevelNo(22);
		Load("LV22");
		// From LV22 with progress 22, Next goes to LV23, and ReLoad and ClearBlackboard both stay
		// there.
		Fade(Game.Next);
		Assert.Equal("LV23", Scene);
		Fade(Game.ReLoad);
		Assert.Equal("LV23", Scene);
		Fade(Game.ClearBlackboard);
		Assert.Equal("LV23", Scene);
		// Next from 23, the last level, goes to LevelSelect, as Pre does from LV1.
		Fade(Game.Next);
		Assert.Equal("LevelSelect", Scene);
		Load("LV1");
		Fade(Game.Pre);
		Assert.Equal("LevelSelect", Scene);
	}

	[Fact]
	public void AxesToggleHidesAndShowsAndIsKept()
	{
		Load("LV1");
		// Each click flips both axes.
		Game.OnClickShowMap();
		Assert.False(Game.Mapx.activeSelf || Game.Mapy.activeSelf);
		Game.OnClickShowMap();
		Assert.True(Game.Mapx.activeSelf && Game.Mapy.activeSelf);
		// setShowMap saves the axes as hidden, so one click on the reloaded LV1 shows them and
		// saves the flag as true.
		ProgressManager.setShowMap();
		Load("LV1");
		Game.OnClickShowMap();
		Assert.True(Game.Mapx.activeSelf && ProgressManager.getIsShowMap());
	}

	[Fact]
	public void GridHasALineNamedByEachCoordinate()
	{
		Load("LV1");
		// Range(-10, 20) is -10 through 9, twenty x lines named by their coordinate, while y has
		// 30 lines, and line x/-4 starts at (-4, 40, 10).
		Assert.Equal(Enumerable.Range(-10, 20).Select(n => n.ToString()), GameObject.Find("Canvas/x").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal(30, GameObject.Find("Canvas/y").transform.childCount);
		Assert.Equal(new Vector3(-4, 40, 10), GameObject.Find("Canvas/x/-4").GetComponent<LineRenderer>().GetPosition(0));
	}

	[Fact]
	public void ImageFadesOutAndUIElementEasesAndLoops()
	{
		Load("LV1");
		Image image = new GameObject("image", typeof(Image), typeof(Disappearing)).GetComponent<Image>();
		UIMove move = new GameObject("move", typeof(UIMove)).GetComponent<UIMove>();
		move.toObj = new GameObject("to");
		move.toObj.transform.position = new Vector3(1, 0, 0);
		move.speed = 5;
		move.IsLoop = true;
		move.LoopTime = 0.55f;
		// 25 frames are half a second at 0.02 each: alpha should be 0.5, and the looping mover
		// somewhere between 500 and 636 along x.
		Engine.Frames(25);
		Assert.Equal(0.5f, image.color.a, 3);
		Assert.InRange(move.transform.position.x, 500, 636);
		// Three frames more make 0.56 seconds, past LoopTime 0.55, so the mover is back at the
		// origin.
		Engine.Frames(3);
		Assert.Equal(Vector3.zero, move.transform.position);
	}

	[Fact]
	public void AddForceGivesTheBodyItsLaunchVelocity()
	{
		GameObject body = new GameObject("body", typeof(Rigidbody));
		body.transform.position = new Vector3(5, 5, 0);
		AddForce launch = body.AddComponent<AddForce>();
		launch.speed = 2;
		launch.direction = new GameObject("direction");
		launch.direction.transform.position = new Vector3(1, 2, 0);
		Engine.Frame();
		// Speed 2 times the direction object's position (1, 2) gives (2, 4), and the body's own
		// position (5, 5) does not enter it.
		Assert.Equal(new Vector3(2, 4, 0), body.GetComponent<Rigidbody>().velocity);
	}

	[Theory]
	[InlineData(0, "")]
	[InlineData(25, "贰拾伍")]
	[InlineData(100, "")]
	public void LevelNumberConverterWritesChineseNumerals(int number, string text)
	{
		// 0 and 100 are expected to give an empty string and 25 its numerals.
		Assert.Equal(text, LevelNumberConverter.intToString(number));
	}

	[Fact]
	public void ResourceManagerCachesEachPath()
	{
		AudioClip clip = ResourceManager.Load<AudioClip>("Audios/WIN");
		Assert.Equal("WIN", clip.name);
		// The second Load must return the same object, and a path with no asset gives null.
		Assert.Same(clip, ResourceManager.Load<AudioClip>("Audios/WIN"));
		Assert.Null(ResourceManager.Load<AudioClip>("Audios/none"));
	}

	[Theory]
	[InlineData(true, 3, 10, 4, 3)]
	[InlineData(false, 0, 10, 1, 10)]
	public void AutoGridLayoutCountsRowsAndColumns(bool isColumn, int fixedCount, int children, int rows, int columns)
	{
		GameObject grid = new GameObject("grid", typeof(RectTransform), typeof(AutoGridLayout));
		grid.GetComponent<RectTransform>().rect = new Rect(0, 0, 600, 400);
		AutoGridLayout layout = grid.GetComponent<AutoGridLayout>();
		// Scenes.Set writes the named field.
		Scenes.Set(layout, "m_IsColumn", isColumn);
		Scenes.Set(layout, isColumn ? "m_Column" : "m_Row", fixedCount);
		for (int i = 0; i < children; i++)
			new GameObject("cell").transform.SetParent(grid.transform);
		layout.CalculateLayoutInputHorizontal();
		// With three fixed columns, 10 children need ceil(10 / 3) = 4 rows, so cells are 600 / 3 =
		// 200 by 400 / 4 = 100; with m_IsColumn false and m_Row 0, the 10 children are expected in
		// one row of 10 columns.
		Assert.Equal((600f / columns, 400f / rows), (layout.cellSize.x, layout.cellSize.y));
	}
}
