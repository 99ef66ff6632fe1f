using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;

// pubvar's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Setup {
	public static int Port;

	// Before pubvar is first touched: the program points at a port on this machine, where the tests
	// that need the server start it; the others find nothing there.
	[ModuleInitializer]
	internal static void Init() {
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Environment.SetEnvironmentVariable("SERVER_BASE_ADDR", "http://127.0.0.1:" + Port);
		Player.AddScenes();
		Engine.Scenes["timer"] = new Type[] { typeof(HHFtimer) };
	}

	public static ScoreServer Server() { return new ScoreServer(Port); }

	// Starts a scene as the player does: a frame, and more while a coroutine is still going.
	public static void Open(string scene) {
		Engine.Start(scene);
		Run();
	}

	public static void Run() {
		do { Engine.Frame(); } while (Engine.Running);
	}

	// Clicks a button or toggle, then draws the screen that follows.
	public static void Click(string caption) {
		Engine.Click(caption);
		Run();
		Run();
	}

	public static string LastLog() { return Engine.Log.LastOrDefault(); }
}
