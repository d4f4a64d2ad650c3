// The host's part: builds in code the scene the editor would hold, then runs a frame after each action read.
using System;
using System.Collections.Generic;
using System.Linq;
using com.playGenesis.VkUnityPlugin;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the built scene in static fields shared by every Act call; Build must run before Act.
/// </summary>
public static class Program {
	public static bool quit;
	static List<GameObject> scene;
	static ThirdPersonCharacter player;
	static Text ammo;
	static GTAQuestSystem quests;
	static MExit exit;
	static Shop shop;
	static CrossPromoSystem promo;

	/// <summary>
	/// Application.Quit raises quitting, which ends Main's read loop; Build clears the flag again.
	/// </summary>
	static Program() => Application.quitting += () => quit = true;

	/// <summary>
	/// Starts inactive so components and the fields Build sets are in place before any Awake; with
	/// active false it stays out of scene, asleep until activated or copied.
	/// </summary>
	static T Add<T>(string name, Component parent = null, bool active = true) where T : Component {
		var g = new GameObject(name);
		g.SetActive(false);
		if (active) scene.Add(g);
		var c = g.AddComponent<T>();
		if (parent) g.transform.SetParent(parent.transform);
		return c;
	}

	public static void Build(bool crossPromo = true, string platform = "android") {
		// Destroys every object and clears pending destroys, coroutines, PlayerPrefs and the
		// clock, so each Build starts with no gold, purchases or stored keys.
		Loop.Reset();
		quit = false;
		scene = new();
		player = Add<ThirdPersonCharacter>("Player");
		player.gameObject.AddComponent<ThirdPersonUserControl>();
		player.gameObject.AddComponent<CharParameters>();
		player.currentWeapon = Add<Weapon>("pistol", player);
		player.currentWeapon.WeaponAmmo = 12;
		player.currentWeapon.maxWeaponAmmo = 48;
		Add<Weapon>("knife", player);
		ammo = Add<Text>("Ammo");
		ammo.gameObject.AddComponent<PatronsText>();

		var npcs = Add<NpcAsset>("NpcAsset");
		npcs.npcTypes = new[] { "gang", "gang", "boss" };
		npcs.npcs = new[] { "Thug", "Biker", "Boss" }.Select(name => {
			var npc = Add<AICharacter>(name, null, false);
			npc.gameObject.AddComponent<CharLife>();
			npc.gameObject.AddComponent<IndicateObjOnMap>();
			return npc.transform;
		}).ToArray();
		Add<NPCEventMaster>("NPCEventMaster");
		Add<MiniMapMark>("Mark");
		Add<MiniMapMark>("Mark");
		quests = Add<GTAQuestSystem>("Quests");
		var gang = new EnemyItem { count = 3, isRandom = true, npcType = "gang" };
		var boss = new EnemyItem { count = 1, keyName = "Boss" };
		quests.quests = new[] { Quest("Clear the docks", gang), Quest("Take down the boss", boss) };
		quests.randomQuests = new[] { Quest("Street fight", gang), Quest("Boss again", boss) };

		Add<AdsManager>("Ads");
		exit = Add<MExit>("Exit", null, false);
		exit.accessBtn = Add<MButton>("Yes", exit);
		exit.cancelBtn = Add<MButton>("No", exit);
		exit.text = Add<MLabel>("Text", exit);
		exit.back = Add<MSprite>("Back", exit).gameObject;
		shop = Add<Shop>("Shop");
		shop.gameObject.AddComponent<ShopListener>();
		// Paired with the ids below by index: Gold1 gets 100, Gold5 5000, each ad-removal item 1.
		var gold = new[] { 100, 500, 1000, 2500, 5000, 1, 1 };
		shop.items = new[] { "Gold1", "Gold2", "Gold3", "Gold4", "Gold5", "RemoveBannerAdsWeek", "RemoveInterstitialAdsWeek" }
			.Select((id, i) => new ShopItem { id = id, name = id, buyCount = gold[i], maxCount = 99 }).ToArray();

		Add<VkApi>("VkApi").gameObject.AddComponent<Downloader>();
		var setting = Add<CrossPromo>("Setting");
		setting.useCrossPromo = crossPromo;
		setting.appId = "city";
		setting.platform = platform;
		promo = Add<CrossPromoSystem>("CrossPromo");
		promo.LineMoreApps = Add<RectTransform>("Line", promo);
		promo.itemsContainer = Add<RectTransform>("Items", promo);
		// The prefab is inactive and unlisted, while its Icon and Name children are listed, so
		// they are activeSelf but asleep until a copy is activated.
		var button = promo.crossPromoItemButtonPrefab = Add<CrossPromoItemButton>("Button", null, false);
		button.icon = Add<Image>("Icon", button);
		button.label = Add<Text>("Name", button);
		// Children first, as false sorts before true: a child under an inactive parent wakes
		// nothing, so each root's activation wakes its whole subtree at once.
		foreach (var g in scene.OrderBy(g => g.transform.parent is null)) g.SetActive(true);
	}

