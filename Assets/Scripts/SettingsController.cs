/*
 * On the settings screen, soundSave, vibSave and minimapSave hold pending choices copied from
 * GlobalVars in Start. The toggle buttons flip these values and swap the sound and vibration
 * icons. Only Save writes them back to GlobalVars and PlayerPrefs, flushing to disk before
 * returning to Menu; leaving by goBack or Escape discards the changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

    public Image sound;
    public Image vib;
    public Image minimap;

    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite vibraOn;
    public Sprite vibraOff;

    /// <summary>
    /// 1 means on and 0 off; the same encoding is written to PlayerPrefs, and the title screen
    /// reads a value of 1 as on.
    /// </summary>
    private int soundSave;
    private int vibSave;
    private int minimapSave;

    // Use this for initialization
    void Start () {

        if (GlobalVars.sound) { sound.sprite = soundOn;  soundSave = 1; }
        else { sound.sprite = soundOff; soundSave = 0; }

        if (GlobalVars.vib) { vib.sprite = vibraOn; vibSave = 1; }
        else { vib.sprite = vibraOff; vibSave = 0; }

        if (GlobalVars.minimap) { minimapSave = 1; }
	    else { minimapSave = 0; }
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
        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
    }

    public void onSound()
    {
        if(soundSave == 1) { sound.sprite = soundOff; soundSave = 0; }
        else { sound.sprite = soundOn; soundSave = 1; }
    }

    public void onVib()
    {
        if (vibSave == 1) { vib.sprite = vibraOff; vibSave = 0; }
        else { vib.sprite = vibraOn; vibSave = 1; }
    }

    /// <summary>
    /// Minimap has no icon on this screen, so toggling changes only the pending value.
    /// </summary>
    public void onMinimap()
    {
        if (minimapSave == 1) { minimapSave = 0; }
        else { minimapSave = 1; }
    }

    public void Save()
    {
        if (soundSave == 1) { GlobalVars.sound = true; }
        else { GlobalVars.sound = false; }
        PlayerPrefs.SetInt("sound", soundSave);

        if (vibSave == 1) { GlobalVars.vib = true; }
        else { GlobalVars.vib = false; }
        PlayerPrefs.SetInt("vib", vibSave);

        if (minimapSave == 1) { GlobalVars.minimap = true; }
        else { GlobalVars.minimap = false; }
        PlayerPrefs.SetInt("minimap", minimapSave);

        PlayerPrefs.Save();
        SceneManager.LoadScene("Menu");
    }
}
