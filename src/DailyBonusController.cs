/*
 * Runs the daily bonus panel: it works out from a stored date and streak whether a reward can be
 * claimed today, grants the coins and tickets, and redraws four day slots. calculateBonus is the
 * only method that reads DataController's nextBonusDate and lastClaimedDailyBonusDayNumber to set
 * canClaim and nextBonusDayNumber, and canClaimBonus, the claim button and updateDays each call it
 * first. Current time comes from UnbiasedTime.Instance.Now(). While the panel is open, Update
 * redraws the slots about once a second so the countdowns move.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class DailyBonusController : MonoBehaviour 
{
    public GameObject container;
    public List<DailyBonus> dailyBonuses;

    private static DailyBonusController _instance;
	
    private bool canClaim = false;
    
    private int nextBonusDayNumber;
    
    private float lastUpdate;

    /// <summary>
    /// Recomputes before answering, which may reset the streak in DataController when the bonus
    /// date has passed.
    /// </summary>
    public static bool canClaimBonus {
        get {
            instance.calculateBonus();
            return instance.canClaim;
        }
    }

    /// <summary>
    /// Looked up with FindObjectOfType on first use and cached once found.
    /// </summary>
    public static DailyBonusController instance {
        get 
        { 
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType<DailyBonusController>();
            }
            return _instance; 
        }
    }

    public static bool isOpen {
        get {
            if (instance == null || instance.container == null) {
                return false;
            }
            return instance.container.activeSelf;
        }
    }

    /// <summary>
    /// Day 1 gives 1 ticket; day 2 gives 2000 coins and 1 ticket; day 3 gives 5000 coins and 1
    /// ticket; any other number gives 7000 coins and 2 tickets. The returned object holds only
    /// amounts, no UI references.
    /// </summary>
    DailyBonus bonusForDay(int daynumber) {
        DailyBonus result = new DailyBonus();
        if (daynumber == 1) {
            result.coins = 0;
            result.tickets = 1;
        } else if (daynumber == 2) {
            result.coins = 2000;
            result.tickets = 1;
        } else if (daynumber == 3) {
            result.coins = 5000;
            result.tickets = 1;
        } else {
            result.coins = 7000;
            result.tickets = 2;
        }
        return result;
    }
    
    public void buttonClaimNowClicked() {
        calculateBonus();
        if (canClaim) {
            // Storing the claimed day and tomorrow's midnight closes today's claim and opens the
            // next one at the start of the following day.
            DataController.instance.lastClaimedDailyBonusDayNumber = nextBonusDayNumber;
            DataController.instance.nextBonusDate = UnbiasedTime.Instance.Now().Date.AddDays(1d);

            var todaysBonus = bonusForDay(nextBonusDayNumber);

            DataController.instance.coins += todaysBonus.coins;
            DataController.instance.tickets += todaysBonus.tickets;
            // Redrawn before hiding so the slots already show the claimed state.
            updateDays();
            hide();
            if (todaysBonus.coins > 0) {
                MenuSoundController.instance.playFromPool(AudioType.COIN_COUNTING);
                SharedMenusController.playCoinParticles();
            }
            if (todaysBonus.tickets > 0) {
                MenuController.playTicketParticles(todaysBonus.tickets);
            }
        }
    }

    public void buttonCloseClicked() {
        MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
        hide();
    }

    private void calculateBonus() {
        // Compares dates only. Example with last claimed day 3 and next date the 10th: on the 10th
        // day 4 is claimable; on the 9th it waits; on the 12th the streak resets to day 1, the
        // next date becomes today and the claim opens.
        if(UnbiasedTime.Instance.Now().Date == DataController.instance.nextBonusDate.Date) {
            nextBonusDayNumber = DataController.instance.lastClaimedDailyBonusDayNumber + 1;
            canClaim = true;
        } else if(UnbiasedTime.Instance.Now().Date < DataController.instance.nextBonusDate.Date) {
            canClaim = false;
            nextBonusDayNumber = DataController.instance.lastClaimedDailyBonusDayNumber + 1;
        } else if(UnbiasedTime.Instance.Now().Date > DataController.instance.nextBonusDate.Date) {
            nextBonusDayNumber = 1;
            DataController.instance.nextBonusDate = UnbiasedTime.Instance.Now().Date;
            DataController.instance.lastClaimedDailyBonusDayNumber = 0;
            canClaim = true;
        }
    }

    public static void display() {
        // Activation waits until the end of the frame through a coroutine on the instance.
        instance.StartCoroutine(instance.displayDelayed());
    }
    
    public IEnumerator displayDelayed() {
        yield return new WaitForEndOfFrame();
        container.SetActive(true);
    }
    
    public void hide() {
        container.SetActive(false);
        // Hiding always moves on to the next startup action, after a claim too.
        MenuController.executeNextStartupAction();
    }

    void Start() {
        updateDays();
    }
 
    void Update() {
        // Throttled to one redraw per second while open.
        if (isOpen && lastUpdate < Time.time - 1) {
            lastUpdate = Time.time;
            updateDays();
        }
    }

    private void updateDays() {
        calculateBonus();
        // Shows four days starting one before the next claimable day, clamped at 1: next day 5
        // shows days 4 to 7, next day 1 shows days 1 to 4. dailyBonuses needs at least four
        // entries.
        var firstDayNumber = Mathf.Max(nextBonusDayNumber - 1, 1);
        var lastDaynumber = firstDayNumber + 4;
        var index = 0;
        for (int currentDayNumber = firstDayNumber; currentDayNumber < lastDaynumber; currentDayNumber++) {           
            var currentDayView = dailyBonuses[index];
            var currentBonus = bonusForDay(currentDayNumber);
            
            currentDayView.dayLabel.text = string.Format(ScriptLocalization.day, currentDayNumber);

            string giftDescription = string.Empty;
            // Ticket icon: multiple for more than one ticket, small when coins come too, big for a
            // tickets-only day; "S" is appended to the text for more than one ticket.
            if (currentBonus.tickets > 0) {
                giftDescription = string.Format(ScriptLocalization.bonus_ticket, currentBonus.tickets);
                if (currentBonus.tickets > 1) {
                    giftDescription = giftDescription + "S";
                    currentDayView.giftTicketMultiple.SetActive(true);
                    currentDayView.giftTicketSmall.SetActive(false);
                    currentDayView.giftTicketBig.SetActive(false);
                } else if (currentBonus.coins > 0) {
                    currentDayView.giftTicketMultiple.SetActive(false);
                    currentDayView.giftTicketSmall.SetActive(true);
                    currentDayView.giftTicketBig.SetActive(false);
                } else {
                    currentDayView.giftTicketMultiple.SetActive(false);
                    currentDayView.giftTicketSmall.SetActive(false);
                    currentDayView.giftTicketBig.SetActive(true);
                }
            } else {
                currentDayView.giftTicketMultiple.SetActive(false);
                currentDayView.giftTicketSmall.SetActive(false);
                currentDayView.giftTicketBig.SetActive(false);
            }
            
            if (currentBonus.coins > 0) {
                // Coins above 2000 get the big icon, so day 2 shows the small one.
                if (currentBonus.coins > 2000) {
                    currentDayView.giftCoinBig.SetActive(true);
                    currentDayView.giftCoinSmall.SetActive(false);
                } else {
                    currentDayView.giftCoinSmall.SetActive(true);
                    currentDayView.giftCoinBig.SetActive(false);
                }
                giftDescription += string.Format("\n<color=\"#ffd800\">" + ScriptLocalization.bonus_coin + "</color>", currentBonus.coins.ToString("N0"));
            } else {
                currentDayView.giftCoinSmall.SetActive(false);
                currentDayView.giftCoinBig.SetActive(false);
            }
            currentDayView.giftLabel.text = giftDescription;

            // The next day shows the claim button if canClaim, earlier days show as claimed, and
            // the rest, including the next day while still waiting, show a countdown.
            if (currentDayNumber == nextBonusDayNumber && canClaim) {
                currentDayView.claimButtonGO.SetActive(true);
                currentDayView.claimedGO.SetActive(false);
                currentDayView.waitGO.SetActive(false);
            } else if (currentDayNumber < nextBonusDayNumber) {
                currentDayView.claimButtonGO.SetActive(false);
                currentDayView.claimedGO.SetActive(true);
                currentDayView.waitGO.SetActive(false);
            } else {
                // Each later slot unlocks one day after the one before it; hours include whole
                // days, so at 18:30 with nextBonusDate tomorrow, the next slot shows 05:30:00 and
                // the one after shows 29:30:00.
                var timeLeft = DataController.instance.nextBonusDate.Date.AddDays(currentDayNumber - nextBonusDayNumber) - UnbiasedTime.Instance.Now();
                
                currentDayView.claimButtonGO.SetActive(false);
                currentDayView.claimedGO.SetActive(false);
                currentDayView.waitGO.SetActive(true);
                currentDayView.waitTimeLeftLabel.text = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours + timeLeft.Days * 24, timeLeft.Minutes, timeLeft.Seconds);
            }
            index = index + 1;
        }
    }
}
