/*
 * Handles a placed charge. While the level is in the selection state it can be dragged with the
 * mouse, and the grid lines nearest its rounded position are highlighted. On release it snaps to
 * whole coordinates. It is removed, and its charge given back to SettingManager, if it lies in the
 * bottom 7% of the screen or overlaps an end or forbidden trigger. m_XLine and m_YLine remember
 * the highlighted lines between calls, while the trigger handlers set Forbidden and PickColor,
 * which decide the highlight colour and removal.
 */
using UnityEngine;
using System.Collections;

public class DragMove : MonoBehaviour {
	public GameObject rangeObj;
	SpriteRenderer rangeSR;
	GameObject m_XLine;
	LineRenderer m_XLineRenderer;
	GameObject m_YLine;
	LineRenderer m_YLineRenderer;
	/// <summary>
	/// True while this charge overlaps an "end" or "forbidden" trigger. checkDestory then removes
	/// it.
	/// </summary>
	bool Forbidden = false;
	Color PickColor;
	// Use this for initialization
	void Start () {
		rangeSR = rangeObj.GetComponent<SpriteRenderer> ();
		m_XLine = null;
		m_YLine = null;
		PickColor = SettingManager.validLineColor;
	}

	/// <summary>
	/// Unity runs this as a coroutine. The loop follows the mouse once per fixed step while the
	/// left button is held, and offset keeps the grab point under the cursor.
	/// </summary>
	public IEnumerator OnMouseDown()
	{
		// The range sprite is half transparent while the charge is held and is restored to full
		// opacity after release.
		rangeSR.color = new Color(rangeSR.color.r, rangeSR.color.g, rangeSR.color.b, 0.5f);
		// Outside the selection state no dragging happens, but the alpha is still restored and
		// checkDestory still runs.
		if (GameManager.State == GameManager.STATE_SELECTION_LEVEL)
		{
			Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			while (Input.GetMouseButton(0))
			{
				ShowLine();
				SettingManager.isSetting = true;
				Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
				Vector3 curPostion = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
				transform.position = new Vector3(curPostion.x, curPostion.y, 0);
				yield return new WaitForFixedUpdate();
			}
		}
		SettingManager.isSetting = false;
		rangeSR.color = new Color(rangeSR.color.r, rangeSR.color.g, rangeSR.color.b, 1.0f);
		checkDestory();
	}

	public void checkDestory(){
		AdjustPosition ();
		// Screen y is measured from the bottom. With a height of 1000 pixels, any position below
		// 70 pixels removes the charge.
		float positionY = Camera.main.WorldToScreenPoint(this.transform.position).y;
		const float rate = 0.07f;
		if (positionY < Screen.height * rate)
		{
			Remove();
		}
		else if (Forbidden)
		{
			Remove();
		}
		else
		{
			SoundManager.PlayUIAudioSource("Settle");
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "end" || other.tag == "forbidden")
		{
			Forbidden = true;
			PickColor = SettingManager.unvalidLineColor;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "end" || other.tag == "forbidden")
		{
			Forbidden = false;
			PickColor = SettingManager.validLineColor;
		}
	}

