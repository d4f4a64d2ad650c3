/// <summary>
/// A serializable record of an enemy count, a type name and a key name.
/// </summary>
[System.Serializable]
public class EnemyItem {
	public int count;
	public bool isRandom;
	public string npcType;
	public string keyName;
}
