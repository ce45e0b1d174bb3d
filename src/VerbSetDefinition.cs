/*
 * Describes a verb set as a named list of base forms plus an exclude flag that inverts membership,
 * and persists it with BinaryFormatter. Store writes the object to ./Data/ as its name plus .set.
 * LoadVerbSetDefinitions reads every .set file there back through a binder that accepts only the
 * types such a file holds. SetCompleteSet builds a static set named Complete from every base_form
 * in an XML verb document, and CompleteSet then returns it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;

using System.Xml;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace IrrTrainer
{
	
	[Serializable]
	public class VerbSetDefinition
	{
		private const string relPath = "./Data/";
		private const string extension = "set";
		
		private static VerbSetDefinition complete;
		
		private string name;

		private StringCollection verbsKey;

		private bool exclude;
		
		public VerbSetDefinition(string name)
		{
			this.exclude = false;

			this.name = name;
			this.verbsKey = new StringCollection();
		}
		
		/// <summary>
		/// Example: with the list {go, see}, "go" gives true normally and false when exclude is
		/// set, while "run" gives false normally and true when excluded.
		/// </summary>
		public bool Contains(string baseForm)
		{
			bool contained = this.verbsKey.Contains(baseForm);
			
			if(this.exclude)
			{
				// if the verbs are in a "exclude" profile return the negated result
				return !contained;
			}
			else
			{
				return contained; 
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public static VerbSetDefinition CompleteSet
		{
			get
			{
				return VerbSetDefinition.complete;
			}
		}

		/// <summary>
		/// Replaces any earlier complete set; until this runs, CompleteSet returns null.
		/// </summary>
		public static void SetCompleteSet(XmlDocument document)
		{
			VerbSetDefinition.complete = new VerbSetDefinition("Complete");
			
			XmlElement xverbs = document.DocumentElement;

			XmlNodeList verbNodes = xverbs.ChildNodes;

			foreach (XmlNode xverb in verbNodes)
			{
				VerbSetDefinition.complete.Add(xverb.SelectSingleNode("base_form").InnerText);
			}
		}
		
		public StringCollection Verbs
		{
			get
			{
				return this.verbsKey; 
			}
		}

		public void Add(string verb)
		{
			this.verbsKey.Add(verb);
		}

		public static ArrayList LoadVerbSetDefinitions()
		{
			ArrayList list = new ArrayList();

			DirectoryInfo directoryInfo = new DirectoryInfo(
				VerbSetDefinition.relPath
			);
			FileInfo[] files = directoryInfo.GetFiles(
				"*." + VerbSetDefinition.extension
			);
			
			// A file that fails to deserialize throws out of the loop after its stream is closed,
			// so no list is returned.
			foreach(FileInfo fi in files)
			{
				FileStream fileStream = File.OpenRead(fi.FullName);

				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new DefinitionBinder();
				
				try
				{
					list.Add(
						binaryFormatter.Deserialize(fileStream)
					);
				}
				finally
				{
					fileStream.Close();
				}
			}

			return list;
		}
				
		/// <summary>
		/// File.Create overwrites an existing file, so storing two sets with the same name keeps
		/// only the last.
		/// </summary>
		public void Store()
		{
			FileStream fileStream = File.Create(
				VerbSetDefinition.relPath + this.name + "." + VerbSetDefinition.extension
			);

			BinaryFormatter binaryFormatter = new BinaryFormatter();
			
			binaryFormatter.Serialize(fileStream,
				this
			);

			fileStream.Close();
		}

		/// <summary>
		/// only allows the types a stored verb set consists of
		/// </summary>
		private sealed class DefinitionBinder : SerializationBinder
		{
			/// <summary>
			/// Matches on the full type name only and ignores assemblyName; any other type ends
			/// deserialization with an exception.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				if(typeName == typeof(VerbSetDefinition).FullName)
				{
					return typeof(VerbSetDefinition);
				}
				if(typeName == typeof(StringCollection).FullName)
				{
					return typeof(StringCollection);
				}
				// StringCollection keeps its items in an ArrayList, which therefore appears in the
				// serialized graph.
				if(typeName == typeof(ArrayList).FullName)
				{
					return typeof(ArrayList);
				}

				throw new SerializationException("Unexpected type in verb set file: " + typeName);
			}
		}

	}
}
