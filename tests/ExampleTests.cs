/*
 * Runs the example program end to end. Run starts from a fresh scene, feeds in a script of console
 * commands and a level number, and returns everything printed, which the tests search for draw
 * calls in order.
 */
using System;
using System.IO;
using Xunit;

public class ExampleTests
{
	static string Run (string commands, string level)
	{
		Play.NewScene ();
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Console.SetIn (new StringReader (commands));
		Program.Main (new [] { level });
		return output.ToString ();
	}

	[Fact]
	public void AFirstStartShowsTheTutorialThenTheGameWhichPausesAndResumes ()
	{
		string output = Run ("frames 1\ntap 600 300\nframes 45\nkey Escape\nframes 1\ntap 474 410\nframes 2\nquit\n", "1");

		int tutorial = output.IndexOf ("texture tutorial");
		int game = output.IndexOf ("style pause");
		int paused = output.IndexOf ("\"Paused\"");
		Assert.True (0 <= tutorial && tutorial < game && game < paused && paused < output.IndexOf ("style pause", paused), output);
		Assert.Matches ("enemy at .* playing (walk|run)", output);
	}

	[Fact]
	public void OnLevelTwelveTheTimeLimitRunsOutIntoGameOver ()
	{
		// On level 12 the game-over label must not appear by 2990 frames after the tutorial tap,
		// but must by 3002.
		string output = Run ("frames 1\ntap 600 300\nframes 2990\n", "12");
		Assert.DoesNotContain ("Game Over", output);

		output = Run ("frames 1\ntap 600 300\nframes 3002\n", "12");
		Assert.Contains ("label (486.4, 180, 384, 72) \"Game Over\"", output);
	}
}
