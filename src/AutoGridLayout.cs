/*
 * Grid layout that sizes its cells so a fixed number of columns, or of rows, exactly fills its
 * RectTransform, with the other count derived from the child count. The override runs during
 * Unity's horizontal layout pass, lets the base grid do its work, then rewrites cellSize from the
 * rect, padding and spacing.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
[ExecuteInEditMode]

public class AutoGridLayout : GridLayoutGroup
{
    [SerializeField]
    private bool m_IsColumn = false;
    [SerializeField]
    private int m_Column = 1;
    [SerializeField]
    private int m_Row = 1;
    
    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        var rowCount = -1f;
        var columnCount = -1f;

        //有几列  = column
        if (m_IsColumn)
        {
            columnCount = m_Column;
            if (columnCount <= 0)
            {
                columnCount = 1f;
            }

            // Float division makes the rounding up work: 7 children in 3 columns gives CeilToInt(7
            // / 3f) = 3 rows.
            rowCount = Mathf.CeilToInt(transform.childCount / columnCount);
        }
        //有几行
        else
        {
            rowCount = m_Row;
            if (rowCount <= 0)
            {
                rowCount = 1f;
            }

            columnCount = Mathf.CeilToInt(transform.childCount / rowCount);
        }

        //计算单元格高度
        var cellHeight = rectTransform.rect.height
                         - (rowCount - 1) * spacing.y
                         - (padding.top + padding.bottom);

        //计算单元格宽度
        var cellWidth = rectTransform.rect.width
                        - (columnCount - 1) * spacing.x
                        - (padding.right + padding.left);
        
        // Example: width 500, 3 columns, spacing.x 10 and padding 20 on each side give (500 - 20 -
        // 40) / 3 ≈ 146.7 per cell.
        cellSize = new Vector2(cellWidth / columnCount, cellHeight / rowCount);
    }
}
