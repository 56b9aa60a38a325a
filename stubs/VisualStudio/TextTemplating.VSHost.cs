// Stand-in for Visual Studio's T4 host support for modeling, namespace
// Microsoft.VisualStudio.TextTemplating.VSHost. Written from the calls Language4 and its
// directive processor's generated code make; it is not Microsoft's code.
extern alias MonoTT;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
	/// <summary>
	/// Registers a directive processor with Visual Studio (metadata only here).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideDirectiveProcessorAttribute : Attribute
	{
		public ProvideDirectiveProcessorAttribute(Type directiveProcessorType, string directiveProcessorName, string description)
		{
			this.DirectiveProcessorType = directiveProcessorType;
			this.DirectiveProcessorName = directiveProcessorName;
			this.Description = description;
		}

		public Type DirectiveProcessorType { get; private set; }
		public string DirectiveProcessorName { get; private set; }
		public string Description { get; private set; }
	}

	/// <summary>
	/// Base class of templates that read models: it owns a store with the domain models the directives add.
	/// </summary>
	public abstract class ModelingTextTransformation : MonoTT::Microsoft.VisualStudio.TextTemplating.TextTransformation
	{
		private readonly List<Type> domainModels = new List<Type>();
		private readonly ToStringInstanceHelper toStringHelper = new ToStringInstanceHelper();

		public Store Store { get; private set; }

		public ToStringInstanceHelper ToStringHelper { get { return this.toStringHelper; } }

		protected void AddDomainModel(Type domainModelType)
		{
			this.domainModels.Add(domainModelType);
		}

		public override void Initialize()
		{
			base.Initialize();
			if (this.Store == null)
			{
				this.Store = new Store(null);
				this.Store.LoadDomainModels(this.domainModels.ToArray());
			}
		}

		/// <summary>
		/// Validates the store in the named categories ("Open|Menu|..."); each error becomes a template error.
		/// </summary>
		protected void ValidateStore(string categories, CompilerErrorCollection errors)
		{
			ValidationCategories parsed = 0;
			foreach (string name in categories.Split('|').Select(c => c.Trim()).Where(c => c.Length > 0))
			{
				parsed |= (ValidationCategories)Enum.Parse(typeof(ValidationCategories), name, true);
			}
			ValidationController controller = new ValidationController();
			controller.Validate(this.Store, parsed);
			foreach (ValidationMessage message in controller.ErrorMessages)
			{
				errors.Add(new CompilerError(null, 0, 0, message.Code, message.Description));
			}
		}

		/// <summary>
		/// Turns a path relative to the model file into one relative to the template file.
		/// </summary>
		public static string ConvertModelRelativePathToTemplateRelativePath(string modelPath, string templatePath, string path)
		{
			string full = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(modelPath)), path));
			Uri from = new Uri(Path.GetDirectoryName(Path.GetFullPath(templatePath)) + Path.DirectorySeparatorChar);
			return Uri.UnescapeDataString(from.MakeRelativeUri(new Uri(full)).ToString()).Replace('/', Path.DirectorySeparatorChar);
		}

		public class ToStringInstanceHelper
		{
			public string ToStringWithCulture(object objectToConvert)
			{
				return Convert.ToString(objectToConvert, CultureInfo.InvariantCulture);
			}
		}
	}
}
