using System;

/// <summary>
/// Serializable coin pack details, with the price kept both as display text and as a double.
/// </summary>
[System.Serializable]
public class CoinPackData
{
    public string id;
    public string title;
    public string description;
    public string currency;
    public int oldCoins;
    public int newCoins;
    public string price;
    public double priceDouble;
}
