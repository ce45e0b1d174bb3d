using System;
using System.Collections;
using System.Collections.Specialized;

namespace IrrTrainer
{
	/// <summary>
	/// Contains all the game logic.
	/// </summary>
	public class Game
	{
		/// <summary>
		/// A fire works is displayed when totalCorrectAnswers > size * fireWorkRate
		/// </summary>
		private const double fireWorkRate = 0.8;
		/// <summary>
		/// Number of verbs to appear in the quiz before ending.
		/// </summary>
		private int size;
		/// <summary>
		/// Number of rounds played so far in the game.
		/// </summary>
		private int roundsPlayed = 0;
		/// <summary>
		/// Number of correct answers so far
		/// </summary>
		private int correctAnswersTotal = 0;
		/// <summary>
		/// The type of game. That is, the game can be a simple match (0) or a training test (1).
		/// </summary>
		private Kind type;
		/// <summary>
		/// The list of verbs to appear in the quiz.
		/// </summary>
		private ArrayList worklist;
		/// <summary>
		/// The list of verbs (taken from the worklist) which has not appeared in the quiz yet.
		/// </summary>
		private ArrayList reducedWorklist;
		/// <summary>
		/// Random number generator
		/// </summary>
		private Random rnd = new Random();
		/// <summary>
		/// Whether the past participle should be included in the quiz.
		/// </summary>
		private bool pastParticiple;
		/// <summary>
		/// The verbs to use in the game.
		/// </summary>
		private VerbSet verbSet;

		/// <summary>
		/// The possible types of games.
		/// </summary>
		public enum Kind	{ SimpleMatch, Training };

		/// <summary>
		/// Constructs a Game with the specified type, size and with the specified verbs.
		/// </summary>
		public Game(Kind type, int size, bool pastParticiple, VerbSet verbSet)
		{
			this.type = type;
			this.size = size;
			this.pastParticiple = pastParticiple;
			this.worklist = new ArrayList();
			this.verbSet = verbSet;
		}

		/// <summary>
		/// Size of game.
		/// </summary>
		public int Size { get { return size; } set { size = value; } }

		/// <summary>
		/// Type of game.
		/// </summary>
		public Kind Type { get { return type; } }

		/// <summary>
		/// Whether the past participle should be included in the quiz.
		/// </summary>
		public bool PastParticiple { get { return pastParticiple; } }

		/// <summary>
		/// Indicates that the game is finished.
		/// </summary>
		public bool Finished { get { return roundsPlayed == size; } }

		/// <summary>
		/// Number of rounds played so far.
		/// </summary>
		public int RoundsPlayed { get { return roundsPlayed; } }

		/// <summary>
		/// Indicates that a new round has begun.
		/// </summary>
		public void NewRound() { roundsPlayed++; }

		/// <summary>
		/// Whether the answer is correct.
		/// </summary>
		public bool AnswerCompletelyCorrect(int correctAnswers)
		{
			// With past participle two forms are scored per verb, so a fully correct verb reports
			// 2; otherwise only one form counts.
			if (pastParticiple)
				return correctAnswers == 2;
			else
				return correctAnswers == 1;
		}

		/// <summary>
		/// A measure of how many correct answers have been given so far in the game.
		/// If not including past participle, this equals the number of verbs correctly answered.
		/// If including past participle, this equals the number of verbs correctly answered times 2.
		/// (So if only the base form and the past form of a verb is correct, the correctAnswersTotal gives 1.)
		/// </summary>
		public int CorrectAnswersTotal { get { return correctAnswersTotal; } }

		/// <summary>
		/// A measure of the total amount of correct answers Can be given.
		/// Equals the size of the game, times 2 if past participle is included.
		/// </summary>
		public int CorrectAnswersPossible
		{
			get 
			{
				// Must stay in step with AnswerCompletelyCorrect and Firework, which use the same
				// doubling; with size 10 and past participle included, 20 answers are possible.
				if (pastParticiple)
					return Size * 2;
				else
					return Size;
			} 
		}


		/// <summary>
		/// Adds the number correctAnswers to the total amount of correct answers 
		/// given so far in the game.
		/// </summary>
		public void AddCorrectAnswers(int correctAnswers)
		{
			correctAnswersTotal += correctAnswers;
		}

		/// <summary>
		/// Uses random sampling to add verbs to worklist which have yet not been added.
		/// </summary>
		public void FillUpWorklist()
		{
			// A copy, so the VerbSet's own base forms stay as they are.
			ArrayList baseForms = new ArrayList(verbSet.BaseForms);

			//Remove verbs already in the worklist from the base forms pool
			foreach (String s in worklist)
			{
				// ArrayList.Remove drops only the first match, so a pool holding a verb
				// twice keeps one copy.
				baseForms.Remove(s);
			}

			//Add random sample of verbs to the worklist until it equals size
			// Each verb drawn leaves the pool, so a verb comes again only after the pool has
			// run out and is refilled with the whole set, which happens only when the set is
			// smaller than the game.
			while (worklist.Count < Size)
			{
				if (baseForms.Count == 0)
					baseForms = new ArrayList(verbSet.BaseForms);
				int i = rnd.Next(baseForms.Count);
				worklist.Add(baseForms[i]);
				baseForms.RemoveAt(i);
			}
		}

