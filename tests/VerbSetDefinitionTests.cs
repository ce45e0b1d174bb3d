/*
 * Stores a two-verb set, finds it by name among the loaded definitions, and checks that the verb
 * set built from it holds just those verbs.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;

namespace IrrTrainer.Tests
{
	public class VerbSetDefinitionTests
	{
		[Fact]
		public void StoredSetIsReadBackAndMakesAVerbSetOfItsVerbsOnly()
		{
			XmlDocument document = GameTests.LoadVerbs();
			VerbSetDefinition travel = new VerbSetDefinition("travel test");
			travel.Add("go");
			travel.Add("fly");
			travel.Store();

			VerbSetDefinition loaded = VerbSetDefinition.LoadVerbSetDefinitions()
				.Cast<VerbSetDefinition>().Single(definition => definition.Name == "travel test");
			VerbSet verbSet = new VerbSet(loaded, document);
			// fly comes first, although go was added first.
			Assert.Equal(new string[] { "fly", "go" }, verbSet.BaseForms.Cast<string>());
		}
	}
}
