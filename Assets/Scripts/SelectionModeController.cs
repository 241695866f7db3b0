/*
 * The circuit selection screen shows the total money, plus the best time and best position saved
 * for each of the three circuits. Choosing a circuit stores its number in GlobalVars.circuito and
 * then moves on to kart selection. Records live in PlayerPrefs as strings, and "10000" is the
 * value read back when nothing has been stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionModeController : MonoBehaviour {

    public Text money;
    public Text BestTimeCircuit1;
    public Text BestTimeCircuit2;
    public Text BestTimeCircuit3;
    public Text BestPositionCircuit1;
    public Text BestPositionCircuit2;
    public Text BestPositionCircuit3;

    // Use this for initialization
    void Start () {
        money.text = PlayerPrefs.GetInt("moneyTotal", 0) + "$";
        mostrarTiempos();
    }

    /// <summary>
    /// circuit comes from the pressed button; it is stored as given for later scenes and is not
    /// checked here.
    /// </summary>
    public void avanzar(int circuit)
    {
        GlobalVars.circuito = circuit;
        SceneManager.LoadScene("TukSelection");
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
        // Escape and the back button both return to Menu through UnityManager's muted scene load.
        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
    }

    private void mostrarCircuito()
    {   
    }

    /// <summary>
    /// All six records follow one pattern: the "10000" default, or a stored "10000", leaves the
    /// label empty; otherwise the string is parsed as seconds for times or as a whole number for
    /// positions.
    /// </summary>
    private void mostrarTiempos()
    {
        float result;

        //circuit1
        if (PlayerPrefs.GetString("besttimecircuito1", "10000").Equals("10000"))
        {
            BestTimeCircuit1.text = string.Empty;
        }
        else
        {
            float minuto;
            float segundo;
            float.TryParse(PlayerPrefs.GetString("besttimecircuito1"), out result);
            // Seconds are split into whole minutes and remaining seconds, both floored: a stored
            // "125.7" gives 2 and 5, which the two-digit format shows as "02:05". A string that
            // does not parse leaves result at 0 and shows "00:00".
            minuto = Mathf.Floor(result / 60);
            float.TryParse(PlayerPrefs.GetString("besttimecircuito1"), out result);
            segundo = Mathf.Floor(result % 60);
            BestTimeCircuit1.text = string.Format("{0:00}:{1:00}", minuto, segundo);
        }

        //circuit2
        if (PlayerPrefs.GetString("besttimecircuito2", "10000").Equals("10000"))
        {
            BestTimeCircuit2.text = string.Empty;
        }
        else
        {
            float minuto;
            float segundo;
            float.TryParse(PlayerPrefs.GetString("besttimecircuito2"), out result);
            minuto = Mathf.Floor(result / 60);
            float.TryParse(PlayerPrefs.GetString("besttimecircuito2"), out result);
            segundo = Mathf.Floor(result % 60);
            BestTimeCircuit2.text = string.Format("{0:00}:{1:00}", minuto, segundo);
        }

        //circuit3
         if (PlayerPrefs.GetString("besttimecircuito3", "10000").Equals("10000"))
        {
            BestTimeCircuit3.text = string.Empty;
        }
        else
        {
            float minuto;
            float segundo;
            float.TryParse(PlayerPrefs.GetString("besttimecircuito3"), out result);
            minuto = Mathf.Floor(result / 60);
            float.TryParse(PlayerPrefs.GetString("besttimecircuito3"), out result);
            segundo = Mathf.Floor(result % 60);
            BestTimeCircuit3.text = string.Format("{0:00}:{1:00}", minuto, segundo);
        }

        //position1
        if (PlayerPrefs.GetString("bestpositioncircuito1", "10000").Equals("10000"))
        {
            BestPositionCircuit1.text = string.Empty;
        }
        else
        {
            int pos;
            // A stored "3" shows as "3º"; text that is not an integer parses to 0 and shows "0º".
            int.TryParse(PlayerPrefs.GetString("bestpositioncircuito1"), out pos);
            BestPositionCircuit1.text = pos + "º";
        }

        //position2
        if (PlayerPrefs.GetString("bestpositioncircuito2", "10000").Equals("10000"))
        {
            BestPositionCircuit2.text = string.Empty;
        }
        else
        {
            int pos;
            int.TryParse(PlayerPrefs.GetString("bestpositioncircuito2"), out pos);
            BestPositionCircuit2.text = pos + "º";
        }

        //position3
        if (PlayerPrefs.GetString("bestpositioncircuito3", "10000").Equals("10000"))
        {
            BestPositionCircuit3.text = string.Empty;
        }
        else
        {
            int pos;
            int.TryParse(PlayerPrefs.GetString("bestpositioncircuito3"), out pos);
            BestPositionCircuit3.text = pos + "º";
        }
    }
}
