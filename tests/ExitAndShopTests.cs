/*
 * Checks the exit dialog, which shows, hides on no and quits after an interstitial on yes, and
 * purchases, which add gold and switch interstitials off only when billing answers paid.
 */
using System;
using System.IO;
using Xunit;

public class ExitAndShopTests {
	/// <summary>
	/// Points console output at a fresh writer so the lines logged during one action, such as [ad],
	/// can be searched.
	/// </summary>
	public static string Log(string action) {
		var log = new StringWriter();
		Console.SetOut(log);
		Program.Act(action);
		return log.ToString();
	}

	[Fact]
	public void ExitDialogAsksHidesOnNoAndQuitsAfterTheAdOnYes() {
		Program.Build();
		Assert.Contains("exit dialog: Are you sure?", Program.Act("exit"));
		Assert.DoesNotContain("exit dialog", Program.Act("no"));
		Program.Act("exit");
		Assert.Contains("[ad] interstitial", Log("yes"));
		Assert.True(Program.quit);
	}

	[Fact]
	public void PaidPurchasesAddGoldAndTurnAdsOffSoTheExitQuitsWithoutAnAd() {
		Program.Build();
		Billing.paid = true;
		Assert.Contains("gold 100, banner ads on, interstitial ads on", Program.Act("buy Gold1"));
		Assert.Contains("interstitial ads off", Program.Act("buy RemoveInterstitialAdsWeek"));
		Billing.paid = false;
		Program.Act("exit");
		Assert.DoesNotContain("[ad]", Log("yes"));
		Assert.True(Program.quit);
	}

	[Fact]
	public void UnpaidPurchaseChangesNothing() {
		Program.Build();
		Assert.Contains("gold 0", Program.Act("buy Gold1"));
	}
}
