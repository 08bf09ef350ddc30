/// <summary>
/// The save file's content (PlayerData.dat).
/// </summary>
[System.Serializable]
public class SaveClass {
	public bool NoAds;
}
