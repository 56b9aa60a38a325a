/*
 * Exercises the connection builders, diagram fix-up and connection tools on one small model built
 * in the constructor: a root M with classes A and B, interface I, multiple association Deal and a
 * comment, all on a Language4Diagram. Diagram rules are enabled on the store before anything is
 * created, so shapes and connectors are checked straight after each committed change. Every model
 * change goes through Change, one committed transaction per call. Builders are tested by the link
 * type Connect makes and by the pairs CanAcceptSourceAndTarget refuses; tools are tested by the
 * ConnectAction each toolbox filter selects.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;

namespace Company.Language4.Tests
{
	/// <summary>
	/// Jobs 2, 5 and 6: connection builders, diagram upkeep and the diagram's connection tools, on a model of two
	/// classes, an interface, a comment and a multiple association shown on a diagram with its rules on.
	/// </summary>
	public class DiagramTests
	{
		/// <summary>
		/// xUnit constructs the class anew for each test, so each test gets its own store and
		/// freshly built model.
		/// </summary>
		private readonly Store store = TestModels.NewStore();
		private readonly Language4Diagram diagram;
		private readonly ModelRoot root;
		private readonly ModelClass a;
		private readonly ModelClass b;
		private readonly ModelInterface i;
		private readonly Comment comment;
		private readonly MultipleAssociation deal;

		public DiagramTests()
		{
			// Enabled before the model is built, so fix-up gives each element added in the
			// constructor a shape; the fix-up test relies on those five shapes without changing
			// anything first.
			Language4DomainModel.EnableDiagramRules(this.store);
			using (Transaction t = this.store.TransactionManager.BeginTransaction())
			{
				this.root = new ModelRoot(this.store) { Name = "M" };
				this.diagram = new Language4Diagram(this.store);
				this.diagram.ModelElement = this.root;
				this.a = new ModelClass(this.store) { Name = "A" };
				this.b = new ModelClass(this.store) { Name = "B" };
				this.i = new ModelInterface(this.store) { Name = "I" };
				this.deal = new MultipleAssociation(this.store) { Name = "Deal" };
				this.comment = new Comment(this.store) { Text = "note" };
				this.root.Types.Add(this.a);
				this.root.Types.Add(this.b);
				this.root.Types.Add(this.i);
				this.root.Types.Add(this.deal);
				this.root.Comments.Add(this.comment);
				t.Commit();
			}
		}

		/// <summary>
		/// Runs a change in one committed transaction; if the change throws, Commit is skipped,
		/// disposing the uncommitted transaction rolls it back, and the exception reaches the
		/// caller, which the InvalidOperationException check relies on.
		/// </summary>
		private void Change(Action change)
		{
			using (Transaction t = this.store.TransactionManager.BeginTransaction())
			{
				change();
				t.Commit();
			}
		}

		/// <summary>
		/// Single() throws unless the element has exactly one presentation of type T, so each
		/// lookup also checks that fix-up made one such shape and no duplicate.
		/// </summary>
		private T Shape<T>(ModelElement element) where T : ShapeElement
		{
			return PresentationViewsSubject.GetPresentation(element).OfType<T>().Single();
		}

		[Fact]
		public void ConnectionBuildersMakeTheirLinks()
		{
			ElementLink[] links = null;
			this.Change(() => links = new[]
			{
				UnidirectionalAssociationBuilder.Connect(this.a, this.b),
				BidirectionalAssociationBuilder.Connect(this.a, this.b),
				AggregationBuilder.Connect(this.a, this.b),
				CompositionBuilder.Connect(this.a, this.b),
				GeneralizationBuilder.Connect(this.a, this.b),
				GeneralizationBuilder.Connect(this.i, this.a),
				MultipleAssociationRoleBuilder.Connect(this.deal, this.a),
				AssociationClassRelationshipBuilder.Connect(this.deal, this.b),
				CommentReferencesSubjectsBuilder.Connect(this.comment, this.i),
			});
			Assert.Equal(new[] { typeof(UnidirectionalAssociation), typeof(BidirectionalAssociation), typeof(Aggregation), typeof(Composition), typeof(Generalization), typeof(Implementation), typeof(MultipleAssociationRole), typeof(AssociationClassRelationship), typeof(CommentReferencesSubjects) }, links.Select(l => l.GetType()).ToArray());
			Assert.Same(this.a, this.b.Superclass);
			Assert.Same(this.i, this.a.Implements.Single());
			Assert.Same(this.i, this.comment.Subjects.Single());
		}

		[Fact]
		public void BuildersRefuseWhatTheirRulesForbid()
		{
			// Makes the links that the refusals below collide with; C is added afterwards with no
			// links of its own.
			this.Change(() =>
			{
				GeneralizationBuilder.Connect(this.a, this.b);
				GeneralizationBuilder.Connect(this.i, this.a);
				MultipleAssociationRoleBuilder.Connect(this.deal, this.a);
				AssociationClassRelationshipBuilder.Connect(this.deal, this.b);
				CommentReferencesSubjectsBuilder.Connect(this.comment, this.a);
			});
			ModelClass c = null;
			this.Change(() => { c = new ModelClass(this.store) { Name = "C" }; this.root.Types.Add(c); });
			// B already has A as its superclass, so C cannot become a second one.
			Assert.False(GeneralizationBuilder.CanAcceptSourceAndTarget(c, this.b), "a class has one superclass");
			Assert.False(GeneralizationBuilder.CanAcceptSourceAndTarget(this.i, this.a), "no second implementation");
			// Reversed ends: a class as source and an interface as target is refused.
			Assert.False(GeneralizationBuilder.CanAcceptSourceAndTarget(this.a, this.i), "a class generalizes classes only");
			Assert.False(MultipleAssociationRoleBuilder.CanAcceptSourceAndTarget(this.deal, this.a), "no second role to the same class");
			Assert.False(AssociationClassRelationshipBuilder.CanAcceptSourceAndTarget(this.deal, c), "one association class");
			Assert.False(CommentReferencesSubjectsBuilder.CanAcceptSourceAndTarget(this.comment, this.a), "no second reference");
			Assert.False(UnidirectionalAssociationBuilder.CanAcceptSourceAndTarget(this.i, this.a), "associations join classes");
			Assert.False(CompositionBuilder.CanAcceptSource(this.comment));
			Assert.False(AggregationBuilder.CanAcceptTarget(this.deal));
			// A null end throws rather than giving false.
			Assert.Throws<ArgumentNullException>(() => BidirectionalAssociationBuilder.CanAcceptSourceAndTarget(null, this.a));
			// Connect on a forbidden pair throws instead of returning quietly; Change rolls the
			// transaction back and lets the exception out.
			Assert.Throws<InvalidOperationException>(() => this.Change(() => CommentReferencesSubjectsBuilder.Connect(this.comment, this.a)));
		}

		[Fact]
		public void FixUpGivesElementsShapesAndLinksConnectors()
		{
			// The expected order follows the constructor's: the four types in Types order, then
			// the comment.
			Assert.Equal(new[] { typeof(ClassShape), typeof(ClassShape), typeof(InterfaceShape), typeof(MultipleAssociationShape), typeof(CommentBoxShape) }, this.diagram.NestedChildShapes.Select(s => s.GetType()).ToArray());
			// The composition made by the builder must get a connector from the source's shape to
			// the target's.
			this.Change(() => CompositionBuilder.Connect(this.a, this.b));
			CompositionConnector connector = this.diagram.NestedChildShapes.OfType<CompositionConnector>().Single();
			Assert.Same(this.Shape<ClassShape>(this.a), connector.FromShape);
			Assert.Same(this.Shape<ClassShape>(this.b), connector.ToShape);
		}

		[Fact]
		public void CompartmentsFollowTheirItems()
		{
			ModelAttribute x = null, y = null;
			this.Change(() =>
			{
				x = new ModelAttribute(this.store) { Name = "x" };
				y = new ModelAttribute(this.store) { Name = "y" };
				this.a.Attributes.Add(x);
				this.a.Attributes.Add(y);
				this.a.Operations.Add(new ClassOperation(this.store) { Name = "Run" });
				this.i.Operations.Add(new InterfaceOperation(this.store) { Name = "Call" });
			});
			ClassShape shape = this.Shape<ClassShape>(this.a);
			Assert.Equal(new[] { "x", "y" }, shape.FindCompartment("AttributesCompartment").ItemTexts);
			Assert.Equal(new[] { "Run" }, shape.FindCompartment("OperationsCompartment").ItemTexts);
			Assert.Equal(new[] { "Call" }, this.Shape<InterfaceShape>(this.i).FindCompartment("OperationsCompartment").ItemTexts);

			// Each change is its own transaction and the compartment is read again after it: a
			// rename replaces the text in place, Move(1, 0) puts y at index 0 so the list reads y,
			// z, and deleting y drops its entry.
			this.Change(() => x.Name = "z");
			Assert.Equal(new[] { "z", "y" }, shape.FindCompartment("AttributesCompartment").ItemTexts);
			this.Change(() => this.a.Attributes.Move(1, 0));
			Assert.Equal(new[] { "y", "z" }, shape.FindCompartment("AttributesCompartment").ItemTexts);
			this.Change(() => y.Delete());
			Assert.Equal(new[] { "z" }, shape.FindCompartment("AttributesCompartment").ItemTexts);
		}

		[Fact]
		public void DecoratorsShowAndFollowTheirProperties()
		{
			UnidirectionalAssociation association = null;
			this.Change(() => association = (UnidirectionalAssociation)UnidirectionalAssociationBuilder.Connect(this.a, this.b));
			UnidirectionalConnector connector = this.Shape<UnidirectionalConnector>(association);
			// Counts the diagram's Invalidated events during the next change, where four
			// properties on three elements change in one transaction; the test asks for at least
			// four, not an exact number.
			int repaints = 0;
			this.diagram.Invalidated += (s, e) => repaints++;

			this.Change(() => { this.a.Name = "Account"; this.comment.Text = "changed"; association.TargetMultiplicity = Multiplicity.OneMany; association.SourceRoleName = "owner"; });

			Assert.Equal("Account", this.Shape<ClassShape>(this.a).GetDecoratorText("Name"));
			Assert.Equal("changed", this.Shape<CommentBoxShape>(this.comment).GetDecoratorText("Comment"));
			// The multiplicity decorator shows the enum value's name.
			Assert.Equal("OneMany", connector.GetDecoratorText("TargetMultiplicity"));
			Assert.Equal("owner", connector.GetDecoratorText("SourceRoleName"));
			Assert.True(repaints >= 4, "DecoratorPropertyChanged redraws the shapes of the changed elements");
		}

		[Fact]
		public void ConnectorFollowsItsLinkWhenARolePlayerChanges()
		{
			Aggregation aggregation = null;
			ModelClass c = null;
			this.Change(() => aggregation = (Aggregation)AggregationBuilder.Connect(this.a, this.b));
			this.Change(() => { c = new ModelClass(this.store) { Name = "C" }; this.root.Types.Add(c); });
			// Retargeting the link keeps its one connector but moves its ToShape to C's shape.
			this.Change(() => aggregation.AggregationTarget = c);
			Assert.Same(this.Shape<ClassShape>(c), this.Shape<AggregationConnector>(aggregation).ToShape);
		}

		[Fact]
		public void ConnectionToolsPickTheirConnectActions()
		{
			// The connect actions are read from this view's DiagramClientView.
			DiagramView view = new DiagramView { Diagram = this.diagram };
			string[] filters =
			{
				Language4ToolboxHelperBase.UnidirectionalAssociationFilterString, Language4ToolboxHelperBase.BidirectionalAssociationFilterString,
				Language4ToolboxHelperBase.AggregationFilterString, Language4ToolboxHelperBase.CompositionFilterString,
				Language4ToolboxHelperBase.GeneralizationFilterString, Language4ToolboxHelperBase.MultipleAssociationRoleFilterString,
				Language4ToolboxHelperBase.AssociationClassRelationshipFilterString, Language4ToolboxHelperBase.CommentsReferenceTypesFilterString,
			};
			// The generalization tool is dragged from the subclass (or implementor) to the superclass (or interface).
			ModelElement[][] ends = { new ModelElement[] { this.a, this.b }, new ModelElement[] { this.a, this.b }, new ModelElement[] { this.a, this.b }, new ModelElement[] { this.a, this.b }, new ModelElement[] { this.b, this.i }, new ModelElement[] { this.deal, this.a }, new ModelElement[] { this.deal, this.b }, new ModelElement[] { this.comment, this.deal } };
			// Holds the chosen action type names in filter order for one comparison after the
			// loop.
			string[] actions = new string[filters.Length];
			for (int n = 0; n < filters.Length; n++)
			{
				// Each pass selects the general toolbox filter plus one tool's filter; entering
				// the diagram must make that tool's ConnectAction the active mouse action, and the
				// cast fails the test otherwise. For n = 4 the generalization filter is selected,
				// the action must be GeneralizationConnectAction, and it must connect B to I.
				view.SelectedToolboxItemFilterStrings = new[] { Language4ToolboxHelperBase.ToolboxFilterString, filters[n] };
				this.diagram.OnViewMouseEnter(new DiagramPointEventArgs(view.DiagramClientView, PointD.Empty));
				ConnectAction action = (ConnectAction)view.DiagramClientView.ActiveMouseAction;
				actions[n] = action.GetType().Name;
				Assert.True(action.DoConnect(this.Shape<NodeShape>(ends[n][0]), this.Shape<NodeShape>(ends[n][1])), filters[n]);
				// Every tool must refuse a link from the comment to itself.
				Assert.False(action.DoConnect(this.Shape<NodeShape>(this.comment), this.Shape<NodeShape>(this.comment)), filters[n]);
			}
			Assert.Equal(new[] { "UnidirectionalAssociationConnectAction", "BidirectionalAssociationConnectAction", "AggregationConnectAction", "CompositionConnectAction", "GeneralizationConnectAction", "MultipleAssociationRoleConnectAction", "AssociationClassRelationshipConnectAction", "CommentsReferenceTypesConnectAction" }, actions);
			// Eight successful connects give eight link shapes; the refused self-links add none.
			Assert.Equal(8, this.diagram.NestedChildShapes.OfType<BinaryLinkShape>().Count());

			// With only the general filter selected, no connect action becomes active.
			view.SelectedToolboxItemFilterStrings = new[] { Language4ToolboxHelperBase.ToolboxFilterString };
			this.diagram.OnViewMouseEnter(new DiagramPointEventArgs(view.DiagramClientView, PointD.Empty));
			Assert.Null(view.DiagramClientView.ActiveMouseAction);
		}
	}
}
