/*
 * Turns a car part into its broken version the first time its trigger touches something that is
 * not a checkpoint or its own car. Parts whose grandparent's name contains "cocheia" only swap
 * visuals. Other parts also add one to UIController.piezas and, depending on the saved settings,
 * vibrate and play a crash sound.
 */
using UnityEngine;

public class chocarCoche : MonoBehaviour {
    public AudioSource choque;
    /// <summary>
    /// Latch so that a part breaks at most once; the part is also deactivated when it breaks.
    /// </summary>
    bool chocado;
    public GameObject piezaRota;

	// Use this for initialization
	void Start () {
        chocado = false;
	}
	
	// Update is called once per frame
	void Update () {
		
    }

    private void OnTriggerEnter(Collider other)
    {

    }

    private void OnTriggerStay(Collider other)
    {
        print(other.name.ToLower());
        if (!chocado)
        {
            // Parts on an AI car ignore other colliders whose names contain "vehiculo", as well as
            // the position, finish-line and "finia" triggers.
            if (this.gameObject.transform.parent.parent.name.ToLower().Contains("cocheia")) {
                if (!other.name.ToLower().Contains("vehiculo") && (!other.name.ToLower().Contains("primero") && !other.name.ToLower().Contains("segundo") && !other.name.ToLower().Contains("tercero") && !other.name.ToLower().Contains("cuarto") && !other.name.ToLower().Contains("meta") && !other.name.ToLower().Contains("activarfinia")) && !other.name.ToLower().Contains("finia"))
                {
                    chocado = true;
                    piezaRota.SetActive(true);
                    this.gameObject.SetActive(false);
                }
            }
            else if (!other.transform.parent.name.ToLower().Equals("cochemodificado") && !other.transform.parent.name.ToLower().Equals("kart") && !other.name.ToLower().Contains("primero") && !other.name.ToLower().Contains("segundo") && !other.name.ToLower().Contains("tercero") && !other.name.ToLower().Contains("cuarto") && !other.name.ToLower().Contains("meta") && !other.name.ToLower().Contains("activarfinia") && !other.name.ToLower().Contains("finia"))
                {
                    chocado = true;
                    UIController.piezas++;
                    piezaRota.SetActive(true);
                    this.gameObject.SetActive(false);
                // Vibration and sound are on unless the "vib" or "sound" setting is saved as a
                // value other than 1.
                if (PlayerPrefs.GetInt("vib", 1) == 1)
                {
                    Vibration.Vibrate(150);
                }
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                {
                    if (choque.isPlaying)
                    {
                        choque.Stop();
                    }
                    choque.Play();
                }
                
            }
        }
    }

    private void changePart()
    {
    }
}
