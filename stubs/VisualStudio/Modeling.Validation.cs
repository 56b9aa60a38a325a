// Stand-in for Visual Studio's Modeling SDK, namespace Microsoft.VisualStudio.Modeling.Validation.
// Written from the calls that Language4 makes; it is not Microsoft's code. The controller finds the
// validation methods of the elements' classes by category and runs them for real.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	/// <summary>
	/// Runs validation by reflection: for each element's classes up to ModelElement that carry
	/// ValidationStateAttribute, the controller invokes declared methods whose categories overlap
	/// those requested, all logging into one context whose errors become ErrorMessages.
	/// </summary>
	[Flags]
	public enum ValidationCategories
	{
		Open = 1,
		Save = 2,
		Menu = 4,
		Custom = 8,
		Load = 16,
	}

	public enum ValidationState
	{
		Enabled,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ValidationStateAttribute : Attribute
	{
		/// <summary>
		/// The state argument is ignored, unlike the real SDK, whose ValidationState also has
		/// Disabled and Inherited; here any tagged class counts as enabled.
		/// </summary>
		public ValidationStateAttribute(ValidationState state)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute(ValidationCategories categories)
		{
			this.Categories = categories;
		}

		public ValidationCategories Categories { get; private set; }
	}

	public class ValidationMessage
	{
		internal ValidationMessage(string description, string code, ModelElement[] elements)
		{
			this.Description = description;
			this.Code = code;
			this.Elements = Array.AsReadOnly(elements);
		}

		public string Description { get; private set; }
		public string Code { get; private set; }
		public ReadOnlyCollection<ModelElement> Elements { get; private set; }

		public override string ToString()
		{
			return this.Code + ": " + this.Description;
		}
	}

	/// <summary>
	/// Handed to validation methods: they log their errors in it.
	/// </summary>
	public class ValidationContext
	{
		private readonly List<ValidationMessage> errors = new List<ValidationMessage>();

		internal ValidationContext(ValidationCategories categories)
		{
			this.Categories = categories;
		}

		public ValidationCategories Categories { get; private set; }
		internal IList<ValidationMessage> Errors { get { return this.errors; } }

		public void LogError(string description, string code, params ModelElement[] elements)
		{
			this.errors.Add(new ValidationMessage(description, code, elements ?? new ModelElement[0]));
		}
	}

	/// <summary>
	/// Runs the validation methods of the categories asked for on the elements of classes with validation enabled.
	/// </summary>
	public class ValidationController
	{
		private readonly List<ValidationMessage> errorMessages = new List<ValidationMessage>();

		public ReadOnlyCollection<ValidationMessage> ErrorMessages { get { return this.errorMessages.AsReadOnly(); } }

		public bool Validate(Store store, ValidationCategories categories)
		{
			return this.Validate(store.ElementDirectory.AllElements, categories);
		}

		public bool Validate(IEnumerable<ModelElement> elements, ValidationCategories categories)
		{
			this.errorMessages.Clear();
			ValidationContext context = new ValidationContext(categories);
			foreach (ModelElement element in elements.ToList())
			{
				for (Type type = element.GetType(); type != null && type != typeof(ModelElement); type = type.BaseType)
				{
					if (!Attribute.IsDefined(type, typeof(ValidationStateAttribute), false)) continue;
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ValidationMethodAttribute attribute = (ValidationMethodAttribute)Attribute.GetCustomAttribute(method, typeof(ValidationMethodAttribute));
						if (attribute != null && (attribute.Categories & categories) != 0)
						{
							method.Invoke(element, new object[] { context });
						}
					}
				}
			}
			this.errorMessages.AddRange(context.Errors);
			return this.errorMessages.Count == 0;
		}
	}
}
