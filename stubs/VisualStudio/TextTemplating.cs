// Stand-in for Visual Studio's text templating (T4) directive processor base, namespace
// Microsoft.VisualStudio.TextTemplating. Written from the calls Language4's directive processor
// makes, on top of the real engine (Mono.TextTemplating); it is not Microsoft's code.
extern alias MonoTT;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Host = MonoTT::Microsoft.VisualStudio.TextTemplating.ITextTemplatingEngineHost;

namespace Microsoft.VisualStudio.TextTemplating
{
	/// <summary>
	/// A directive processor whose directives take "requires" and "provides" parameters, read case-insensitively
	/// as name='value' pairs separated by semicolons.
	/// </summary>
	public abstract class RequiresProvidesDirectiveProcessor : MonoTT::Microsoft.VisualStudio.TextTemplating.DirectiveProcessor
	{
		private CodeDomProvider languageProvider;
		private StringBuilder classCode = new StringBuilder();
		private StringBuilder preInitializationCode = new StringBuilder();
		private StringBuilder postInitializationCode = new StringBuilder();
		private CompilerErrorCollection errors;

		protected abstract string FriendlyName { get; }

		protected Host Host { get; private set; }

		public override void Initialize(Host host)
		{
			base.Initialize(host);
			this.Host = host;
		}

		public override void StartProcessingRun(CodeDomProvider languageProvider, string templateContents, CompilerErrorCollection errors)
		{
			base.StartProcessingRun(languageProvider, templateContents, errors);
			this.languageProvider = languageProvider;
			this.errors = errors;
			this.classCode = new StringBuilder();
			this.preInitializationCode = new StringBuilder();
			this.postInitializationCode = new StringBuilder();
		}

		public override void FinishProcessingRun()
		{
		}

		public override string GetClassCodeForProcessingRun() { return this.classCode.ToString(); }
		public override string GetPreInitializationCodeForProcessingRun() { return this.preInitializationCode.ToString(); }
		public override string GetPostInitializationCodeForProcessingRun() { return this.postInitializationCode.ToString(); }
		public override string[] GetImportsForProcessingRun() { return new string[0]; }
		public override string[] GetReferencesForProcessingRun() { return new string[0]; }

		public override void ProcessDirective(string directiveName, IDictionary<string, string> arguments)
		{
			Dictionary<string, string> requires = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			Dictionary<string, string> provides = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			this.InitializeRequiresDictionary(directiveName, requires);
			this.InitializeProvidesDictionary(directiveName, provides);
			string value;
			if (arguments.TryGetValue("requires", out value)) Parse(value, requires);
			if (arguments.TryGetValue("provides", out value)) Parse(value, provides);
			foreach (KeyValuePair<string, string> required in requires.Where(r => r.Value == null))
			{
				this.errors.Add(new CompilerError(this.Host.TemplateFile, 0, 0, null, string.Format("The {0} directive of {1} requires the parameter '{2}'.", directiveName, this.FriendlyName, required.Key)));
				return;
			}
			this.PostProcessArguments(directiveName, requires, provides);
			this.GeneratePreInitializationCode(directiveName, this.preInitializationCode, this.languageProvider, requires, provides);
			this.GeneratePostInitializationCode(directiveName, this.postInitializationCode, this.languageProvider, requires, provides);
			this.GenerateTransformCode(directiveName, this.classCode, this.languageProvider, requires, provides);
		}

		// Reads name='value' pairs into the dictionary, keeping its keys' spelling.
		private static void Parse(string text, IDictionary<string, string> values)
		{
			foreach (string pair in text.Split(';').Where(p => p.Contains("=")))
			{
				string name = pair.Substring(0, pair.IndexOf('=')).Trim();
				string value = pair.Substring(pair.IndexOf('=') + 1).Trim().Trim('\'');
				string key = values.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)) ?? name;
				values[key] = value;
			}
		}

		protected abstract void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary);
		protected abstract void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary);
		protected abstract void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments);

		protected virtual void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
		}

		protected virtual void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
		}

		protected virtual void PostProcessArguments(string directiveName, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
		}
	}

	/// <summary>
	/// Finds the encoding of a text file from its byte order mark (UTF-8 without one).
	/// </summary>
	public static class EncodingHelper
	{
		public static Encoding GetEncoding(string filePath)
		{
			using (StreamReader reader = new StreamReader(filePath, new UTF8Encoding(false), true))
			{
				reader.Peek();
				return reader.CurrentEncoding;
			}
		}
	}
}
