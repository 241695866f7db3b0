/*
 * Controls the player car during a race. On scene start it resets the coins earned and tints the
 * car material with the colour chosen on the kart screen, and each frame it copies the sound
 * setting onto the audio listener. Checkpoints form a chain under a shared parent: touching one
 * deactivates it and activates the next sibling by name, so they have to be passed in order. The
 * Meta trigger ends the race by setting UIController.Terminado.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParkController : MonoBehaviour {

	/// <summary>
	/// Lap counter, reset to zero in Start.
	/// </summary>
	private int vueltas;
	
	public UIController uiController;

	public Material material;
	public Color[] colores;

	public AudioSource nani;

	// Use this for initialization
	void Start () {
		GlobalVars.coinsEarned = 0;
		vueltas = 0;

		// GlobalVars.cocheElegido is 0 to 4 from the kart screen (kart 3 gives index 2), so
		// colores needs an entry for each of those indexes.
		material.color = colores[GlobalVars.cocheElegido];
	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalVars.sound) { AudioListener.pause = false; }
		else { AudioListener.pause = true; }

	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.ToLower().Contains("primero"))
        {
            GameObject parent = other.transform.parent.gameObject;
            GameObject sig = parent.transform.FindChild("Segundo").gameObject;
            sig.SetActive(true);
			other.gameObject.SetActive(false);

        }
		if (other.name.ToLower().Contains("trofeo"))
		{
			if (PlayerPrefs.GetInt("vib", 1) == 1)
			{
				Vibration.Vibrate(150);
			}

			Destroy(other.gameObject);
		}
		if (other.name.ToLower().Contains("segundo"))
		{
			GameObject parent = other.transform.parent.gameObject;
			GameObject sig = parent.transform.FindChild("Tercero").gameObject;
			sig.SetActive(true);
			other.gameObject.SetActive(false);
		}
		if (other.name.ToLower().Contains("tercero"))
		{
			GameObject parent = other.transform.parent.gameObject;
			GameObject sig = parent.transform.FindChild("Cuarto").gameObject;
			sig.SetActive(true);
			other.gameObject.SetActive(false);
		}
		if (other.name.ToLower().Contains("cuarto"))
		{
			GameObject parent = other.transform.parent.gameObject;
			GameObject sig = parent.transform.FindChild("Meta").gameObject;
			sig.SetActive(true);
			other.gameObject.SetActive(false);
		}

		if (other.name.ToLower().Contains("activarfinia"))
		{
			GameObject parent = other.transform.parent.gameObject;
			GameObject sig = parent.transform.FindChild("FinIA").gameObject;
			sig.SetActive(true);
			other.gameObject.SetActive(false);
		}

		// This uses Equals rather than Contains because the ActivarFinIA trigger also contains
		// "finia", and only the exact FinIA object should be switched off here.
		if (other.name.ToLower().Equals("finia"))
		{
			other.gameObject.SetActive(false);
		}

		if (other.name.ToLower().Contains("meta"))
		{
			if (PlayerPrefs.GetInt("vib", 1) == 1)
			{
				Vibration.Vibrate(150);
			}

			UIController.Terminado = true;
		}
    }

    private void OnTriggerExit(Collider other)
    {
    }

    private void OnTriggerStay(Collider other)
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
    }
}
