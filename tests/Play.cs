using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	/// <summary>The menu, past the first run's tutorial.</summary>
	public Play toMenuPastTutorial()
	{
		toMenu();
		run("send Menu onButtonPressed 1", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9");
		return this;
	}

	/// <summary>Enters the number words the open parental gate shows, or other numbers.</summary>
	public void answerGate(bool right = true)
	{
		string[] words = text("ParentalGate(Clone)/textToEnter").Split(' ');
		foreach (string word in words)
		{
			int number = Enumerable.Range(1, 8).First(n => Main.getInstnace().getText(n.ToString()) == word);
			run("send ParentalGate onNumberPressed " + (right ? number : number % 8 + 1));
		}
		run("send ParentalGate onButtonPressed 1", "wait 0.5");
	}

	/// <summary>The text of the active object whose path ends so.</summary>
	public string text(string pathEnd)
	{
		return find(pathEnd).GetComponent<UnityEngine.UI.Text>().text;
	}

	public GameObject find(string pathEnd)
	{
		return Host.all().First(go => Host.path(go).EndsWith(pathEnd));
	}

	public bool shown(string pathEnd)
	{
		return Host.all().Any(go => Host.path(go).EndsWith(pathEnd));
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
