// Stand-in for the phone's vibrator: it says on the screen how long the phone vibrates.
using System;

public static class Vibration
{
	public static void Vibrate(long milliseconds)
	{
		Console.WriteLine("[vibrator] The phone vibrates for " + milliseconds + " ms.");
	}
}
