// Stand-in for System.Drawing.Design.ToolboxItemContainer, whose constructor Mono does not implement.
// Written from the calls that Language4's toolbox helper makes; it is not Microsoft's code.
using System.Windows.Forms;

namespace System.Drawing.Design
{
	/// <summary>
	/// Holds a toolbox item as the toolbox's data formats: the container, its hash and its contents (the item).
	/// </summary>
	public class ToolboxItemContainer
	{
		public const string ContainerFormat = "CF_TOOLBOXITEMCONTAINER";
		public const string HashFormat = "CF_TOOLBOXITEMCONTAINER_HASH";
		public const string ContentsFormat = "CF_TOOLBOXITEMCONTAINER_CONTENTS";

		private readonly DataObject data = new DataObject();

		public ToolboxItemContainer(ToolboxItem item)
		{
			if (item == null) throw new ArgumentNullException("item");
			this.data.SetData(ContainerFormat, this);
			this.data.SetData(HashFormat, item.GetHashCode());
			this.data.SetData(ContentsFormat, item);
		}

		public IDataObject ToolboxData { get { return this.data; } }

		public ToolboxItem GetToolboxItem()
		{
			return (ToolboxItem)this.data.GetData(ContentsFormat);
		}
	}
}
