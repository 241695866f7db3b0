/*
 * Runs the race HUD and the end-of-race flow for one scene. Start resets the static flags
 * Terminado, gameOver and piezas, which other scripts change during the race (chocarCoche adds to
 * piezas on each crash), and activates only the chosen circuit. Each FixedUpdate then takes one of
 * three paths: show game over, settle a finished race once, or advance the clock and the damage
 * display. Time.timeScale doubles as the pause and end state, so the menu buttons set it back to 1
 * before resuming or loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIController : MonoBehaviour
{
    public AudioSource horn;
    public GameObject PauseMenu;
    public GameObject GameOverMenu;
    public GameObject succesMenu;

    /// <summary>
    /// Reset in Start; once it is true and time is running, FixedUpdate settles the race.
    /// </summary>
    public static bool Terminado;

    public Text timeBar;
    public Text coinText;
    public Text damagaText;

    public Text positionSuccessText;
    public Text timeGameSuccess;
    public Text damageGameSuccess;
    public Text moneySuccess;
    public static bool gameOver;
    public Image bandaSuperior;
    public Sprite banda1;
    public Sprite banda2;

    public GameObject[] circuitos;
    public GameObject Kart;

    /// <summary>
    /// Count of broken parts; each one adds 4 percentage points of damage, so 25 parts reach 100%.
    /// </summary>
    public static int piezas;
    float damage;

    public GameObject barraTiempo;
    public GameObject fondoTiempo;

    /// <summary>
    /// Base race payout of 500, divided by finishing position and reduced by damage when the race
    /// ends.
    /// </summary>
    int dineroPartida;
    void Start()
    {
        // Static fields and timeScale outlive a scene reload from Retry, so they are reset here.
        Time.timeScale = 1;
        Terminado = false;
        coinText.text = PlayerPrefs.GetInt("moneyTotal", 0) + "$";
        gameOver = false;
        damage = 0;
        piezas = 0;
        GlobalVars.position = 1;
        dineroPartida = 500;

        GlobalVars.tiempoPartida = 0;

        for (int i = 0; i < circuitos.Length; i++)
        {
            circuitos[i].SetActive(false);
        }
        // GlobalVars.circuito is 1-based: circuit 1 activates circuitos[0].
        circuitos[GlobalVars.circuito-1].SetActive(true);
    }

    void FixedUpdate()
    {
        print(GlobalVars.position);
        // SetGameOver sets timeScale to 0, so this branch runs only once until time is set back to
        // 1.
        if (Time.timeScale == 1 && gameOver == true)
        {
            SetGameOver();
        }
        else if (Terminado == true && Time.timeScale == 1)
        {
            succesMenu.SetActive(true);
            float minutos = Mathf.Floor(GlobalVars.tiempoPartida / 60);
            float segundos = Mathf.Floor(GlobalVars.tiempoPartida % 60);
            positionSuccessText.text = GlobalVars.position + "º";
            timeGameSuccess.text = string.Format("{0:00}:{1:00}", minutos, segundos);
            // "10000" is the default that means no record is stored yet for this circuit, so the
            // first finish is saved directly.
            if (PlayerPrefs.GetString("besttimecircuito" + GlobalVars.circuito, "10000").Equals("10000"))
            {
                PlayerPrefs.SetString("besttimecircuito" + GlobalVars.circuito, GlobalVars.tiempoPartida.ToString());
            }
            else
            {
                float besttime;
                float.TryParse(PlayerPrefs.GetString("besttimecircuito" + GlobalVars.circuito),out besttime);
                if (GlobalVars.tiempoPartida < besttime)
                {
                    PlayerPrefs.SetString("besttimecircuito" + GlobalVars.circuito, GlobalVars.tiempoPartida.ToString());
                }
            }
            if (PlayerPrefs.GetString("bestpositioncircuito" + GlobalVars.circuito, "10000").Equals("10000"))
            {
                PlayerPrefs.SetString("bestpositioncircuito" + GlobalVars.circuito, GlobalVars.position.ToString());
            }
            else
            {
                int bestposition;
                int.TryParse(PlayerPrefs.GetString("bestpositioncircuito" + GlobalVars.circuito), out bestposition);
                if (GlobalVars.position < bestposition)
                {
                    PlayerPrefs.SetString("bestpositioncircuito" + GlobalVars.circuito, GlobalVars.position.ToString());
                }
            }
            PlayerPrefs.Save();
            // The position share uses integer division (500 / 3 = 166). For example, 2nd place
            // with damage 20 gives 250 * 0.8 = 200. Full damage pays 4% of the share instead of
            // nothing.
            if (damage == 0)
            {
                dineroPartida = dineroPartida / GlobalVars.position;
            }
            else if (damage == 100)
            {
                dineroPartida = (int)((dineroPartida / GlobalVars.position) * (4f / 100));
            }
            else
            {
                dineroPartida = (int)((dineroPartida / GlobalVars.position) * ((100 - damage) / 100));
            }
            PlayerPrefs.SetInt("moneyTotal", PlayerPrefs.GetInt("moneyTotal", 0) + dineroPartida);
            moneySuccess.text = dineroPartida + "$";
            damageGameSuccess.text = damage + "%";
            // Stopping time keeps this branch from saving records and adding money again on the
            // next step.
            Time.timeScale = 0;
        }
        else
        {
            GlobalVars.tiempoPartida += Time.deltaTime;
            float mins = Mathf.Floor(GlobalVars.tiempoPartida / 60);
            float segs = Mathf.Floor(GlobalVars.tiempoPartida % 60);
            timeBar.text = "TIME: " + string.Format("{0:00}:{1:00}", mins, segs);

            damage = piezas*4;
            damagaText.text = "DAMAGE: " + damage + "%";
            // The bar's x scale is the background's x scale times damage / 100, so 50% damage
            // fills half the width. Its x position is scaled by the same factor.
            barraTiempo.transform.localScale = new Vector3(fondoTiempo.transform.localScale.x * (damage / 100), barraTiempo.transform.localScale.y, barraTiempo.transform.localScale.z);
            barraTiempo.transform.position = new Vector3(fondoTiempo.transform.position.x * (damage/100), barraTiempo.transform.position.y, barraTiempo.transform.position.z);

        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SetPause();
        }
    }

    /// <summary>
    /// Stopping first makes a repeated press restart the sound from the beginning.
    /// </summary>
    public void downHorn()
    {
        if (horn.isPlaying)
        {
            horn.Stop();
        }
        horn.Play();
    }

    public void SetGameOver()
    {

        GameOverMenu.SetActive(true);
        Time.timeScale = 0;
        float minutos = Mathf.Floor(GlobalVars.tiempoPartida / 60);
        float segundos = Mathf.Floor(GlobalVars.tiempoPartida % 60);
        timeBar.text = "TIME: " + string.Format("{0:00}:{1:00}", minutos, segundos);
    }

    public void SetPause()
    {
        PauseMenu.SetActive(true);
        Time.timeScale = 0;
    }
    public void Resume()
    {
        Time.timeScale = 1;
        PauseMenu.SetActive(false);
    }
    public void Retry()
    {
        // timeScale is global and survives scene loads, so each of these buttons sets it back to 1
        // before leaving.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Exit()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Principal");
    }
    public void nextLevel()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("SelectionMode");
    }
    
    public void changeCamera()
    {
    }
}
