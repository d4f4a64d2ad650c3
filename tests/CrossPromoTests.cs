/*
 * Starts a local Python cross-promo server on port 8766 per test and checks the more-apps panel:
 * filled after a wait, opening the clicked link, removed when off or empty, and hidden when the
 * server refuses.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class CrossPromoTests : IDisposable {
	/// <summary>
	/// xUnit makes a new instance per test, so each test starts its own server, killed in Dispose.
	/// </summary>
	readonly Process server = Process.Start("python3", AppContext.BaseDirectory + "../../../../stubs/crosspromo/server.py 8766");

	public CrossPromoTests() {
		Environment.SetEnvironmentVariable("CROSSPROMO_SERVER", "http://127.0.0.1:8766");
		// Waits until the port accepts a connection, up to 100 tries 50 ms apart, about 5 s.
		for (int i = 0; i < 100; i++)
			try { new TcpClient("127.0.0.1", 8766).Dispose(); break; } catch { Thread.Sleep(50); }
	}

	public void Dispose() {
		server.Kill();
		server.WaitForExit();
	}

	[Fact]
	public void ListsTheOtherAppsOfThePlatformAndOpensTheClickedOne() {
		Program.Build();
		Assert.Contains("more apps hidden", Program.Act("wait 1"));
		Assert.Contains("more apps: Racer https://apps.example/racer 64x64; Pilot https://apps.example/pilot 96x96", Program.Act("wait 2"));
		Assert.Contains("[open] https://apps.example/pilot", ExitAndShopTests.Log("promo 2"));
	}

	[Fact]
	public void PanelHidesWhenCrossPromoIsOffOrTheListIsEmpty() {
		Program.Build(crossPromo: false);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CrossPromoSystem>());
		Program.Build(platform: "ios");
		Program.Act("wait 3");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CrossPromoSystem>());
	}

	[Fact]
	public void FailedRequestIsLoggedAndAddsNothing() {
		// Port 1 refuses connections; the next test's constructor restores the variable.
		Environment.SetEnvironmentVariable("CROSSPROMO_SERVER", "http://127.0.0.1:1");
		Program.Build();
		Program.Act("wait 2");
		Assert.Contains("Error: Connection refused", ExitAndShopTests.Log("wait 1"));
		Assert.Contains("more apps hidden", Program.Act("wait 1"));
	}
}
