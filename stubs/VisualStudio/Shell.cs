// Stand-in for Visual Studio's managed package framework, namespace Microsoft.VisualStudio.Shell.
// Written from the calls that Language4 makes; it is not Microsoft's code. The registration
// attributes are metadata only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
	/// <summary>
	/// A package loaded by Visual Studio: sited with the shell's services, it initializes itself and offers services.
	/// </summary>
	public abstract class Package : IServiceProvider
	{
		private readonly ServiceContainer services = new ServiceContainer();
		private readonly List<IVsEditorFactory> editorFactories = new List<IVsEditorFactory>();
		private IServiceProvider site;

		protected Package()
		{
			this.services.AddService(typeof(IMenuCommandService), (container, type) => new MenuCommandService(this));
		}

		/// <summary>
		/// Sites the package with the shell's service provider; the package then initializes.
		/// </summary>
		public void SetSite(IServiceProvider serviceProvider)
		{
			this.site = serviceProvider;
			this.Initialize();
		}

		protected virtual void Initialize()
		{
		}

		public ReadOnlyCollection<IVsEditorFactory> EditorFactories { get { return this.editorFactories.AsReadOnly(); } }

		protected void RegisterEditorFactory(IVsEditorFactory factory)
		{
			this.editorFactories.Add(factory);
		}

		/// <summary>
		/// The registered editor factory that a ProvideEditorExtension attribute of the package gives the extension.
		/// </summary>
		public IVsEditorFactory FindEditorFactory(string extension)
		{
			foreach (ProvideEditorExtensionAttribute attribute in this.GetType().GetCustomAttributes(typeof(ProvideEditorExtensionAttribute), true))
			{
				if (string.Equals(attribute.Extension, extension, StringComparison.OrdinalIgnoreCase))
				{
					return this.editorFactories.FirstOrDefault(f => f.GetType().GUID == attribute.FactoryType.GUID);
				}
			}
			return null;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType.IsInstanceOfType(this) && (serviceType == typeof(Package) || serviceType.IsSubclassOf(typeof(Package))))
			{
				return this;
			}
			object service = this.services.GetService(serviceType);
			if (service == null && this.site != null)
			{
				service = this.site.GetService(serviceType);
			}
			return service;
		}

		public void AddService(Type serviceType, object serviceInstance) { this.services.AddService(serviceType, serviceInstance); }
	}

	public enum TaskPriority { Normal, High }

	public enum TaskErrorCategory { Error, Warning, Message }

	public enum RegistrationMethod { Assembly }

	public enum VsDockStyle { Tabbed }

	public enum ToolWindowOrientation { Right }

	/// <summary>
	/// Base of the registration attributes (metadata only: there is no registry here).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public abstract class RegistrationAttribute : Attribute
	{
	}

	public sealed class DefaultRegistryRootAttribute : RegistrationAttribute
	{
		public DefaultRegistryRootAttribute(string root) { }
	}

	public sealed class ProvideEditorFactoryAttribute : RegistrationAttribute
	{
		public ProvideEditorFactoryAttribute(Type factoryType, short nameResourceId) { }
		public __VSEDITORTRUSTLEVEL TrustLevel { get; set; }
	}

	public sealed class ProvideEditorExtensionAttribute : RegistrationAttribute
	{
		public ProvideEditorExtensionAttribute(Type factoryType, string extension, int priority)
		{
			this.FactoryType = factoryType;
			this.Extension = extension;
		}

		public Type FactoryType { get; private set; }
		public string Extension { get; private set; }
	}

	public sealed class ProvideBindingPathAttribute : RegistrationAttribute
	{
	}

	public sealed class PackageRegistrationAttribute : RegistrationAttribute
	{
		public RegistrationMethod RegisterUsing { get; set; }
		public bool UseManagedResourcesOnly { get; set; }
	}

	public sealed class ProvideToolWindowAttribute : RegistrationAttribute
	{
		public ProvideToolWindowAttribute(Type toolType) { }
		public bool MultiInstances { get; set; }
		public VsDockStyle Style { get; set; }
		public ToolWindowOrientation Orientation { get; set; }
		public string Window { get; set; }
	}

	public sealed class ProvideToolWindowVisibilityAttribute : RegistrationAttribute
	{
		public ProvideToolWindowVisibilityAttribute(Type toolWindowType, string commandUIGuid) { }
	}

	public sealed class ProvideMenuResourceAttribute : RegistrationAttribute
	{
		public ProvideMenuResourceAttribute(string resourceId, int version) { }
	}

	public sealed class ProvideToolboxItemsAttribute : RegistrationAttribute
	{
		public ProvideToolboxItemsAttribute(int version) { }
	}
}
