/*
 * Checks the ammo HUD: 12/48 for the pistol, hidden for the knife or no weapon; tests run serially
 * as all share Program's static scene.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AmmoHudTests {
	[Fact]
	public void HudShowsAmmoOfCurrentWeaponAndHidesForWeaponWithoutAmmo() {
		Program.Build();
		Assert.Contains("ammo 12/48", Program.Act("wait 1"));
		Program.Act("weapon knife");
		Assert.Contains("ammo hidden", Program.Act("wait 1"));
		Program.Act("weapon none");
		Assert.Contains("ammo hidden", Program.Act("wait 1"));
	}
}
