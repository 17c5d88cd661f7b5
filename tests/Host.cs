// The tests' host: one game-server stand-in on this machine for the whole run, and a new game for each test.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServerStandIn;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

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
}
