using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Company.Language4
{
	#region ModelType

	/// <summary>
	/// ModelType domain class represents an abstract type in the domain model.<br/>
	/// Properties:
	/// <list type="bullet">
	/// </list>
	/// Roles:
	/// <list type="bullet">
	/// <item><description>Type</description></item>
	/// </list>
	/// Labels:
	/// <list type="bullet">
	/// </list>
	/// </summary>
	[DescriptionResource("Company.Language4.ModelType.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.ModelType.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DomainObjectId("bac41982-5669-4bc2-a631-b3551d1529c9")]
	[DomainModelOwner(typeof(Language4DomainModel))]
	[System.CLSCompliant(true)]
	public abstract class ModelType : ClassModelElement
	{
		#region Constructors

		/// <summary>
		/// ModelType domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xbac41982, 0x5669, 0x4bc2, 0xa6, 0x31, 0xb3, 0x55, 0x1d, 0x15, 0x29, 0xc9);

		/// <summary>
		/// ModelType domain class constructor.
		/// </summary>
		/// <param name="partition">The <see cref="Microsoft.VisualStudio.Modeling.Partition"/> where the <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> will be created.</param>
		/// <param name="propertyAssignments">An optional list of <see cref="Microsoft.VisualStudio.Modeling.PropertyAssignment"/> to initialize the domain properties for the new instance.</param>
		protected ModelType(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
        }
        #endregion

		#region Public properties

		public virtual global::Company.Language4.ModelRoot ModelRoot
		{
            // DebuggerStepThrough makes the debugger step over these one-line accessors instead of
            // into them.
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The type plays the Type role in ModelRootHasTypes, so this returns the embedding
                // ModelRoot, or null when the type is not linked or the linked element is not a
                // ModelRoot.
                return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId) as global::Company.Language4.ModelRoot;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Setting the root goes through the relationship, so it changes the
                // ModelRootHasTypes link instead of a stored field.
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.Language4.ModelRootHasTypes.TypeDomainRoleId, value);
            }
        }

        #endregion

		#region Quick Access properties

		#region Comments

        /// <summary>
        /// Gets a collection of 'Comments' instances related through 'Subject' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.Comment> Comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This type plays the Subject role, so the collection lists the comments that
                // refer to it; adding to it creates a CommentReferencesSubjects link.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.Comment>, global::Company.Language4.Comment>(global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId);
			}
		}
		#endregion
		#region Implements

        /// <summary>
        /// Gets a collection of 'Implements' instances related through 'Implementor' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelInterface> Implements
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This type plays the Implementor role, so the collection lists the interfaces it
                // implements through Implementation links.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelInterface>, global::Company.Language4.ModelInterface>(global::Company.Language4.Implementation.ImplementorDomainRoleId);
			}
		}
		#endregion

		#endregion

		#region Custom merging code

		/// <summary>
		/// Called when a merge operation is being considered.
		/// </summary>
		/// <param name="rootElement">The 'top level' element in the subtree copy.</param>
		/// <param name="elementGroupPrototype">ElementGroupPrototype that can be used to track relationships between copied elements.</param>
		/// <exception cref="System.ArgumentNullException"/>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype is rejected at once, while a null rootElement is allowed and goes
			// straight to the base check.
			if(elementGroupPrototype == null)
				throw new System.ArgumentNullException("elementGroupPrototype");
			
			// First, we check the root element: if it's an element in the subtree then it can be merged
			if(rootElement != null)
			{
				// The class is looked up by id in the partition's domain data directory because a
				// prototype carries only the class id, not a live element.
				DomainClassInfo elementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Only a Comment root is accepted here; every other root class is left to the base
				// class to decide.
				if (elementClass.IsDerivedFrom(global::Company.Language4.Comment.DomainClassId))
				{
					return true;
				}

			}
			// Reached when rootElement is null or is not a Comment, so the base class has the
			// final say for every other case.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		/// <summary>
		/// Called while the merge operation is being considered.
		/// </summary>
		/// <param name="sourceElement">ModelElement to merge in.</param>
		/// <param name="elementGroup">ElementGroup containing the source and target ModelElements.</param>
		/// <exception cref="System.ArgumentNullException"/>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// Null is rejected before the type tests, since the as-casts below would otherwise
			// send a null into the base merge.
			if(sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");
			// Comments take this branch. Any other element falls through to the extension-element
			// check and then to the base merge.
			global::Company.Language4.Comment commentInstance = sourceElement as global::Company.Language4.Comment;
			if (commentInstance != null)
			{
				// A merged comment gets two links: this one ties it to the type as a subject, and
				// the one below embeds it in the ModelRoot, which owns it.
				this.Comments.Add(commentInstance);
				// The root is reached through the ModelRootHasTypes link of this type, so a type
				// not yet embedded in a ModelRoot cannot accept a comment.
				global::Company.Language4.ModelRoot targetParent = this.ModelRoot;
				if (targetParent == null)
				{
					// The subject link added just above is already in place when this throws, so a
					// comment pasted onto a type that has no ModelRoot fails with that link
					// already created in the current transaction.
					throw new System.InvalidOperationException(@"Null encountered while traversing path 'ModelRootHasTypes.ModelRoot/!ModelRoot/ModelRootHasComments.Comments'.");
				}
				// Establish a ModelRootHasComments relationship
				targetParent.Comments.Add(commentInstance);
			}
			else
			{
				// Skip extension elements and shapes created attached to non-owned concepts
				if (sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
				{
					// Skip extension elements.
					return;
				}
				// Elements that are neither comments nor skipped extension elements are left to
				// the base class to relate.
				base.MergeRelate(sourceElement, elementGroup);
			}
		}
		/// <summary>
		/// Called while the merge operation is being considered.
		/// </summary>
		/// <param name="sourceElement">ModelElement to merge out.</param>
		/// <exception cref="System.ArgumentNullException"/>
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// Null is rejected up front for the same reason as in MergeRelate.
			if(sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");
			// Disconnect mirrors MergeRelate: a comment has both its subject links and its root
			// embedding undone, and anything else goes to the base class.
			global::Company.Language4.Comment commentInstance = sourceElement as global::Company.Language4.Comment;
			if (commentInstance != null)
			{
				// Only links between this comment and this type are removed; the comment's links
				// to other subjects stay.
				foreach (global::Company.Language4.CommentReferencesSubjects link in global::Company.Language4.CommentReferencesSubjects.GetLinks(commentInstance, this))
				{
					// Passing both role ids to Delete keeps the deletion from spreading to the
					// comment or to this type, so only the link goes away.
					link.Delete(global::Company.Language4.CommentReferencesSubjects.SubjectDomainRoleId, global::Company.Language4.CommentReferencesSubjects.CommentDomainRoleId);
				}
				// There are 1 relationships between 'ModelType' and 'Comment'.
				// Traverse the relationship ModelRootHasComments between them to find the model root for this 'ModelRootHasTypes::ModelRoot'.
				global::Company.Language4.ModelRoot rootParent = this.ModelRoot;
				// The same path as in MergeRelate is walked in reverse; without a ModelRoot the
				// embedding link cannot be found, so this throws after the subject links are
				// already gone.
				if (rootParent == null)
				{
					throw new System.InvalidOperationException(@"Null encountered while traversing path 'ModelRootHasTypes.ModelRoot/!ModelRoot/ModelRootHasComments.Comments'.");
				}
				// Delete all relationships between source element and new parent
				foreach (global::Company.Language4.ModelRootHasComments link in global::Company.Language4.ModelRootHasComments.GetLinks(rootParent, commentInstance))
				{
					// The comment element is not deleted here; only its embedding in this root is
					// removed, with deletion kept from spreading to either end.
					link.Delete(global::Company.Language4.ModelRootHasComments.ModelRootDomainRoleId, global::Company.Language4.ModelRootHasComments.CommentDomainRoleId);
				}
			}
			else
				base.MergeDisconnect(sourceElement);
		}
		#endregion
	}
	#endregion //ModelType

	#region ModelClass

	/// <summary>
	/// Represents a class in the domain model.<br/>
	/// Properties:
	/// <list type="bullet">
	/// <item><description>Kind</description></item>
	/// <item><description>IsAbstract</description></item>
	/// </list>
	/// Roles:
	/// <list type="bullet">
	/// <item><description>Target</description></item>
	/// <item><description>Source</description></item>
	/// <item><description>UnidirectionalTarget</description></item>
	/// <item><description>UnidirectionalSource</description></item>
	/// <item><description>Attribute</description></item>
	/// <item><description>Operation</description></item>
	/// <item><description>Subclass</description></item>
	/// <item><description>Superclass</description></item>
	/// <item><description>BidirectionalTarget</description></item>
	/// <item><description>BidirectionalSource</description></item>
	/// <item><description>MultipleAssociation</description></item>
	/// <item><description>AssociationClass</description></item>
	/// <item><description>AggregationTarget</description></item>
	/// <item><description>AggregationSource</description></item>
	/// <item><description>CompositionTarget</description></item>
	/// <item><description>CompositionSource</description></item>
	/// </list>
	/// Labels:
	/// <list type="bullet">
	/// </list>
	/// </summary>
	[DescriptionResource("Company.Language4.ModelClass.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.ModelClass.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DomainObjectId("e005342f-959f-4b0a-b6e2-8e0453e2c2b7")]
	[DomainModelOwner(typeof(Language4DomainModel))]
	[System.CLSCompliant(true)]
	public class ModelClass : global::Company.Language4.ModelType
	{
		#region Constructors

		/// <summary>
		/// ModelClass domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xe005342f, 0x959f, 0x4b0a, 0xb6, 0xe2, 0x8e, 0x04, 0x53, 0xe2, 0xc2, 0xb7);

		/// <summary>
		/// ModelClass domain class constructor.
		/// </summary>
		/// <param name="store"><see cref="Store"/> where the element is to be created.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> for features to be initialized in the created element.</param>
		public ModelClass(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		/// <summary>
		/// ModelClass domain class constructor.
		/// </summary>
		/// <param name="partition">The <see cref="Partition"/> where the new instance is to be created.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> for features to be initialized in the created element.</param>
		public ModelClass(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
        }
        #endregion

		#region Public properties

        /// <summary>
        /// Kind string property.
        /// </summary>
        [DescriptionResource("Company.Language4.ModelClass/Kind.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("Company.Language4.ModelClass/Kind.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DefaultValue("")]
        [DomainObjectId("2cf1d281-697e-45ba-9729-fb05eea63c7d")]
		public string Kind
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The getter reads the field directly; only the setter goes through the handler,
                // so writing kindPropertyStorage elsewhere would skip change notification.
                return this.kindPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // All writes go through the singleton handler so the store sees the change and can
                // raise events and record undo.
                KindPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// DomainProperty Id for Kind
        /// </summary>
        public static readonly global::System.Guid KindDomainPropertyId = new global::System.Guid(0x2cf1d281, 0x697e, 0x45ba, 0x97, 0x29, 0xfb, 0x05, 0xee, 0xa6, 0x3c, 0x7d);
        /// <summary>
        /// Kind type descriptor.
        /// </summary>
        internal sealed class KindPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ModelClass, string>
        {
            /// <summary>Private constructor for singleton pattern.</summary>
            private KindPropertyHandler()
            {
            }
            /// <summary>DomainPropertyId for singleton handlers.</summary>
            public override global::System.Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // The handler reports the same id as KindDomainPropertyId, which ties it to
                    // this property in the domain model.
                    return KindDomainPropertyId;
                }
            }
            /// <summary>Instance accessor for singleton pattern.</summary>
            public static readonly KindPropertyHandler Instance = new KindPropertyHandler();
            /// <summary>Value accessor for Kind DomainProperty.</summary>
            public override string GetValue(ModelClass element)
            {
                // The handler checks for null because it is also called from outside the property
                // accessors.
                if(element == null) throw new global::System.ArgumentNullException("element");

                return element.kindPropertyStorage;
            }
            /// <summary>Value accessor for Kind</summary>
            public override void SetValue(ModelClass element, string newValue)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                // The old value is read through GetValue, which returns the same field as the
                // getter, so the comparison matches what callers see.
                string oldValue = GetValue(element);
                // String != compares by value, so assigning an equal string raises no events and
                // records no change.
                if (newValue != oldValue)
                {
                    // ValueChanging runs before the field is written and ValueChanged after, so
                    // both see the old and the new value.
                    ValueChanging(element, oldValue, newValue);
                    element.kindPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// The initial value must stay equal to DefaultValue(""), or a new element would look
        /// changed from its default, for example when the property is serialized or reset.
        /// </summary>
        private string kindPropertyStorage = string.Empty;
        /// <summary>
        /// IsAbstract domain property.
        /// </summary>
        [DescriptionResource("Company.Language4.ModelClass/IsAbstract.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("Company.Language4.ModelClass/IsAbstract.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DefaultValue(InheritanceModifier.None)]
        [DomainObjectId("07b85752-b57a-4371-a1eb-6e9303fb826e")]
		public InheritanceModifier IsAbstract
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // IsAbstract holds an InheritanceModifier value, not a bool, so code testing it
                // must compare with enum members.
                return this.isAbstractPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes go through the handler so change events and undo apply.
                IsAbstractPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// DomainProperty Id for IsAbstract
        /// </summary>
        public static readonly global::System.Guid IsAbstractDomainPropertyId = new global::System.Guid(0x07b85752, 0xb57a, 0x4371, 0xa1, 0xeb, 0x6e, 0x93, 0x03, 0xfb, 0x82, 0x6e);
        /// <summary>
        /// IsAbstract type descriptor.
        /// </summary>
        internal sealed class IsAbstractPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ModelClass, InheritanceModifier>
        {
            /// <summary>Private constructor for singleton pattern.</summary>
            private IsAbstractPropertyHandler()
            {
            }
            /// <summary>DomainPropertyId for singleton handlers.</summary>
            public override global::System.Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // This id must match IsAbstractDomainPropertyId for the store to route changes
                    // to this handler.
                    return IsAbstractDomainPropertyId;
                }
            }
            /// <summary>Instance accessor for singleton pattern.</summary>
            public static readonly IsAbstractPropertyHandler Instance = new IsAbstractPropertyHandler();
            /// <summary>Value accessor for IsAbstract DomainProperty.</summary>
            public override InheritanceModifier GetValue(ModelClass element)
            {
                // The handler rejects a null element because it can be called outside the property
                // accessors.
                if(element == null) throw new global::System.ArgumentNullException("element");

                return element.isAbstractPropertyStorage;
            }
            /// <summary>Value accessor for IsAbstract</summary>
            public override void SetValue(ModelClass element, InheritanceModifier newValue)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                InheritanceModifier oldValue = GetValue(element);
                // Enum values are compared by value, so setting the same modifier again raises no
                // events.
                if (newValue != oldValue)
                {
                    // The changing and changed notifications bracket the field write, as for Kind.
                    ValueChanging(element, oldValue, newValue);
                    element.isAbstractPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// None matches DefaultValue(InheritanceModifier.None); the two must change together.
        /// </summary>
        private InheritanceModifier isAbstractPropertyStorage = InheritanceModifier.None;
        #endregion

		#region Quick Access properties

		#region Targets

        /// <summary>
        /// Gets a collection of 'Targets' instances related through 'Source' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::Company.Language4.ModelClass> Targets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // The role id passed is the one this class plays. It plays Source, so the
                // collection lists the classes at the Target end. The collection is read-only, so
                // new associations cannot be made through it.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Association.SourceDomainRoleId);
			}
		}
		#endregion
		#region Sources

        /// <summary>
        /// Gets a collection of 'Sources' instances related through 'Target' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::Company.Language4.ModelClass> Sources
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays Target here, so these are the classes at the Source end. It is
                // also read-only.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Association.TargetDomainRoleId);
			}
		}
		#endregion
		#region UnidirectionalTargets

        /// <summary>
        /// Gets a collection of 'UnidirectionalTargets' instances related through 'UnidirectionalSource' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> UnidirectionalTargets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays UnidirectionalSource, so these are its targets; unlike Targets,
                // this collection can be changed and adding creates a link.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.UnidirectionalAssociation.UnidirectionalSourceDomainRoleId);
			}
		}
		#endregion
		#region UnidirectionalSources

        /// <summary>
        /// Gets a collection of 'UnidirectionalSources' instances related through 'UnidirectionalTarget' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> UnidirectionalSources
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays UnidirectionalTarget, so these are the classes pointing at it.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.UnidirectionalAssociation.UnidirectionalTargetDomainRoleId);
			}
		}
		#endregion
		#region Attributes

        /// <summary>
        /// Gets a collection of 'Attributes' instances related through 'ModelClass' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelAttribute> Attributes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays the ModelClass role in ClassHasAttributes, so the collection
                // holds its attributes in link order.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelAttribute>, global::Company.Language4.ModelAttribute>(global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId);
			}
		}
		#endregion
		#region Operations

        /// <summary>
        /// Gets a collection of 'Operations' instances related through 'ModelClass' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ClassOperation> Operations
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays the ModelClass role in ClassHasOperations, so the collection
                // holds its operations.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ClassOperation>, global::Company.Language4.ClassOperation>(global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId);
			}
		}
		#endregion
		#region Subclasses

        /// <summary>
        /// Gets a collection of 'Subclasses' instances related through 'Superclass' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> Subclasses
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // The Superclass role is this class's end, so the collection holds the classes
                // that name this one as their superclass.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Generalization.SuperclassDomainRoleId);
			}
		}
		#endregion
		#region Superclass

        /// <summary>
        /// Gets the 'Superclass' instance related through 'Subclass' role.
        /// </summary>
		public virtual global::Company.Language4.ModelClass Superclass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // The single-valued Superclass comes from the Subclass role that this class plays
                // in Generalization, which is the other side of Subclasses.
                return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.Language4.Generalization.SubclassDomainRoleId) as global::Company.Language4.ModelClass;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Assigning a superclass goes through the Generalization relationship rather than
                // a field.
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.Language4.Generalization.SubclassDomainRoleId, value);
            }
        }
        #endregion
		#region BidirectionalTargets

        /// <summary>
        /// Gets a collection of 'BidirectionalTargets' instances related through 'BidirectionalSource' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> BidirectionalTargets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays BidirectionalSource, so these are the classes at the other end.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.BidirectionalAssociation.BidirectionalSourceDomainRoleId);
			}
		}
		#endregion
		#region BidirectionalSources

        /// <summary>
        /// Gets a collection of 'BidirectionalSources' instances related through 'BidirectionalTarget' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> BidirectionalSources
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays BidirectionalTarget, so these are the classes at the source
                // end.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.BidirectionalAssociation.BidirectionalTargetDomainRoleId);
			}
		}
		#endregion
		#region MultipleAssociations

        /// <summary>
        /// Gets a collection of 'MultipleAssociations' instances related through 'Type' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.MultipleAssociation> MultipleAssociations
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays the Type role in MultipleAssociationRole, so these are the
                // multiple associations that use it as a participant type.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.MultipleAssociation>, global::Company.Language4.MultipleAssociation>(global::Company.Language4.MultipleAssociationRole.TypeDomainRoleId);
			}
		}
		#endregion
		#region MultipleAssociation

        /// <summary>
        /// Gets the 'MultipleAssociation' instance related through 'AssociationClass' role.
        /// </summary>
		public virtual global::Company.Language4.MultipleAssociation MultipleAssociation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays AssociationClass, so this is the one MultipleAssociation it
                // serves as association class for, or null when it is not linked.
                return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId) as global::Company.Language4.MultipleAssociation;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The assignment changes the AssociationClassRelationship link for this class.
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId, value);
            }
        }
        #endregion
		#region AggregationTargets

        /// <summary>
        /// Gets a collection of 'AggregationTargets' instances related through 'AggregationSource' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> AggregationTargets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays AggregationSource, so these are its aggregation targets.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Aggregation.AggregationSourceDomainRoleId);
			}
		}
		#endregion
		#region AggregationSources

        /// <summary>
        /// Gets a collection of 'AggregationSources' instances related through 'AggregationTarget' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> AggregationSources
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays AggregationTarget, so these are the classes aggregating it.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Aggregation.AggregationTargetDomainRoleId);
			}
		}
		#endregion
		#region CompositionTargets

        /// <summary>
        /// Gets a collection of 'CompositionTargets' instances related through 'CompositionSource' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> CompositionTargets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays CompositionSource, so these are its composition targets.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Composition.CompositionSourceDomainRoleId);
			}
		}
		#endregion
		#region CompositionSources

        /// <summary>
        /// Gets a collection of 'CompositionSources' instances related through 'CompositionTarget' role.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> CompositionSources
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // This class plays CompositionTarget, so these are the classes composing it.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(global::Company.Language4.Composition.CompositionTargetDomainRoleId);
			}
		}
		#endregion

		#endregion

		#region Custom merging code

		/// <summary>
		/// Called when a merge operation is being considered.
		/// </summary>
		/// <param name="rootElement">The 'top level' element in the subtree copy.</param>
		/// <param name="elementGroupPrototype">ElementGroupPrototype that can be used to track relationships between copied elements.</param>
		/// <exception cref="System.ArgumentNullException"/>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype throws, while a null rootElement skips both tests and goes to the
			// base class.
			if(elementGroupPrototype == null)
				throw new System.ArgumentNullException("elementGroupPrototype");
			
			// First, we check the root element: if it's an element in the subtree then it can be merged
			if(rootElement != null)
			{
				DomainClassInfo elementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Operations and attributes are the two root kinds this class accepts; either test
				// returning true ends the check, so their order does not change the result.
				if (elementClass.IsDerivedFrom(global::Company.Language4.ClassOperation.DomainClassId))
				{
					return true;
				}

				if (elementClass.IsDerivedFrom(global::Company.Language4.ModelAttribute.DomainClassId))
				{
					return true;
				}

			}
			// Roots that are neither operations nor attributes, and a null root, are left to the
			// base class.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		/// <summary>
		/// Called while the merge operation is being considered.
		/// </summary>
		/// <param name="sourceElement">ModelElement to merge in.</param>
		/// <param name="elementGroup">ElementGroup containing the source and target ModelElements.</param>
		/// <exception cref="System.ArgumentNullException"/>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if(sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");
			// Operations are tested first, then attributes, and only then the extension-element
			// skip and the base merge.
			global::Company.Language4.ClassOperation operationInstance = sourceElement as global::Company.Language4.ClassOperation;
			if (operationInstance != null)
			{
				// Adding to Operations creates the ClassHasOperations link that embeds the
				// operation in this class.
				this.Operations.Add(operationInstance);
			}
			else
			{
				global::Company.Language4.ModelAttribute attributeInstance = sourceElement as global::Company.Language4.ModelAttribute;
				if (attributeInstance != null)
				{
					// Adding to Attributes creates the ClassHasAttributes link that embeds the
					// attribute in this class.
					this.Attributes.Add(attributeInstance);
				}
				else
				{
					// Skip extension elements and shapes created attached to non-owned concepts
					if (sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
					{
						// Skip extension elements.
						return;
					}
					// Anything that is not an operation, an attribute or a skipped extension
					// element is related by the base class.
					base.MergeRelate(sourceElement, elementGroup);
				}
			}
		}
		/// <summary>
		/// Called while the merge operation is being considered.
		/// </summary>
		/// <param name="sourceElement">ModelElement to merge out.</param>
		/// <exception cref="System.ArgumentNullException"/>
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// Null is rejected before the type tests, as in MergeRelate.
			if(sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");
			global::Company.Language4.ClassOperation operationInstance = sourceElement as global::Company.Language4.ClassOperation;
			if (operationInstance != null)
			{
				// Only links between this class and this operation are deleted.
				foreach (global::Company.Language4.ClassHasOperations link in global::Company.Language4.ClassHasOperations.GetLinks(this, operationInstance))
				{
					// Both role ids are passed so that deleting the link does not spread to the
					// operation or to this class; only the embedding is undone.
					link.Delete(global::Company.Language4.ClassHasOperations.ModelClassDomainRoleId, global::Company.Language4.ClassHasOperations.OperationDomainRoleId);
				}
			}
			else
			{
				global::Company.Language4.ModelAttribute attributeInstance = sourceElement as global::Company.Language4.ModelAttribute;
				if (attributeInstance != null)
				{
					foreach (global::Company.Language4.ClassHasAttributes link in global::Company.Language4.ClassHasAttributes.GetLinks(this, attributeInstance))
					{
						// Both role ids are passed here too, so the attribute element survives and
						// only its embedding in this class is removed.
						link.Delete(global::Company.Language4.ClassHasAttributes.ModelClassDomainRoleId, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId);
					}
				}
				else
					base.MergeDisconnect(sourceElement);
			}
		}
		#endregion
	}
	#endregion //ModelClass

	#region ModelAttribute

	/// <summary>
	/// Represents an attribute in the domain model.<br/>
	/// Properties:
	/// <list type="bullet">
	/// <item><description>Type</description></item>
	/// <item><description>InitialValue</description></item>
	/// <item><description>Multiplicity</description></item>
	/// </list>
	/// Roles:
	/// <list type="bullet">
	/// <item><description>ModelClass</description></item>
	/// </list>
	/// Labels:
	/// <list type="bullet">
	/// </list>
	/// </summary>
	[DescriptionResource("Company.Language4.ModelAttribute.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.ModelAttribute.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DomainObjectId("19672aff-20e7-47a8-a098-3449b8200c9e")]
	[DomainModelOwner(typeof(Language4DomainModel))]
	[System.CLSCompliant(true)]
	public class ModelAttribute : ClassModelElement
	{
		#region Constructors

		/// <summary>
		/// ModelAttribute domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x19672aff, 0x20e7, 0x47a8, 0xa0, 0x98, 0x34, 0x49, 0xb8, 0x20, 0x0c, 0x9e);

		/// <summary>
		/// ModelAttribute domain class constructor.
		/// </summary>
		/// <param name="store"><see cref="Store"/> where the element is to be created.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> for features to be initialized in the created element.</param>
		public ModelAttribute(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		/// <summary>
		/// ModelAttribute domain class constructor.
		/// </summary>
		/// <param name="partition">The <see cref="Partition"/> where the new instance is to be created.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> for features to be initialized in the created element.</param>
		public ModelAttribute(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
        }
        #endregion

		#region Public properties

        /// <summary>
        /// Type string property.
        /// </summary>
        [DescriptionResource("Company.Language4.ModelAttribute/Type.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("Company.Language4.ModelAttribute/Type.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DefaultValue("")]
        [DomainObjectId("0f0b51bd-0329-44c5-b164-2bd89c6b0850")]
		public string Type
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.typePropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Setting Type goes through the handler so that change events and undo apply.
                TypePropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// DomainProperty Id for Type
        /// </summary>
        public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0x0f0b51bd, 0x0329, 0x44c5, 0xb1, 0x64, 0x2b, 0xd8, 0x9c, 0x6b, 0x08, 0x50);
        /// <summary>
        /// Type type descriptor.
        /// </summary>
        internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ModelAttribute, string>
        {
            /// <summary>Private constructor for singleton pattern.</summary>
            private TypePropertyHandler()
            {
            }
            /// <summary>DomainPropertyId for singleton handlers.</summary>
            public override global::System.Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return TypeDomainPropertyId;
                }
            }
            /// <summary>Instance accessor for singleton pattern.</summary>
            public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
            /// <summary>Value accessor for Type DomainProperty.</summary>
            public override string GetValue(ModelAttribute element)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                return element.typePropertyStorage;
            }
            /// <summary>Value accessor for Type</summary>
            public override void SetValue(ModelAttribute element, string newValue)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                string oldValue = GetValue(element);
                // Equal strings, compared by value, skip the notifications entirely.
                if (newValue != oldValue)
                {
                    // The storage write sits between ValueChanging and ValueChanged.
                    ValueChanging(element, oldValue, newValue);
                    element.typePropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// The empty string matches DefaultValue("") on Type.
        /// </summary>
        private string typePropertyStorage = string.Empty;
        /// <summary>
        /// InitialValue string property.
        /// </summary>
        [DescriptionResource("Company.Language4.ModelAttribute/InitialValue.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("Company.Language4.ModelAttribute/InitialValue.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DefaultValue("")]
        [DomainObjectId("56697ad7-bade-498c-94ce-855aceb29c80")]
		public string InitialValue
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.initialValuePropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Setting InitialValue goes through the handler, as for Type.
                InitialValuePropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// DomainProperty Id for InitialValue
        /// </summary>
        public static readonly global::System.Guid InitialValueDomainPropertyId = new global::System.Guid(0x56697ad7, 0xbade, 0x498c, 0x94, 0xce, 0x85, 0x5a, 0xce, 0xb2, 0x9c, 0x80);
        /// <summary>
        /// InitialValue type descriptor.
        /// </summary>
        internal sealed class InitialValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ModelAttribute, string>
        {
            /// <summary>Private constructor for singleton pattern.</summary>
            private InitialValuePropertyHandler()
            {
            }
            /// <summary>DomainPropertyId for singleton handlers.</summary>
            public override global::System.Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return InitialValueDomainPropertyId;
                }
            }
            /// <summary>Instance accessor for singleton pattern.</summary>
            public static readonly InitialValuePropertyHandler Instance = new InitialValuePropertyHandler();
            /// <summary>Value accessor for InitialValue DomainProperty.</summary>
            public override string GetValue(ModelAttribute element)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                return element.initialValuePropertyStorage;
            }
            /// <summary>Value accessor for InitialValue</summary>
            public override void SetValue(ModelAttribute element, string newValue)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                string oldValue = GetValue(element);
                // An unchanged string raises no events.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.initialValuePropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// The empty string matches DefaultValue("") on InitialValue.
        /// </summary>
        private string initialValuePropertyStorage = string.Empty;
        /// <summary>
        /// Multiplicity string property.
        /// </summary>
        [DescriptionResource("Company.Language4.ModelAttribute/Multiplicity.Description", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("Company.Language4.ModelAttribute/Multiplicity.DisplayName", typeof(Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
        [DefaultValue("1")]
        [DomainObjectId("31607455-1a2f-43f2-bf8e-46fd24ed9a35")]
		public string Multiplicity
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.multiplicityPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Multiplicity is stored as text, so a value like "1" or "0..*" is never checked
                // or parsed here.
                MultiplicityPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// DomainProperty Id for Multiplicity
        /// </summary>
        public static readonly global::System.Guid MultiplicityDomainPropertyId = new global::System.Guid(0x31607455, 0x1a2f, 0x43f2, 0xbf, 0x8e, 0x46, 0xfd, 0x24, 0xed, 0x9a, 0x35);
        /// <summary>
        /// Multiplicity type descriptor.
        /// </summary>
        internal sealed class MultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ModelAttribute, string>
        {
            /// <summary>Private constructor for singleton pattern.</summary>
            private MultiplicityPropertyHandler()
            {
            }
            /// <summary>DomainPropertyId for singleton handlers.</summary>
            public override global::System.Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return MultiplicityDomainPropertyId;
                }
            }
            /// <summary>Instance accessor for singleton pattern.</summary>
            public static readonly MultiplicityPropertyHandler Instance = new MultiplicityPropertyHandler();
            /// <summary>Value accessor for Multiplicity DomainProperty.</summary>
            public override string GetValue(ModelAttribute element)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                return element.multiplicityPropertyStorage;
            }
            /// <summary>Value accessor for Multiplicity</summary>
            public override void SetValue(ModelAttribute element, string newValue)
            {
                if(element == null) throw new global::System.ArgumentNullException("element");

                string oldValue = GetValue(element);
                // Equal strings skip the notifications, so assigning "1" to a fresh attribute
                // records no change.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.multiplicityPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// "1" matches DefaultValue("1"); a new attribute starts with multiplicity "1", not an
        /// empty string.
        /// </summary>
        private string multiplicityPropertyStorage = "1";
        #endregion

		#region Quick Access properties

		#region ModelClass

        /// <summary>
        /// Gets the 'ModelClass' instance related through 'Attribute' role.
        /// </summary>
		public virtual global::Company.Language4.ModelClass ModelClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
                // The attribute plays the Attribute role in ClassHasAttributes, so this is the
                // owning class, or null when the attribute is not linked or the linked element is
                // not a ModelClass.
                return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId) as global::Company.Language4.ModelClass;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Assigning the owner changes the ClassHasAttributes link instead of a stored
                // field.
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.Language4.ClassHasAttributes.AttributeDomainRoleId, value);
            }
        }
		#endregion

		#endregion
	}
	#endregion //ModelAttribute
}
