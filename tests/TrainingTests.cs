/*
 * Plays training worklists without typing answers and checks which verbs they ask. Earlier errors
 * come back, and verbs never asked fill at least half the places. A set smaller than the game
 * still gives every round, and the statistics' selections keep the given list's order.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

namespace IrrTrainer.Tests
{
	public class TrainingTests
	{
		/// <summary>
		/// Builds a training worklist and plays its rounds; fails when that doesn't end within five seconds.
		/// </summary>
		private static ArrayList PlayTraining(VerbSet verbSet, int size, TrainingStatistics statistics)
		{
			ArrayList played = new ArrayList();
			Task training = Task.Run(() =>
			{
				Game game = new Game(Game.Kind.Training, size, false, verbSet);
				game.CreateWorklistForTraining(statistics);
				while (!game.Finished)
				{
					game.NextVerb();
					game.NewRound();
					played.Add(game.CurrentVerb);
				}
			});
			// Wait returns false once the time is up, so a training that never ends fails here
			// instead of blocking the test run.
			Assert.True(training.Wait(5000), "the training did not end");
			return played;
		}

		[Fact]
		public void TrainingAfterErrorsAsksThemAgainAmongNewVerbsAndEnds()
		{
			XmlDocument document = GameTests.LoadVerbs();
			VerbSet verbSet = new VerbSet(VerbSetDefinition.CompleteSet, document);
			TrainingStatistics statistics = new TrainingStatistics();
			string[] asked = { "be", "go", "do", "see", "say", "eat", "run", "sit", "buy", "fly" };
			// be and go get a wrong answer, the other eight a right one, so two of the ten asked
			// verbs count as errors.
			foreach (string verb in asked)
				statistics.AddResult(verb, verb != "be" && verb != "go");

			int verbs = verbSet.BaseForms.Count;

			ArrayList played = PlayTraining(verbSet, 10, statistics);
			Assert.Equal(10, played.Count);
			Assert.Equal(verbs, verbSet.BaseForms.Count);
			Assert.Contains("be", played.ToArray());
			Assert.Contains("go", played.ToArray());
			// Half of the places go to verbs never asked before.
			Assert.True(played.ToArray().Count(verb => Array.IndexOf(asked, verb) < 0) >= 5);
		}

		[Fact]
		public void TrainingOverASetSmallerThanTheGameHasAllItsRounds()
		{
			XmlDocument document = GameTests.LoadVerbs();
			VerbSetDefinition three = new VerbSetDefinition("three");
			three.Add("go");
			three.Add("fly");
			// Three verbs for ten rounds, so verbs must repeat for the game to reach its size.
			three.Add("drive");
			Assert.Equal(10, PlayTraining(new VerbSet(three, document), 10, new TrainingStatistics()).Count);
		}

		[Fact]
		public void StatisticsSelectNewLastErrorAndErrorRateVerbsInTheListsOrder()
		{
			TrainingStatistics statistics = new TrainingStatistics();
			foreach (bool correct in new bool[] { false, true })
				statistics.AddResult("go", correct);
			foreach (bool correct in new bool[] { true, true, true, false })
				statistics.AddResult("be", correct);
			statistics.AddResult("fly", false);
			StringCollection list = new StringCollection();
			list.AddRange(new string[] { "fly", "do", "be", "go", "sit" });

			// do and sit have no results, so they are new. fly's last answer is wrong, and so is
			// be's last of four. go has 1 wrong of 2, which meets 2 × 0.3 = 0.6, while be's 1 of 4
			// misses 1.2. fly has 1 of 1. The order follows the list, not the order of the
			// results.
			Assert.Equal(new string[] { "do", "sit" }, statistics.NewVerbs(list).Cast<string>());
			Assert.Equal(new string[] { "fly", "be" }, statistics.LastErrorVerbs(list).Cast<string>());
			Assert.Equal(new string[] { "fly", "go" }, statistics.ErrorRateVerbs(list).Cast<string>());
		}
	}
}
