/*
 * A garage item whose type reads "tire", with a folder string.
 */
using System;

[System.Serializable]
public class CarTire : GarageItem
{
    public string folder;

    public override string type {
        get {
            return "tire";
        }
    }
}
