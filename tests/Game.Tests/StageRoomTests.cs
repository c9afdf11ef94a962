using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The stage room: its layout, the start popup, the seed swap, the gold packs and sharing, played
/// through the player as a user does.
/// </summary>
public class StageRoomTests
{
	// The screens printed by each `show`, in order.
	static string[][] Shows(string _output)
	{
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	static string NewShareDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-share-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_SHARE_DIR", dir);
		return dir;
	}

	static int Shared(string _dir)
	{
		return Directory.Exists(_dir) ? Directory.GetFiles(_dir).Length : 0;
	}

	[Fact]
	public void Share_TheScreenshotButtonSharesTheScreen_OnlyWhenThePermissionIsGranted()
	{
		string dir = NewShareDir();
		try
		{
			string output = PlayerRun.Run("stageroom", "click btnScreenShot\nwait 1\n");
			Assert.Contains("Permission android.permission.WRITE_EXTERNAL_STORAGE: granted", output);
			Assert.Equal(1, Shared(dir));

			Environment.SetEnvironmentVariable("GAME_DENY_PERMISSIONS", "1");
			output = PlayerRun.Run("stageroom", "click btnScreenShot\nwait 1\n");
			Assert.Contains("Permission android.permission.WRITE_EXTERNAL_STORAGE: denied", output);
			Assert.Equal(1, Shared(dir));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DENY_PERMISSIONS", null);
			Environment.SetEnvironmentVariable("GAME_SHARE_DIR", null);
		}
	}

	// Nothing in the scripts opens the screenshot dialog (a button's scene wiring does): in-process.
	[Fact]
	public void ScreenShotDlg_ShowsItsCapture_AndFacebookSharesIt()
	{
		string dir = NewShareDir();
		try
		{
			Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
			Host.LoadScene("stageroom");
			Host.Frame();
			UIScreenShotDlg dlg = Host.Find("screenShotDlg").GetComponent<UIScreenShotDlg>();
			Button facebook = Host.Find("btnFacebook").GetComponent<Button>();
			Assert.False(dlg.isOpen);

			dlg.Open();
			Host.Frame();
			Assert.True(dlg.isOpen);
			Assert.NotNull(dlg.texture.sprite);
			Assert.Equal(Screen.width, dlg.texture.sprite.texture.width);

			facebook.onClick.Invoke();
			Assert.Equal(1, Shared(dir));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SHARE_DIR", null);
		}
	}
}
