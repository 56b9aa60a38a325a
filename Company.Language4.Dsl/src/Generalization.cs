using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Company.Language4
{
	#region Generalization domain class

	/// <summary>
	/// DomainClass Generalization.
	/// Generalization deriving from ElementLink.
	/// </summary>
	[DomainRelationship]
	[DomainModelOwner(typeof(global::Company.Language4.Language4DomainModel))]
	[DescriptionResource("Company.Language4.Generalization.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.Language4.Generalization.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainObjectId("2160ac06-f3ea-40b8-bf07-5011de316994")]
	public class Generalization : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// DomainClass Generalization: Company.Language4.Generalization
		/// Generalization deriving from ElementLink.
		/// </summary>
		/// <param name="source">Source element <see cref="ModelClass"/></param>
		/// <param name="target">Target element <see cref="ModelClass"/></param>
	    public Generalization(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
            : base(source == null ? null : source.Partition,
		      new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{
                        new global::Microsoft.VisualStudio.Modeling.RoleAssignment(Generalization.SuperclassDomainRoleId, source),
                        new global::Microsoft.VisualStudio.Modeling.RoleAssignment(Generalization.SubclassDomainRoleId, target)},
                      null)
		{
		}

		/// <summary>
		/// DomainClass Generalization: Company.Language4.Generalization
		/// Generalization deriving from ElementLink.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}
	
		/// <summary>
		/// DomainClass Generalization: Company.Language4.Generalization
		/// Generalization deriving from ElementLink.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values for the new element. May be null.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartitionForClass(Generalization.DomainClassId), roleAssignments, propertyAssignments)
		{
		}
		

		/// <summary>
		/// DomainClass Generalization: Company.Language4.Generalization
		/// Generalization deriving from ElementLink.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
	
		/// <summary>
		/// DomainClass Generalization: Company.Language4.Generalization
		/// Generalization deriving from ElementLink.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values for the new element. May be null.</param>
		/// <param name="roleAssignments">List of relationships in which the new element should participate, and the other roles played in those relationships. May be null.</param>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Domain Class Id for Generalization
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x2160ac06, 0xf3ea, 0x40b8, 0xbf, 0x7, 0x50, 0x11, 0xde, 0x31, 0x69, 0x94);

		/// <summary>
		/// Domain Role Id for Generalization.Superclass
		/// </summary>
		public static readonly global::System.Guid SuperclassDomainRoleId = new global::System.Guid(0xe3d4f10f, 0x8700, 0x48eb, 0x83, 0x40, 0x70, 0x7f, 0xe3, 0x8a, 0x53, 0x91);
		/// <summary>
		/// Domain Role Id for Generalization.Subclass
		/// </summary>
		public static readonly global::System.Guid SubclassDomainRoleId = new global::System.Guid(0xc5186ab8, 0xa5bd, 0x4b6a, 0x9f, 0x14, 0xf1, 0x1a, 0xe1, 0x36, 0x7f, 0xcc);
	
		/// <summary>
		/// Domain Property Id for Discriminator
		/// </summary>
		public static readonly global::System.Guid DiscriminatorDomainPropertyId = new global::System.Guid(0x6ad55ea7, 0xad80, 0x40ed, 0x90, 0xf, 0xf0, 0x2d, 0x35, 0xf8, 0x5f, 0xd);
		#endregion
		#region Association Role: Superclass
	
		/// <summary>
		/// Domain Role Superclass
		/// </summary>
		[DomainObjectId("e3d4f10f-8700-48eb-8340-707fe38a5391")]
		[DisplayNameResource("Company.Language4.Generalization/Superclass.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.Generalization/Superclass.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Subclasses", PropertyDisplayNameKey="Company.Language4.Generalization/Superclass.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Company.Language4.ModelClass Superclass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The Superclass role is the source with multiplicity ZeroMany, so one superclass
				// can have many subclass links.
				return ((global::Company.Language4.ModelClass)(DomainRoleInfo.GetRolePlayer(this, Generalization.SuperclassDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, Generalization.SuperclassDomainRoleId, value);
			}
		}
		
		
		#endregion
		#region Navigation for Generalization.Superclass using explicit role
		/// <summary>
		/// Collection Accessor for ModelClass.Subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass> GetSubclasses(global::Company.Language4.ModelClass element)
		{
			// The role id is the role the given element plays. The element is the superclass here,
			// and the result is the subclasses at the other end.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.Language4.ModelClass>, global::Company.Language4.ModelClass>(element, Generalization.SuperclassDomainRoleId);
		}
		#endregion
		#region Association Role: Subclass
	
		/// <summary>
		/// Domain Role Subclass
		/// </summary>
		[DomainObjectId("c5186ab8-a5bd-4b6a-9f14-f11ae1367fcc")]
		[DisplayNameResource("Company.Language4.Generalization/Subclass.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.Language4.Generalization/Subclass.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="Superclass", PropertyDisplayNameKey="Company.Language4.Generalization/Subclass.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::Company.Language4.ModelClass Subclass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The Subclass role is the target with multiplicity ZeroOne.
				return ((global::Company.Language4.ModelClass)(DomainRoleInfo.GetRolePlayer(this, Generalization.SubclassDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, Generalization.SubclassDomainRoleId, value);
			}
		}
		
		
		#endregion
		#region Featured access to Generalization.Subclass using explicit role
		/// <summary>
		/// Gets Superclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.ModelClass GetSuperclass(global::Company.Language4.ModelClass element)
		{
			// Uses SubclassDomainRoleId because the element plays the Subclass role. Returns null
			// when the class has no superclass link.
			return DomainRoleInfo.GetLinkedElement(element, Generalization.SubclassDomainRoleId) as global::Company.Language4.ModelClass;
		}
		
		/// <summary>
		/// Sets Superclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetSuperclass(global::Company.Language4.ModelClass element, global::Company.Language4.ModelClass newSuperclass)
		{
			// The Subclass role has multiplicity ZeroOne, so a class holds at most one superclass
			// link.
			DomainRoleInfo.SetLinkedElement(element, Generalization.SubclassDomainRoleId, newSuperclass);
		}
		#endregion
		#region Discriminator domain property

		/// <summary>
		/// Domain Property Discriminator
		/// </summary>
		[DescriptionResource("Company.Language4.Generalization/Discriminator.Description", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Company.Language4.Generalization/Discriminator.DisplayName", typeof(global::Company.Language4.Language4DomainModel), "Company.Language4.GeneratedCode.DomainModelResx")]
		[DefaultValue("")]
		[DomainObjectId("6ad55ea7-ad80-40ed-900f-f02d35f85f0d")]
		public string Discriminator
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the backing field directly; reading raises no notifications.
				return this.discriminatorPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the handler so that ValueChanging and ValueChanged are
				// raised; writing the field directly would bypass them.
				Generalization.DiscriminatorPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// The backing store for the Discriminator property.
		/// </summary>
		private string discriminatorPropertyStorage = string.Empty;
		#endregion
		#region Featured links retrieval Generalization.Superclass using explicit role
		/// <summary>
		/// Gets all <see cref="global::Company.Language4.Generalization">links</see> to the subclasses of the specified <see cref="ModelClass">source</see> element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Generalization> GetLinksToSubclasses(global::Company.Language4.ModelClass superclassInstance)
		{
			// Returns every link in which the given class is the superclass; empty when it has no
			// subclasses.
			return DomainRoleInfo.GetElementLinks<global::Company.Language4.Generalization>(superclassInstance, Generalization.SuperclassDomainRoleId);
		}
		#endregion
		#region Featured links retrieval Generalization.Subclass using explicit role
		/// <summary>
		/// Gets link to superclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.Generalization GetLinkToSuperclass(global::Company.Language4.ModelClass subclassInstance)
		{
			System.Collections.Generic.IList<Generalization> links = DomainRoleInfo.GetElementLinks<Generalization>(subclassInstance, Generalization.SubclassDomainRoleId);
			// The assert only runs in debug builds. In release, if the multiplicity were ever
			// broken, the first link would be returned.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Subclass not obeyed.");
			// Null when the class has no superclass.
			return links.Count == 0 ? null : links[0];
		}
		///<summary>
		/// Gets all <see cref="Generalization">links</see> between two instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.Generalization> GetLinks(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
		{
			// Only links with source as superclass and target as subclass are collected. Passing
			// the pair the other way round gives an empty collection.
			System.Collections.Generic.List<global::Company.Language4.Generalization> links = new System.Collections.Generic.List<global::Company.Language4.Generalization>();
			System.Collections.Generic.IList<global::Company.Language4.Generalization> sourceLinks = DomainRoleInfo.GetElementLinks<global::Company.Language4.Generalization>(source, Generalization.SuperclassDomainRoleId);
			foreach (global::Company.Language4.Generalization current in sourceLinks)
			{
				// target must not be null, since Equals is called on it.
				if (target.Equals(current.Subclass))
				{
					links.Add(current);
				}
			}
			return links.AsReadOnly();
		}
		///<summary>
		/// Gets single <see cref="Generalization">link</see> between two instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.Language4.Generalization GetLink(global::Company.Language4.ModelClass source, global::Company.Language4.ModelClass target)
		{
			// Returns the first link from source to target, or null when there is none.
			System.Collections.Generic.IList<global::Company.Language4.Generalization> links = DomainRoleInfo.GetElementLinks<global::Company.Language4.Generalization>(source, Generalization.SuperclassDomainRoleId);
			foreach (global::Company.Language4.Generalization current in links)
			{
				if (target.Equals(current.Subclass))
				{
					return current;
				}
			}
			return null;
		}
		#endregion
		#region DomainPropertyValueHandler for Discriminator
		/// <summary>
		/// Singleton handler. The private constructor leaves Instance as the only instance.
		/// </summary>
		internal sealed class DiscriminatorPropertyHandler : DomainPropertyValueHandler<Generalization, string>
		{
			private DiscriminatorPropertyHandler()
			{
			}
		    /// <summary>
		    /// Handler instance.
		    /// </summary>
			public static readonly DiscriminatorPropertyHandler Instance = new DiscriminatorPropertyHandler();
			/// <summary>
			/// Gets the Id of the domain property served by this handler.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Ties this handler to the Discriminator domain property id.
					return DiscriminatorDomainPropertyId;
				}
			}
		
			/// <summary>
			/// Gets the value of the <see cref="Discriminator"/> property.
			/// </summary>
			public sealed override string GetValue(Generalization element)
			{
				if(element == null) throw new System.ArgumentNullException("element");
				return element.discriminatorPropertyStorage;
			}
			/// <summary>
			/// Sets the value of the <see cref="Discriminator"/> property.
			/// </summary>
			public sealed override void SetValue(Generalization element, string newValue)
			{
				if(element == null) throw new System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Setting an equal value does nothing and raises no events. The comparison is
				// ordinal, so null and the default empty string count as different: setting null
				// over "" fires both notifications.
				if(newValue != oldValue)
				{
					// Order matters: ValueChanging runs while the old value is still stored, and
					// ValueChanged runs after the new value is in place.
					this.ValueChanging(element, oldValue, newValue);
					element.discriminatorPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
	}
	#endregion
}
