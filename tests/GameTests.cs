using System;
using System.Collections;
using System.Xml;
using Xunit;

namespace IrrTrainer.Tests
{
	public class GameTests
	{
		/// <summary>
		/// The shipped verb list, read as the program reads it, with the complete set made from it.
		/// </summary>
		internal static XmlDocument LoadVerbs()
		{
			XmlDocument document = new XmlDocument();
			document.Load("./Data/verbs.xml");
			VerbSetDefinition.SetCompleteSet(document);
			return document;
		}

		[Fact]
		public void SimpleMatchAsksEachVerbOnceAndScoresTheAnswers()
		{
			XmlDocument document = LoadVerbs();
			VerbSet verbSet = new VerbSet(VerbSetDefinition.CompleteSet, document);
			// One verb fewer than the set: sampling with repeats would ask some verb twice.
			Game game = new Game(Game.Kind.SimpleMatch, verbSet.BaseForms.Count - 1, true, verbSet);
			game.FillUpWorklist();
			ArrayList asked = new ArrayList();
			string expected;
			while (!game.Finished)
			{
				game.NextVerb();
				game.NewRound();
				Assert.False(asked.Contains(game.CurrentVerb));
				asked.Add(game.CurrentVerb);
				// The first verb gets a wrong past form, the second a wrong past participle.
				int correctAnswers = game.CheckSingleForm(1, game.CurrentBase, out expected)
					&& game.CheckSingleForm(2, asked.Count == 1 ? "xyz" : game.CurrentPast, out expected) ? 1 : 0;
				if (game.CheckSingleForm(3, asked.Count == 2 ? "xyz" : game.CurrentPastParticiple, out expected))
					correctAnswers++;
				Assert.Equal(asked.Count > 2, game.AnswerCompletelyCorrect(correctAnswers));
				game.AddCorrectAnswers(correctAnswers);
			}
			Assert.Equal(game.Size, asked.Count);
			Assert.Equal(game.CorrectAnswersPossible - 2, game.CorrectAnswersTotal);
			Assert.True(game.Firework());
		}

		[Fact]
		public void CheckSingleFormTakesEitherSpellingAndRejectsEmptyOrWrongForms()
		{
			XmlDocument document = LoadVerbs();
			VerbSet verbSet = new VerbSet(VerbSetDefinition.CompleteSet, document);
			verbSet.CurrentVerb = "be";
			Game game = new Game(Game.Kind.SimpleMatch, 1, true, verbSet);
			string expected;
			Assert.True(game.CheckSingleForm(2, "were", out expected));
			Assert.True(game.CheckSingleForm(2, "was, were", out expected));
			Assert.False(game.CheckSingleForm(2, "", out expected));
			Assert.Equal("was,were", expected);
			Assert.False(game.CheckSingleForm(3, "was", out expected));
			Assert.Equal("been", expected);
		}
	}
}
