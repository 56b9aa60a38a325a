/*
 * Copies the sample model and its template into a fresh directory, runs the template host and
 * checks that the output lists classes with their attributes. A second test points a template at a
 * model that is missing or is not XML. It expects the transform to fail with an error naming the
 * model file and to write no output file.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Company.Language4.Host;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Text templates read models through the directive processor the package registers, in the host's T4 part.
	/// </summary>
	public class TextTemplateTests
	{
		[Fact]
		public void SampleTemplateListsClassesAndAttributes()
		{
			string directory = TestModels.TempDirectory();
			File.Copy(TestModels.SampleModelPath, Path.Combine(directory, "Sample.mydsl4"));
			// The template is copied beside the model so that its file reference resolves relative
			// to the copy.
			File.Copy(Path.ChangeExtension(TestModels.SampleModelPath, ".tt"), Path.Combine(directory, "Sample.tt"));
			TemplateHost host = new TemplateHost();

			// On failure the host's errors become the assertion message.
			Assert.True(host.Transform(Path.Combine(directory, "Sample.tt")), string.Join("\n", host.Errors.Cast<CompilerError>()));

			// The output is written next to the template with the same base name.
			string output = File.ReadAllText(Path.Combine(directory, "Sample.txt"));
			Assert.Contains("Customer(name : string)", output);
			Assert.Contains("Order()", output);
			Assert.Contains("PurchaseInfo()", output);
		}

		[Theory]
		[InlineData(null)]
		[InlineData("not xml <modelRoot />")]
		public void MissingOrBrokenModelFailsWithoutOutput(string modelText)
		{
			string directory = TestModels.TempDirectory();
			// A null text means the model file is never created.
			if (modelText != null)
			{
				File.WriteAllText(Path.Combine(directory, "Model.mydsl4"), modelText);
			}
			string template = Path.Combine(directory, "Model.tt");
			// The template names the model with a relative fileName, which resolves against the
			// template's directory.
			File.WriteAllText(template, "<#@ template inherits=\"Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation\" #>\n"
				+ "<#@ Language4 processor=\"Language4DirectiveProcessor\" requires=\"fileName='Model.mydsl4'\" #>\n<#= this.ModelRoot.Name #>\n");
			TemplateHost host = new TemplateHost();

			Assert.False(host.Transform(template));

			Assert.Contains(host.Errors.Cast<CompilerError>(), e => !e.IsWarning && e.ErrorText.Contains("Model.mydsl4"));
			// A failed transform must leave no .txt output behind.
			Assert.Empty(Directory.GetFiles(directory, "*.txt"));
		}
	}
}
