/*
 * Holds game-wide constants: social and app identifiers, analytics dimension numbers, analytics
 * event names, leaderboard ids, and achievement ids in three tiers, each with its threshold. Every
 * member is const, so each is read through the type name and no instance of this MonoBehaviour is
 * needed.
 */
using UnityEngine;

public class Constants : MonoBehaviour 
{

    /// <summary>
    /// Identifier strings for the social pages, app and client these constants are named after.
    /// </summary>
    public const string facebookPage =                  "ASDASDAS";
    public const string facebookPageID =                "ASDASD";
    public const string facebookAPPID =                 "YOUR_FACEBOOK_APP_ID";
    public const string googlePlusURL =                 "";
    public const string GPGSClientID =                  "ASDASD";

    /// <summary>
    /// Numbered analytics dimensions, 1 and 2, named for control and camera.
    /// </summary>
    public const int analyticsDimensionControl =        1;
    public const int analyticsDimensionCamera =         2;

    /// <summary>
    /// Event name strings, one per tracked stat or purchase kind as named.
    /// </summary>
    public const string eventCoinsCollected =           "ASDASDAS";
    public const string eventDrivedKilometers =         "ASDASDAS";
    public const string eventMadeNearMisses =           "ASDASDAS";
    public const string eventDrivedHighSpeed =          "ASDASDAS";
    public const string eventPurchasedCar =             "ASDASDAS";
    public const string eventPurchasedColor =           "ASDASDAS";
    public const string eventPurchasedVinyl =           "ASDASDAS";
    public const string eventPurchasedRim =             "ASDASDAS";

    // Android public key
    public const string androidPublicKey =              "OPIOPI";

    #region Leaderboards

    /// <summary>
    /// Leaderboard ids, one per mode or record named here.
    /// </summary>
    public const string leaderboardTimeAttack =         "ASD";
    public const string leaderboardOneWay =             "ASDASD";
    public const string leaderboardTwoWay =             "ASDASD";
    public const string leaderboardMaxDistance =        "ASDASD";

    #endregion
    #region Achievements

    /// <summary>
    /// Each achievement has bronze, silver and gold tiers; each tier pairs an id string with a
    /// threshold constant whose name ends in Duration, Count, Metres or Score, and the thresholds
    /// rise from bronze to gold.
    /// </summary>
    public const string achievementNoBrakeBronze =              "ASDASDAS";
    /// <summary>
    /// Duration thresholds are floats: 20, 50 and 90 for the no-brake tiers.
    /// </summary>
    public const float achievementNoBrakeBronzeDuration =      20;

    public const string achievementNoBrakeSilver =              "ASDASDAS";
    public const float achievementNoBrakeSilverDuration =       50;

    public const string achievementNoBrakeGold =                "ASDASDAS";
    public const float achievementNoBrakeGoldDuration =         90;

    /// <summary>
    /// Coffee break durations rise from 120 to 300 to 600.
    /// </summary>
    public const string achievementCoffeeBreakBronze =          "ASDASDAS";
    public const float achievementCoffeeBreakBronzeDuration =   120;

    public const string achievementCoffeeBreakSilver =          "ASDASDAS";
    public const float achievementCoffeeBreakSilverDuration =   300;

    public const string achievementCoffeeBreakGold =            "ASDASDAS";
    public const float achievementCoffeeBreakGoldDuration =     600;

    /// <summary>
    /// Count thresholds are ints: 3, 5 and 8 for these tiers.
    /// </summary>
    public const string achievementRichieRichBronze =           "ASDASDAS";
    public const int achievementRichieRichBronzeCount =         3;
    
    public const string achievementRichieRichSilver =           "ASDASDAS";
    public const int achievementRichieRichSilverCount =         5;
    
    public const string achievementRichieRichGold =             "ASDASDAS";
    public const int achievementRichieRichGoldCount =           8;


    /// <summary>
    /// Distance tiers sit at 5000, 15000 and 20000 metres.
    /// </summary>
    public const string achievementAroundTheWorldBronze =       "ASDASDAS";
    public const int achievementAroundTheWorldBronzeMetres =    5000;

    public const string achievementAroundTheWorldSilver =       "ASDASDAS";
    public const int achievementAroundTheWorldSilverMetres =    15000;

    public const string achievementAroundTheWorldGold =         "ASDASDAS";
    public const int achievementAroundTheWorldGoldMetres =      20000;

    /// <summary>
    /// Count tiers of 10, 30 and 50.
    /// </summary>
    public const string achievementOnFireBronze =               "ASDASDAS";
    public const int achievementOnFireBronzeCount =             10;

    public const string achievementOnFireSilver =               "ASDASDAS";
    public const int achievementOnFireSilverCount =             30;

    public const string achievementOnFireGold =                 "ASDASDAS";
    public const int achievementOnFireGoldCount =               50;


    /// <summary>
    /// Score tiers of 10000, 50000 and 100000.
    /// </summary>
    public const string achievementTheChampionBronze =          "ASDASDAS";
    public const int achievementTheChampionBronzeScore =        10000;

    public const string achievementTheChampionSilver =          "ASDASDAS";
    public const int achievementTheChampionSilverScore =        50000;

    public const string achievementTheChampionGold =            "ASDASDAS";
    public const int achievementTheChampionGoldScore =          100000;


    /// <summary>
    /// Count tiers of 30, 80 and 150.
    /// </summary>
    public const string achievementUndeathBronze =              "ASDASDAS";
    public const int achievementUndeathBronzeCount =            30;
    
    public const string achievementUndeathSilver =              "ASDASDAS";
    public const int achievementUndeathSilverCount =            80;
    
    public const string achievementUndeathGold =                "ASDASDAS";
    public const int achievementUndeathGoldCount =              150;

    #endregion
}
