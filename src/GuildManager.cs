/*
 * Each frame, switches between the GuildSet view and a looping two-step hint, depending on whether
 * SettingManager.getPositiveNum() returns 0.
 */
using UnityEngine;

public class GuildManager : MonoBehaviour {

	public GameObject GuildSet;
	public GameObject GuildPlay1;
	public GameObject GuildPlay2;

    private bool IsSet;
    private float clock;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (SettingManager.getPositiveNum() == 0)
        {
            IsSet = true;
        }
        else
        {
            IsSet = false;
        }

		// The activeSelf check means the GuildSet view is switched on once per change instead of
		// being re-applied every frame.
		if (!IsSet && !GuildSet.activeSelf)
		{
			GuildSet.SetActive(true);			
			GuildPlay1.SetActive(false);
			GuildPlay2.SetActive(false);
        }		

        if (IsSet)
		{
            GuildSet.SetActive(false);

            clock += Time.deltaTime;

            // clock cycles over two seconds: GuildPlay1 shows for the first second and GuildPlay2
            // for the next. On the reset frame neither object is changed.
            if (clock < 1f)
            {
                GuildPlay1.SetActive(true);
                GuildPlay2.SetActive(false);
            }
            else if (clock < 2f)
            {
                GuildPlay1.SetActive(false);
                GuildPlay2.SetActive(true);
            }
            else
            {
                clock = 0f;
            }
			
		}
	}
}
