using System;

/// <summary>
/// Garage item whose type key is "color".
/// </summary>
[System.Serializable]
public class CarColor : GarageItem
{
    public override string type {
        get {
            return "color";
        }
    }
}
