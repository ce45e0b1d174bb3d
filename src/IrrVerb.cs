using System;

namespace IrrTrainer
{
	/// <summary>
	/// An irregular verb of the list: its three forms and its German meaning.
	/// Two accepted spellings of a form are written with a comma between them.
	/// </summary>
	public class IrrVerb
	{
		/// <summary>
		/// The base form (infinitive).
		/// </summary>
		private string baseForm;
		/// <summary>
		/// The past form.
		/// </summary>
		private string past;
		/// <summary>
		/// The past participle.
		/// </summary>
		private string pastParticiple;
		/// <summary>
		/// The German meaning.
		/// </summary>
		private string german;

		/// <summary>
		/// Constructs an irregular verb with the specified forms and German meaning.
		/// </summary>
		public IrrVerb(string baseForm, string past, string pastParticiple, string german)
		{
			this.baseForm = baseForm;
			this.past = past;
			this.pastParticiple = pastParticiple;
			this.german = german;
		}

		/// <summary>
		/// The base form (infinitive).
		/// </summary>
		public string Base { get { return baseForm; } }

		/// <summary>
		/// The past form.
		/// </summary>
		public string Past { get { return past; } }

		/// <summary>
		/// The past participle.
		/// </summary>
		public string PastParticiple { get { return pastParticiple; } }

		/// <summary>
		/// The German meaning.
		/// </summary>
		public string German { get { return german; } }
	}
}
