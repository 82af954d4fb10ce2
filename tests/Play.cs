using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene on a fresh engine and a temporary PlayerPrefs file, driven by typed commands.</summary>
public sealed class Play : IDisposable
{
	public readonly string Prefs;
	readonly bool ownPrefs;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Play(string prefs = null, int seed = 1)
	{
		Engine.Reset(typeof(Shop).Assembly);
		ownPrefs = prefs == null;
		Prefs = prefs ?? Path.GetTempFileName();
		if (ownPrefs) File.Delete(Prefs);
		PlayerPrefs.UseFile(Prefs);
		UnityEngine.Random.InitState(seed);
		Console.SetOut(output);
		Scene.Build();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) Host.Run(line);
		return output.ToString().Substring(start);
	}

	public string Output { get { return output.ToString(); } }

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	public void Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Step();
		Xunit.Assert.True(condition());
	}

	/// <summary>From launch through the shop's start into level n, chains rolling.</summary>
	public string StartLevel(int n, params string[] inShop)
	{
		return Run("wait 1.5", "click BtnGo", "wait 2.5", "click levelBtn_" + n, "wait 1.5") + Run(inShop) + Run("click BtnStart", "wait 5.5");
	}

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }
	public static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

	public static GameObject Loaded { get { return Field<GameObject>(GameObject.Find("ShootBall").GetComponent<ShootBall>(), "gameball1"); } }

	/// <summary>A shot at the middle of the run of two or more balls of the loaded colour nearest the cannon.</summary>
	public static string ShotAtRun(GameObject[] chain)
	{
		Vector3 cannon = Position("Cannon");
		var runs = Enumerable.Range(0, chain.Length - 1).Where(i => chain[i].name == Loaded.name && chain[i + 1].name == Loaded.name)
			.Select(i => (chain[i].transform.position + chain[i + 1].transform.position) / 2).OrderBy(p => (p - cannon).magnitude);
		return runs.Any() ? Shot(runs.First()) : null;
	}

	/// <summary>A point on the first track that every ball of a chain passes.</summary>
	public static Vector3 OnTrack
	{
		get
		{
			CurvySpline track = GameObject.Find("Spline1").GetComponent<CurvySpline>();
			return track.Interpolate(track.DistanceToTF(40));
		}
	}

	/// <summary>The laser held across the track until the chain is gone.</summary>
	public void WinWithLaser()
	{
		Run("click BtnShanDian", Shot(OnTrack) + " 14", "wait 1.5");
	}

	public static string Shot(Vector3 p) { return FormattableString.Invariant($"shoot {p.x} {p.z}"); }

	public void Dispose()
	{
		Console.SetOut(console);
		if (ownPrefs) File.Delete(Prefs);
	}
}
