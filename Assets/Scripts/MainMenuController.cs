/*
 * Each main menu button loads one scene by name, while Escape returns to the Principal scene
 * through UnityManager's muted scene load rather than SceneManager directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
			UnityManager.GetActiveUnityManager.LoadSceneMute("Principal");
		}
	}

    public void goNewGame()
    {
        SceneManager.LoadScene("SelectionMode");
    }

    public void goSettings()
    {
        SceneManager.LoadScene("Settings");
    }

    public void goControls()
    {
        SceneManager.LoadScene("Controls");
    }
}
