/// <summary>
/// English texts of the terms that the scripts use.
/// </summary>
public static class ScriptLocalization
{
    /// <summary>
    /// These are constants, so their texts are copied into each caller when it is compiled.
    /// </summary>
    public const string warning = "WARNING";
    public const string resetgamerecords = "Reset all game records?";
    public const string cancel = "CANCEL";
    public const string reset = "RESET";
    public const string ok = "OK";
    /// <summary>
    /// {0} is a format placeholder: string.Format(day, 3) gives "DAY 3".
    /// </summary>
    public const string day = "DAY {0}";
    /// <summary>
    /// Filled the same way with the amount, for example "2 TICKET".
    /// </summary>
    public const string bonus_ticket = "{0} TICKET";
    /// <summary>
    /// For example, 500 gives "500 COINS".
    /// </summary>
    public const string bonus_coin = "{0} COINS";
    public const string conform = "CONFIRM";
    public const string areyousurequit = "Are you sure you want to quit?";
    public const string thankyou = "THANK YOU";
    public const string coinsadded = "The coins were added to your account.";
    public const string askforreviewtitle = "ENJOYING THE GAME?";
    public const string askforreview = "Would you rate it in the store?";
    public const string no = "NO";
    public const string yes = "YES";
    public const string success = "SUCCESS";
    public const string cloudsaved = "Your progress was saved to the cloud.";
}
