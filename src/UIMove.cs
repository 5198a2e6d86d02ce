/*
 * Eases this object toward toObj's screen position, covering a deltaTime * speed fraction of the
 * remaining distance each frame. When IsLoop is set, it snaps back to its start position every
 * LoopTime seconds.
 */
using UnityEngine;

public class UIMove : MonoBehaviour {

    public GameObject toObj;
    private Vector3 toPosition;
    private Vector3 fromPosition;

    public float speed;

    public bool IsLoop = false;

    public float LoopTime;

    private float clock;
    
	// Use this for initialization
	void Start () {
        // The target is captured once here, so later moves of toObj or the camera are not
        // followed.
        toPosition = Camera.main.WorldToScreenPoint(toObj.transform.position);
        fromPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        clock += Time.deltaTime;

        transform.position = Vector3.Lerp(transform.position, toPosition, Time.deltaTime * speed);	

		if (IsLoop && clock > LoopTime)
        {
            transform.position = fromPosition;
            clock = 0;
        }
    }
}
