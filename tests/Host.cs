// The tests' host: one game-server stand-in on this machine for the whole run, and a new game for each test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GameServerStandIn;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
	static GameServer server;

	/// <summary>The server stand-in every URL the game names is pointed at (GAME_SERVER_URL).</summary>
	public static GameServer Server
	{
		get
		{
			if (server == null)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
				server = new GameServer(port, Path.Combine(AppContext.BaseDirectory, "responses"));
				server.Start();
			}
			return server;
		}
	}

	/// <summary>A new player: everything destroyed and forgotten, the first scene started and Title loaded.</summary>
	public static void NewGame()
	{
		Server.ClearRequests();
		JsonManager.WaitAll(2000);
		Engine.Reset();
		Engine.Frame();
		Server.ClearRequests();
		PlayerPrefs.DeleteAll();
		UnityEngine.Debug.output = TextWriter.Null;
		WorldManager.worldMode = WorldManager.Mode.Normal;
		WorldManager.DebugUser = false;
		WorldManager.SetStageNumber(0);
		WorldManager.SetWorldNumber(0);
		StageData.EndlessEventFlag = false;
		StageData.OldMapEventFlag = false;
		Scenes.Start();
		Engine.Frames(3);
	}

	/// <summary>Loads a scene as the game does and lets its scripts start.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frames(2);
	}

	/// <summary>Runs frames until every request sent so far has reached the server and its answer has come back.</summary>
	public static void Flush()
	{
		JsonManager.WaitAll(3000);
		Engine.Frames(2);
	}

	public static T Find<T>() where T : Component
	{
		foreach (GameObject go in Engine.Objects) { T c = go.GetComponent<T>(); if (c != null) return c; }
		return null;
	}

	// ---- the "Stage" scene's helpers (BoosterTests, StageTests)

	/// <summary>A new player (set up by before) on stage n of the "Stage" scene, the board dealt from seed and settled.</summary>
	public static StageModeManager Open(int n, Action before = null, int seed = 1)
	{
		NewGame();
		StageModeManager.BattleFlag = false;
		StageModeManager.AccumulationEventFlag = false;
		StageSelectManager.ReadyWindowStartOpen = false;
		StageMapManager.nextStageMotion = false;
		StageMapManager.CurrentStageMap = new StageMapManager.StageMap();
		typeof(StageModeManager).GetField("firstClearFlag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		if (before != null) before();
		UnityEngine.Random.InitState(seed);
		WorldManager.SetStageNumber(n);
		Load("Stage");
		StageModeManager stage = Find<StageModeManager>();
		Until(() => stage.blockManager.CheckFree(false));
		return stage;
	}

	/// <summary>The screen point of the board's cell (x, y).</summary>
	public static Vector3 At(int x, int y) { return new Vector3(320 + (x - 3) * 80, 480 + (y - 3) * 80, 0); }

	/// <summary>The player drags a block onto a neighbour so that a line of three forms (of a preferred colour if there is one), then the board settles.</summary>
	public static void Move(BlockManager b, params int[] prefer)
	{
		var swaps = new List<(int x, int y, int x2, int y2, int color)>();
		for (int y = 0; y < b.blockTotalY; y++)
			for (int x = 0; x < b.blockTotalX; x++)
				for (int d = 0; d < 2; d++)
				{
					int x2 = x + 1 - d, y2 = y + d;
					if (x2 >= b.blockTotalX || y2 >= b.blockTotalY) continue;
					if (Line(b, x, y, x2, y2, x, y)) swaps.Add((x, y, x2, y2, b.blocks[y2, x2].blockColor));
					if (Line(b, x, y, x2, y2, x2, y2)) swaps.Add((x, y, x2, y2, b.blocks[y, x].blockColor));
				}
		var swap = swaps.OrderBy(m => prefer.Contains(m.color) ? 0 : 1).First();
		Scenes.Drag(At(swap.x, swap.y), At(swap.x2, swap.y2));
		for (int i = 0; i < 600 && !b.CheckFree(false); i++) Engine.Frame();
		Engine.Frames(2);
	}

	static bool Line(BlockManager b, int ax, int ay, int bx, int by, int x, int y)
	{
		Func<int, int, int> color = (cx, cy) => {
			if (cx < 0 || cy < 0 || cx >= b.blockTotalX || cy >= b.blockTotalY) return -1;
			if (cx == ax && cy == ay) { cx = bx; cy = by; } else if (cx == bx && cy == by) { cx = ax; cy = ay; }
			return b.blocks[cy, cx].blockColor;
		};
		int c = color(x, y);
		Func<int, int, int> run = (dx, dy) => { int n = 0; while (color(x + dx * (n + 1), y + dy * (n + 1)) == c) n++; return n; };
		return run(1, 0) + run(-1, 0) >= 2 || run(0, 1) + run(0, -1) >= 2;
	}

	/// <summary>Runs frames until done holds (failing when it never does).</summary>
	public static void Until(Func<bool> done, int frames = 4000)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/// <summary>The requests sent so far whose path ends with path.</summary>
	public static List<GameServer.Request> Posted(string path)
	{
		Flush();
		return Server.Requests.Where(r => r.path.EndsWith(path)).ToList();
	}
}
