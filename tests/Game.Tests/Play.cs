using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;

// Starts the game as the example does: the same scene, with the time server stand-in behind the proxy setting.
static class Play
{
	public static readonly int Port;

	static Play()
	{
		Port = ((IPEndPoint)TimeServer.Start(0).LocalEndpoint).Port;
		ServerUp(true);
	}

	// Points the proxy setting at the time server, or at a port where nothing answers.
	public static void ServerUp(bool up)
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + (up ? Port : 9));
	}

	// A new start: an empty world, no saved data unless kept, the scene built and its first three frames run (the
	// server time arrives in the second, the cover takes it in the third).
	public static GameUICtl Start(bool keepPrefs = false)
	{
		EngineHost.Clear();
		TimeHelper.SetTime(0);
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		typeof(PlayerDataMgr).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scene.Build();
		EngineHost.Run(0.05f);
		return UI;
	}

	public static GameUICtl UI { get { return GameObject.FindGameObjectWithTag("GameUICtl").GetComponent<GameUICtl>(); } }
	public static GameMgr Game { get { return GameMgr.instance; } }
	public static PlayerDataMgr Data { get { return PlayerDataMgr.Instance(); } }

	// A message as a button or the Android side sends it, then one frame.
	public static void Call(string obj, string method, params string[] args)
	{
		EngineHost.Call(obj, method, args);
		EngineHost.Frame();
	}

	public static void Key(KeyCode key)
	{
		EngineHost.KeyDown(key);
		EngineHost.Frame();
	}

	public static void Wait(float seconds) { EngineHost.Run(seconds); }

	// The start button, then the countdown until the run has begun.
	public static void Run()
	{
		Call("GameUICtl", "MainTravel");
		Wait(4.1f);
	}

	public static string Text(string name) { return EngineHost.FindAny(name).GetComponent<UILabel>().text; }
}
