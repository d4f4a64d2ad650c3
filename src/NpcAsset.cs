/*
 * Picks NPC templates from npcs and npcTypes, two arrays paired by index: a random one among those
 * of a type, or the first whose name equals a key.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcAsset : MonoBehaviour {
	public static NpcAsset Instance;
	public Transform[] npcs;
	public string[] npcTypes;

	void Awake() {
		Instance = this;
	}

	public Transform GetRandomNpc(string npcType) {
		var ofType = new List<Transform>();
		for (int i = 0; i < npcs.Length; i++)
			if (npcTypes[i] == npcType)
				ofType.Add(npcs[i]);
		return ofType[Random.Range(0, ofType.Count)];
	}

	public Transform GetExactNpc(string keyName) {
		return System.Array.Find(npcs, npc => npc.name == keyName);
	}
}
