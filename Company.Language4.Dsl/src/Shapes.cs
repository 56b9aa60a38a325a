using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	#region ClassShape

	/// <summary>
	/// ClassShape shows a class with its name and the compartments of its attributes and operations.
	/// </summary>
	[DslModeling::DomainObjectId("c17d290c-4977-4aac-ade8-fb27f1f69f1e")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.ClassShape.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.ClassShape.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class ClassShape : DslDiagrams::CompartmentShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ClassShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xc17d290c, 0x4977, 0x4aac, 0xad, 0xe8, 0xfb, 0x27, 0xf1, 0xf6, 0x9f, 0x1e);

		/// <summary>
		/// Initializes a new instance of <see cref="ClassShape"/>.
		/// </summary>
		public ClassShape(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ClassShape"/>.
		/// </summary>
		public ClassShape(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Shape layout

		/// <summary>
		/// One list per shape type, shared by every ClassShape. Each shape class declares its own
		/// static field, so the ClassShape list never mixes with the lists of other shapes.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators;

		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			// The list is built on the first read only. It holds what InitializeDecorators added
			// for the instance that triggered the build, and every later instance reuses it
			// unchanged.
			get
			{
				if (decorators == null)
				{
					// CreateDecorators is reached only while the field is null, so
					// InitializeDecorators runs once per type rather than once per shape.
					decorators = this.CreateDecorators();
				}
				return decorators;
			}
		}

		/// <summary>
		/// Adds the name decorator, bound to the class name.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields, global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators)
		{
			// The base call comes first, so any decorators the base adds stay ahead of the name
			// decorator in the list.
			base.InitializeDecorators(shapeFields, decorators);
			// The property id must exist on the domain class of the shape's subject, or the text
			// field has nothing to bind to.
			decorators.Add(Language4ShapeHelper.CreateNameDecorator(this.Store, NamedElement.NameDomainPropertyId));
		}

		/// <summary>
		/// Default size of the shape.
		/// </summary>
		public override DslDiagrams::SizeD DefaultSize
		{
			// Width and height are both 1.5 world units, three times the 0.5 of
			// MultipleAssociationShape.
			get { return new DslDiagrams::SizeD(1.5, 1.5); }
		}

		/// <summary>
		/// The compartments: the class's attributes and its operations, listed by name.
		/// </summary>
		public override DslDiagrams::CompartmentMapping[] GetCompartmentMappings()
		{
			// The subject is cast to ModelClass. A shape mapped to any other element type throws
			// InvalidCastException when a compartment is filled. Each compartment name must match
			// a compartment the shape declares, and every entry is labelled by its NamedElement
			// name.
			return new DslDiagrams::CompartmentMapping[]
			{
				new DslDiagrams::ElementListCompartmentMapping("AttributesCompartment", NamedElement.NameDomainPropertyId, subject => ((ModelClass)subject).Attributes.Cast<DslModeling::ModelElement>()),
				new DslDiagrams::ElementListCompartmentMapping("OperationsCompartment", NamedElement.NameDomainPropertyId, subject => ((ModelClass)subject).Operations.Cast<DslModeling::ModelElement>()),
			};
		}
		#endregion
	}
	#endregion

	#region InterfaceShape

	/// <summary>
	/// InterfaceShape shows an interface with its name and the compartment of its operations.
	/// </summary>
	[DslModeling::DomainObjectId("4b8a787a-a1a2-4b03-93d4-5bc89fb6745b")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.InterfaceShape.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.InterfaceShape.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class InterfaceShape : DslDiagrams::CompartmentShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// InterfaceShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x4b8a787a, 0xa1a2, 0x4b03, 0x93, 0xd4, 0x5b, 0xc8, 0x9f, 0xb6, 0x74, 0x5b);

		/// <summary>
		/// Initializes a new instance of <see cref="InterfaceShape"/>.
		/// </summary>
		public InterfaceShape(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="InterfaceShape"/>.
		/// </summary>
		public InterfaceShape(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Shape layout

		/// <summary>
		/// This static field belongs to InterfaceShape only. It is not shared with ClassShape even
		/// though the code is identical.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators;

		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				// It is built once, on the first read, from the instance that asked first.
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
				}
				return decorators;
			}
		}

		/// <summary>
		/// Adds the name decorator, bound to the interface name.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields, global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators)
		{
			// The base decorators are added before the name decorator.
			base.InitializeDecorators(shapeFields, decorators);
			decorators.Add(Language4ShapeHelper.CreateNameDecorator(this.Store, NamedElement.NameDomainPropertyId));
		}

		/// <summary>
		/// The compartment of the interface's operations, listed by name.
		/// </summary>
		public override DslDiagrams::CompartmentMapping[] GetCompartmentMappings()
		{
			// Interfaces have only an operations compartment. The subject must be a
			// ModelInterface, or the cast throws when the compartment is filled.
			return new DslDiagrams::CompartmentMapping[]
			{
				new DslDiagrams::ElementListCompartmentMapping("OperationsCompartment", NamedElement.NameDomainPropertyId, subject => ((ModelInterface)subject).Operations.Cast<DslModeling::ModelElement>()),
			};
		}
		#endregion
	}
	#endregion

	#region CommentBoxShape

	/// <summary>
	/// CommentBoxShape shows the text of a comment.
	/// </summary>
	[DslModeling::DomainObjectId("e7c39105-f02a-472d-bac1-6d4c92369069")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.CommentBoxShape.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.CommentBoxShape.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class CommentBoxShape : DslDiagrams::NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// CommentBoxShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xe7c39105, 0xf02a, 0x472d, 0xba, 0xc1, 0x6d, 0x4c, 0x92, 0x36, 0x90, 0x69);

		/// <summary>
		/// Initializes a new instance of <see cref="CommentBoxShape"/>.
		/// </summary>
		public CommentBoxShape(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentBoxShape"/>.
		/// </summary>
		public CommentBoxShape(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Shape layout

		/// <summary>
		/// This list is shared by all CommentBoxShape instances and is separate from the lists of
		/// the other shapes.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators;

		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				// It is built once, on the first read.
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
				}
				return decorators;
			}
		}

		/// <summary>
		/// Adds the comment decorator, bound to the comment's text.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields, global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators)
		{
			// The base decorators go first, ahead of the comment decorator.
			base.InitializeDecorators(shapeFields, decorators);
			// This shape uses its own "Comment" field instead of the shared name decorator,
			// because it shows Comment.Text rather than a name.
			DslDiagrams::TextField commentField = new DslDiagrams::TextField("Comment");
			commentField.AssociateValueWith(this.Store, Comment.TextDomainPropertyId);
			// The comment text is centred in the box with no offset.
			decorators.Add(new DslDiagrams::ShapeDecorator(commentField, DslDiagrams::ShapeDecoratorPosition.Center, DslDiagrams::PointD.Empty));
		}
		#endregion
	}
	#endregion

	#region MultipleAssociationShape

	/// <summary>
	/// MultipleAssociationShape shows a multiple association as an image (a blank placeholder) with its name.
	/// </summary>
	[DslModeling::DomainObjectId("e3f00b64-3af8-46f4-942f-ee37a6a6d76d")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.Language4.MultipleAssociationShape.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.Language4.MultipleAssociationShape.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	public class MultipleAssociationShape : DslDiagrams::ImageShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// MultipleAssociationShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xe3f00b64, 0x3af8, 0x46f4, 0x94, 0x2f, 0xee, 0x37, 0xa6, 0xa6, 0xd7, 0x6d);

		/// <summary>
		/// Initializes a new instance of <see cref="MultipleAssociationShape"/>.
		/// </summary>
		public MultipleAssociationShape(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="MultipleAssociationShape"/>.
		/// </summary>
		public MultipleAssociationShape(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Shape layout

		/// <summary>
		/// This list is shared by all MultipleAssociationShape instances only.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators;

		/// <summary>
		/// Decorators declared on this shape type. Decorators are shared among all instances.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				// It is built once, on the first read.
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
				}
				return decorators;
			}
		}

		/// <summary>
		/// Adds the name decorator, bound to the multiple association's name.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields, global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators)
		{
			// The base decorators stay ahead of the name decorator.
			base.InitializeDecorators(shapeFields, decorators);
			decorators.Add(Language4ShapeHelper.CreateNameDecorator(this.Store, NamedElement.NameDomainPropertyId));
		}

		/// <summary>
		/// Default size of the shape.
		/// </summary>
		public override DslDiagrams::SizeD DefaultSize
		{
			// 0.5 by 0.5 world units keeps the image small next to the 1.5 by 1.5 class shape.
			get { return new DslDiagrams::SizeD(0.5, 0.5); }
		}
		#endregion
	}
	#endregion

	/// <summary>
	/// Builds the decorators the shapes share.
	/// </summary>
	internal static class Language4ShapeHelper
	{
		/// <summary>
		/// A "Name" text decorator at the top of the shape, bound to the given property of the subject.
		/// </summary>
		internal static DslDiagrams::Decorator CreateNameDecorator(DslModeling::Store store, global::System.Guid domainPropertyId)
		{
			// Every shape that calls this helper gets a text field named "Name".
			DslDiagrams::TextField nameField = new DslDiagrams::TextField("Name");
			// This lets the name field receive focus by default on the shapes that use it.
			nameField.DefaultFocusable = true;
			// The field's text follows the given domain property of the shape's subject, so edits
			// and model changes stay in step.
			nameField.AssociateValueWith(store, domainPropertyId);
			// The decorator sits inside the shape at the top centre, with no extra offset.
			return new DslDiagrams::ShapeDecorator(nameField, DslDiagrams::ShapeDecoratorPosition.InnerTopCenter, DslDiagrams::PointD.Empty);
		}
	}
}
