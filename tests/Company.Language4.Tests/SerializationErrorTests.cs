/*
 * Each case corrupts one spot of the sample model by regex, loads the corrupted copy and expects
 * exactly one message back. The message must have the expected kind, contain the expected text and
 * point at the file with a positive line number. The load must fail and return a null root only
 * when that message is an error; a warning still yields a model.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.Modeling;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Bad input to the load gives messages rather than a crash; errors fail the load, recoverable input only warns.
	/// </summary>
	public class SerializationErrorTests
	{
		[Theory]
		[InlineData("<modelClassMoniker name=\"/Sample/Address\" />", "<modelClassMoniker name=\"/Sample/Nowhere\" />", SerializationMessageKind.Error, "Nowhere")]
		[InlineData("<modelClass Id=\"[^\"]*\" name=\"Address\" />", "<modelClass name=\"Address\" />", SerializationMessageKind.Warning, "Id")]
		[InlineData("isAbstract=\"Abstract\"", "isAbstract=\"Sometimes\"", SerializationMessageKind.Warning, "Sometimes")]
		[InlineData("name=\"Address\" />", "name=\"Address\"><bogus /></modelClass>", SerializationMessageKind.Warning, "bogus")]
		[InlineData("<modelRoot", "not xml <modelRoot", SerializationMessageKind.Error, "")]
		public void BadInputGivesMessages(string original, string replacement, SerializationMessageKind kind, string mentioned)
		{
			string text = File.ReadAllText(TestModels.SampleModelPath);
			// The pattern is a regex and must match exactly once, so the replacement changes one
			// place. In the second case, [^"]* accepts any Id value.
			Assert.Single(Regex.Matches(text, original));
			string file = Path.Combine(TestModels.TempDirectory(), "Bad.mydsl4");
			// The extension is kept so the copy is loaded as the same kind of file.
			File.WriteAllText(file, Regex.Replace(text, original, replacement));

			SerializationResult result = new SerializationResult();
			ModelRoot root = Language4SerializationHelper.Instance.LoadModel(result, TestModels.NewStore(), file, null, null, null);

			// Assert.Single also proves that one corruption does not produce follow-on messages.
			SerializationMessage message = Assert.Single(result);
			Assert.Equal(kind, message.Kind);
			// For the not-XML case the expected text is empty, and Contains with an empty string
			// is always true. That case checks only the kind, location and line.
			Assert.Contains(mentioned, message.Message);
			Assert.Equal(file, message.Location);
			Assert.True(message.Line > 0);
			// Failed and a null root are both tied to the kind: errors give both, warnings give
			// neither.
			Assert.Equal(kind == SerializationMessageKind.Error, result.Failed);
			Assert.Equal(kind == SerializationMessageKind.Error, root == null);
		}
	}
}
