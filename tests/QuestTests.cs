/*
 * Drives quests through Program.Act and reads the screen: none for 11 s, one offered by 13 s;
 * accepting spawns its enemies, killing all completes it and raises progress, a timeout keeps
 * progress and offers it again, and after the story random quests alternate.
 */
using UnityEngine;
using Xunit;

public class QuestTests {
	static string Act(string action) => Program.Act(action);

	/// <summary>
	/// One kill per Act, each destroying the nearest enemy at the end of its frame, until no active
	/// enemy remains.
	/// </summary>
	static void KillAll() {
		while (Object.FindObjectsOfType<AICharacter>().Length > 0) Act("kill");
	}

	[Fact]
	public void StoryQuestIsOfferedAcceptedCompletedAndTheNextOffered() {
		Program.Build();
		Assert.Contains("no quest", Act("wait 11"));
		Assert.Contains("quest offered: Clear the docks, 90 s, 3 enemies, progress 0", Act("wait 2"));
		Assert.Contains("quest offered", Act("decline"));
		Assert.Contains("quest running", Act("accept"));
		KillAll();
		Assert.Contains("no quest, progress 1", Act("wait 2"));
		Assert.Contains("quest offered: Take down the boss, 90 s, 1 enemies, progress 1", Act("wait 13"));
	}

	[Fact]
	public void KillEnemiesJobReportsItsGroupAndSendsItAtThePlayerWhenHeComesNear() {
		Program.Build();
		Act("wait 13");
		int reported = 0;
		// Subscribed after the wait so only spawns set off by accept count; 3 is the gang group's
		// count.
		NPCEventMaster.Instance.OnNPCSpawned += life => reported++;
		Act("accept");
		Assert.Equal(3, reported);
		Act("wait 10");
		Assert.All(Object.FindObjectsOfType<AICharacter>(), e => Assert.True(Vector3.Distance(e.transform.position, new Vector3(40, 0, 40)) < 8));
		// Puts the player about 14.1 m from the job at (40, 0, 40); 10 s later the nearest enemy
		// is on him.
		Act("walk 30 30");
		Assert.Contains("enemies 3, nearest 0.0 m", Act("wait 10"));
	}

	[Fact]
	public void EnemiesTakeOnlyFreeMinimapMarksAndGiveThemBack() {
		Program.Build();
		Act("wait 13");
		Assert.Contains("minimap marks in use 2", Act("accept"));
		Assert.Single(Object.FindObjectsOfType<IndicateObjOnMap>(), e => !e.Mark);
		KillAll();
		Assert.Contains("minimap marks in use 0", Act("wait 1"));
	}

	[Fact]
	public void QuestWhoseTimeRunsOutKeepsProgressAndIsOfferedAgainAndSurvivorsGoAfterThirtySeconds() {
		Program.Build();
		Act("wait 13");
		Act("accept");
		var screen = Act("wait 91");
		Assert.Contains("no quest, progress 0", screen);
		Assert.Contains("enemies 3", screen);
		Assert.Contains("quest offered: Clear the docks", Act("wait 13"));
		Assert.DoesNotContain("enemies 3", Act("wait 20"));
	}

	[Fact]
	public void RandomQuestsFollowTheStoryWithoutRepeat() {
		Program.Build();
		// 2 is the length of the story list, so the loop starts past the story quests.
		PlayerPrefs.SetInt("CurQuest", 2);
		string last = null;
		for (int i = 0; i < 6; i++, last = GTAQuestSystem.curQuestName) {
			Act("wait 13");
			Assert.Contains(GTAQuestSystem.curQuestName, new[] { "Street fight", "Boss again" });
			Assert.NotEqual(last, GTAQuestSystem.curQuestName);
			Act("accept");
			KillAll();
			Act("wait 2");
		}
	}
}
