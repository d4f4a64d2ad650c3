/*
 * Offers quests on a timer: once no quest is held and questInterval seconds have passed since the
 * last offer or completion, it picks the next scripted quest by the saved progress counter, or a
 * random one after the scripted list runs out. It copies that quest's data into static fields and
 * raises OnQuestAvailable. AcceptQuest clones the offered quest into the scene and raises
 * OnQuestStarted, and QuestCompletedInter advances the counter on success and restarts the wait.
 * Start must run first, because the static calls go through inst.
 */
using UnityEngine;
using System;
public class GTAQuestSystem : MonoBehaviour
{
	public BaseQuest[] quests; //массив, содержащий все квесты в порядке по прогрессу
	public BaseQuest[] randomQuests;
	const string curquestCounter = "CurQuest";

	public float questInterval = 12f;
	private BaseQuest curQuest = null;
	/// <summary>
	/// Static, so the wait is shared through the class; it is reset in Start, on each offer attempt
	/// and on completion.
	/// </summary>
	private static float questTimeStamp;
	
	/// <summary>
	/// Static copies of the offered quest, readable without a reference to this component.
	/// </summary>
	public static float curQuestTime;
	public static int curQuestEnemies;
	public static int curGoldAd;
	public static int curXPAd;
	public static string curQuestName = string.Empty;
	public static string curQuestDescr = string.Empty;
	public static string curQuestEndingText = string.Empty;
	public static Sprite curQuestIcon;

	public static GTAQuestSystem inst;

	public BaseQuest CurrentQuest {
		get{ return this.curQuest;}
	}

	public static event System.Action OnQuestAvailable;
	public static event System.Action OnQuestStarted;
	public static event System.Action<bool> OnQuestCompleted;

	void Start () 
	{
		GTAQuestSystem.inst = this;
		GTAQuestSystem.questTimeStamp = Time.time;
		GTAQuestSystem.questIsReady = false;
	}
	
	void Update () 
	{
		// While a quest is held, its live time and enemy count are mirrored each frame.
		if (this.curQuest)
		{
			curQuestTime = this.curQuest.time;
			curQuestEnemies = this.curQuest.enames;
		}else 
			if (!GTAQuestSystem.questIsReady)
		{
			if (Time.time > GTAQuestSystem.questTimeStamp + this.questInterval) 
			{
				this.PrepareQuest ();
			}
		}
	}

	//Выбирает и настраивает очередное задание в очереди
	private void PrepareQuest ()
	{
		GTAQuestSystem.questTimeStamp = Time.time;
		// Index of the next scripted quest; PlayerPrefs returns 0 when the key was never saved.
		int i = PlayerPrefs.GetInt (curquestCounter);
		if (i > this.quests.Length - 1 && this.randomQuests != null && this.randomQuests.Length > 0) {
			int j = 0;
			do {
				j = UnityEngine.Random.Range (0, this.randomQuests.Length);
			} while (lastQuest == j && this.randomQuests.Length > 1);
			this.lastQuest = j;
			this.curQuest = this.randomQuests [j];
			curQuestName = this.curQuest.name;
			curQuestDescr = this.curQuest.descr;
			curQuestEndingText = this.curQuest.ending_text;
			curQuestTime = this.curQuest.time;
			curQuestEnemies = this.curQuest.enames;
			curQuestIcon = this.curQuest.icon;
			curGoldAd = this.curQuest.gold;
			curXPAd = this.curQuest.xp;
			GTAQuestSystem.questIsReady = true;
			if (GTAQuestSystem.OnQuestAvailable != null) {
				GTAQuestSystem.OnQuestAvailable ();
			}
		}else if (this.quests == null || i < 0 || i > this.quests.Length - 1 || this.quests [i] == null) {
			// No quest is offered and questIsReady stays false, so Update tries again after
			// another interval.
			return;
		} else
		{
			this.curQuest = this.quests [i];

			curQuestName = this.quests [i].name;
			curQuestDescr = this.quests [i].descr;
			curQuestEndingText = this.quests [i].ending_text;
			curQuestTime = this.quests [i].time;
			curQuestEnemies = this.quests [i].enames;
			curQuestIcon = this.quests [i].icon;
			curGoldAd = this.quests [i].gold;
			curXPAd = this.quests [i].xp;
			GTAQuestSystem.questIsReady = true;
			if (GTAQuestSystem.OnQuestAvailable != null) {
				GTAQuestSystem.OnQuestAvailable ();
			}
		}
	}

	//Завершение квеста - если рузультат true - переходим к следующему квесту, если false - перезапуск
	public void QuestCompletedInter (bool result)
	{
		if (result) {
			// A failure leaves the counter unchanged, so the same scripted quest is offered again.
			PlayerPrefs.SetInt (curquestCounter, PlayerPrefs.GetInt (curquestCounter) + 1);
			AchievementsManager.AddProgress ("quests", 1);
		}
		GTAQuestSystem.questTimeStamp = Time.time;
		GTAQuestSystem.questIsReady = false;
		if (GTAQuestSystem.OnQuestCompleted != null) {
			GTAQuestSystem.OnQuestCompleted (result);
		}
	}

	private int lastQuest = -1;
	private void AcceptIter()
	{
		// The clone replaces curQuest, so Update reads time and enames from the running instance
		// rather than the prefab.
		this.curQuest = Instantiate (this.curQuest.transform, Vector3.zero, new Quaternion ()).GetComponent<BaseQuest> ();
		if (GTAQuestSystem.OnQuestStarted != null) {
			GTAQuestSystem.OnQuestStarted ();
		}
	}

	public int GetProgress()
	{
		return PlayerPrefs.GetInt (GTAQuestSystem.curquestCounter);
	}

	public static void AcceptQuest()
	{
		GTAQuestSystem.inst.AcceptIter ();
	}

	public static bool questIsReady = false;
	public static void DeclineQuest()
	{
	}

}
