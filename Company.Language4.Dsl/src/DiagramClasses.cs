using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using DiagramAnchoringBehavior = global::Microsoft.VisualStudio.Modeling.Diagrams.AnchoringBehavior;

namespace Company.Language4
{
	#region MultipleAssociationRoleConnector

	/// <summary>
	/// MultipleAssociationRoleConnector is used to display an instance of a multiple aggregation or composition relationship.
	/// </summary>
	[DslModeling::DomainObjectId("bab36c64-48de-41c8-a32c-a0a288c0de76")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationRoleConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationRoleConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class MultipleAssociationRoleConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// MultipleAssociationRoleConnector domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xbab36c64, 0x48de, 0x41c8, 0xa3, 0x2c, 0xa0, 0xa2, 0x88, 0xc0, 0xde, 0x76);

		/// <summary>
		/// Initializes a new instance of <see cref="MultipleAssociationRoleConnector"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public MultipleAssociationRoleConnector(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="MultipleAssociationRoleConnector"/>.
		/// </summary>
		/// <param name="store">Store in which instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public MultipleAssociationRoleConnector(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
		#region Shape layout

		/// <summary>
		/// Static, so it is built once on first read and then shared by every connector of this
		/// type. A change made through it affects them all.
		/// </summary>
		private static DslDiagrams::StyleSet classStyleSet;
		/// <summary>
		/// Returns StyleSet for this shape type. StyleSet is shared among all instances.
		/// </summary>
		protected override DslDiagrams::StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}			
				return classStyleSet;
			}
		}

		/// <summary>
		/// Static and shared like the style set. It is null until the first read of ShapeFields.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields = null;
		/// <summary>
		/// ShapeFields declared on this shape type. ShapeFields are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
		
				return shapeFields;
			}
		}
		/// <summary>
		/// Stays null until the first read of Decorators.
		/// FindMultipleAssociationRoleConnectorDecorator depends on that to return null early.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators = null;
		
		/// <summary>
		/// Backing delegate for DecoratorsInitialized. It is null while nobody is subscribed and is
		/// written only by the CompareExchange loops below.
		/// </summary>
		private static global::System.EventHandler completedDecorators;
		
		/// <summary>
		/// Event called when CreateDecorators is completed. Handlers of this event can access
		/// the <see cref="FindMultipleAssociationRoleConnectorDecorator"/> method to retrieve a Decorator 
		/// shared among all instances.
		///</summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				// Lock-free subscribe. Delegates are immutable, so a combined delegate is built
				// from the snapshot and published only if the field still holds that snapshot. If
				// another thread changed it in between, the loop retries with the newer value.
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(oldHandler, value);
					// CompareExchange returns the value it found. When that equals oldHandler the
					// swap happened and the loop ends.
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			remove
			{
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				// Same retry scheme as add. Delegate.Remove returns the list unchanged when the
				// handler is absent, and returns null when it removes the last one.
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}
		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// The list built here is kept in a static field and returned to every
					// connector of this type from then on.
					decorators = this.CreateDecorators();
					// This check sits inside the first-creation branch, so the event fires only
					// once per connector type. A handler added after that is never called. The
					// sender is whichever instance read Decorators first.
					if (completedDecorators != null)
					{
						// Allow any instance to raise the event
						completedDecorators(this, global::System.EventArgs.Empty);
					}
				}
				
				return decorators;
			}
		}
		/// <summary>
		/// Find a Decorator on this shape type.
		/// </summary>
		public static DslDiagrams::Decorator FindMultipleAssociationRoleConnectorDecorator(string decoratorName)
		{
			// Returns null until some instance of this type has read Decorators, because the
			// static list does not exist before that.
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Configures the host shape of every decorator that requires one.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
		
			// Reading Decorators here can be what first builds the shared list and raises
			// DecoratorsInitialized.
			foreach (Decorator decorator in Decorators)
			{			
				// Only decorators that ask for a host are configured with this connector. The
				// others are left as they are.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}		
		}
		
		/// <summary>
		/// Initializes styles and brushes
		/// </summary>
		/// <param name="classStyleSet">StyleSet</param>
		protected override void InitializeResources(DslDiagrams::StyleSet classStyleSet)
		{
			// Base defaults are applied first so the overrides below replace them instead of being
			// replaced.
			base.InitializeResources(classStyleSet);
			PenSettings penSettings = new PenSettings();
			// Alpha 255 makes the color fully opaque. Only the color is set when the decorator pen
			// is overridden on the next line.
			penSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);
			// The width is assigned after the decorator override and before the connection-line
			// override. Moving it up would also hand the 0.01 width to the decorator call.
			penSettings.Width = 0.01F;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);
			BrushSettings brushSettings = new BrushSettings();
			// The decorator fill uses the same opaque color as the pens, so line ends match the
			// line.
			brushSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}

		/// <summary>
		/// Initializes the shape fields of this shape type.
		/// </summary>
		/// <param name="shapeFields">List of shape fields to fill.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields)
		{
			// Adds no fields beyond those of the base shape.
			base.InitializeShapeFields(shapeFields);
		}

		/// <summary>
		/// Initializes the decorators of this shape type.
		/// </summary>
		/// <param name="shapeFields">List of shape fields of this shape type.</param>
		/// <param name="decorators">List of decorators to fill.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields, global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators)
		{
			// Base decorators go into the list first, and the two labels are appended after them.
			base.InitializeDecorators(shapeFields, decorators);
			
			// "TargetMultiplicity" is the name a decorator lookup by name matches, so renaming it
			// breaks callers of FindMultipleAssociationRoleConnectorDecorator that use it.
			DslDiagrams::TextField targetMultiplicityField = new DslDiagrams::TextField("TargetMultiplicity");
			// ResourceManager.GetString returns null when the key is missing from the resources.
			targetMultiplicityField.DefaultText = global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("MultipleAssociationRoleConnectorTargetMultiplicityDefaultText");
			targetMultiplicityField.DefaultFocusable = true;
			// The label is sized to its text, but the two minimums below keep it at least one line
			// high and one character wide, even for empty text.
			targetMultiplicityField.DefaultAutoSize = true;
			targetMultiplicityField.AnchoringBehavior.MinimumHeightInLines = 1;
			targetMultiplicityField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// Reported to accessibility clients as invisible.
			targetMultiplicityField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Sits below the line at the target end. PointD.Empty adds no extra offset.
			DslDiagrams::Decorator targetMultiplicityDecorator = new DslDiagrams::ConnectorDecorator(targetMultiplicityField, DslDiagrams::ConnectorDecoratorPosition.TargetBottom, DslDiagrams::PointD.Empty);
			decorators.Add(targetMultiplicityDecorator);
			
			// Lookups by name match "TargetRoleName", as with the multiplicity label.
			DslDiagrams::TextField targetRoleNameField = new DslDiagrams::TextField("TargetRoleName");
			targetRoleNameField.DefaultText = global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("MultipleAssociationRoleConnectorTargetRoleNameDefaultText");
			targetRoleNameField.DefaultFocusable = true;
			targetRoleNameField.DefaultAutoSize = true;
			targetRoleNameField.AnchoringBehavior.MinimumHeightInLines = 1;
			targetRoleNameField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			targetRoleNameField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Sits above the line at the target end, on the opposite side from the multiplicity
			// label.
			DslDiagrams::Decorator targetRoleNameDecorator = new DslDiagrams::ConnectorDecorator(targetRoleNameField, DslDiagrams::ConnectorDecoratorPosition.TargetTop, DslDiagrams::PointD.Empty);
			decorators.Add(targetRoleNameDecorator);
		}
		#endregion
	}
	#endregion
	#region AssociationClassConnector

	/// <summary>
	/// AssociationClassConnector is used to display an instance of an association class relationship.
	/// </summary>
	[DslModeling::DomainObjectId("b209ee16-295f-4f40-ac26-cf22e124e6e9")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.AssociationClassConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.AssociationClassConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class AssociationClassConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// AssociationClassConnector domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xb209ee16, 0x295f, 0x4f40, 0xac, 0x26, 0xcf, 0x22, 0xe1, 0x24, 0xe6, 0xe9);

		/// <summary>
		/// Initializes a new instance of <see cref="AssociationClassConnector"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public AssociationClassConnector(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="AssociationClassConnector"/>.
		/// </summary>
		/// <param name="store">Store in which instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public AssociationClassConnector(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
		#region Shape layout

		/// <summary>
		/// Static and shared by every AssociationClassConnector. It is built on the first read.
		/// </summary>
		private static DslDiagrams::StyleSet classStyleSet;
		/// <summary>
		/// Returns StyleSet for this shape type. StyleSet is shared among all instances.
		/// </summary>
		protected override DslDiagrams::StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}			
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields = null;
		/// <summary>
		/// ShapeFields declared on this shape type. ShapeFields are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
		
				return shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators = null;
		
		private static global::System.EventHandler completedDecorators;
		
		/// <summary>
		/// Event called when CreateDecorators is completed. Handlers of this event can access
		/// the <see cref="FindAssociationClassConnectorDecorator"/> method to retrieve a Decorator 
		/// shared among all instances.
		///</summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// Same lock-free subscribe loop as the other connectors: retry until
				// CompareExchange finds the snapshot unchanged.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			remove
			{
				// Lock-free unsubscribe, with the retry loop mirroring add.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}
		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Built once and cached in the static field. Later reads skip this branch and
					// its event.
					decorators = this.CreateDecorators();
					// Fires only on first creation. Handlers that subscribe later are never called
					// for this type.
					if (completedDecorators != null)
					{
						// Allow any instance to raise the event
						completedDecorators(this, global::System.EventArgs.Empty);
					}
				}
				
				return decorators;
			}
		}
		/// <summary>
		/// Find a Decorator on this shape type.
		/// </summary>
		public static DslDiagrams::Decorator FindAssociationClassConnectorDecorator(string decoratorName)
		{
			// Returns null until any AssociationClassConnector has read Decorators.
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initializes styles and brushes
		/// </summary>
		/// <param name="classStyleSet">StyleSet</param>
		protected override void InitializeResources(DslDiagrams::StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSettings = new PenSettings();
			// A named System.Drawing color is used here instead of an ARGB value, and it is reused
			// for the decorator fill below.
			penSettings.Color = Color.FromKnownColor(KnownColor.DarkGray);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);
			// The 0.01 width is set after the decorator override, so only the connection-line call
			// receives it.
			penSettings.Width = 0.01F;
			// The dash is set only after the decorator pen override, so it is passed to the
			// connection-line call alone. Moving it up would dash the decorator pen as well.
			penSettings.DashStyle = DashStyle.Dash;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);
			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromKnownColor(KnownColor.DarkGray);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}

		#endregion
	}
	#endregion
	#region GeneralizationConnector

	/// <summary>
	/// GeneralizationConnector is used to display an instance of a generalization relationship.
	/// </summary>
	[DslModeling::DomainObjectId("a801ea5a-1ca6-4552-bdf5-691e22986710")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.GeneralizationConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.GeneralizationConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class GeneralizationConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// GeneralizationConnector domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xa801ea5a, 0x1ca6, 0x4552, 0xbd, 0xf5, 0x69, 0x1e, 0x22, 0x98, 0x67, 0x10);

		/// <summary>
		/// Initializes a new instance of <see cref="GeneralizationConnector"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public GeneralizationConnector(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="GeneralizationConnector"/>.
		/// </summary>
		/// <param name="store">Store in which instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public GeneralizationConnector(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
		#region Shape layout

		/// <summary>
		/// Static and shared by every GeneralizationConnector. It is built on the first read.
		/// </summary>
		private static DslDiagrams::StyleSet classStyleSet;
		/// <summary>
		/// Returns StyleSet for this shape type. StyleSet is shared among all instances.
		/// </summary>
		protected override DslDiagrams::StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}			
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields = null;
		/// <summary>
		/// ShapeFields declared on this shape type. ShapeFields are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
		
				return shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators = null;
		
		private static global::System.EventHandler completedDecorators;
		
		/// <summary>
		/// Event called when CreateDecorators is completed. Handlers of this event can access
		/// the <see cref="FindGeneralizationConnectorDecorator"/> method to retrieve a Decorator 
		/// shared among all instances.
		///</summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// Lock-free add: combine against a snapshot, then retry if another thread replaced
				// the field in between.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			remove
			{
				// Lock-free remove using the same retry loop as add.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}
		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Created once per type. The event below is raised only on this first build.
					decorators = this.CreateDecorators();
					// Subscribers added after this first build never receive the event.
					if (completedDecorators != null)
					{
						// Allow any instance to raise the event
						completedDecorators(this, global::System.EventArgs.Empty);
					}
				}
				
				return decorators;
			}
		}
		/// <summary>
		/// Find a Decorator on this shape type.
		/// </summary>
		public static DslDiagrams::Decorator FindGeneralizationConnectorDecorator(string decoratorName)
		{
			// Returns null until any GeneralizationConnector has read Decorators.
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initializes styles and brushes
		/// </summary>
		/// <param name="classStyleSet">StyleSet</param>
		protected override void InitializeResources(DslDiagrams::StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSettings = new PenSettings();
			penSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);
			// The width is assigned after the decorator override. The line is solid because
			// DashStyle is never set here.
			penSettings.Width = 0.01F;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);
			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}
		/// <summary>
		/// This is called when new instances of this shape are created, after InitializeResources.
		/// Use this call to do runtime initialization of shape resources.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			// The base instance set-up runs first, then the decorators for this instance are set.
			base.InitializeInstanceResources();
			// A hollow arrow goes in the first decorator slot and null in the second, so only one
			// end gets a marker. Both sizes are 0.1 by 0.1 world units.
			SetDecorators(
				LinkDecorator.DecoratorHollowArrow,
				new SizeD(0.1, 0.1),
				null,
				new SizeD(0.1, 0.1),
				false);
		}
		#endregion
	}
	#endregion
	#region ImplementationConnector

	/// <summary>
	/// ImplementationConnector is used to display an instance of an implementation relationship.
	/// </summary>
	[DslModeling::DomainObjectId("ac92bc95-1826-4cac-aab3-3411590dcd07")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ImplementationConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ImplementationConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class ImplementationConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ImplementationConnector domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xac92bc95, 0x1826, 0x4cac, 0xaa, 0xb3, 0x34, 0x11, 0x59, 0x0d, 0xcd, 0x07);

		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationConnector"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public ImplementationConnector(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationConnector"/>.
		/// </summary>
		/// <param name="store">Store in which instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public ImplementationConnector(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
		#region Shape layout

		/// <summary>
		/// Static and shared by every ImplementationConnector. It is built on the first read.
		/// </summary>
		private static DslDiagrams::StyleSet classStyleSet;
		/// <summary>
		/// Returns StyleSet for this shape type. StyleSet is shared among all instances.
		/// </summary>
		protected override DslDiagrams::StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}			
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields = null;
		/// <summary>
		/// ShapeFields declared on this shape type. ShapeFields are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
		
				return shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators = null;
		
		private static global::System.EventHandler completedDecorators;
		
		/// <summary>
		/// Event called when CreateDecorators is completed. Handlers of this event can access
		/// the <see cref="FindImplementationConnectorDecorator"/> method to retrieve a Decorator 
		/// shared among all instances.
		///</summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// Lock-free add loop. It retries while a concurrent change makes CompareExchange
				// miss the snapshot.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			remove
			{
				// Lock-free remove loop, mirroring add.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}
		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Cached statically for all ImplementationConnectors. Only this first build
					// raises the event.
					decorators = this.CreateDecorators();
					if (completedDecorators != null)
					{
						// Allow any instance to raise the event
						completedDecorators(this, global::System.EventArgs.Empty);
					}
				}
				
				return decorators;
			}
		}
		/// <summary>
		/// Find a Decorator on this shape type.
		/// </summary>
		public static DslDiagrams::Decorator FindImplementationConnectorDecorator(string decoratorName)
		{
			// Returns null until any ImplementationConnector has read Decorators.
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initializes styles and brushes
		/// </summary>
		/// <param name="classStyleSet">StyleSet</param>
		protected override void InitializeResources(DslDiagrams::StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSettings = new PenSettings();
			penSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);
			// The width goes only to the connection-line call, because it is set after the
			// decorator override.
			penSettings.Width = 0.01F;
			// The dash is assigned after the decorator override, so only the connection-line pen
			// is dashed. This separates the line from the solid GeneralizationConnector, which has
			// the same arrow.
			penSettings.DashStyle = DashStyle.Dash;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);
			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}
		/// <summary>
		/// This is called when new instances of this shape are created, after InitializeResources.
		/// Use this call to do runtime initialization of shape resources.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// Same end markers as GeneralizationConnector: a hollow arrow in the first slot and
			// none in the second, each 0.1 by 0.1.
			SetDecorators(
				LinkDecorator.DecoratorHollowArrow,
				new SizeD(0.1, 0.1),
				null,
				new SizeD(0.1, 0.1),
				false);
		}
		#endregion
	}
	#endregion
	#region CommentConnector

	/// <summary>
	/// CommentConnector is used to display an instance of an comment connector.
	/// </summary>
	[DslModeling::DomainObjectId("675da3c7-8c3a-4622-836a-b891fe5dfe08")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.CommentConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.CommentConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class CommentConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// CommentConnector domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x675da3c7, 0x8c3a, 0x4622, 0x83, 0x6a, 0xb8, 0x91, 0xfe, 0x5d, 0xfe, 0x08);

		/// <summary>
		/// Initializes a new instance of <see cref="CommentConnector"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public CommentConnector(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentConnector"/>.
		/// </summary>
		/// <param name="store">Store in which instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public CommentConnector(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
		#region Shape layout

		/// <summary>
		/// Static and shared by every CommentConnector. It is built on the first read.
		/// </summary>
		private static DslDiagrams::StyleSet classStyleSet;
		/// <summary>
		/// Returns StyleSet for this shape type. StyleSet is shared among all instances.
		/// </summary>
		protected override DslDiagrams::StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}			
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields = null;
		/// <summary>
		/// ShapeFields declared on this shape type. ShapeFields are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
		
				return shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators = null;
		
		private static global::System.EventHandler completedDecorators;
		
		/// <summary>
		/// Event called when CreateDecorators is completed. Handlers of this event can access
		/// the <see cref="FindCommentConnectorDecorator"/> method to retrieve a Decorator 
		/// shared among all instances.
		///</summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// Lock-free add loop, retrying until the field still holds the snapshot it
				// combined against.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			remove
			{
				// Lock-free remove loop, mirroring add.
				global::System.EventHandler oldHandler;
				global::System.EventHandler currentHandler = completedDecorators;
				do
				{
					oldHandler = currentHandler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(oldHandler, value);
					currentHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref completedDecorators, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}
		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Cached statically for every CommentConnector. The event below fires only on
					// this first build.
					decorators = this.CreateDecorators();
					if (completedDecorators != null)
					{
						// Allow any instance to raise the event
						completedDecorators(this, global::System.EventArgs.Empty);
					}
				}
				
				return decorators;
			}
		}
		/// <summary>
		/// Find a Decorator on this shape type.
		/// </summary>
		public static DslDiagrams::Decorator FindCommentConnectorDecorator(string decoratorName)
		{
			// Returns null until any CommentConnector has read Decorators.
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initializes styles and brushes
		/// </summary>
		/// <param name="classStyleSet">StyleSet</param>
		protected override void InitializeResources(DslDiagrams::StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSettings = new PenSettings();
			penSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);
			// The width is set after the decorator override and reaches only the connection-line
			// call.
			penSettings.Width = 0.01F;
			// Dotted, set after the decorator override, so only the connection-line pen carries
			// the pattern.
			penSettings.DashStyle = DashStyle.Dot;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);
			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}
		
		/// <summary>
		/// Default routing style
		/// </summary>
		[global::System.CLSCompliant(false)]
		protected override VGRoutingStyle DefaultRoutingStyle
		{
			// Connectors of this type are drawn as one straight segment between their ends,
			// whatever routing the base would pick.
			get { return VGRoutingStyle.VGRouteStraight; }
		}
		#endregion
	}
	#endregion
}
