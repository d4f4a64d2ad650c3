/*
 * Spawns the enemies listed in enemies around this object, sends them to attack the player once
 * the player comes within 20 units, and keeps the parent BaseQuest's enames equal to the enemies
 * still alive. When none remain and ifKillAllFinish is set, it completes the quest as a success.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillEnemiesJob : MonoBehaviour
{
	public List<EnemyItem> enemies;


	public bool ifKillAllFinish = true;//Destroyed GO, killed enemy
	private BaseQuest bq;
	Transform[] enems; //список всех врагов
	Transform player;//player transform

	bool init = false;//если игрок еще не был обнаружен
	float intrv = 1f;
	float tStamp;

	void Start ()
	{
		bq = GetComponentInParent<BaseQuest> ();
		player = CharParameters.inst.transform;

		SpawnBots ();
	}

	void SpawnBots ()
	{
		int count = 0;
		foreach (EnemyItem ei in this.enemies) {
			count += ei.count;
		}
		// One slot per spawned enemy: items with counts 2 and 3 give 5 slots, with lastIt filling
		// 0–1 and then 2–4.
		enems = new Transform[count];
		int lastIt = 0;
		foreach (EnemyItem ei in this.enemies) {
			int localCount = ei.count;
			if (ei.isRandom) {
				for (int i = lastIt; i < (lastIt + localCount); i++) {
					// The spawn point and the follow point are each drawn separately within 5
					// units on X and Z of this object.
					enems [i] = Instantiate (NpcAsset.Instance.GetRandomNpc (ei.npcType), this.transform.position + Vector3.forward * UnityEngine.Random.Range (-5f, 5f) + Vector3.right * UnityEngine.Random.Range (-5f, 5f), new Quaternion ());
					if (NPCEventMaster.Instance.OnNPCSpawned != null)
						NPCEventMaster.Instance.OnNPCSpawned(enems [i].GetComponent<CharLife>());
					enems [i].GetComponent<AICharacter> ().Follow (this.transform.position + Vector3.forward * UnityEngine.Random.Range (-5f, 5f) + Vector3.right * UnityEngine.Random.Range (-5f, 5f));
				}
				lastIt += localCount;
			} else {
				for (int i = lastIt; i < (lastIt + localCount); i++) {
					enems [i] = Instantiate (NpcAsset.Instance.GetExactNpc(ei.keyName), this.transform.position + Vector3.forward * UnityEngine.Random.Range (-5f, 5f) + Vector3.right * UnityEngine.Random.Range (-5f, 5f), new Quaternion ());
					if (NPCEventMaster.Instance.OnNPCSpawned != null)
						NPCEventMaster.Instance.OnNPCSpawned(enems [i].GetComponent<CharLife>());
					enems [i].GetComponent<AICharacter> ().Follow (this.transform.position + Vector3.forward * UnityEngine.Random.Range (-5f, 5f) + Vector3.right * UnityEngine.Random.Range (-5f, 5f));
				}
				lastIt += localCount;
			}
		}
	}

	void Update ()
	{
		if (!this.enabled)
			return;
		// Checks run once per intrv seconds rather than every frame.
		if (Time.time < (tStamp + intrv))
			return;
		tStamp = Time.time;
		
		if (!init) {
			if (Vector3.Distance (player.position, this.transform.position) < 20) {
				for (int i = 0; i < enems.Length; i++) {
					if (enems [i] && enems [i].GetComponent<AICharacter> ()) {
						enems [i].GetComponent<AICharacter> ().Attack (player);
					}
				}
				init = true;
			}
		}
		
		// Recounted from scratch each tick: 5 spawned enemies, of which 2 are destroyed or lack
		// AICharacter, give enames 3.
		bq.enames = enems.Length;
		for (var i = 0; i < enems.Length; i++) {
			if (enems [i] == null)
				bq.enames -= 1;
			else if (enems [i].GetComponent<AICharacter> () == null)
				bq.enames -= 1;
		}
		
		if (!ifKillAllFinish)
			return;
		
		if (bq.enames <= 0) {
			bq.Completed (true);
			// Disabling stops further ticks, so Completed is called once.
			this.enabled = false;
		}
	}

	void OnDestroy ()
	{
		for (int i = 0; i < enems.Length; i++) {
			if (enems [i] != null) {
				// Surviving enemies are left for 30 seconds before removal.
				Destroy (enems [i].gameObject, 30);
			}
		}
	}
}
