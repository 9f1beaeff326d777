/*
 * Runs the game's console front end end to end. A newline-separated command script goes to
 * Program.Main as standard input, and the standard output is captured. The test then checks the
 * printed screens, wallet, ride and notifications, and the coins saved to disk.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ExampleTests : GameTest
{
	[Fact]
	public void TheStartRunsAScriptOfCommands()
	{
		string output = RunStart("open MenuFreeCoinGem\ntap MenuFreeCoinGem/LikeFacebook\ntap MenuFreeCoinGem/LikeFacebook\nlook\n\nfly\nplay\nframes 600\nquit\n");

		// The like's holder hides it once it has paid.
		Assert.Contains("nothing on screen at MenuFreeCoinGem/LikeFacebook", output);
		Assert.Contains("MenuFreeCoinGem/CurrentCoins: 750", output);
		Assert.Contains("Wallet: 750 coins", output);
		// Four pieces after the split mean this help phrase was printed exactly three times.
		Assert.Equal(4, output.Split("commands: frames N").Length);
		Assert.Matches(@"Riding: \w+ cell at \(0\.00, [-0-9.]+, [1-9][0-9]{2,}\.[0-9]+\)", output);
		Assert.NotNull(AVAdMobManager.m_Instance);
		// Going to the background at quit schedules the notifications again.
		Assert.Equal(20, Regex.Matches(output.Substring(output.LastIndexOf("Riding:")), @"Notification \d+ at ").Count);

		PlayerPrefs.ReloadFromDisk();
		Assert.Equal(750, PlayerData.Coins);
	}

	static string RunStart(string script)
	{
		// Kept so the finally block restores the console even when Main throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(script));
		Console.SetOut(output);
		try
		{
			Program.Main();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
