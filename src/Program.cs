using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace IrrTrainer
{
	/// <summary>
	/// The start of the trainer: a console menu from which the games are played with typed answers.
	/// </summary>
	public class Program
	{
		/// <summary>
		/// The list of all verbs.
		/// </summary>
		private const string verbsFile = "./Data/verbs.xml";
		/// <summary>
		/// PlaySound flag: return at once while the sound plays.
		/// </summary>
		private const int SND_ASYNC = 0x0001;
		/// <summary>
		/// PlaySound flag: the sound is a system sound alias.
		/// </summary>
		private const int SND_ALIAS = 0x00010000;
		/// <summary>
		/// The verb list, as read from verbsFile.
		/// </summary>
		private static XmlDocument document = new XmlDocument();

		/// <summary>
		/// Loads the verbs, asks the player's name and shows the menu until 0 or the end of input.
		/// </summary>
		public static void Main()
		{
			document.Load(verbsFile);
			VerbSetDefinition.SetCompleteSet(document);
			try
			{
				string player = Ask("Your name: ");
				while (true)
				{
					string choice = Ask("1 simple match, 2 training, 3 new verb set, 0 quit: ");
					if (choice == "0")
						return;
					if (choice == "1")
						Play(Game.Kind.SimpleMatch, player);
				}
			}
			catch (EndOfStreamException)
			{
			}
		}

		/// <summary>
		/// Asks the player and returns the typed line, trimmed; throws at the end of input.
		/// </summary>
		private static string Ask(string question)
		{
			Console.Write(question);
			string answer = Console.ReadLine();
			if (answer == null)
				throw new EndOfStreamException();
			return answer.Trim();
		}

		/// <summary>
		/// Asks until a number from 1 to max is typed.
		/// </summary>
		private static int AskNumber(string question, int max)
		{
			int number;
			while (!int.TryParse(Ask(question), out number) || number < 1 || number > max)
				Console.WriteLine("Please type a number from 1 to " + max + ".");
			return number;
		}

		/// <summary>
		/// Lets the player pick one of the verb sets.
		/// </summary>
		private static VerbSetDefinition ChooseVerbSet()
		{
			ArrayList definitions = new ArrayList();
			definitions.Add(VerbSetDefinition.CompleteSet);
			for (int i = 0; i < definitions.Count; i++)
				Console.WriteLine((i + 1) + " " + ((VerbSetDefinition) definitions[i]).Name);
			return (VerbSetDefinition) definitions[AskNumber("Verb set: ", definitions.Count) - 1];
		}

		/// <summary>
		/// Plays a game of the specified kind with the settings the player picks.
		/// </summary>
		private static void Play(Game.Kind kind, string player)
		{
			VerbSet verbSet = new VerbSet(ChooseVerbSet(), document);
			int size = AskNumber("Number of verbs: ", int.MaxValue);
			bool pastParticiple = Ask("Include the past participle (y/n)? ").ToLower().StartsWith("y");
			Game game = new Game(kind, size, pastParticiple, verbSet);
			game.FillUpWorklist();

			while (!game.Finished)
			{
				game.NextVerb();
				game.NewRound();
				Console.WriteLine();
				Console.WriteLine("Verb " + game.RoundsPlayed + " of " + game.Size + ": " + verbSet.CurrentIrrVerb.German);
				// Base form and past form together score 1, a right past participle 1 more.
				bool baseRight = AskForm(game, 1, "Base form: ");
				bool pastRight = AskForm(game, 2, "Past form: ");
				int correctAnswers = baseRight && pastRight ? 1 : 0;
				if (pastParticiple && AskForm(game, 3, "Past participle: "))
					correctAnswers++;
				game.AddCorrectAnswers(correctAnswers);
				Console.WriteLine(game.AnswerCompletelyCorrect(correctAnswers) ? "All right!" : "Not quite.");
			}

			Console.WriteLine();
			Console.WriteLine("Score: " + game.CorrectAnswersTotal + " of " + game.CorrectAnswersPossible);
			if (game.Firework())
			{
				Console.WriteLine("      *    .    *");
				Console.WriteLine("   .   \\  |  /   .");
				Console.WriteLine(" *  --- FIREWORK ---  *");
				Console.WriteLine("   .   /  |  \\   .");
				Console.WriteLine("      *    '    *");
				Win32PlaySoundClass.PlaySound_DllImport("SystemExclamation", IntPtr.Zero, SND_ALIAS | SND_ASYNC);
			}
		}

		/// <summary>
		/// Asks one form of the current verb and tells the expected form when the answer is wrong.
		/// </summary>
		private static bool AskForm(Game game, int form, string question)
		{
			string expected;
			if (game.CheckSingleForm(form, Ask(question), out expected))
				return true;
			Console.WriteLine("Wrong, expected: " + expected);
			return false;
		}
	}
}
