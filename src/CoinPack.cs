using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable UI slot for one coin pack: id, container and three labels.
/// </summary>
[System.Serializable]
public class CoinPack 
{
    public string id;
    public GameObject container;
    public Text oldCoinsLabel;
    public Text newCoinsLabel;
    public Text priceLabel;
}
