/*
 * Loads the sample model with its diagram, checks a few relationships and one attribute's moniker
 * qualifier, then serializes it again. The model string and the saved model and diagram must match
 * the sample files. Saving the diagram alone must also reproduce the sample diagram text.
 */
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Jobs 3 and 4: saving and loading models and diagrams through Language4SerializationHelper.
	/// </summary>
	public class SerializationTests
	{
		[Fact]
		public void SampleSavesBackUnchanged()
		{
			string sample = TestModels.SampleModelPath;
			SerializationResult loaded = new SerializationResult();
			// The diagram is looked for next to the model, under the model path plus ".diagram".
			ModelRoot root = Language4SerializationHelper.Instance.LoadModelAndDiagram(loaded, TestModels.NewStore(), sample, sample + ".diagram", null, null, null);
			Assert.False(loaded.Failed);
			ModelClass order = root.Types.OfType<ModelClass>().Single(c => c.Name == "Order");
			Assert.Equal("SpecialOrder", order.Subclasses.Single().Name);
			// The bidirectional association from Customer to Order carries the "orders" role name
			// on its target end.
			Assert.Equal("orders", BidirectionalAssociation.GetLinksToBidirectionalSources(order).Single().TargetRoleName);
			// A directory built only from this language's behavior is enough to find the
			// serializer for ModelAttribute.
			DomainXmlSerializerDirectory directory = new DomainXmlSerializerDirectory();
			directory.AddBehavior(Language4SerializationBehavior.Instance);
			ModelAttribute name = root.Types.OfType<ModelClass>().Single(c => c.Name == "Customer").Attributes.Single();
			// An attribute's moniker qualifier is the path of its owning class, here
			// "/Sample/Customer".
			Assert.Equal("/Sample/Customer", directory.GetSerializer(ModelAttribute.DomainClassId).GetMonikerQualifier(directory, name));
			Assert.Equal(File.ReadAllText(sample), Language4SerializationHelper.Instance.GetSerializedModelString(root, Encoding.UTF8));
			string copy = Path.Combine(TestModels.TempDirectory(), "Sample.mydsl4");
			Language4Diagram diagram = (Language4Diagram)PresentationViewsSubject.GetPresentation(root).Single();
			SerializationResult saved = new SerializationResult();
			// Saving with the encoding reported by the load is what lets the byte comparison below
			// succeed.
			Language4SerializationHelper.Instance.SaveModelAndDiagram(saved, root, copy, diagram, copy + ".diagram", loaded.Encoding, false);
			// The model file is compared byte for byte, so the encoding preamble and line endings
			// must round-trip too. The diagram is compared only as text.
			Assert.Equal(File.ReadAllBytes(sample), File.ReadAllBytes(copy));
			Assert.Equal(File.ReadAllText(sample + ".diagram"), File.ReadAllText(copy + ".diagram"));
			// Saving the diagram on its own, in UTF-8, must give the same text as saving it
			// together with the model.
			Language4SerializationHelper.Instance.SaveDiagram(new SerializationResult(), diagram, copy + ".again", Encoding.UTF8, false);
			Assert.Equal(File.ReadAllText(sample + ".diagram"), File.ReadAllText(copy + ".again"));
		}
	}
}
