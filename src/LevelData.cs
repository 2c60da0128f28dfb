/// <summary>
/// One level of the level menu. Whether it is unlocked is kept in DataController.
/// </summary>
[System.Serializable]
public class LevelData
{
    public string id;

    public bool isUnlocked {
        get {
            return DataController.instance.isLevelUnlocked(id);
        }
    }
}
