/*
 * Tests startup and the core messaging: the cover state with the start button sliding in, fetching
 * server time with and without a server, EventManager's dispatch to each registration, and Facade
 * building a new command per notification. It also checks that saved data survives a restart.
 * Probe and Other are commands that record into shared static lists, which the facade test clears
 * before use.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	class Probe : Command
	{
		/// <summary>
		/// The lists are static because the facade creates the command instances itself; Made keeps
		/// those instances so they can be told apart.
		/// </summary>
		public static List<XEvent> Runs = new List<XEvent>();
		public static List<Probe> Made = new List<Probe>();
		public override void Execute(XEvent e) { Runs.Add(e); Made.Add(this); }
	}

	class Other : Command
	{
		/// <summary>
		/// Adds null to Probe.Runs, so a null entry shows that Other ran instead of Probe.
		/// </summary>
		public override void Execute(XEvent e) { Probe.Runs.Add(null); }
	}

	[Fact]
	public void LaunchShowsTheCoverWithItsMenuAndTheFreeGemsLeft()
	{
		Play.Start();
		Assert.Equal(GameState.Cover, Play.Game.gameState);
		Assert.Equal(UIView.CoverViewCover, GameUICtl.mCoverView);
		Transform start = EngineHost.FindAny("BtnStart").transform;
		// The start button begins left of -300 and has reached 0 after one second.
		Assert.True(start.localPosition.x < -300);
		Play.Wait(1);
		Assert.Equal(0, start.localPosition.x);
		Assert.True(TimeHelper.IsInited());
		Assert.True(EngineHost.FindAny("c4").activeInHierarchy);
		Assert.False(EngineHost.FindAny("Unable").activeInHierarchy);
	}

	[Fact]
	public void StartupAsksTheServerTimeAndGoesOnWithoutIt()
	{
		Play.Start();
		long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// The fetched time must lie within 30 s of the local clock.
		Assert.InRange(TimeHelper.GetTime(), now - 30, now + 1);
		Play.ServerUp(false);
		try
		{
			Play.Start();
			TimeHelper.SetTime(5);
			// With the server down, the callback leaves the time at 0 instead of the 5 set before,
			// and the game still reaches the cover.
			HttpManager.GetInstance().GetServerTime(TimeHelper.SetTime);
			EngineHost.Frame();
			Assert.Equal(0, TimeHelper.GetTime());
			Play.Wait(1);
			Assert.False(TimeHelper.IsInited());
			Assert.Equal(GameState.Cover, Play.Game.gameState);
			Assert.Equal(0, EngineHost.FindAny("BtnStart").transform.localPosition.x);
		}
		finally { Play.ServerUp(true); }
	}

	[Fact]
	public void EventManagerRunsEachRegistrationUntilUnregistered()
	{
		EventManager events = EventManager.GetInstance();
		List<string> got = new List<string>();
		System.Action<XEvent> listener = e => got.Add(e.name + ":" + e.data);
		events.RegisterEvent("t_event", listener);
		events.DispatchEvent("t_event", 7);
		Assert.Equal(new[] { "t_event:7" }, got);
		// Registering the same listener twice makes it run twice per dispatch, so 8 is recorded
		// twice.
		events.RegisterEvent("t_event", listener);
		events.DispatchEvent("t_event", 8);
		Assert.Equal(new[] { "t_event:7", "t_event:8", "t_event:8" }, got);
		// Removes every listener for the name; later dispatches, and dispatches to an unknown
		// name, record nothing.
		events.UnregisterEvent("t_event");
		events.DispatchEvent("t_event", 9);
		events.DispatchEvent("t_event", 9);
		events.DispatchEvent("t_unknown");
		Assert.Equal(3, got.Count);
	}

	[Fact]
	public void FacadeRunsAFreshCommandPerNotifyUnderItsLatestName()
	{
		Probe.Runs.Clear();
		Probe.Made.Clear();
		Facade.GetInstance().RegisterCommand("t_cmd", typeof(Probe));
		Object data = new Object();
		Facade.GetInstance().Notify(new XEvent("t_cmd", 1));
		new Notifier().Notify("t_cmd", data);
		Facade.GetInstance().Notify(new XEvent("t_nothing"));
		Assert.Equal(2, Probe.Runs.Count);
		Assert.Equal(1, Probe.Runs[0].data);
		Assert.Equal("t_cmd", Probe.Runs[1].name);
		Assert.Same(data, Probe.Runs[1].data);
		Assert.NotSame(Probe.Made[0], Probe.Made[1]);
		// Registering the name again replaces Probe with Other for later notifications.
		Facade.GetInstance().RegisterCommand("t_cmd", typeof(Other));
		new Notifier().Notify("t_cmd");
		Assert.Equal(3, Probe.Runs.Count);
		Assert.Null(Probe.Runs[2]);
	}

	[Fact]
	public void SavedDataOutlivesTheStart()
	{
		string file = Path.Combine(Path.GetTempPath(), "xrunner-" + System.Guid.NewGuid() + ".prefs");
		try
		{
			// The path is set before each start so that both runs use the same file.
			PlayerPrefs.FilePath = file;
			Play.Start(true);
			Play.Call("GameMgr", "BuyCoin", "xrunner1");
			Play.Data.GuideOver();
			Assert.Equal(3000, Play.Data.GetCoinCount());
			PlayerPrefs.FilePath = file;
			Play.Start(true);
			Assert.Equal(3000, Play.Data.GetCoinCount());
			Assert.False(Play.Data.IsNewPlayer());
		}
		finally
		{
			PlayerPrefs.FilePath = null;
			File.Delete(file);
		}
	}
}
