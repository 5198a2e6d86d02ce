/*
 * Lets a UI button spawn a charge by dragging. When the drag starts, one charge is taken from
 * SettingManager's stock if any remain and the source object is cloned. The clone follows the
 * pointer and has its grid lines highlighted. On drop, the clone's DragMove snaps it and decides
 * whether to keep it or return it to stock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragCreate : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	public GameObject sourceObj; //要拖拽出的原物体
	public string Type;
	GameObject go;

	GameObject m_XLine;
	LineRenderer m_XLineRenderer;
	GameObject m_YLine;
	LineRenderer m_YLineRenderer;
	
	DragMove goDragMove;
	public void OnBeginDrag(PointerEventData eventData)
	{
		switch (Type)
		{
			case "positive":
				// When the stock is zero, go stays null, so OnDrag and OnEndDrag do nothing for
				// this drag.
				if (SettingManager.getPositiveNum() > 0){
					SettingManager.addPositive();
					go = GameObject.Instantiate(sourceObj);
					goDragMove = go.GetComponent<DragMove>();
				}
				break;
			case "negative":
				if (SettingManager.getNegativeNum() > 0){
					SettingManager.addNegative();
					go = GameObject.Instantiate(sourceObj);
					goDragMove = go.GetComponent<DragMove>();
				}
				break;
			default: break;
		}
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		if (go != null)
		{
			goDragMove.ShowLine();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// A raycast hit is preferred. Otherwise the screen point is converted straight to
			// world space. Either way z is forced to 0.
			if (Physics.Raycast(ray, out hit))
			{
				go.transform.position = new Vector3(hit.point.x, hit.point.y,0);
			}
			else {
				Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				go.transform.position = new Vector3(position.x,position.y, 0);
			}
			goDragMove.ShowLine();
		}
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		if (go != null)
		{
			goDragMove.ShowLine();
			goDragMove.checkDestory();
		}
		// Both are cleared so that the next drag cannot move a charge that has already been
		// dropped.
		go = null;
		goDragMove = null;
	}

	void Start()
	{
		
	}
}
