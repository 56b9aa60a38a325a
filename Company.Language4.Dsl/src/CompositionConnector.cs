namespace Company.Language4
{
	/// <summary>
	/// CompositionConnector domain class.
	/// This domain class represents a unidirectional connector on a diagram with
	/// a filled diamond at the source.
	/// </summary>
	/// <remarks>
	/// Base Domain classes are:
	/// <list type="bullet">
	/// <item><description><see cref="Company.Language4.AssociationConnector"/>, an abstract domain class representing a connector on a diagram.
	/// </description></item>
	/// </list>
	/// </remarks>
	[System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("618f02fb-b5a9-4c63-9570-ca7a5257da35")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(Language4DomainModel))]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated code.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.CompositionConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.CompositionConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	public class CompositionConnector : AssociationConnector
	{

		#region Fast access ClassStyleSet property
		/// <summary>
		/// ClassStyleSet used by instances of CompositionConnector.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// Fast-access property for ClassStyleSet. For an explanation of ClassStyleSets, see 
		/// <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet"/>
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			// The style set is static and shared by every CompositionConnector. It is separate
			// from the sets of the other connector types.
			get
			{
				if (classStyleSet == null)
				{
					// The set is built once and cached for the life of the process.
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		
		#region Fast access ShapeFields property
		/// <summary>
		/// ShapeFields used by instances of CompositionConnector.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// <summary>
		/// Fast-access property for ShapeFields. For an explanation of Shape Fields, see 
		/// <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField"/>.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// A field added to this shared list appears on every CompositionConnector.
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Fast access Decorators property
		/// <summary>
		/// Decorators used by instances of CompositionConnector.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Event that will notify all deserialization contexts that all decorators have been initialized.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Fast-access property for Decorators. For an explanation of Decorators, see 
		/// <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/>.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The list is created once, by the first instance that reads it.
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					
					// Notify all the deserialization contexts that all decorators have been initialized.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		#endregion
		
		#region Decorator convenience methods
		/// <summary>
		/// Finds the CompositionConnectorDecorator decorator.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator to retrieve.</param>
		/// <returns>Returns decorator with name specified.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifierContainsTypeName", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCompositionConnectorDecorator(string decoratorName)
		{
			// The list is not created here. The method returns null until some instance has read
			// Decorators.
			if (decorators == null) return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
			#endregion
	
		/// <summary>
		/// Called after all fields have been initialized.
		/// </summary>
		// The FxCop rule is bogus, and thus suppressed here.  For more information, 
		// see http://blogs.msdn.com/bclteam/archive/2005/03/16/396900.aspx.
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Use Decorator.ConfigureHostShape.")]
		public override void OnInitialize()
		{
			base.OnInitialize();
			
			Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement thisShape = (Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement) this;
			// Reading Decorators creates the shared list if no instance has yet, and that can
			// raise DecoratorsInitialized.
			foreach (Microsoft.VisualStudio.Modeling.Diagrams.Decorator currentDecorator in thisShape.Decorators)
			{
				// The list is shared, but hosting is tied to this shape, so setup repeats for
				// every instance and only where a decorator requires a host.
				if (currentDecorator.RequiresHost)
				{
					currentDecorator.ConfigureHostShape(thisShape);
				}
			}
		}
		/// <summary>
		/// ClassInitialize will fetch the class styleset and override pens and brushes.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			#region Customize class style set code
			// The base overrides run first, so the values below are the ones kept for this class.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings;
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings;
	
			// Override Pen 'ConnectionLineDecorator'.
			penSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Alpha 255 is opaque. The values 113, 111 and 110 are 0x71, 0x6f and 0x6e, which give
			// #716f6e.
			penSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(113)))), ((int)(((byte)(111)))), ((int)(((byte)(110))))); // #716f6e
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLineDecorator, penSettings);
	
			// Override Pen 'ConnectionLine'.
			penSettings.Width = 0.01f;
			// The reused PenSettings gives ConnectionLine both the grey and the 0.01 width. The
			// width is set only after the decorator pen call.
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, penSettings);
	
			// Override Brush 'ConnectionLineDecorator'.
			brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The fill uses the same grey, so the filled diamond matches the line colour.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(113)))), ((int)(((byte)(111)))), ((int)(((byte)(110))))); // #716f6e
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ConnectionLineDecorator, brushSettings);
			#endregion
		}
		/// <summary>
		/// Called on instances to set instance-specific resources.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// The source end gets a filled diamond and the target end gets none (null). Both end
			// sizes are 0.1 by 0.1. The only difference from AggregationConnector is the filled
			// diamond in place of the empty one.
			this.SetDecorators(global::Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorFilledDiamond, new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.1, 0.1), null, new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.1, 0.1), false);
		}
		#region Constructor, domain class Id
		/// <summary>
		/// CompositionConnector domain class Id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0x618f02fb, 0xb5a9, 0x4c63, 0x95, 0x70, 0xca, 0x7a, 0x52, 0x57, 0xda, 0x35);

		/// <summary>
		/// CompositionConnector domain class constructor.
		/// </summary>
		public CompositionConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(global::Company.Language4.CompositionConnector.DomainClassId) : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// CompositionConnector domain class constructor.
		/// </summary>
		public CompositionConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		#endregion
	}
}
