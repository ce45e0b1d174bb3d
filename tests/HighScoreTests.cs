/*
 * Fills a high score list with the scores 1 to 10, then checks that 0 does not enter and that a
 * later 5 ranks ahead of the earlier 5.
 */
using System;
using Xunit;

namespace IrrTrainer.Tests
{
	public class HighScoreTests
	{
		[Fact]
		public void KeepsTheTenBestFirstWithALaterTieAhead()
		{
			HighScore highScore = new HighScore(Game.Kind.SimpleMatch, 5, true);
			for (int i = 1; i <= 10; i++)
				highScore.Add(i, "player" + i);
			Assert.False(highScore.IsHighScore(0));
			highScore.Add(5, "tie");

			int score;
			string name;
			Assert.Equal(10, highScore.Count);
			highScore.GetEntry(0, out score, out name);
			Assert.Equal("player10 10", name + " " + score);
			highScore.GetEntry(5, out score, out name);
			Assert.Equal("tie 5", name + " " + score);
			highScore.GetEntry(6, out score, out name);
			Assert.Equal("player5 5", name + " " + score);
			// The 1 of player1 has dropped out of the full list of ten, so the last place holds 2.
			highScore.GetEntry(9, out score, out name);
			Assert.Equal("player2 2", name + " " + score);
		}
	}
}
