using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Starts the server stand-in (`dotnet GameServer.dll` in the test's output folder) on a free port
/// of 127.0.0.1 with the given settings ("NAME=value"), and points the players started meanwhile at
/// it (GAME_SERVER_URL); Dispose stops it.
/// </summary>
public sealed class ServerRun : IDisposable
{
	Process m_process;

	public ServerRun(params string[] _settings)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		ProcessStartInfo info = new ProcessStartInfo("dotnet", "GameServer.dll")
		{
			WorkingDirectory = AppContext.BaseDirectory,
			UseShellExecute = false,
			RedirectStandardOutput = true,
		};
		info.Environment["GAME_SERVER_PORT"] = port.ToString();
		foreach (string setting in _settings)
		{
			int i = setting.IndexOf('=');
			info.Environment[setting.Substring(0, i)] = setting.Substring(i + 1);
		}

		m_process = Process.Start(info);
		// The first line tells it listens; the rest is drained.
		if (null == m_process.StandardOutput.ReadLine())
			throw new InvalidOperationException("the server stand-in did not start");
		m_process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);

		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		m_process.Kill(true);
		m_process.WaitForExit();
		m_process.Dispose();
	}
}
