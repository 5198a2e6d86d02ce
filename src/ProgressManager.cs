/*
 * Keeps level progress and the grid-visibility flag in PlayerPrefs. Levels are 1-based and capped
 * at maxLevelNo. Setting the current level also raises the highest visible level when the new
 * level exceeds it, so unlocked levels persist across sessions.
 */
using System;
using UnityEngine;
public class ProgressManager
{
	static int maxLevelNo = 23; // 最大关卡数

	/// <summary>
	/// To all methods corresponding to level number yields 1-based number.
	/// </summary>
	public static int getMinLevelNo()
	{
		return 1;
	}

	public static int getMaxLevelNo()
	{
		return maxLevelNo;
	}

	public static int getMaxVisibleLevelNo()
	{
		return Mathf.Min(maxLevelNo, PlayerPrefs.GetInt("maxVisibleLevelNo", 1));
	}

	private static void setMaxVisibleLevelNo(int levelNo)
	{
		PlayerPrefs.SetInt("maxVisibleLevelNo", levelNo);
	}

	public static int getCurrentLevelNo()
	{
		int currentLevel = PlayerPrefs.GetInt("currentLevelNo", 1); // 选择的当前关卡数，默认为1
		// The stored value can pass the maximum; incrementing from 23 stores 24. Reads therefore
		// clamp, so 24 reads as 23.
		return Mathf.Min(currentLevel, maxLevelNo);
	}

	public static void setCurrentLevelNo(int levelNo)
	{
		int maxLevel = getMaxVisibleLevelNo();
		PlayerPrefs.SetInt("currentLevelNo", levelNo);

		if (levelNo > maxLevel)
		{
			setMaxVisibleLevelNo(levelNo);
		}
	}

	public static void incrementCurrentLevel()
	{
		int currentLevel = getCurrentLevelNo();
		setCurrentLevelNo(currentLevel + 1); // 更新关卡为下一关
	}

	public static bool isCharDiscovered(char ch)
	{
		// The key is "d" plus the character code, for example 'A' becomes "d65". Only the key's
		// presence counts.
		return PlayerPrefs.HasKey(String.Format("d{0}", (int) ch));
	}

	/// <summary>
	/// Returns whether the character was already discovered. The first call records it and returns
	/// false.
	/// </summary>
	public static bool setCharDiscovered(char ch)
	{
		bool charNotDiscoveredBefore = !isCharDiscovered(ch);
		if (charNotDiscoveredBefore)
		{
			PlayerPrefs.SetInt(String.Format("d{0}", (int)ch), 0);
			return false;
		}

		return true;
	}
	public static bool getIsShowMap(){ // 储存当前状态是否显示控制粒子坐标系
		// Defaults to shown when the key was never set.
		return PlayerPrefs.GetInt("isShowMap", 1) == 1;
	}

	public static void setShowMap(){ // 改变坐标系显示状态
		if (getIsShowMap ()) {
			PlayerPrefs.SetInt ("isShowMap", 0);
		} else {
			PlayerPrefs.SetInt ("isShowMap", 1);
		}
	}
}
