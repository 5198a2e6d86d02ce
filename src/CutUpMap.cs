/*
 * Builds the background grid once, at start. It makes columnNum*2 vertical lines under MapX and
 * rowNum*2 horizontal lines under MapY, each 80 units long at z 10. Every cutNum-th line by index
 * gets the solid colour and the rest get the weak colour. Each line object is named after its own
 * coordinate so that it can be looked up by that value later.
 */
using UnityEngine;

public class CutUpMap : MonoBehaviour {
    float sizeX;
    float sizeY;
	public float XPath;
	public int rowNum;
	public float YPath;
	public int columnNum;
	public int cutNum;
	public GameObject MapX;
	public GameObject MapY;
	GameObject[] VerticalLineArray;
	GameObject[] HorizonLineArray;
	Vector3 StartPoint;

    void Start()
    {
       VerticalLineArray = new GameObject[columnNum * 2];
	   HorizonLineArray = new GameObject[rowNum * 2];
	   for (int a = 0; a < columnNum * 2; a++)
	   {
			VerticalLineArray[a] = new GameObject();
			VerticalLineArray[a].transform.SetParent(MapX.transform);
			LineRenderer CurrentLine = VerticalLineArray[a].AddComponent<LineRenderer>();
			CurrentLine.positionCount = 2;
			CurrentLine.startWidth = 0.1f;
			CurrentLine.endWidth = 0.1f;
			// The choice goes by array index, not by coordinate. With cutNum 5 and columnNum 12,
			// index 0 (x = -12) is solid and index 12 (x = 0) is weak.
			if (a % cutNum == 0) {
				CurrentLine.startColor = SettingManager.solidLineColor;
				CurrentLine.endColor = SettingManager.solidLineColor;
			}
			else {
				CurrentLine.startColor = SettingManager.weakLineColor;
				CurrentLine.endColor = SettingManager.weakLineColor;
			}
			CurrentLine.material = new Material(Shader.Find("Sprites/Default"));
			// The lines run from -columnNum*XPath up to (columnNum-1)*XPath. For example,
			// columnNum 10 and XPath 1 give x from -10 to 9.
			float cur_XPath = (a - columnNum) * XPath;
			CurrentLine.SetPosition(0, new Vector3(cur_XPath, 40.0f, 10.0f));
			CurrentLine.SetPosition(1, new Vector3(cur_XPath, -40.0f, 10.0f));
			// With a whole-number XPath these names are plain integers such as "-3". That matches
			// the rounded coordinate string that DragMove builds when it looks up a line.
			VerticalLineArray[a].name = cur_XPath.ToString();
	    }

		for (int a = 0; a < rowNum * 2; a++)
		{
			HorizonLineArray[a] = new GameObject();
			HorizonLineArray[a].transform.SetParent(MapY.transform);
			LineRenderer CurrentLine = HorizonLineArray[a].AddComponent<LineRenderer>();
			CurrentLine.positionCount = 2;
			CurrentLine.startWidth = 0.1f;
			CurrentLine.endWidth = 0.1f;
			if (a % cutNum == 0) {
				CurrentLine.startColor = SettingManager.solidLineColor;
				CurrentLine.endColor = SettingManager.solidLineColor;
			}
			else {
				CurrentLine.startColor = SettingManager.weakLineColor;
				CurrentLine.endColor = SettingManager.weakLineColor;
			}
			CurrentLine.material = new Material(Shader.Find("Sprites/Default"));
			// The horizontal lines follow the same layout along y, from -rowNum*YPath up to
			// (rowNum-1)*YPath.
			float cur_YPath = (a - rowNum) * YPath;
			CurrentLine.SetPosition(0, new Vector3(40.0f, cur_YPath, 10.0f));
			CurrentLine.SetPosition(1, new Vector3(-40.0f, cur_YPath, 10.0f));
			HorizonLineArray[a].name = cur_YPath.ToString();
		}
    }
}