	public void Remove(){
		SoundManager.PlayAudioEffect("Destory");
		// Only the clone names return a charge to stock. Any other object is just destroyed.
		switch (this.name) {
		case "positive(Clone)":
			SettingManager.removePositive();
			break;
		case "negative(Clone)":
			SettingManager.removeNegative();
			break;
		default:
			break;
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Rounds to the nearest integer, and an exact .5 rounds down. For example, 2.5 gives 2, 2.6
	/// gives 3, and -1.4 gives -1 because floor is -2 with fraction 0.6.
	/// </summary>
	void AdjustPosition(){
		float fx = this.transform.position.x;
		float fy = this.transform.position.y;
		float floorx = Mathf.Floor (fx);
		float floory = Mathf.Floor (fy);
		if (fx - floorx > 0.5) {
			floorx ++;
		}
		if (fy - floory > 0.5) {
			floory ++;
		}
		// The two-argument constructor sets z to 0.
		this.transform.position = new Vector3 (floorx, floory);
		// This needs ShowLine to have run first so that m_XLine is set. It restores the line's
		// base colour, solid when the coordinate is a multiple of 5.
		if (int.Parse(m_XLine.name) % 5 == 0)
		{
			m_XLineRenderer.startColor = SettingManager.solidLineColor;
			m_XLineRenderer.endColor = SettingManager.solidLineColor;
		}
		else
		{
			m_XLineRenderer.startColor = SettingManager.weakLineColor;
			m_XLineRenderer.endColor = SettingManager.weakLineColor;
		}

		if (int.Parse(m_YLine.name) % 5 == 0)
		{
			m_YLineRenderer.startColor = SettingManager.solidLineColor;
			m_YLineRenderer.endColor = SettingManager.solidLineColor;
		}
		else
		{
			m_YLineRenderer.startColor = SettingManager.weakLineColor;
			m_YLineRenderer.endColor = SettingManager.weakLineColor;
		}
	}
	
	/// <summary>
	/// Uses the same rounding as AdjustPosition, so the highlighted lines are the ones the charge
	/// will snap to.
	/// </summary>
	public void ShowLine()
	{
		float fx = this.transform.position.x;
		float fy = this.transform.position.y;
		float floorx = Mathf.Floor (fx);
		float floory = Mathf.Floor (fy);
		if (fx - floorx > 0.5) {
			floorx ++;
		}
		if (fy - floory > 0.5) {
			floory ++;
		}

		// The first lookup paints green; later ones use PickColor. Outside the grid no line has that
		// coordinate, so the last line found stays highlighted.
		if (m_XLine == null)
		{
			m_XLine = GameObject.Find("Canvas/x/" + floorx.ToString());
			m_XLineRenderer = m_XLine.GetComponent<LineRenderer>();
			m_XLineRenderer.startColor = Color.green;
			m_XLineRenderer.endColor = Color.green;
			SoundManager.PlayUIAudioSource("DragMove1");
		}
		else if (m_XLine.name != floorx.ToString() && GameObject.Find("Canvas/x/" + floorx.ToString()) != null)
		{
			if (m_XLine != null)
			{
				SoundManager.PlayUIAudioSource("DragMove1");
				// The old line's normal colour is restored before the highlight moves on.
				if (int.Parse(m_XLine.name) % 5 == 0)
				{
					m_XLineRenderer.startColor = SettingManager.solidLineColor;
					m_XLineRenderer.endColor = SettingManager.solidLineColor;
				}
				else
				{
					m_XLineRenderer.startColor = SettingManager.weakLineColor;
					m_XLineRenderer.endColor = SettingManager.weakLineColor;
				}
			}
			m_XLine = GameObject.Find("Canvas/x/" + floorx.ToString());
			m_XLineRenderer = m_XLine.GetComponent<LineRenderer>();
			m_XLineRenderer.startColor = PickColor;
			m_XLineRenderer.endColor = PickColor;
		}
		else
		{
			// On the same line the colour is refreshed anyway, because PickColor may have changed
			// after a trigger event.
			m_XLineRenderer.startColor = PickColor;
			m_XLineRenderer.endColor = PickColor;
		}
		
		// The y line follows the same steps as x.
		if (m_YLine == null )
		{
			m_YLine = GameObject.Find("Canvas/y/" + floory.ToString());
			m_YLineRenderer = m_YLine.GetComponent<LineRenderer>();
			m_YLineRenderer.startColor = Color.green;
			m_YLineRenderer.endColor = Color.green;
			SoundManager.PlayUIAudioSource("DragMove1");
		}
		else if (m_YLine.name != floory.ToString() && GameObject.Find("Canvas/y/" + floory.ToString()) != null)
		{
			if (m_YLine != null)
			{
				SoundManager.PlayUIAudioSource("DragMove1");
				if (int.Parse(m_YLine.name) % 5 == 0)
				{
					m_YLineRenderer.startColor = SettingManager.solidLineColor;
					m_YLineRenderer.endColor = SettingManager.solidLineColor;
				}
				else
				{
					m_YLineRenderer.startColor = SettingManager.weakLineColor;
					m_YLineRenderer.endColor = SettingManager.weakLineColor;
				}
			}
			m_YLine = GameObject.Find("Canvas/y/" + floory.ToString());
			m_YLineRenderer = m_YLine.GetComponent<LineRenderer>();
			m_YLineRenderer.startColor = PickColor;
			m_YLineRenderer.endColor = PickColor;
		}
		else
		{
			m_YLineRenderer.startColor = PickColor;
			m_YLineRenderer.endColor = PickColor;
		}
	}
}
