using UnityEngine;

public class Rotating : MonoBehaviour {
    
	public GameObject m_aRotatingBar;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