	static BaseQuest Quest(string name, EnemyItem enemies) {
		// An inactive template whose Job child is listed in scene, so the child is activeSelf when
		// Instantiate copies it.
		var quest = Add<BaseQuest>(name, null, false);
		quest.time = 90;
		quest.enames = enemies.count;
		var job = Add<KillEnemiesJob>("Job", quest);
		job.transform.position = new Vector3(40, 0, 40);
		job.enemies = new() { enemies };
		return quest;
	}

	static AICharacter[] Enemies() =>
		Object.FindObjectsOfType<AICharacter>().OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).ToArray();

	static string Ads(AdsManager.AdType type) => AdsManager.Instance.IsDisabled(type) ? "off" : "on";

	/// <summary>
	/// Applies one action, runs Loop.Run, then reads the screen back from what remains; line needs
	/// at least one word, and an unknown word only runs the frame.
	/// </summary>
	public static string Act(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var enemies = Enemies();
		var buttons = Object.FindObjectsOfType<CrossPromoItemButton>();
		float seconds = 0;
		switch (w[0]) {
			// Loop.Run takes whole 0.05 s frames, rounded and at least one: wait 1 gives 20, any
			// other action 1.
			case "wait": seconds = float.Parse(w[1]); break;
			// A name matching no active weapon, as in weapon none, leaves the player with null.
			case "weapon": player.currentWeapon = Object.FindObjectsOfType<Weapon>().FirstOrDefault(x => x.name == w[1]); break;
			case "accept": if (GTAQuestSystem.questIsReady && !quests.CurrentQuest.gameObject.activeSelf) GTAQuestSystem.AcceptQuest(); break;
			case "decline": GTAQuestSystem.DeclineQuest(); break;
			case "walk": player.transform.position = new Vector3(float.Parse(w[1]), 0, float.Parse(w[2])); break;
			// Destroy takes effect at the end of the frame Loop.Run runs below, so the screen no
			// longer lists this enemy.
			case "kill": if (enemies.Length > 0) Object.Destroy(enemies[0].gameObject); break;
			case "exit": exit.gameObject.SetActive(true); break;
			case "yes": case "no": if (exit.gameObject.activeSelf) (w[0] == "yes" ? exit.accessBtn : exit.cancelBtn).Click(); break;
			case "buy": shop.Buy(w[1]); break;
			case "promo": buttons[int.Parse(w[1]) - 1].OnClick(); break;
		}
		Loop.Run(seconds);
		var quest = quests.CurrentQuest;
		enemies = Enemies();
		buttons = Object.FindObjectsOfType<CrossPromoItemButton>();
		// quest is tested by Unity's bool, so a destroyed quest reads as none; running or offered
		// follows its activeSelf, and the time is rounded, 89.97 showing as 90.
		var screen = new List<string> {
			ammo.enabled ? "ammo " + ammo.text : "ammo hidden",
			(quest ? $"quest {(quest.gameObject.activeSelf ? "running" : "offered")}: {GTAQuestSystem.curQuestName}, {GTAQuestSystem.curQuestTime:0} s, "
				+ GTAQuestSystem.curQuestEnemies + " enemies" : "no quest") + ", progress " + quests.GetProgress(),
			"minimap marks in use " + Object.FindObjectsOfType<MiniMapMark>().Count(m => m.target),
			$"gold {PlayerPrefs.GetInt("gold")}, banner ads {Ads(AdsManager.AdType.Banner)}, interstitial ads {Ads(AdsManager.AdType.Interstitial)}",
			buttons.Length > 0 ? "more apps: " + string.Join("; ", buttons.Select(b => $"{b.label.text} {b.link} {b.icon.sprite.rect.width}x{b.icon.sprite.rect.height}")) : "more apps hidden" };
		if (enemies.Length > 0)
			screen.Add($"enemies {enemies.Length}, nearest {Vector3.Distance(enemies[0].transform.position, player.transform.position):0.0} m");
		if (exit.gameObject.activeSelf)
			screen.Add("exit dialog: " + exit.text.text);
		return string.Join("\n", screen);
	}

	public static void Main() {
		Build();
		// Stops at end of input or once quit is set; blank lines are skipped since Act needs a
		// word.
		for (string line; !quit && (line = Console.ReadLine()) != null;)
			if (line.Trim() != "") Console.WriteLine(Act(line));
	}
}
