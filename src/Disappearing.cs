/*
 * Fades the attached UI image by one alpha unit per second and forces its RGB to white every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Disappearing : MonoBehaviour
{
	private Image m_img;
	
	void Start()
	{
		m_img = GetComponent<Image> ();
	}
	
	void Update()
	{
		float alpha = m_img.color.a - 1 * Time.deltaTime;
		m_img.color = new Color (1, 1, 1, alpha);
	}
}
