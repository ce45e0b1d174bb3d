using System;
using System.Collections;
using System.Collections.Specialized;

namespace IrrTrainer
{
	/// <summary>
	/// A player's personal results, per verb, from which training worklists are built.
	/// </summary>
	[Serializable]
	public class TrainingStatistics
	{
		/// <summary>
		/// A verb counts as an error rate verb when wrongAnswers >= answers * errorRate
		/// </summary>
		private const double errorRate = 0.3;
		/// <summary>
		/// For each base form asked so far, the list of its results (true when completely correct), oldest first.
		/// </summary>
		private Hashtable results = new Hashtable();

		/// <summary>
		/// Selects the verbs of a list by their results.
		/// </summary>
		private delegate bool Rule(ArrayList verbResults);

		/// <summary>
		/// Records one result of the verb with the specified base form.
		/// </summary>
		public void AddResult(String baseForm, bool completelyCorrect)
		{
			if (!results.Contains(baseForm))
				results[baseForm] = new ArrayList();
			((ArrayList) results[baseForm]).Add(completelyCorrect);
		}

		/// <summary>
		/// The base forms of the list that have never been asked.
		/// </summary>
		public StringCollection NewVerbs(StringCollection baseForms)
		{
			return Select(baseForms, delegate(ArrayList verbResults) { return verbResults == null; });
		}

		/// <summary>
		/// The base forms of the list whose last answer was wrong.
		/// </summary>
		public StringCollection LastErrorVerbs(StringCollection baseForms)
		{
			return Select(baseForms, delegate(ArrayList verbResults)
			{
				return verbResults != null && !(bool) verbResults[verbResults.Count - 1];
			});
		}

		/// <summary>
		/// The base forms of the list whose share of wrong answers is at or above errorRate.
		/// </summary>
		public StringCollection ErrorRateVerbs(StringCollection baseForms)
		{
			return Select(baseForms, delegate(ArrayList verbResults)
			{
				if (verbResults == null)
					return false;
				int wrongAnswers = 0;
				foreach (bool correct in verbResults)
				{
					if (!correct)
						wrongAnswers++;
				}
				return wrongAnswers >= verbResults.Count * errorRate;
			});
		}

		/// <summary>
		/// Returns a new collection of the base forms of the list, in its order, whose results fit the rule.
		/// </summary>
		private StringCollection Select(StringCollection baseForms, Rule rule)
		{
			StringCollection selected = new StringCollection();
			foreach (String s in baseForms)
			{
				if (rule((ArrayList) results[s]))
					selected.Add(s);
			}
			return selected;
		}
	}
}
