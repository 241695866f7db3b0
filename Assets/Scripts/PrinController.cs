/*
 * The title screen copies the sound, vibration and minimap preferences from PlayerPrefs into
 * GlobalVars on start, each defaulting to on when never saved, so later scenes read the flags
 * without touching storage; the start button opens Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrinController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		for (int i = 1; i <= 7; i++)
		{
		}

        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            GlobalVars.sound = true;
        }
        else
        {
            GlobalVars.sound = false;
        }

        if (PlayerPrefs.GetInt("vib", 1) == 1)
        {
            GlobalVars.vib = true;
        }
        else
        {
            GlobalVars.vib = false;
        }

        if (PlayerPrefs.GetInt("minimap", 1) == 1)
        {
            GlobalVars.minimap = true;
        }
        else
        {
            GlobalVars.minimap = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void StartPulsado()
    {
        SceneManager.LoadScene("Menu");
    }


}
