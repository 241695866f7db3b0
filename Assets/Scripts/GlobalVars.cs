/// <summary>
/// Values shared between scenes: the saved settings, the chosen circuit and kart, and the race's
/// position, coins and time.
/// </summary>
public class GlobalVars {

	public static bool sound;
	public static bool vib;
	public static bool minimap;

	public static int circuito;
	public static int cocheElegido;
	public static int position;
	public static int coinsEarned;

	public static float tiempoPartida;
}
