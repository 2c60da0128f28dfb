/*
 * Gives the current Unix time in whole seconds as an int.
 */
using System;

public static class Utilities
{
    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static int currentTimestamp {
        get {
            // The int cast drops any fraction of a second.
            return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
