/*
 * One entry in the level select list. LevelSelectUIManager sets levelNo and calls its setup
 * methods, and jumpToLevel stores the level as current and fades to that level's scene.
 */
using UnityEngine. UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelCellController : MonoBehaviour
{
    public int levelNo;
    public GameObject lockMask;
    public GameObject levelThumbnail;
    public GameObject levelTitle;
    public GameObject selectLevelButton;
    
    public void loadLevelThumbnail()
    {
        Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public void loadLevelTitle()
    {
        levelTitle.GetComponent<Text>().text = levelNo.ToString();
    }

    public void setUnselectable()
    {
        lockMask.SetActive(true);
    }

    public void jumpToLevel()
    {        
        ProgressManager.setCurrentLevelNo(levelNo);

        // Scene names are "LV" plus the level number, so level 4 loads scene LV4. The multiplier
        // 3.0 becomes the Fader's fadeDamp.
        Initiate.Fade("LV" + ProgressManager.getCurrentLevelNo().ToString(), Color.black, 3.0f);
        
    }
    
}
