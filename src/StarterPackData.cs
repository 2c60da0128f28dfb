/*
 * Serializable starter pack offer; duration is in seconds and is added to the install timestamp.
 */
using System;

[Serializable]
public class StarterPackData {
	public string currency;
	public int duration;
	public int coins;
	public int tickets;
	public string carModel;
	public double price;
}
