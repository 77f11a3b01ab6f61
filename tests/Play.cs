using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game started in the example host on a fresh save folder, with what it printed.</summary>
public class Play : IDisposable
{
	public readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly List<string> printed = new List<string>();
	public Host host;

	public Play() { start(); }

	public void start()
	{
		printed.Clear();
		Engine.output = printed.Add;
		host = new Host(folder);
	}

	/// <summary>Past the permission dialog to the menu.</summary>
	public Play toMenu(string answers = "answer yes, answer grant")
	{
		run(answers.Split(", "));
		run("wait 5");
		return this;
	}

	public void run(params string[] lines)
	{
		foreach (string line in lines) host.run(line);
	}

	public string show() { return Host.show(); }

	public string value(string key)
	{
		using (var db = new SQLiteConnection(Path.Combine(folder, "mixie.db")))
			return db.ExecuteScalar<string>("select value from gameData where key = ?", key);
	}

	public void Dispose()
	{
		Engine.reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}