		/// <summary>
		/// Creates and stores a worklist suitable for training construction based on the user's personal statistics.
		/// </summary>
		public void CreateWorklistForTraining(TrainingStatistics personalStatistics)
		{
			this.worklist = new ArrayList();
			
			// Each pool gets half of the space left at its turn, so with size 20 and full pools
			// the shares are 10, 5 and 2, and FillUpWorklist supplies the last 3.
			StringCollection verbs = personalStatistics.NewVerbs(verbSet.BaseForms);
			AddVerbsToWorklist(verbs, 0.5);

			verbs = personalStatistics.LastErrorVerbs(verbSet.BaseForms);
			AddVerbsToWorklist(verbs, 0.5);

			verbs = personalStatistics.ErrorRateVerbs(verbSet.BaseForms);
			AddVerbsToWorklist(verbs, 0.5);

			FillUpWorklist();			
		}

		/// <summary>
		/// Takes the specified fraction of the remaining amount of space left in the worklist and random samples
		/// the specified pool so these verbs are added. If the pool is smaller than the space left,
		/// use it all.
		/// </summary>
		private void AddVerbsToWorklist(StringCollection pool, double fraction)
		{
			// The cast truncates, so with 3 free places and fraction 0.5 only 1 verb is taken, and
			// with 1 free place none.
			int fillUp = (int) ((Size - worklist.Count) * fraction);

			// Only the pool's verbs not in the worklist yet count; the pool is the caller's own new collection.
			foreach (String s in worklist)
				pool.Remove(s);

			if (pool.Count <= fillUp)
			{
				foreach (String s in pool)
				{
					if (!worklist.Contains(s))
						worklist.Add(s);
				}
				return;
			}


			// The counter advances only when a new verb is added; the pool holds more than fillUp
			// verbs not yet in the worklist, so the loop ends.
			for(int i = 0; i < fillUp; )
			{
				String verb = pool[rnd.Next(pool.Count)];
				if (!worklist.Contains(verb))
				{ 
					worklist.Add(verb);
					i++;
				}
			}
		}
		
		/// <summary>
		/// Randomly selects a verb from the active worklist until it can't find any more.
		/// </summary>
		public void NextVerb()
		{
			// The first call makes reducedWorklist the same list as worklist, so each removal
			// below also shrinks worklist.
			if (reducedWorklist == null)
				reducedWorklist = this.worklist;

			// Throws once every verb has been drawn; callers should stop at Finished, which holds
			// after size rounds.
			String verb = (String) reducedWorklist[rnd.Next(reducedWorklist.Count)];

			reducedWorklist.Remove(verb);

			verbSet.CurrentVerb = verb;
		}

		/// <summary>
		/// Whether a fire work should explode.
		/// </summary>
		public bool Firework()
		{
			// The comparison is strict: with size 10 and no past participle, 9 correct answers are
			// needed, since 8 is not more than 8.0.
			if (pastParticiple)
				return correctAnswersTotal > size * fireWorkRate * 2;
			else
				return correctAnswersTotal > size * fireWorkRate;
		}

		/// <summary>
		/// Returns true if entered answer is among the expected of the specified type, false otherwise.
		/// </summary>
		public bool CheckSingleForm(int currentForm, String entered, out String expected)
		{
			// A currentForm other than 1, 2 or 3 leaves expected empty, so only an empty or blank
			// entry passes.
			expected = "";
			switch(currentForm)
			{
				case 1: expected = verbSet.CurrentIrrVerb.Base; break;
				case 2: expected = verbSet.CurrentIrrVerb.Past;	break;
				case 3: expected = verbSet.CurrentIrrVerb.PastParticiple; break;
			}
			String[] expectedVerbs = expected.Split(',');
			// Several answers may be typed with commas, slashes or hyphens between them; each one,
			// trimmed, must match one expected spelling exactly and with the same case, while
			// stored forms are split on commas only and not trimmed.
			String[] enteredVerbs = entered.Split(',', '/', '-');

			for(int i = 0; i < enteredVerbs.Length; i++)
			{
				bool isWithinExpected = false;
				for(int j = 0; j < expectedVerbs.Length; j++)
				{
					if (enteredVerbs[i].Trim() == expectedVerbs[j])
					{
						isWithinExpected = true;
						break;
					}
				}
				// Any single unmatched entry fails the whole form, but giving only some of the
				// accepted spellings still passes.
				if (!isWithinExpected)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The the current verb to be tested.
		/// </summary>
		public String CurrentVerb { get { return verbSet.CurrentVerb; } }

		/// <summary>
		/// The base form of the current verb.
		/// </summary>
		public String CurrentBase { get { return verbSet.CurrentIrrVerb.Base; } }

		/// <summary>
		/// The past form of the current verb.
		/// </summary>
		public String CurrentPast { get { return verbSet.CurrentIrrVerb.Past; } }

		/// <summary>
		/// The past participle of the current verb.
		/// </summary>
		public String CurrentPastParticiple { get { return verbSet.CurrentIrrVerb.PastParticiple; } }

	}
}
