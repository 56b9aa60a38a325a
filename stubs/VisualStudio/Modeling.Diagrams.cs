// Stand-in for Visual Studio's Modeling SDK, namespace Microsoft.VisualStudio.Modeling.Diagrams.
// Written from the calls that Language4 makes; it is not Microsoft's code. Diagrams, shapes,
// compartments, decorators and connectors are store elements tied to their subjects; fix-up,
// connect actions and diagram serialization work for real. Drawing is plain.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	#region Domain model

	/// <summary>
	/// The domain model of diagrams: presentation elements, shapes, and their relationships.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0002")]
	[DependsOnDomainModel(typeof(CoreDomainModel))]
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0002");

		public CoreDesignSurfaceDomainModel(Store store)
			: base(store, DomainModelId)
		{
		}

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new[]
			{
				typeof(PresentationElement), typeof(ShapeElement), typeof(NodeShape), typeof(CompartmentShape), typeof(Compartment),
				typeof(ElementListCompartment), typeof(ImageShape), typeof(Diagram), typeof(LinkShape), typeof(BinaryLinkShape),
				typeof(PresentationViewsSubject), typeof(ParentShapeContainsNestedChildShapes),
			};
		}

		protected override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			return new[]
			{
				new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Subject", PresentationViewsSubject.SubjectDomainRoleId),
				new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Presentation", PresentationViewsSubject.PresentationDomainRoleId),
				new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "ParentShape", ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId),
				new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "NestedChildShape", ParentShapeContainsNestedChildShapes.NestedChildShapeDomainRoleId),
			};
		}
	}

	/// <summary>
	/// Links a presentation element (shape, connector, diagram) to the model element it shows.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0101")]
	public sealed class PresentationViewsSubject : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0101");
		public static readonly Guid SubjectDomainRoleId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0102");
		public static readonly Guid PresentationDomainRoleId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0103");

		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany)]
		public ModelElement Subject { get { return DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId); } }

		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		public PresentationElement Presentation { get { return (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId); } }

		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			return ModelElement.GetRoleCollection<LinkedElementCollection<PresentationElement>, PresentationElement>(element, SubjectDomainRoleId);
		}

		public static ModelElement GetSubject(PresentationElement element)
		{
			return DomainRoleInfo.GetLinkedElement(element, PresentationDomainRoleId);
		}
	}

	/// <summary>
	/// Embeds a shape in its parent shape (a diagram holds its shapes and connectors this way).
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0104")]
	[DomainRelationship(IsEmbedding = true)]
	public sealed class ParentShapeContainsNestedChildShapes : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0104");
		public static readonly Guid ParentShapeDomainRoleId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0105");
		public static readonly Guid NestedChildShapeDomainRoleId = new Guid("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0106");

		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		public ShapeElement ParentShape { get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId); } }

		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		public ShapeElement NestedChildShape { get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapeDomainRoleId); } }
	}

	/// <summary>
	/// The copy closure of the design surface: shapes are not copied with their subjects.
	/// </summary>
	public class CoreDesignSurfaceCopyClosure : IElementVisitorFilter
	{
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return domainRelationshipInfo.Id == PresentationViewsSubject.DomainClassId ? VisitorFilterResult.Never : VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>
	/// The delete closure of the design surface: deleting a subject deletes its presentation.
	/// </summary>
	public class CoreDesignSurfaceDeleteClosure : CoreDeleteClosure
	{
	}

	#endregion

	#region Geometry and styles

	[Serializable]
	public struct PointD
	{
		public static readonly PointD Empty = new PointD(0, 0);

		public PointD(double x, double y)
			: this()
		{
			this.X = x;
			this.Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
	}

	[Serializable]
	public struct SizeD
	{
		public SizeD(double width, double height)
			: this()
		{
			this.Width = width;
			this.Height = height;
		}

		public double Width { get; set; }
		public double Height { get; set; }
	}

	[Serializable]
	public struct RectangleD
	{
		public RectangleD(double x, double y, double width, double height)
			: this()
		{
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
		}

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public PointD Center { get { return new PointD(this.X + this.Width / 2, this.Y + this.Height / 2); } }

		public bool Contains(PointD point)
		{
			return point.X >= this.X && point.X <= this.X + this.Width && point.Y >= this.Y && point.Y <= this.Y + this.Height;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", this.X, this.Y, this.Width, this.Height);
		}

		public static bool TryParse(string text, out RectangleD rectangle)
		{
			rectangle = new RectangleD();
			string[] parts = (text ?? string.Empty).Split(',');
			double[] values = new double[4];
			if (parts.Length != 4) return false;
			for (int i = 0; i < 4; i++)
			{
				if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return false;
			}
			rectangle = new RectangleD(values[0], values[1], values[2], values[3]);
			return true;
		}
	}

	public sealed class StyleSetResourceId
	{
		public StyleSetResourceId(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }
	}

	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId("ConnectionLine");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId("ConnectionLineDecorator");
	}

	public static class DiagramBrushes
	{
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId("ConnectionLineDecorator");
	}

	public class PenSettings
	{
		public PenSettings()
		{
			this.Color = Color.Black;
			this.Width = 0.01f;
		}

		public Color Color { get; set; }
		public float Width { get; set; }
		public DashStyle DashStyle { get; set; }
	}

	public class BrushSettings
	{
		public Color Color { get; set; }
	}

	/// <summary>
	/// Pens and brushes of a shape class.
	/// </summary>
	public class StyleSet
	{
		private readonly Dictionary<string, PenSettings> pens = new Dictionary<string, PenSettings>();

		public void OverridePen(StyleSetResourceId id, PenSettings settings)
		{
			this.pens[id.Name] = new PenSettings { Color = settings.Color, Width = settings.Width, DashStyle = settings.DashStyle };
		}

		public void OverrideBrush(StyleSetResourceId id, BrushSettings settings)
		{
			// The plain drawing fills every shape alike.
		}

		public PenSettings GetPenSettings(StyleSetResourceId id)
		{
			PenSettings settings;
			return this.pens.TryGetValue(id.Name, out settings) ? settings : new PenSettings();
		}
	}

	public static class ImageHelper
	{
		public static Image GetImage(object imageObject)
		{
			return imageObject as Image;
		}
	}

	#endregion

	#region Shape fields and decorators

	public class ShapeField
	{
		public ShapeField(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }
	}

	public sealed class AnchoringBehavior
	{
		public int MinimumHeightInLines { get; set; }
		public int MinimumWidthInCharacters { get; set; }
	}

	/// <summary>
	/// A text on a shape; bound to a domain property of the shape's subject, it shows that property's value.
	/// </summary>
	public class TextField : ShapeField
	{
		private DomainPropertyInfo associatedProperty;

		public TextField(string name)
			: base(name)
		{
			this.AnchoringBehavior = new AnchoringBehavior();
			this.DefaultText = string.Empty;
		}

		public string DefaultText { get; set; }
		public bool DefaultFocusable { get; set; }
		public bool DefaultAutoSize { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public AnchoringBehavior AnchoringBehavior { get; private set; }

		public void AssociateValueWith(Store store, Guid domainPropertyId)
		{
			this.associatedProperty = store.DomainDataDirectory.GetDomainProperty(domainPropertyId);
		}

		public string GetDisplayText(ShapeElement shape)
		{
			ModelElement subject = shape.ModelElement;
			if (this.associatedProperty == null || subject == null)
			{
				return this.DefaultText;
			}
			object value = this.associatedProperty.GetValue(subject);
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}

	public abstract class Decorator
	{
		protected Decorator(ShapeField field)
		{
			this.Field = field;
		}

		public ShapeField Field { get; private set; }
		public virtual bool RequiresHost { get { return false; } }

		public virtual void ConfigureHostShape(ShapeElement hostShape)
		{
		}
	}

	public enum ConnectorDecoratorPosition { SourceTop, SourceBottom, TargetTop, TargetBottom }

	public class ConnectorDecorator : Decorator
	{
		/// <summary>
		/// The position and offset are ignored in this stub, so connector texts are drawn together
		/// at the middle of the line. In the Modeling SDK these arguments place the decorator
		/// relative to the connector's source or target end.
		/// </summary>
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset)
			: base(field)
		{
		}
	}

	public enum ShapeDecoratorPosition { InnerTopCenter, Center }

	public class ShapeDecorator : Decorator
	{
		/// <summary>
		/// The position and offset are ignored in this stub; the plain drawing stacks decorator
		/// texts from the shape's top-left corner. In the Modeling SDK these arguments place the
		/// decorator inside or around the shape.
		/// </summary>
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset)
			: base(field)
		{
		}
	}

	/// <summary>
	/// The end marks a connector draws.
	/// </summary>
	public sealed class LinkDecorator
	{
		public static readonly LinkDecorator DecoratorEmptyArrow = new LinkDecorator();
		public static readonly LinkDecorator DecoratorHollowArrow = new LinkDecorator();
		public static readonly LinkDecorator DecoratorEmptyDiamond = new LinkDecorator();
		public static readonly LinkDecorator DecoratorFilledDiamond = new LinkDecorator();

		private LinkDecorator()
		{
		}
	}

	#endregion

	#region Presentation elements and shapes

	/// <summary>
	/// An element that shows a model element (its subject).
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0010")]
	public abstract class PresentationElement : ModelElement
	{
		protected PresentationElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public ModelElement ModelElement
		{
			get { return PresentationViewsSubject.GetSubject(this); }
			set { DomainRoleInfo.SetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId, value); }
		}
	}

	/// <summary>
	/// A presentation element drawn on a diagram, nested in a parent shape.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0011")]
	public abstract class ShapeElement : PresentationElement
	{
		private RectangleD absoluteBounds;

		protected ShapeElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			this.absoluteBounds = new RectangleD(0, 0, this.DefaultSize.Width, this.DefaultSize.Height);
			this.InitializeInstanceResources();
			this.OnInitialize();
		}

		public ShapeElement ParentShape
		{
			get { return (ShapeElement)DomainRoleInfo.GetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapeDomainRoleId); }
		}

		public LinkedElementCollection<ShapeElement> NestedChildShapes
		{
			get { return GetRoleCollection<LinkedElementCollection<ShapeElement>, ShapeElement>(ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId); }
		}

		public Diagram Diagram
		{
			get
			{
				ShapeElement shape = this;
				while (shape != null && !(shape is Diagram)) shape = shape.ParentShape;
				return (Diagram)shape;
			}
		}

		public virtual SizeD DefaultSize { get { return new SizeD(1.5, 1); } }

		/// <summary>
		/// In this stub the bounds live in a plain field, and undo restores them through a callback
		/// recorded on the store. In the Modeling SDK, AbsoluteBounds is a domain property of the
		/// shape, so property rules and change events see the change; here none of them fire.
		/// </summary>
		public RectangleD AbsoluteBounds
		{
			get { return this.absoluteBounds; }
			set
			{
				RectangleD old = this.absoluteBounds;
				this.absoluteBounds = value;
				this.Store.Record(() => this.absoluteBounds = old);
			}
		}

		/// <summary>
		/// Asks the views that show the shape to draw it again.
		/// </summary>
		public void Invalidate()
		{
			Diagram diagram = this.Diagram;
			if (diagram != null) diagram.OnInvalidated();
		}

		public static Decorator FindDecorator(IList<Decorator> decorators, string decoratorName)
		{
			return decorators == null ? null : decorators.FirstOrDefault(d => d.Field.Name == decoratorName);
		}

		/// <summary>
		/// Each read builds a fresh StyleSet by running InitializeResources again. Changes made to
		/// a returned StyleSet are therefore lost on the next read. The Modeling SDK instead keeps
		/// one class style set for each shape class.
		/// </summary>
		protected virtual StyleSet ClassStyleSet { get { return this.CreateClassStyleSet(); } }

		public StyleSet StyleSet { get { return this.ClassStyleSet; } }

		protected StyleSet CreateClassStyleSet()
		{
			StyleSet styleSet = new StyleSet();
			this.InitializeResources(styleSet);
			return styleSet;
		}

		protected virtual void InitializeResources(StyleSet classStyleSet)
		{
		}

		protected virtual void InitializeInstanceResources()
		{
		}

		/// <summary>
		/// The field list is rebuilt on every read, so each read returns new TextField objects. The
		/// Modeling SDK keeps shape fields once for each shape class; here they are neither shared
		/// nor cached.
		/// </summary>
		public virtual IList<ShapeField> ShapeFields { get { return this.CreateShapeFields(); } }

		protected IList<ShapeField> CreateShapeFields()
		{
			List<ShapeField> fields = new List<ShapeField>();
			this.InitializeShapeFields(fields);
			return fields;
		}

		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
		}

		/// <summary>
		/// The decorators are rebuilt on every read, and each rebuild also rebuilds ShapeFields.
		/// Decorators are therefore never the same instances from one read to the next, unlike the
		/// Modeling SDK, which keeps them for each shape class.
		/// </summary>
		public virtual IList<Decorator> Decorators { get { return this.CreateDecorators(); } }

		protected IList<Decorator> CreateDecorators()
		{
			List<Decorator> decorators = new List<Decorator>();
			this.InitializeDecorators(this.ShapeFields, decorators);
			return decorators;
		}

		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
		}

		public virtual void OnInitialize()
		{
		}

		/// <summary>
		/// The text a decorator of this shape shows.
		/// </summary>
		public string GetDecoratorText(string decoratorName)
		{
			Decorator decorator = FindDecorator(this.Decorators, decoratorName);
			TextField field = decorator == null ? null : decorator.Field as TextField;
			return field == null ? null : field.GetDisplayText(this);
		}
	}

	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0012")]
	public abstract class NodeShape : ShapeElement
	{
		protected NodeShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}

	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0013")]
	public abstract class ImageShape : NodeShape
	{
		protected ImageShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}

	/// <summary>
	/// A node shape with compartments listing elements related to its subject.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0014")]
	public abstract class CompartmentShape : NodeShape
	{
		protected CompartmentShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public virtual CompartmentMapping[] GetCompartmentMappings()
		{
			return new CompartmentMapping[0];
		}

		/// <summary>
		/// Fills every compartment from the subject.
		/// </summary>
		public void InitializeCompartments()
		{
			foreach (CompartmentMapping mapping in this.GetCompartmentMappings())
			{
				mapping.InitializeCompartmentShape(this);
			}
		}

		public ElementListCompartment FindCompartment(string compartmentName)
		{
			return this.NestedChildShapes.OfType<ElementListCompartment>().FirstOrDefault(c => c.Name == compartmentName);
		}
	}

	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0015")]
	public abstract class Compartment : ShapeElement
	{
		protected Compartment(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}

	/// <summary>
	/// A compartment listing elements by a display property.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0016")]
	public class ElementListCompartment : Compartment
	{
		private readonly List<string> itemTexts = new List<string>();

		public ElementListCompartment(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public string Name { get; set; }
		public ReadOnlyCollection<string> ItemTexts { get { return this.itemTexts.AsReadOnly(); } }

		internal void SetItems(IEnumerable<ModelElement> elements, Func<ModelElement, string> text)
		{
			List<string> oldTexts = this.itemTexts.ToList();
			this.itemTexts.Clear();
			this.itemTexts.AddRange(elements.Select(text));
			this.Store.Record(() => { this.itemTexts.Clear(); this.itemTexts.AddRange(oldTexts); });
		}
	}

	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId)
		{
			this.CompartmentId = compartmentId;
		}

		public string CompartmentId { get; private set; }

		public abstract void InitializeCompartmentShape(CompartmentShape parent);
	}

	/// <summary>
	/// Fills a list compartment with the elements a delegate finds from the shape's subject, shown by a domain property.
	/// </summary>
	public class ElementListCompartmentMapping : CompartmentMapping
	{
		private readonly Guid displayPropertyId;
		private readonly Func<ModelElement, IEnumerable<ModelElement>> elementsFromSubject;

		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Func<ModelElement, IEnumerable<ModelElement>> elementsFromSubject)
			: base(compartmentId)
		{
			this.displayPropertyId = displayPropertyId;
			this.elementsFromSubject = elementsFromSubject;
		}

		public override void InitializeCompartmentShape(CompartmentShape parent)
		{
			ElementListCompartment compartment = parent.FindCompartment(this.CompartmentId);
			if (compartment == null)
			{
				compartment = new ElementListCompartment(parent.Partition) { Name = this.CompartmentId };
				parent.NestedChildShapes.Add(compartment);
			}
			ModelElement subject = parent.ModelElement;
			DomainPropertyInfo display = parent.Store.DomainDataDirectory.GetDomainProperty(this.displayPropertyId);
			IEnumerable<ModelElement> elements = subject == null ? Enumerable.Empty<ModelElement>() : this.elementsFromSubject(subject);
			compartment.SetItems(elements, e => Convert.ToString(display.GetValue(e), CultureInfo.CurrentCulture));
			parent.Invalidate();
		}
	}

	public class SwimlaneShape : NodeShape
	{
		protected SwimlaneShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public virtual bool ForwardDragDropToParent { get { return false; } }
	}

	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0017")]
	public abstract class LinkShape : ShapeElement
	{
		protected LinkShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}

	/// <summary>
	/// A connector between two node shapes.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0018")]
	public abstract class BinaryLinkShape : LinkShape
	{
		private NodeShape fromShape;
		private NodeShape toShape;

		protected BinaryLinkShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// The ends are held in fields, and undo goes through a callback recorded on the store. In
		/// the Modeling SDK a connector is tied to its end shapes through domain relationships.
		/// </summary>
		public NodeShape FromShape
		{
			get { return this.fromShape; }
			set { NodeShape old = this.fromShape; this.fromShape = value; this.Store.Record(() => this.fromShape = old); }
		}

		public NodeShape ToShape
		{
			get { return this.toShape; }
			set { NodeShape old = this.toShape; this.toShape = value; this.Store.Record(() => this.toShape = old); }
		}

		protected virtual VGRoutingStyle DefaultRoutingStyle { get { return VGRoutingStyle.VGRouteStraight; } }

		protected void SetDecorators(LinkDecorator decoratorFrom, SizeD fromSize, LinkDecorator decoratorTo, SizeD toSize, bool notifyChange)
		{
			// The plain drawing shows connectors as lines without end marks.
		}

		/// <summary>
		/// Connects the link to its end shapes.
		/// </summary>
		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			this.FromShape = fromShape;
			this.ToShape = toShape;
		}
	}

	#endregion

	#region Diagram

	/// <summary>
	/// The top shape: it holds the shapes and connectors of its subject's elements.
	/// </summary>
	[DomainObjectId("2b4d4a3c-0c0b-4bb4-9d3a-6a1c0c1f0019")]
	public abstract class Diagram : NodeShape
	{
		protected Diagram(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public override SizeD DefaultSize { get { return new SizeD(11, 8.5); } }

		/// <summary>
		/// Raised when a shape of the diagram asks to be drawn again.
		/// </summary>
		public event EventHandler Invalidated;

		internal void OnInvalidated()
		{
			EventHandler handler = this.Invalidated;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Creates the shape or connector of a model element; null when the diagram does not show it.
		/// </summary>
		protected virtual ShapeElement CreateChildShape(ModelElement element)
		{
			return null;
		}

		/// <summary>
		/// Called by the view when the mouse enters it, so that the diagram can pick the active mouse action.
		/// </summary>
		public virtual void OnViewMouseEnter(DiagramPointEventArgs e)
		{
		}

		/// <summary>
		/// Gives a new child element of a shown parent its shape (or connector) on every diagram showing the parent.
		/// </summary>
		public static void FixUpDiagram(ModelElement existingParent, ModelElement newChild)
		{
			if (existingParent == null || newChild == null || newChild.IsDeleted) return;
			foreach (Diagram diagram in PresentationViewsSubject.GetPresentation(existingParent).OfType<Diagram>().ToList())
			{
				diagram.FixUpChild(newChild);
			}
		}

		internal ShapeElement FixUpChild(ModelElement element)
		{
			ShapeElement existing = PresentationViewsSubject.GetPresentation(element).OfType<ShapeElement>().FirstOrDefault(s => s.Diagram == this);
			if (existing != null) return existing;
			ElementLink link = element as ElementLink;
			NodeShape from = null, to = null;
			if (link != null)
			{
				from = this.FindShape(link.GetPlayer(0));
				to = this.FindShape(link.GetPlayer(1));
				if (from == null || to == null) return null;
			}
			ShapeElement shape = this.CreateChildShape(element);
			if (shape == null) return null;
			this.NestedChildShapes.Add(shape);
			shape.ModelElement = element;
			BinaryLinkShape connector = shape as BinaryLinkShape;
			if (connector != null)
			{
				connector.Connect(from, to);
			}
			else
			{
				this.Place(shape);
			}
			CompartmentShape compartmentShape = shape as CompartmentShape;
			if (compartmentShape != null) compartmentShape.InitializeCompartments();
			return shape;
		}

		/// <summary>
		/// The node shape that shows the element on this diagram.
		/// </summary>
		public NodeShape FindShape(ModelElement element)
		{
			return element == null ? null : PresentationViewsSubject.GetPresentation(element).OfType<NodeShape>().FirstOrDefault(s => s.Diagram == this);
		}

		// Puts a new shape in the first free cell of a plain grid.
		private void Place(ShapeElement shape)
		{
			List<RectangleD> taken = this.NestedChildShapes.Where(s => s != shape && !(s is LinkShape)).Select(s => s.AbsoluteBounds).ToList();
			for (int cell = 0; ; cell++)
			{
				// The grid has four columns with a 2.5 step starting at 0.5. For example, cell 5
				// gives column 5 % 4 = 1 and row 5 / 4 = 1, so the bounds are (3, 3). The first
				// cell whose rectangle overlaps no non-connector child is used. The Modeling SDK
				// does not place new shapes on this fixed grid.
				RectangleD bounds = new RectangleD(0.5 + (cell % 4) * 2.5, 0.5 + (cell / 4) * 2.5, shape.DefaultSize.Width, shape.DefaultSize.Height);
				if (!taken.Any(t => t.X < bounds.X + bounds.Width && bounds.X < t.X + t.Width && t.Y < bounds.Y + bounds.Height && bounds.Y < t.Y + t.Height))
				{
					shape.AbsoluteBounds = bounds;
					return;
				}
			}
		}

		/// <summary>
		/// Called when the diagram has been read (or made new): shows every element of its subject that has no shape yet,
		/// and fills the compartments.
		/// </summary>
		public void PostDeserialization(bool loadSucceeded)
		{
			if (!loadSucceeded) return;
			ModelElement subject = this.ModelElement;
			if (subject != null)
			{
				List<ModelElement> elements = new List<ModelElement>();
				new ElementWalker(new CollectingVisitor(elements), new EmbeddingFilter()).DoVisitElement(subject);
				foreach (ModelElement element in elements.Where(e => !(e is ElementLink)))
				{
					this.FixUpChild(element);
				}
				foreach (ElementLink link in elements.SelectMany(e => e.links[0]).Distinct().ToList())
				{
					this.FixUpChild(link);
				}
			}
			foreach (CompartmentShape shape in this.NestedChildShapes.OfType<CompartmentShape>())
			{
				shape.InitializeCompartments();
			}
		}

		private sealed class EmbeddingFilter : IElementVisitorFilter
		{
			public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
			{
				return sourceRoleInfo.IsEmbedding ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
			}

			public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
			{
				return sourceElement != elementLink && targetDomainRole.OppositeDomainRole.IsEmbedding ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
			}
		}

		/// <summary>
		/// Finds the top-most shape under a point.
		/// </summary>
		public void DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo)
		{
			// Only direct, non-connector children are tested, and the last one in the list wins,
			// so nested shapes and connectors are never hit. The Modeling SDK's hit test also
			// finds connectors and nested shapes.
			ShapeElement hit = this.NestedChildShapes.Where(s => !(s is LinkShape) && s.AbsoluteBounds.Contains(point)).LastOrDefault();
			hitTestInfo.HitDiagramItem = new DiagramItem(hit ?? this);
		}
	}

	public class DiagramItem
	{
		public DiagramItem(ShapeElement shape)
		{
			this.Shape = shape;
		}

		public ShapeElement Shape { get; private set; }
	}

	public class DiagramHitTestInfo
	{
		public DiagramHitTestInfo(DiagramClientView view)
		{
		}

		public DiagramItem HitDiagramItem { get; set; }
	}

	public class DiagramPointEventArgs : EventArgs
	{
		/// <summary>
		/// The mouse position is dropped. In the Modeling SDK these arguments expose it as
		/// MousePosition; here only the view is kept.
		/// </summary>
		public DiagramPointEventArgs(DiagramClientView view, PointD mousePosition)
		{
			this.DiagramClientView = view;
		}

		public DiagramClientView DiagramClientView { get; private set; }
	}

	#endregion

	#region Mouse actions and connections

	public abstract class MouseAction
	{
		protected MouseAction(Diagram diagram)
		{
			this.Diagram = diagram;
		}

		public Diagram Diagram { get; private set; }

		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			return currentCursor;
		}
	}

	public class PaintFeedbackArgs
	{
	}

	/// <summary>
	/// Decides whether a connection can go from one shape to another, and makes it.
	/// </summary>
	public abstract class ConnectionType
	{
		public virtual bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return true;
		}

		public virtual bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
		{
			return true;
		}

		public virtual void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
		{
		}
	}

	/// <summary>
	/// The mouse action of a connection tool: a drag from a source shape to a target shape.
	/// </summary>
	public class ConnectAction : MouseAction
	{
		public ConnectAction(Diagram diagram, bool isConnectAction)
			: base(diagram)
		{
		}

		/// <summary>
		/// The shape the drag started on, while there is one.
		/// </summary>
		public ShapeElement MouseDownHitShape { get; private set; }

		protected virtual ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return new ConnectionType[0];
		}

		/// <summary>
		/// Plays the drag from source to target: the first connection type that accepts the pair makes the connection
		/// in a transaction. Returns false, changing nothing, when none accepts it.
		/// </summary>
		public bool DoConnect(ShapeElement sourceShape, ShapeElement targetShape)
		{
			this.MouseDownHitShape = sourceShape;
			try
			{
				foreach (ConnectionType connectionType in this.GetConnectionTypes(sourceShape, targetShape))
				{
					string warning = string.Empty;
					if (connectionType.IsValidSourceAndTarget(sourceShape, targetShape) && connectionType.CanCreateConnection(sourceShape, targetShape, ref warning))
					{
						using (Transaction transaction = this.Diagram.Store.TransactionManager.BeginTransaction("Connect"))
						{
							connectionType.CreateConnection(sourceShape, targetShape, new PaintFeedbackArgs());
							transaction.Commit();
						}
						return true;
					}
				}
				return false;
			}
			finally
			{
				this.MouseDownHitShape = null;
			}
		}
	}

	#endregion

	#region Views

	/// <summary>
	/// A window on a diagram, with the toolbox selection that decides the mouse action.
	/// </summary>
	public class DiagramView : UserControl
	{
		public DiagramView()
		{
			this.DiagramClientView = new DiagramClientView(this) { Dock = DockStyle.Fill };
			this.Controls.Add(this.DiagramClientView);
		}

		public DiagramClientView DiagramClientView { get; private set; }

		public Diagram Diagram
		{
			get { return this.DiagramClientView.Diagram; }
			set { this.DiagramClientView.Diagram = value; }
		}

		/// <summary>
		/// The filter strings of the toolbox item the user has selected (none when the pointer is selected).
		/// </summary>
		public ICollection<string> SelectedToolboxItemFilterStrings { get; set; }

		public bool SelectedToolboxItemSupportsFilterString(string filterString)
		{
			// The answer comes only from the settable filter-string list, so the host must set it
			// itself to mimic a toolbox choice. The Modeling SDK's DiagramView asks the toolbox
			// service for the selected item instead.
			return this.SelectedToolboxItemFilterStrings != null && this.SelectedToolboxItemFilterStrings.Contains(filterString);
		}
	}

	/// <summary>
	/// Draws a diagram plainly: boxes with their decorator texts and compartments, lines for connectors.
	/// </summary>
	public class DiagramClientView : Control
	{
		private const float Scale = 72f;
		private Diagram diagram;

		public DiagramClientView(DiagramView diagramView)
		{
			this.DiagramView = diagramView;
			this.BackColor = Color.White;
			this.DoubleBuffered = true;
		}

		public DiagramView DiagramView { get; private set; }
		public MouseAction ActiveMouseAction { get; set; }

		public Diagram Diagram
		{
			get { return this.diagram; }
			set
			{
				if (this.diagram != null) this.diagram.Invalidated -= this.OnDiagramInvalidated;
				this.diagram = value;
				if (this.diagram != null) this.diagram.Invalidated += this.OnDiagramInvalidated;
				this.Invalidate();
			}
		}

		private void OnDiagramInvalidated(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// The point passed is always PointD.Empty, not where the mouse entered. Diagrams that
			// read the position on mouse enter therefore always see the origin, unlike in the
			// Modeling SDK.
			if (this.diagram != null) this.diagram.OnViewMouseEnter(new DiagramPointEventArgs(this, PointD.Empty));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.diagram == null || this.diagram.IsDeleted) return;
			Graphics g = e.Graphics;
			using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
			{
				foreach (BinaryLinkShape link in this.diagram.NestedChildShapes.OfType<BinaryLinkShape>())
				{
					if (link.FromShape == null || link.ToShape == null) continue;
					PointF from = ToPixels(link.FromShape.AbsoluteBounds.Center), to = ToPixels(link.ToShape.AbsoluteBounds.Center);
					using (Pen pen = new Pen(link.StyleSet.GetPenSettings(DiagramPens.ConnectionLine).Color))
					{
						g.DrawLine(pen, from, to);
					}
					string texts = string.Join(" ", link.Decorators.Select(d => (d.Field as TextField) == null ? null : ((TextField)d.Field).GetDisplayText(link)).Where(t => !string.IsNullOrEmpty(t)).ToArray());
					g.DrawString(texts, font, Brushes.Gray, (from.X + to.X) / 2, (from.Y + to.Y) / 2);
				}
				foreach (ShapeElement shape in this.diagram.NestedChildShapes.Where(s => !(s is LinkShape)))
				{
					RectangleD b = shape.AbsoluteBounds;
					RectangleF r = new RectangleF(ToPixels(new PointD(b.X, b.Y)), new SizeF((float)b.Width * Scale, (float)b.Height * Scale));
					g.FillRectangle(Brushes.AliceBlue, r);
					g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
					List<string> lines = shape.Decorators.Select(d => (d.Field as TextField) == null ? null : ((TextField)d.Field).GetDisplayText(shape)).Where(t => !string.IsNullOrEmpty(t)).ToList();
					foreach (ElementListCompartment compartment in shape.NestedChildShapes.OfType<ElementListCompartment>())
					{
						float y = r.Y + (lines.Count + 0.2f) * font.GetHeight(g);
						g.DrawLine(Pens.Gray, r.X, y, r.Right, y);
						lines.Add(string.Empty);
						lines.AddRange(compartment.ItemTexts);
					}
					g.DrawString(string.Join(Environment.NewLine, lines.ToArray()), font, Brushes.Black, r);
				}
			}
		}

		private static PointF ToPixels(PointD point)
		{
			return new PointF((float)point.X * Scale, (float)point.Y * Scale);
		}
	}

	#endregion

	#region Serialization

	/// <summary>
	/// The serializers of the design surface's own domain classes.
	/// </summary>
	public sealed class CoreDesignSurfaceSerializationBehavior : DomainXmlSerializationBehavior
	{
		public static readonly CoreDesignSurfaceSerializationBehavior Instance = new CoreDesignSurfaceSerializationBehavior();

		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get { return Array.AsReadOnly(new[] { new DomainXmlSerializerDirectoryEntry(PresentationViewsSubject.DomainClassId, typeof(PresentationViewsSubjectSerializer)) }); }
		}

		public override ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			get { return Array.AsReadOnly(new DomainXmlSerializerNamespaceEntry[0]); }
		}
	}

	/// <summary>
	/// Turns the subject of a shape into a moniker (the subject's qualified name) and back.
	/// </summary>
	public class PresentationViewsSubjectSerializer : DomainRelationshipXmlSerializer
	{
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			return new Moniker(new MonikerKey(monikerString, PresentationViewsSubject.DomainClassId, domainClassId, store), store);
		}
	}

	/// <summary>
	/// Reads and writes what every shape has: its bounds, its subject (as a moniker) and its nested shapes.
	/// </summary>
	public abstract class ShapeElementSerializer : DomainClassXmlSerializer
	{
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			RectangleD bounds;
			if (RectangleD.TryParse(reader.GetAttribute("absoluteBounds"), out bounds))
			{
				((ShapeElement)element).AbsoluteBounds = bounds;
			}
		}

		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			ShapeElement shape = (ShapeElement)element;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				if (reader.LocalName == "nestedChildShapes")
				{
					this.ReadNestedChildShapes(serializationContext, shape, reader);
					continue;
				}
				if (!this.ReadOtherElement(serializationContext, shape, reader))
				{
					Moniker subject = TryReadMoniker(serializationContext, reader, shape, PresentationViewsSubject.DomainClassId);
					if (subject == null) return;
					new PresentationViewsSubject(shape.Partition, new[] { new RoleAssignment(PresentationViewsSubject.SubjectDomainRoleId, subject), new RoleAssignment(PresentationViewsSubject.PresentationDomainRoleId, shape) }, null);
					SerializationUtilities.Skip(reader);
				}
			}
		}

		internal virtual bool ReadOtherElement(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			return false;
		}

		// Reads a moniker element of any class with a serializer in the directory.
		internal static Moniker TryReadMoniker(SerializationContext serializationContext, XmlReader reader, ModelElement source, Guid relationshipId)
		{
			foreach (DomainClassXmlSerializer serializer in serializationContext.Directory.Serializers.Where(s => s.MonikerTagName == reader.LocalName))
			{
				Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, source, relationshipId, source.Partition);
				if (moniker != null) return moniker;
			}
			return null;
		}

		private void ReadNestedChildShapes(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ShapeElement child = null;
				foreach (DomainClassXmlSerializer serializer in serializationContext.Directory.Serializers.Where(s => s.XmlTagName == reader.LocalName))
				{
					child = serializer.TryCreateInstance(serializationContext, reader, shape.Partition) as ShapeElement;
					if (child != null) break;
				}
				if (child == null)
				{
					serializationContext.Result.AddMessage(new SerializationMessage(SerializationMessageKind.Warning, "Unexpected shape element " + reader.LocalName + ".", serializationContext.Location, LineOf(reader), ColumnOf(reader)));
					SerializationUtilities.Skip(reader);
					continue;
				}
				shape.NestedChildShapes.Add(child);
				serializationContext.Directory.GetSerializer(child.GetDomainClass().Id).Read(serializationContext, child, reader);
			}
			SerializationUtilities.Skip(reader);
		}

		internal static int LineOf(XmlReader reader)
		{
			IXmlLineInfo info = reader as IXmlLineInfo;
			return info == null ? 0 : info.LineNumber;
		}

		internal static int ColumnOf(XmlReader reader)
		{
			IXmlLineInfo info = reader as IXmlLineInfo;
			return info == null ? 0 : info.LinePosition;
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			writer.WriteAttributeString("absoluteBounds", ((ShapeElement)element).AbsoluteBounds.ToString());
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			ShapeElement shape = (ShapeElement)element;
			ModelElement subject = shape.ModelElement;
			if (subject != null)
			{
				DomainRelationshipXmlSerializer relSerializer = (DomainRelationshipXmlSerializer)serializationContext.Directory.GetSerializer(PresentationViewsSubject.DomainClassId);
				serializationContext.Directory.GetSerializer(subject.GetDomainClass().Id).WriteMoniker(serializationContext, subject, writer, shape, relSerializer);
			}
			this.WriteOtherElements(serializationContext, shape, writer);
			List<ShapeElement> children = shape.NestedChildShapes.Where(c => !(c is Compartment)).ToList();
			if (children.Count > 0)
			{
				writer.WriteStartElement("nestedChildShapes");
				foreach (ShapeElement child in children)
				{
					serializationContext.Directory.GetSerializer(child.GetDomainClass().Id).Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
		}

		internal virtual void WriteOtherElements(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer)
		{
		}
	}

	public abstract class NodeShapeSerializer : ShapeElementSerializer
	{
	}

	public abstract class CompartmentShapeSerializer : NodeShapeSerializer
	{
	}

	public abstract class ImageShapeSerializer : NodeShapeSerializer
	{
	}

	public abstract class DiagramSerializer : NodeShapeSerializer
	{
	}

	/// <summary>
	/// Adds the connector's ends, written as monikers of their shapes in a "nodes" element.
	/// </summary>
	public abstract class BinaryLinkShapeSerializer : ShapeElementSerializer
	{
		internal override bool ReadOtherElement(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			if (reader.LocalName != "nodes") return false;
			BinaryLinkShape link = (BinaryLinkShape)shape;
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return true;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			for (int end = 0; !serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element; end++)
			{
				Moniker moniker = TryReadMoniker(serializationContext, reader, link, Guid.Empty);
				if (moniker != null && end < 2)
				{
					bool isFrom = end == 0;
					moniker.Await(link, node => { if (isFrom) link.FromShape = (NodeShape)node; else link.ToShape = (NodeShape)node; });
				}
				SerializationUtilities.Skip(reader);
			}
			SerializationUtilities.Skip(reader);
			return true;
		}

		internal override void WriteOtherElements(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer)
		{
			BinaryLinkShape link = (BinaryLinkShape)shape;
			if (link.FromShape == null || link.ToShape == null) return;
			writer.WriteStartElement("nodes");
			foreach (NodeShape node in new[] { link.FromShape, link.ToShape })
			{
				serializationContext.Directory.GetSerializer(node.GetDomainClass().Id).WriteMoniker(serializationContext, node, writer, link, (DomainRelationshipXmlSerializer)serializationContext.Directory.GetSerializer(PresentationViewsSubject.DomainClassId));
			}
			writer.WriteEndElement();
		}
	}

	#endregion
}
