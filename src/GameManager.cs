/*
 * Runs a level as a state machine on the static State, which Attrating also reads and writes. The
 * states go selection, then ready on GameStart, then playing after 2.5 s, then won or failed. Each
 * frame it syncs the charge-count labels with SettingManager and switches panels by state. A
 * failure calls RePlay at once, which returns to selection. Each attempt launches a clone of
 * m_Hero, and TryList keeps the clones so that earlier tries stay visible until UpdateRemain trims
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// This is static so that other scripts can change it. Start resets it, because a static value
	/// outlives scene reloads.
	/// </summary>
	public static int State = STATE_SELECTION_LEVEL;
	public const int STATE_SELECTION_LEVEL = 0; // 关卡选择/编辑
	public const int STATE_PLAY_READY = 1; // 开始游戏
	public const int STATE_PLAY_FAILED = 2; // 游戏失败
	public const int STATE_PLAY_WON = 3;
	public const int STATE_PLAY_PLAYING = 4;
	public GameObject m_Hero; // 玩家物体
	public GameObject ReadyPanel; // 通关准备界面
	public GameObject PlayingPanel; // 游戏中显示页面
	public GameObject DeletePanel; // 删除UI界面
	public GameObject PositiveNumObj; // 正粒子UI物体
	public GameObject PositiveBtnObj; // 正粒子按钮物体
	public GameObject NegativeNumObj; // 负粒子UI物体
	public GameObject NegativeBtnObj; // 负粒子按钮物体
	public GameObject Mapx; // X方向坐标系
	public GameObject Mapy; // Y方向坐标系
	public GameObject BtnNext; // 通关界面下一关按钮
	public GameObject LevelText; // 关卡数
	public GameObject ResetObj;
	public GameObject TipsObj; // 提示按钮物体
	private GameObject m_TestRObj;
	private Text PositiveNumText; // 正粒子UI
	private Text NegativeNumText; // 负粒子UI
	public int PositiveNum; // 可用正粒子数量
	public int NegativeNum; // 可用负粒子数量
	private float m_playingTime; // 游戏开始的时间
	private GameObject newTry; // 发射的新粒子
	private List<GameObject> TryList = new List<GameObject>(); // 一列粒子，用作备份

	void Start(){
		State = STATE_SELECTION_LEVEL;
		m_playingTime = 0.0f;
		// The inspector counts are pushed into SettingManager. From here on, PositiveNum and
		// NegativeNum mirror SettingManager.
		SettingManager.Initiate (PositiveNum, NegativeNum);
		PositiveNumText = PositiveNumObj.GetComponent<Text>();
		NegativeNumText = NegativeNumObj.GetComponent<Text>();
		updatePositiveNumUI ();
		updateNegativeNumUI ();
		if (ProgressManager.getIsShowMap ()) {
			Mapx.SetActive(true);
			Mapy.SetActive(true);
				}
		else {
			Mapx.SetActive (false);
			Mapy.SetActive (false);
		}
	}

	void Update(){
		// A mismatch means a charge was placed or removed since the last frame, so the label is
		// refreshed.
		if(PositiveNum != SettingManager.getPositiveNum())
			updatePositiveNumUI ();
		if (NegativeNum != SettingManager.getNegativeNum ())
			updateNegativeNumUI ();

		switch (State)
		{
			case STATE_SELECTION_LEVEL: // 关卡选择和游戏准备
				if (SettingManager.isSetting) {
					DeletePanel.SetActive (true);
					ReadyPanel.SetActive (false);
					LevelText.SetActive (false);
				}
				else {
					ReadyPanel.SetActive (true);
					LevelText.SetActive (true);
					DeletePanel.SetActive (false);
				}
				break;
			case STATE_PLAY_READY: // 开始游戏
				m_playingTime += Time.deltaTime;
				// m_playingTime starts at 0 in Start and is reset only by RePlay.
				if(m_playingTime > 2.5f){
					State = STATE_PLAY_PLAYING; // 2.5s后进入游戏中
				}
				break;
			case STATE_PLAY_FAILED: // 游戏失败
				// RePlay sets State back to selection, so it runs once per failure.
				RePlay ();
				break;
			case STATE_PLAY_WON: // 通关
				// This is called every frame while won, but it only removes anything while more
				// than one try is kept.
				UpdateRemain (); // 更新备份的粒子
				PlayingPanel.SetActive (false);
				BtnNext.SetActive (true);
				break;
			case STATE_PLAY_PLAYING: // 游戏中
				PlayingPanel.SetActive (true);
				break;
			default:
				break;	
		}
	}

    public void GameStart() // 点击通关—— 发射粒子
	{
		// The clone is the attempt. The original is hidden and kept as the template for the next
		// try.
		newTry = Instantiate(m_Hero); // 发射新粒子
		foreach (Transform child in newTry.transform) { // 清除预设的提示线条
			Destroy(child.gameObject);
		}
		if (ResetObj != null) {
			// The copy is used during the run while the original stays hidden. RePlay destroys the
			// copy and reshows the original, so each attempt starts from the untouched ResetObj.
			m_TestRObj = Instantiate(ResetObj);
			ResetObj.SetActive(false);
		}
		m_Hero.SetActive (false); // 隐藏原来粒子
		newTry.SetActive (true);
		newTry.GetComponent<Attrating> ().enabled = true;
		newTry.GetComponent<SphereCollider> ().enabled = true;
		TryList.Add (newTry);

		State = STATE_PLAY_READY;

		Mapx.SetActive (false);
		Mapy.SetActive (false);
		ReadyPanel.SetActive (false);
		LevelText.SetActive (false);
	}
	public void ReLoad(){
		Initiate.Fade ("LV" + ProgressManager.getCurrentLevelNo ().ToString (), Color.black, 3.0f); // 重新加载当前关卡
	}
	public void RePlay(){ // 游戏失败重玩
		SoundManager.PlayAudioEffect ("FAIL");
		UpdateRemain ();
		m_playingTime = 0.0f;
		
		m_Hero.SetActive (true);
		if (ResetObj != null) {
			ResetObj.SetActive(true);
			Destroy(m_TestRObj);
		}
		State = STATE_SELECTION_LEVEL;
		Mapx.SetActive (ProgressManager.getIsShowMap ());
		Mapy.SetActive (ProgressManager.getIsShowMap ());
		ReadyPanel.SetActive (true);
		PlayingPanel.SetActive (false);
		LevelText.SetActive (true);
		// The failed clone is hidden but stays in TryList, so its trail remains as a record of the
		// try.
		newTry.GetComponent<Attrating> ().RemoveObj ();
		return;
	}
	public void UpdateRemain(){ // 更新备份粒子，移除最早的粒子
		// Trace: try 1 is added (count 1), and its failure removes nothing. Try 2 is added (count
		// 2), and its failure destroys try 1. So at most the latest clone is kept after a failure.
		if (TryList.Count > 1) {
			Destroy (TryList [0]);
			TryList.RemoveAt (0);
		}
	}

	public void Next(){ // 进入下一关
		// wasLast is taken before the increment. At level 23 of 23 the stored level becomes 24 and
		// LevelSelect loads.
		bool wasLast = ProgressManager.getCurrentLevelNo () == ProgressManager.getMaxLevelNo ();
		ProgressManager.incrementCurrentLevel ();
		if (wasLast)
			Initiate.Fade ("LevelSelect", Color.black, 3.0f);
		else
			Initiate.Fade ("LV" + ProgressManager.getCurrentLevelNo ().ToString (), Color.black, 3.0f);
	}

	public void Pre(){ // 返回关卡选择
		Initiate.Fade ("LevelSelect", Color.black, 3.0f);
		return;
	}

	public void ClearBlackboard(){ // 重新加载当前关卡（粉碎操作）
	    Initiate.Fade("LV" + ProgressManager.getCurrentLevelNo ().ToString (), Color.black, 3.0f);

	}

	/// <summary>
	/// Flips the saved flag, then shows or hides both grids to match it.
	/// </summary>
	public void OnClickShowMap() // 切换控制坐标系的显示
	{
		ProgressManager.setShowMap();

		if (ProgressManager.getIsShowMap()){
			Mapx.SetActive (true);
			Mapy.SetActive (true);
		}
		else{
			Mapx.SetActive (false);
			Mapy.SetActive (false);
		}
		return;
	}

	/// <summary>
	/// Also refreshes the mirror field so that Update stops seeing a mismatch.
	/// </summary>
	private void updatePositiveNumUI(){ // 更新正粒子UI状态
		PositiveNum = SettingManager.getPositiveNum ();
		PositiveNumText.text = PositiveNum.ToString ();
		if (PositiveNum > 0) {
			PositiveBtnObj.GetComponent<Image>().color = Color.white;
			PositiveNumText.color = Color.green;
		} else {
			PositiveBtnObj.GetComponent<Image>().color = Color.gray ;
			PositiveNumText.color = Color.red;
		}
	}
	private void updateNegativeNumUI(){ // 更新负粒子UI状态
		NegativeNum = SettingManager.getNegativeNum ();
		NegativeNumText.text = NegativeNum.ToString ();
		if(NegativeNum > 0){
			NegativeBtnObj.GetComponent<Image>().color = Color.white;
			NegativeNumText.color = Color.green;
		} else {
			NegativeBtnObj.GetComponent<Image>().color = Color.gray ;
			NegativeNumText.color = Color.red;
		}
	}
	public void showTips(){ // 点击提示按钮
		if(TipsObj != null){
			SoundManager.showAD ();
			TipsObj.SetActive (true);
		}
	
	}

}
