using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable view for one day slot of the daily bonus panel, with labels, gift icons and claim,
/// wait and claimed objects; bonusForDay also uses it to hold just coin and ticket amounts.
/// </summary>
[System.Serializable]
public class DailyBonus {
    public Text dayLabel;

    public int coins;
    public int tickets;
    public Text giftLabel;
    public GameObject giftTicketSmall;
    public GameObject giftTicketBig;
    public GameObject giftTicketMultiple;
    public GameObject giftCoinSmall;
    public GameObject giftCoinBig;

    public GameObject claimButtonGO;
    public GameObject waitGO;
    public GameObject claimedGO;

    public Text waitTimeLeftLabel;
}
