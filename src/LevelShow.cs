/*
 * Shows the current level number as up to two digit images from the sprites loaded from Resources.
 * The units digit is always set, while the tens image is filled only for levels of 10 or more and
 * is disabled otherwise. LevelNumInvert maps each digit to its index in the loaded sprite array.
 */
using UnityEngine;

public class LevelShow : MonoBehaviour {

    public GameObject Level1;
    public GameObject Level10;
	
    void Start () {
        Sprite[] sprites = Resources.LoadAll<Sprite>("Textures/New/数字");

        Level1.GetComponent<UnityEngine.UI.Image>().sprite = sprites[LevelNumInvert(ProgressManager.getCurrentLevelNo() % 10)];

        if (ProgressManager.getCurrentLevelNo() / 10 != 0)
        {
            Level10.GetComponent<UnityEngine.UI.Image>().sprite = sprites[LevelNumInvert(ProgressManager.getCurrentLevelNo() / 10)];
        }
        else
        {
            Level10.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
	}

    /// <summary>
    /// Maps digit d to (d + 8) % 10, so 2 → 0, 9 → 7 and 0 → 8. For level 23, the units use sprite
    /// 1 and the tens use sprite 0. Any value outside 0–9 gives 0.
    /// </summary>
    private int LevelNumInvert(int num)
    {
        int Re = 0;

        switch (num)
        {
            case 0:
                Re = 8;
                break;
            case 1:
                Re = 9;
                break;
            case 2:
                Re = 0;
                break;
            case 3:
                Re = 1;
                break;
            case 4:
                Re = 2;
                break;
            case 5:
                Re = 3;
                break;
            case 6:
                Re = 4;
                break;
            case 7:
                Re = 5;
                break;
            case 8:
                Re = 6;
                break;
            case 9:
                Re = 7;
                break;
            default:
                break;
        }

        return Re;
    }
	
}
