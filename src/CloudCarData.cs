using System.Collections.Generic;

/// <summary>
/// Plain per-car record for cloud saves: model, purchase flag, chosen color, tire and decal
/// indices, four upgrade levels, and lists of unlocked item indices.
/// </summary>
public class CloudCarData
{
    public string model;
    public bool isPurchased;
    
    public int lastSelectedColor;
    public int lastSelectedTire;
    public int lastSelectedDecal;
    
    public int maxSpeedUpgradeLevel;
    public int brakingUpgradeLevel;
    public int accelerationUpgradeLevel;
    public int handlingUpgradeLevel;
    
    public List<int> unlockedColors;
    public List<int> unlockedDecals;
    public List<int> unlockedTires;
}
