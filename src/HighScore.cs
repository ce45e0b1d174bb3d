using System;
using System.Collections;

namespace IrrTrainer
{
	/// <summary>
	/// Stores a sorted list of size 10.
	/// </summary>
	[Serializable()]
	public class HighScore
	{
		/// <summary>
		/// Maximum number of highscores to store.
		/// </summary>
		private const int maxSize = 10;
		/// <summary>
		/// Type of game.
		/// </summary>
		private Game.Kind gameType;
		/// <summary>
		/// Whether past participle was included in game
		/// </summary>
		private bool pastParticiple;
		/// <summary>
		/// Size of game (number of verbs)
		/// </summary>
		private int gameSize;
		/// <summary>
		/// List of scores
		/// </summary>
		private ArrayList score;
		/// <summary>
		/// List of names (asscoiated with score).
		/// </summary>
		private ArrayList name;

		/// <summary>
		/// Constructs a new highscore list for the game of specified type and size.
		/// </summary>
		public HighScore(Game.Kind type, int gameSize, bool pastParticiple)
		{
			gameType = type;
			this.gameSize = gameSize;
			this.pastParticiple = pastParticiple;
			score = new ArrayList();
			name = new ArrayList();
		}

		/// <summary>
		/// Returns the number'th highscore and name.
		/// </summary>
		public void GetEntry(int index, out int score, out String name)
		{
			score = (int) this.score[index];
			name = (String) this.name[index];
		}

		/// <summary>
		/// The current number of stored highscores.
		/// </summary>
		public int Count { get { return score.Count; } }

		/// <summary>
		/// The type of game.
		/// </summary>
		public Game.Kind Type {	get { return gameType; } }

		/// <summary>
		/// The size of the game (number of verbs).
		/// </summary>
		public int GameSize	{ get { return gameSize;} }

		/// <summary>
		/// Indicates whether the given score is a highscore in this.
		/// </summary>
		public bool IsHighScore(int newScore)
		{
			// A list with fewer than maxSize entries takes any score, even zero.
			if (score.Count < maxSize)
				return true;

			// Index 9 is the last place, since the list holds maxSize entries at this point; a tie
			// with the lowest score still gets in.
			return (newScore >= (int) score[9]);
		}

		/// <summary>
		/// Adds a new highscore with the associated name.
		/// </summary>
		public void Add(int newScore, String name)
		{
			if (IsHighScore(newScore))
			{
				//Find position of enqueing
				int i = 0;
				// The list is kept in descending order; a new score goes in ahead of the first
				// stored score it equals or beats, so a later tie ranks above earlier ones.
				foreach (int highscore in score)
				{
					if (newScore >= highscore)
						break;
					i++;
				}

				score.Insert(i, newScore);
				// The score and name lists share indices, so every insert and removal must be
				// applied to both in the same order.
				this.name.Insert(i, name);

				//If score is more than max.
				//Remove it.
				if (score.Count > maxSize)
				{
					// At most one entry over maxSize can exist after the insert, so removing the
					// eleventh restores the limit.
					score.RemoveAt(maxSize);
					this.name.RemoveAt(maxSize);
				}
			}
		}

		/// <summary>
		/// Returns a description of this: size and whether past participle was included.
		/// </summary>
		public override string ToString()
		{
			String desc = "Highscore for game size " + gameSize;
			if (!pastParticiple)
				desc += " (excluding past participle)";

			return desc;
		}
	}
}
