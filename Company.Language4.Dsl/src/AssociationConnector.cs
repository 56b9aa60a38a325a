/*
 * Abstract base for the connector shapes in this language. It gives every connector a shared line
 * style and four text labels: a multiplicity and a role name at each end. The subclasses in this
 * document call InitializeResources through base and then repeat the same pen and brush overrides.
 * Aggregation, composition and unidirectional connectors also pick their end shapes per instance.
 * Each subclass keeps what CreateDecorators and CreateClassStyleSet return in static fields, so
 * one list and one style set serve all of that subclass's connectors.
 */
namespace Company.Language4
{
	/// <summary>
	/// AssociationConnector domain class.
	/// </summary>
	[System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("474f082e-95a7-4f49-9ce0-51ad0108a081")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(Language4DomainModel))]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated code.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.AssociationConnector.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.AssociationConnector.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	public abstract class AssociationConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		/// <summary>
		/// ClassInitialize will fetch the class styleset and override pens and brushes.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			#region Customize class style set code
			// The base setup runs first, so the overrides below are applied on top of its defaults
			// rather than before them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings;
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings;
	
			// Override Pen 'ConnectionLineDecorator'.
			penSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Alpha 255 makes the colour fully opaque; red 113, green 111 and blue 110 are 0x71,
			// 0x6f and 0x6e, which gives the trailing hex code.
			penSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(113)))), ((int)(((byte)(111)))), ((int)(((byte)(110))))); // #716f6e
			// At this point the settings carry only a colour, so the end-decorator pen keeps its
			// default width.
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLineDecorator, penSettings);
	
			// Override Pen 'ConnectionLine'.
			penSettings.Width = 0.01f;
			// The same settings object, still holding the grey colour, is passed again once the
			// width is added. Setting the width before the earlier override would change the order
			// in which the two pens receive it.
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, penSettings);
	
			// Override Brush 'ConnectionLineDecorator'.
			brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The fill uses the same grey as the outline pen, so a solid end shape reads as one
			// colour.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(113)))), ((int)(((byte)(111)))), ((int)(((byte)(110))))); // #716f6e
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ConnectionLineDecorator, brushSettings);
			#endregion
		}
	
		/// <summary>
		/// Called by the constructor to add the text fields in the appropriate z-order.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// No text fields are added here; the list passes through unchanged and the labels are
			// created only as decorators below.
			base.InitializeShapeFields(shapeFields);
		}
		
		/// <summary>
		/// Called by the constructor to add the decorators in the appropriate z-order.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base decorators are added first and the four labels after them, so the order of
			// the adds below sets their z-order.
			base.InitializeDecorators(shapeFields, decorators);
	
			// Handling text field 'TargetMultiplicity'.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField targetMultiplicityTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TargetMultiplicity");
			// The default text is looked up in the domain model's resources by key;
			// ResourceManager.GetString returns null when the key is absent.
			targetMultiplicityTextField.DefaultText = global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("AssociationConnectorTargetMultiplicityDefaultText");
			// Focusable lets the user select the label and edit it in place.
			targetMultiplicityTextField.DefaultFocusable = true;
			targetMultiplicityTextField.DefaultAutoSize = true;
			// A minimum of one line and one character keeps a clickable area when the text is
			// empty.
			targetMultiplicityTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			targetMultiplicityTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// The label is marked invisible to accessibility clients.
			targetMultiplicityTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// The label sits below the line at the target end; PointD.Empty adds no extra offset,
			// that is (0, 0).
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator targetMultiplicityDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(targetMultiplicityTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.TargetBottom, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(targetMultiplicityDecorator);
	
			// Handling text field 'SourceMultiplicity'.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField sourceMultiplicityTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("SourceMultiplicity");
			// The source multiplicity mirrors the target one, with only the resource key and the
			// end position changed.
			sourceMultiplicityTextField.DefaultText = global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("AssociationConnectorSourceMultiplicityDefaultText");
			sourceMultiplicityTextField.DefaultFocusable = true;
			sourceMultiplicityTextField.DefaultAutoSize = true;
			sourceMultiplicityTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			sourceMultiplicityTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			sourceMultiplicityTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// SourceBottom puts this label below the line at the source end, opposite the target
			// multiplicity.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator sourceMultiplicityDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(sourceMultiplicityTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.SourceBottom, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(sourceMultiplicityDecorator);
	
			// Handling text field 'TargetRoleName'.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField targetRoleNameTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TargetRoleName");
			// Role names take the top slot at each end, so each end shows its role name above the
			// line and its multiplicity below.
			targetRoleNameTextField.DefaultText = global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("AssociationConnectorTargetRoleNameDefaultText");
			targetRoleNameTextField.DefaultFocusable = true;
			targetRoleNameTextField.DefaultAutoSize = true;
			targetRoleNameTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			targetRoleNameTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			targetRoleNameTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// TargetTop places this label above the line at the target end.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator targetRoleNameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(targetRoleNameTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.TargetTop, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(targetRoleNameDecorator);
	
			// Handling text field 'SourceRoleName'.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField sourceRoleNameTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("SourceRoleName");
			// This is the last of the four labels and has the same settings as the others.
			sourceRoleNameTextField.DefaultText = global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("AssociationConnectorSourceRoleNameDefaultText");
			sourceRoleNameTextField.DefaultFocusable = true;
			sourceRoleNameTextField.DefaultAutoSize = true;
			sourceRoleNameTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			sourceRoleNameTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			sourceRoleNameTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// SourceTop places this label above the line at the source end, completing the four
			// positions.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator sourceRoleNameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(sourceRoleNameTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.SourceTop, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			// Being added last, this decorator is the final entry in the list.
			decorators.Add(sourceRoleNameDecorator);
		}
		
		#region Constructor, domain class Id
		/// <summary>
		/// AssociationConnector domain class Id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0x474f082e, 0x95a7, 0x4f49, 0x9c, 0xe0, 0x51, 0xad, 0x01, 0x08, 0xa0, 0x81);

		/// <summary>
		/// AssociationConnector domain class constructor.
		/// </summary>
		protected AssociationConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		#endregion
	}
}
