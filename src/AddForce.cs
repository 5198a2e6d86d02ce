using UnityEngine;

public class AddForce : MonoBehaviour {
	private Rigidbody m_rigidbody;
	public float speed;
	public GameObject direction;

	// Use this for initialization
	void Start () {
		m_rigidbody = GetComponent<Rigidbody> ();
		Vector3 position = direction.transform.position;
		// Lerp with t = 1 returns the target point, so the launch velocity is speed times the
		// direction object's world position, not the vector from this object toward it.
		m_rigidbody.velocity =  speed * Vector3.Lerp (transform.position, position, 1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
