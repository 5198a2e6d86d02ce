/*
 * Builds the level select screen. Awake derives cell, gap and scroll-content sizes from the screen
 * width, clones sampleCell once per level, and applies the sizes to the AutoGridLayout on content.
 * Levels above ProgressManager's visible maximum get a lock mask, and returnToLevel fades back to
 * the current level's scene.
 */
using UnityEngine. UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectUIManager : MonoBehaviour
{
    private static bool backButtonEnabled = false;
    public GameObject contentContainer;
    public GameObject content;
    public GameObject sampleCell;
    public GameObject backButton;

    public static void setBackButtonEnabled(bool enabled)
    {
        backButtonEnabled = enabled;
    }

    // Use this for initialization
    void Awake()
    {
        int screenWidth = Screen.width;

        // At a width of 1080 px, a cell is 108, blankWidth is (1080 - 324) / 2 = 378, and
        // contentHeight is 11 * 378 + 12 * 108 = 5454.
        int oneCellWidth = (int)(screenWidth * 0.1);

        int blankWidth = (screenWidth - 3 * oneCellWidth) / 2;      



        int contentHeight = 11 * blankWidth + 12 * oneCellWidth;

        loadCells();
        
        contentContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);

        AutoGridLayout gridLayout = content.GetComponent<AutoGridLayout>();

        gridLayout.spacing = new Vector2(oneCellWidth, oneCellWidth);
        gridLayout.padding = new RectOffset(oneCellWidth, oneCellWidth, oneCellWidth, oneCellWidth);
    }

    void loadCells()
    {
        //关卡最小值
        int minLevelNo = ProgressManager.getMinLevelNo();

        int maxLevelNo = ProgressManager.getMaxLevelNo();
        int maxVisibleLevelNo = ProgressManager.getMaxVisibleLevelNo();        
        
        for (int i = minLevelNo; i <= maxLevelNo; i++)
        {
            //实例化关卡list项
            GameObject cell = Instantiate(sampleCell, content.transform);
            // Each clone is switched on explicitly, so clones appear even when the sampleCell
            // template itself is inactive.
            cell.SetActive(true);
            //获取并设置关卡的控制器
            LevelCellController cellController = cell.GetComponent<LevelCellController>();
            cellController.levelNo = i;
            cellController.loadLevelThumbnail();
            cellController.loadLevelTitle();
                        
            //未解锁的关卡显示锁定遮罩
            if (i > maxVisibleLevelNo)
            {
                cellController.setUnselectable();
            }
        }
    }

    public void returnToLevel()
    {
        Initiate.Fade("LV" + ProgressManager.getCurrentLevelNo().ToString(), Color.black, 2.0f);
        
    }
}
