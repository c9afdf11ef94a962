using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the built player as a user does: `dotnet Player.dll SCENE` in the test's output folder, with
/// its own prefs folder, the commands on its standard input; gives back everything it printed.
/// </summary>
public static class PlayerRun
{
	const int TIMEOUT_MS = 120000;

	/// <summary>
	/// A new empty prefs folder (fresh prefs, as on a first run).
	/// </summary>
	public static string NewPrefsDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// _prefs, when given, runs first with GAME_PREFS_DIR set to the run's folder, so its PlayerPrefs
	/// (or ObscuredPrefs) calls write the initial prefs. _prefsDir reuses a folder across runs.
	/// </summary>
	public static string Run(string _scene, string _commands, Action _prefs = null, string _prefsDir = null)
	{
		string dir = _prefsDir ?? NewPrefsDir();
		if (null != _prefs)
		{
			string old = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
			Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
			try { _prefs(); UnityEngine.PlayerPrefs.Save(); }
			finally { Environment.SetEnvironmentVariable("GAME_PREFS_DIR", old); }
		}

		ProcessStartInfo info = new ProcessStartInfo("dotnet", "Player.dll " + _scene)
		{
			WorkingDirectory = AppContext.BaseDirectory,
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		info.Environment["GAME_PREFS_DIR"] = dir;

		using (Process process = Process.Start(info))
		{
			var output = process.StandardOutput.ReadToEndAsync();
			var error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(_commands.Replace("\r", ""));
			process.StandardInput.Close();
			if (!process.WaitForExit(TIMEOUT_MS))
			{
				process.Kill(true);
				return output.Result + error.Result + "\nTIMEOUT";
			}
			return output.Result + error.Result;
		}
	}
}
