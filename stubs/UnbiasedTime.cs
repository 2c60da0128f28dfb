// Stand-in for the UnbiasedTime plug-in. The plug-in guards against a changed device clock; here
// the system clock is it.
using System;

public class UnbiasedTime
{
	private static UnbiasedTime _instance;

	public static UnbiasedTime Instance {
		get {
			if (_instance == null)
				_instance = new UnbiasedTime();
			return _instance;
		}
	}

	public DateTime Now() {
		return DateTime.Now;
	}
}
