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
		public void SavedModelAndDiagramLoadBackTheSame()
		{
			string directory = TestModels.TempDirectory();
			string model = Path.Combine(directory, "Shop.mydsl4");
			Language4Diagram diagram;
			Store store = TestModels.NewStore();
			ModelRoot root = TestModels.BuildFullModel(store, out diagram);
			SerializationResult saved = new SerializationResult();
			Language4SerializationHelper.Instance.SaveModelAndDiagram(saved, root, model, diagram, model + ".diagram", Encoding.UTF8, false);
			Assert.False(saved.Failed, string.Join("\n", saved.Select(m => m.ToString())));

			Store other = TestModels.NewStore();
			SerializationResult loaded = new SerializationResult();
			ModelRoot copy = Language4SerializationHelper.Instance.LoadModelAndDiagram(loaded, other, model, model + ".diagram", null, null, null);
			Assert.False(loaded.Failed, string.Join("\n", loaded.Select(m => m.ToString())));
			Assert.Equal(Language4SerializationHelper.Instance.GetSerializedModelString(root, Encoding.UTF8), Language4SerializationHelper.Instance.GetSerializedModelString(copy, Encoding.UTF8));
			Assert.Equal(store.ElementDirectory.AllElements.Count, other.ElementDirectory.AllElements.Count);
			ModelClass order = copy.Types.OfType<ModelClass>().Single(c => c.Name == "Order");
			Assert.Equal("SpecialOrder", order.Subclasses.Single().Name);
			Assert.Equal("orders", BidirectionalAssociation.GetLinksToBidirectionalSources(order).Single().TargetRoleName);
			Language4Diagram copyDiagram = (Language4Diagram)PresentationViewsSubject.GetPresentation(copy).Single();
			Assert.Equal(diagram.NestedChildShapes.Count, copyDiagram.NestedChildShapes.Count);
			Assert.Equal(File.ReadAllText(model + ".diagram"), SaveDiagram(copyDiagram, directory));
		}

		[Fact]
		public void SampleSavesBackUnchanged()
		{
			string sample = TestModels.SampleModelPath;
			SerializationResult loaded = new SerializationResult();
			ModelRoot root = Language4SerializationHelper.Instance.LoadModelAndDiagram(loaded, TestModels.NewStore(), sample, sample + ".diagram", null, null, null);
			Assert.False(loaded.Failed);
			string copy = Path.Combine(TestModels.TempDirectory(), "Sample.mydsl4");
			Language4Diagram diagram = (Language4Diagram)PresentationViewsSubject.GetPresentation(root).Single();
			SerializationResult saved = new SerializationResult();
			Language4SerializationHelper.Instance.SaveModelAndDiagram(saved, root, copy, diagram, copy + ".diagram", loaded.Encoding, false);
			Assert.Equal(File.ReadAllBytes(sample), File.ReadAllBytes(copy));
			Assert.Equal(File.ReadAllText(sample + ".diagram"), File.ReadAllText(copy + ".diagram"));
		}

		private static string SaveDiagram(Language4Diagram diagram, string directory)
		{
			string file = Path.Combine(directory, "again.diagram");
			SerializationResult result = new SerializationResult();
			Language4SerializationHelper.Instance.SaveDiagram(result, diagram, file, Encoding.UTF8, false);
			return File.ReadAllText(file);
		}
	}
}
