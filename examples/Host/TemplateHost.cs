// The T4 host part of the Visual Studio stand-in host: it transforms a text template the way Visual Studio does,
// with the directive processors the package registers, on the real engine (Mono.TextTemplating).
extern alias MonoTT;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using MonoTT::Microsoft.VisualStudio.TextTemplating;
using MonoTT::Mono.TextTemplating;

namespace Company.Language4.Host
{
	/// <summary>
	/// Transforms a template and writes its output beside it; errors are left in Errors.
	/// </summary>
	public class TemplateHost : TemplateGenerator
	{
		/// <summary>
		/// The name the directive processor's generated code gives Visual Studio's modeling T4 assembly.
		/// </summary>
		private const string ModelingAssemblyName = "Microsoft.VisualStudio.TextTemplating.Modeling.10.0.dll";

		private readonly Dictionary<string, Type> processors = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Registers the directive processors named by Language4Package's ProvideDirectiveProcessor attributes.
		/// </summary>
		public TemplateHost()
		{
			Type packageType = Type.GetType("Company.Language4.Language4Package, Company.Language4.DslPackage", true);
			foreach (ProvideDirectiveProcessorAttribute attribute in packageType.GetCustomAttributes(typeof(ProvideDirectiveProcessorAttribute), true))
			{
				this.processors[attribute.DirectiveProcessorName] = attribute.DirectiveProcessorType;
			}
		}

		/// <summary>
		/// Transforms the template file given on the command line; prints the errors to stderr when it fails.
		/// </summary>
		public static int Run(string templateFile)
		{
			TemplateHost host = new TemplateHost();
			if (host.Transform(templateFile))
			{
				Console.WriteLine("Wrote {0}", host.OutputFile);
				return 0;
			}
			foreach (CompilerError error in host.Errors)
			{
				Console.Error.WriteLine(error);
			}
			return 1;
		}

		/// <summary>
		/// Preprocesses the template, compiles it with CodeDom (mcs), runs it and writes the output beside the
		/// template (extension from its output directive, default ".txt"). Returns false, writing nothing, on errors.
		/// </summary>
		public bool Transform(string templateFile)
		{
			string templatePath = Path.GetFullPath(templateFile);
			string output = null;
			try
			{
				string content = File.ReadAllText(templatePath);
				string language;
				string[] references;
				string code;
				if (!this.PreprocessTemplate(templatePath, "GeneratedTextTransformation", "Language4Templates", content, out language, out references, out code))
				{
					return false;
				}
				CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(references) { GenerateInMemory = true }, code);
				this.Errors.AddRange(results.Errors);
				if (this.Errors.HasErrors)
				{
					return false;
				}
				TextTransformation transformation = (TextTransformation)results.CompiledAssembly.CreateInstance("Language4Templates.GeneratedTextTransformation");
				transformation.Initialize();
				output = transformation.TransformText();
				this.Errors.AddRange((CompilerErrorCollection)typeof(TextTransformation).GetProperty("Errors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(transformation, null));
				this.OutputFile = Path.ChangeExtension(templatePath, TemplatingEngine.GetSettings(this, ParsedTemplate.FromText(content, this)).Extension ?? ".txt");
			}
			catch (Exception exception)
			{
				this.Errors.Add(new CompilerError(templatePath, 0, 0, null, exception.GetBaseException().Message));
			}
			if (this.Errors.HasErrors)
			{
				return false;
			}
			File.WriteAllText(this.OutputFile, output);
			return true;
		}

		/// <summary>
		/// Relative paths (the model's file name) are relative to the template's folder, as in Visual Studio.
		/// </summary>
		protected override string ResolvePath(string path)
		{
			return Path.Combine(Path.GetDirectoryName(this.TemplateFile), path);
		}

		protected override Type ResolveDirectiveProcessor(string processorName)
		{
			Type type;
			return this.processors.TryGetValue(processorName, out type) ? type : base.ResolveDirectiveProcessor(processorName);
		}

		/// <summary>
		/// Visual Studio's modeling T4 assembly is the stand-in's.
		/// </summary>
		protected override string ResolveAssemblyReference(string assemblyReference)
		{
			if (string.Equals(assemblyReference, ModelingAssemblyName, StringComparison.OrdinalIgnoreCase))
			{
				return typeof(ModelingTextTransformation).Assembly.Location;
			}
			return base.ResolveAssemblyReference(assemblyReference);
		}
	}
}
