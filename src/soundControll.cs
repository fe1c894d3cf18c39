/*
 * Pauses or resumes all game audio through AudioListener.pause, but only while the stored
 * soundOnOff preference reads 0.
 */
using UnityEngine;

public class soundControll : MonoBehaviour
{

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void muteSound()
    {
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            // Toggles pause on each call, whereas sound_ only ever unpauses.
            AudioListener.pause = !AudioListener.pause;
        }
    }
    public void sound_()
    {
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            if (AudioListener.pause == true)
                AudioListener.pause = false;
        }
    }
}
