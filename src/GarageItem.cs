using System;

/// <summary>
/// A purchasable car item. index is its position in the car's array of that type.
/// </summary>
[System.Serializable]
public abstract class GarageItem
{
    public int index;

    public abstract string type { get; }
}
