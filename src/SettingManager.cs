/*
 * Holds shared static level settings. These are the counts of charges still available, which
 * GameManager sets through Initiate, plus the grid and highlight colours. The add methods take one
 * from stock when a charge is placed, and the remove methods give one back.
 */
using UnityEngine;
/* 用于设置一些参数的变化
 */
 
public class SettingManager {

	private static int PositiveNum;
	private static int NegativeNum;

	public static void Initiate(int pos, int neg)
	{
		PositiveNum = pos;
        NegativeNum = neg;
	}

	public static int getPositiveNum()
	{
		return PositiveNum;
	}

	public static int getNegativeNum()
	{
		return NegativeNum;
	}

	public static void addPositive()
	{
		PositiveNum--;
	}

	public static void addNegative()
	{
		NegativeNum--;
	}

	public static void removeNegative()
	{
		NegativeNum++;
	}

	public static void removePositive()
	{
		PositiveNum++;
	}

	/// <summary>
	/// DragMove sets this while its drag loop runs. GameManager then shows the delete panel instead
	/// of the ready panel.
	/// </summary>
	public static bool isSetting = false;//判断是否处于布置粒子阶段
    public static Color weakLineColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public static Color solidLineColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public static Color validLineColor = new Color(49.0f / 255.0f, 139.0f / 255.0f, 37.0f / 255.0f, 1); // 预测线条颜色
    public static Color unvalidLineColor = new Color(1.0f, 0.2f, 0.2f, 1.0f);
}
