/*
 * Counts time down each frame; at zero or below it reports failure, Completed(false), to the quest
 * system and destroys its own object.
 */
using UnityEngine;

public class BaseQuest : MonoBehaviour {
	public string descr;
	public string ending_text;
	public float time;
	public int enames;
	public Sprite icon;
	public int gold;
	public int xp;

	void Update() {
		time -= Time.deltaTime;
		if (time <= 0)
			Completed(false);
	}

	public void Completed(bool result) {
		GTAQuestSystem.inst.QuestCompletedInter(result);
		Destroy(gameObject);
	}
}
