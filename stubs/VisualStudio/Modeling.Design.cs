// Stand-in for Visual Studio's Modeling SDK, namespace Microsoft.VisualStudio.Modeling.Design.
// Written from the calls that Language4 makes; it is not Microsoft's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling.Design
{
	/// <summary>
	/// Names the resource that holds a display name (read by property grids; metadata here).
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class DisplayNameResourceAttribute : Attribute
	{
		public DisplayNameResourceAttribute(string resourceId, Type resourceType, string resourceBaseName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DescriptionResourceAttribute : Attribute
	{
		public DescriptionResourceAttribute(string resourceId, Type resourceType, string resourceBaseName)
		{
		}
	}

	/// <summary>
	/// A toolbox item of a designer: an element tool carries the prototype it creates, a connection tool its filters.
	/// </summary>
	[Serializable]
	public class ModelingToolboxItem : ToolboxItem
	{
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName, string contextSensitiveHelpKeyword, string description, ElementGroupPrototype prototype, params ToolboxItemFilterAttribute[] filters)
		{
			this.Id = id;
			this.DisplayName = displayName;
			this.Bitmap = bitmap;
			this.TabName = tabName;
			this.Description = description;
			this.Prototype = prototype;
			this.Filter = filters;
		}

		public string Id { get; private set; }
		public string TabName { get; private set; }
		public ElementGroupPrototype Prototype { get; private set; }

		/// <summary>
		/// The filter strings of the item (the connection tools are told apart by them).
		/// </summary>
		public string[] FilterStrings
		{
			get { return this.Filter.Cast<ToolboxItemFilterAttribute>().Select(f => f.FilterString).ToArray(); }
		}
	}
}
