using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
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
		/// All high score lists, kept between runs.
		/// </summary>
		private const string highScoreFile = "./Data/highscores.dat";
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
		/// The high score lists (HighScore), keyed by the kind of game, its size and whether the past participle is included.
		/// </summary>
		private static Hashtable highScores;

		/// <summary>
		/// Loads the verbs, asks the player's name and shows the menu until 0 or the end of input.
		/// </summary>
		public static void Main()
		{
			document.Load(verbsFile);
			VerbSetDefinition.SetCompleteSet(document);
			highScores = (Hashtable) Load(highScoreFile) ?? new Hashtable();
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
					if (choice == "2")
						Play(Game.Kind.Training, player);
					if (choice == "3")
						NewVerbSet();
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
			ArrayList definitions = VerbSetDefinition.LoadVerbSetDefinitions();
			definitions.Insert(0, VerbSetDefinition.CompleteSet);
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
			// A training is built from the player's own statistics, one file per player name.
			string statisticsFile = "./Data/" + player + ".stat";
			TrainingStatistics statistics = null;
			if (kind == Game.Kind.Training)
			{
				statistics = (TrainingStatistics) Load(statisticsFile) ?? new TrainingStatistics();
				game.CreateWorklistForTraining(statistics);
			}
			else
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
				bool completelyCorrect = game.AnswerCompletelyCorrect(correctAnswers);
				Console.WriteLine(completelyCorrect ? "All right!" : "Not quite.");
				if (statistics != null)
					statistics.AddResult(game.CurrentVerb, completelyCorrect);
			}
			if (statistics != null)
				Store(statisticsFile, statistics);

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
			ShowHighScore(game, player);
		}

		/// <summary>
		/// Enters the game's score in its high score list when it is one, and prints the list.
		/// </summary>
		private static void ShowHighScore(Game game, string player)
		{
			string key = game.Type + " " + game.Size + " " + game.PastParticiple;
			HighScore highScore = (HighScore) highScores[key];
			if (highScore == null)
				highScores[key] = highScore = new HighScore(game.Type, game.Size, game.PastParticiple);
			if (highScore.IsHighScore(game.CorrectAnswersTotal))
			{
				Console.WriteLine("A new high score!");
				highScore.Add(game.CorrectAnswersTotal, player);
				Store(highScoreFile, highScores);
			}

			Console.WriteLine(game.Type + ": " + highScore);
			for (int i = 0; i < highScore.Count; i++)
			{
				int score;
				string name;
				highScore.GetEntry(i, out score, out name);
				Console.WriteLine((i + 1) + ". " + name + " " + score);
			}
		}

		/// <summary>
		/// Asks a new verb set's name and base forms and stores it, leaving out the verbs the complete set doesn't hold.
		/// </summary>
		private static void NewVerbSet()
		{
			VerbSetDefinition definition = new VerbSetDefinition(Ask("Name of the new verb set: "));
			foreach (string word in Ask("Its base forms, with commas between them: ").Split(','))
			{
				if (VerbSetDefinition.CompleteSet.Contains(word.Trim()))
					definition.Add(word.Trim());
				else
					Console.WriteLine("'" + word.Trim() + "' is not a known verb and is left out.");
			}

			if (definition.Name == "")
				Console.WriteLine("A verb set needs a name: nothing stored.");
			else if (definition.Verbs.Count == 0)
				Console.WriteLine("No known verb: nothing stored.");
			else
			{
				definition.Store();
				Console.WriteLine("Verb set " + definition.Name + " stored with " + definition.Verbs.Count + " verbs.");
			}
		}

		/// <summary>
		/// Reads what was stored in the file with BinaryFormatter, or null when there is no such file.
		/// </summary>
		private static object Load(string file)
		{
			if (!File.Exists(file))
				return null;
			using (FileStream fileStream = File.OpenRead(file))
				return new BinaryFormatter().Deserialize(fileStream);
		}

		/// <summary>
		/// Stores the object in the file with BinaryFormatter.
		/// </summary>
		private static void Store(string file, object graph)
		{
			using (FileStream fileStream = File.Create(file))
				new BinaryFormatter().Serialize(fileStream, graph);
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
