// Stand-in for the Facade ad and exit SDK: the rewarded free-coins offer always completes, and the
// SDK's exit quits the application.
using UnityEngine;

public class Facade
{
	private static Facade _instance;
	public int freeCoins = 500;

	public static Facade Instance {
		get {
			if (_instance == null)
				_instance = new Facade();
			return _instance;
		}
	}

	public void ShowFreeCoin() {
		Debug.Log("Facade: rewarded offer played");
		FacadeListener.reward(freeCoins);
	}

	public void OnQuit() {
		Application.Quit();
	}
}

public class FacadeListener
{
	public delegate void GetFreeGoldSuccessDelegate(int coins);
	public static event GetFreeGoldSuccessDelegate GetFreeGoldSuccessEvent;

	internal static void reward(int coins) {
		if (GetFreeGoldSuccessEvent != null)
			GetFreeGoldSuccessEvent(coins);
	}
}
