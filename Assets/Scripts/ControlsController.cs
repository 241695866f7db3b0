using UnityEngine;

public class ControlsController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			goBack();
		}
	}

	public void goBack()
	{
		// Escape and the back button both leave through UnityManager.LoadSceneMute rather than
		// SceneManager directly.
		UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
	}
}
