namespace Company.Language4
{
	/// <summary>
	/// Serializer for MultipleAssociation
	/// </summary>
	public class MultipleAssociationSerializer : ModelTypeSerializer
	{
		/// <summary>
		/// The domain classes that are derived from the class handled by this serializer.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names to domain classes. It is null until the first moniker tag that is
		/// not this class's own.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// MultipleAssociationSerializer Constructor
		/// </summary>
		public MultipleAssociationSerializer()
			: base()
		{
		}

		/// <summary>
		/// Reset the flat to force a reloading of the derived domain classes.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Nulling both tables makes the next TryCreateInstance or TryCreateMonikerInstance
			// rebuild them from the current directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the name of the class derived from ModelElement handled by this XML serializer.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "multipleAssociation";
			}
		}

		/// <summary>
		/// Returns the name of the moniker element for the class derived from ModelElement handled by this XML serializer.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "multipleAssociationMoniker";
			}
		}

		/// <summary>
		/// Returns the name of the moniker attribute for the moniker element for the class derived from ModelElement handled by this XML serializer.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "name";
			}
		}

		/// <summary>
		/// Read a MultipleAssociation and its contained elements and relationships into the model tree. 
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Root instance of MultipleAssociation to read.</param>
		/// <param name="reader">XmlReader positioned on the corresponding MultipleAssociation element.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
            // Null arguments throw in every build. The asserts only add a debugger break in debug
            // builds.
            System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new System.ArgumentNullException("reader");

            // Read attributes for this ModelElement.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// Read referenced child ModelElements and ElementLinks.
			if (!serializationContext.Result.Failed)
			{
				// An empty <multipleAssociation .../> has no children, so only the final Skip
				// applies.
				if (!reader.IsEmptyElement)
				{
					// Moves onto the first child so that ReadExtensions and the loop below see the
					// children and not the parent tag.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					global::Company.Language4.Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                    // Each pass lets ReadElements consume every child it recognises. If the reader
                    // is still on an element afterwards, that element is unknown, so it is
                    // reported and skipped. Without the Skip the loop would stay on the same
                    // element forever.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element )
					{
                        this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element )
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Moves past this element's end tag, or past the empty element, so the caller's reader
			// lands on the next sibling. This runs even when reading failed.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// This handles unknown embedded elements, and links to children.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
        protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Inherited child elements are read first. ReadChildElements then takes this class's
			// own children.
			base.ReadElements(serializationContext, element, reader);
			global::Company.Language4.MultipleAssociation instance = element as global::Company.Language4.MultipleAssociation;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of MultipleAssociation!");
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element )
			{
				ReadChildElements(serializationContext, instance, reader);
			}
		}

		/// <summary>
		/// ReadChildElements handles embedded children and links to children that can have only one instance.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
        private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Company.Language4.MultipleAssociation element, System.Xml.XmlReader reader)
		{
            // Accepts "types" and "associationClass" in any order, and more than once. The first
            // other tag name ends the method and leaves the reader on that element for the caller
            // to report.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element )
			{
				string elementName = reader.LocalName;
				switch (elementName)
				{
					case "types":
					{
						// An empty wrapper holds nothing to read, so Skip only moves past it.
						if (reader.IsEmptyElement)
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						else
						{
							// Steps into the wrapper, reads its children, then Skip moves past the
							// wrapper's end tag.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							ReadMultipleAssociationRoleInstances(serializationContext, element, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						// The continue re-tests the loop condition. Only a tag matching no case
						// reaches the return below.
						continue;
					}
					case "associationClass":
					{
						if (reader.IsEmptyElement)
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						else
						{
							// Steps into the wrapper, reads its content, then Skip moves past the
							// wrapper's end tag.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							ReadAssociationClassRelationshipInstance(serializationContext, element, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						continue;
					}
				}

                return;
			}
		}

		/// <summary>
		/// Creates an instance of MultipleAssociationRole and sets its multiple association property.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
        private static void ReadMultipleAssociationRoleInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Company.Language4.MultipleAssociation element, System.Xml.XmlReader reader)
		{
            // Each child of <types> is either a full-form MultipleAssociationRole link element or
            // a bare ModelClass moniker (short form). The full form is tried first because it is
            // the form WriteChildElements writes.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element )
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(global::Company.Language4.MultipleAssociationRole.DomainClassId);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for MultipleAssociationRole!");
				global::Company.Language4.MultipleAssociationRole instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::Company.Language4.MultipleAssociationRole;
				if (instance != null)
				{
					// The MultipleAssociation end of the link is bound before the link's own
					// serializer reads the rest of the element.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, global::Company.Language4.MultipleAssociationRole.MultipleAssociationDomainRoleId, element);
					// Reads through the serializer of the link's runtime domain class, so a type
					// derived from MultipleAssociationRole reads its own properties.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(instanceSerializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
					instanceSerializer.Read(serializationContext, instance, reader);
					// The link's Read consumed the element, so the loop continues without a Skip.
					continue;
				}

				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(global::Company.Language4.ModelClass.DomainClassId);
					System.Diagnostics.Debug.Assert(monikerSerializer != null, "Cannot find serializer for ModelClass!");
					// Short form: the child is only a ModelClass moniker. It is reported as a
					// warning, but the link is still created, so the reference is kept rather than
					// lost.
					global::Microsoft.VisualStudio.Modeling.Moniker linkedMoniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, global::Company.Language4.MultipleAssociationRole.DomainClassId, element.Partition);
					if (linkedMoniker != null)
					{
						Language4SerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(global::Company.Language4.MultipleAssociationRole));
						new global::Company.Language4.MultipleAssociationRole(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.MultipleAssociationRole.MultipleAssociationDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.MultipleAssociationRole.TypeDomainRoleId, linkedMoniker));
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
					{
						// A child that is neither a role link nor a ModelClass moniker is dropped
						// without a message. The Skip is what moves the loop forward.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance of association class relationship and sets its multiple association property.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
        private static void ReadAssociationClassRelationshipInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Company.Language4.MultipleAssociation element, System.Xml.XmlReader reader)
		{
			// At most one association class link is created per MultipleAssociation. If a link
			// already exists, for example from an earlier "associationClass" element, this content
			// is skipped instead of adding a second link.
			if (global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.Language4.AssociationClassRelationship>(element, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId).Count > 0)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
			else
			{
                // The short form (a ModelClass moniker) is tried first. It is the form
                // WriteChildElements uses for a link of exactly AssociationClassRelationship.
                while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element )
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(global::Company.Language4.ModelClass.DomainClassId);
					System.Diagnostics.Debug.Assert(monikerSerializer != null, "Cannot find serializer for ModelClass!");
					global::Microsoft.VisualStudio.Modeling.Moniker linkedMoniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, global::Company.Language4.AssociationClassRelationship.DomainClassId, element.Partition);
					if (linkedMoniker != null)
					{
						new global::Company.Language4.AssociationClassRelationship(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.Language4.AssociationClassRelationship.AssociationClassDomainRoleId, linkedMoniker));
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						// Only one link is taken. Any later children in the wrapper are left for
						// the caller's Skip.
						break;
					}

					System.Type type = typeof(global::Company.Language4.AssociationClassRelationship);
					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(global::Company.Language4.AssociationClassRelationship.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for AssociationClassRelationship!");
					global::Company.Language4.AssociationClassRelationship instance = linkSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::Company.Language4.AssociationClassRelationship;
					if (instance != null)
					{
						// A full-form link of exactly the base type is still accepted, with a
						// warning. The writer emits the full form only for derived link types.
						if (instance.GetType() == type)
						{
							Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(global::Company.Language4.AssociationClassRelationship));
						}

						global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, global::Company.Language4.AssociationClassRelationship.MultipleAssociationDomainRoleId, element);
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(instanceSerializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
						instanceSerializer.Read(serializationContext, instance, reader);
						// The link's Read consumed the element, so nothing more is read from this
						// wrapper.
						break;
					}

					// Neither form matched, so this child is passed over and the next one is
					// tried.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Construct a instance of MultipleAssociation instance into the model.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the corresponding MultipleAssociation element.</param>
		/// <param name="partition">Partition into which the new instance
		/// should be placed.</param>
        public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null) throw new System.ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.ModelElement instance = null;
            // Returns null unless the reader is on this class's tag or on the tag of a concrete
            // derived class. Callers treat null as "not this kind of element" and try another
            // reading.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;
                if (string.Compare(name, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The tag table is built once, on the first tag that is not this class's own.
					// Reset discards it.
					if (this.derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// The cast assumes the derived class's serializer derives from this one. The
					// assert catches any other case in debug builds.
					if (this.derivedClasses.TryGetValue(name, out derivedClass) && derivedClass != null) 
					{
						global::Company.Language4.MultipleAssociationSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::Company.Language4.MultipleAssociationSerializer;
						System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						instance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Construct an instance of MultipleAssociation into the model.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the corresponding MultipleAssociation element.</param>
		/// <param name="partition">Partition into which the new instance
		/// should be placed.</param>
        protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// A missing or empty Id still creates the element, with a fresh Guid and a MissingId
			// message. A malformed Id, for example Id="abc", makes the Guid constructor throw.
			// That is reported as an invalid value, and null is returned, so no element is
			// created.
			string id = reader.GetAttribute("Id");
			System.Guid guid;
			try
			{
				if (string.IsNullOrEmpty(id))
				{
					guid = System.Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					guid = new System.Guid(id);
				}
				return new global::Company.Language4.MultipleAssociation(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, guid));
			}
			catch (System.ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			catch (System.FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			return null;
		}

		/// <summary>
		/// Construct a «derivedClasses» dictionary of the domain classes that derive from the class handled by this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory for accessing the domain classes.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// The comparer matches the CurrentCulture comparison used in TryCreateInstance, so
			// lookups agree with the direct tag test.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::Company.Language4.MultipleAssociation.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					System.Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance can be created from their
					// tag.
					if (!implementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string derivedClassXmlTagName = derivedClassSerializer.XmlTagName;
							// A derived class whose serializer has no tag name is never matched by
							// tag.
							if (!string.IsNullOrEmpty(derivedClassXmlTagName))
							{
								// Two derived classes with the same tag make Dictionary.Add throw
								// ArgumentException. The assert reports it earlier in debug
								// builds.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassXmlTagName));
								this.derivedClasses.Add(derivedClassXmlTagName, derivedClass);
							}
						}
					}
                }
            }
        }

		/// <summary>
		/// Creates a moniker for the specified Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the corresponding MultipleAssociation element.</param>
		/// <param name="sourceRolePlayer">ModelElement that will be the role player of the opposite role in the relationship when the object is created.</param>
		/// <param name="relDomainClassId">Guid for the relationship of which this is a role player.</param>
		/// <param name="partition">Partition into which the new instance should be placed.</param>
        public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
            System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null) throw new System.ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (string.Compare(name, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built once, on the first moniker tag that is not this class's own. Reset
					// discards it.
					if (this.derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(name, out derivedClass) && derivedClass != null) 
					{
						global::Company.Language4.MultipleAssociationSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::Company.Language4.MultipleAssociationSerializer;
						System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create a moniker for the specified Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the corresponding MultipleAssociation element.</param>
		/// <param name="sourceRolePlayer">ModelElement that will be the role player of the opposite role in the relationship when the object is created.</param>
		/// <param name="relDomainClassId">Guid for the relationship of which this is a role player.</param>
		/// <param name="partition">Partition into which the new instance
		/// should be placed.</param>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string monikerName = global::Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// An empty or missing name is reported and null is returned. Callers then skip the
			// element.
			if (string.IsNullOrEmpty(monikerName))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			
			global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			System.Diagnostics.Debug.Assert(relationshipSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The moniker records only the reference text relative to sourceRolePlayer. No element
			// is looked up here.
			global::Microsoft.VisualStudio.Modeling.Moniker instance = relationshipSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, global::Company.Language4.MultipleAssociation.DomainClassId, monikerName, partition.Store);
			// Location, line and column are kept so a later failure to resolve the reference can
			// point at the file position. Line and column are set only when the reader implements
			// IXmlLineInfo.
			instance.Location = serializationContext.Location;
			System.Xml.IXmlLineInfo xmlLineInfo = reader as System.Xml.IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				instance.Line = xmlLineInfo.LineNumber;
				instance.Column = xmlLineInfo.LinePosition;
			}

			return instance;
		}

		/// <summary>
		/// Construct a «derivedClassMonikers» dictionary of the domain classes that derive from the class handled by this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory for accessing the domain classes.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::Company.Language4.MultipleAssociation.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					// Unlike the element table, abstract derived classes are kept here, since a
					// moniker tag constructs no element.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						string derivedClassMonikerXmlTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedClassMonikerXmlTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedClassMonikerXmlTagName));
							this.derivedClassMonikers.Add(derivedClassMonikerXmlTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Create an Xml element containing a moniker reference to the element, relative to the given source role.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to be serialized as a moniker.</param>
		/// <param name="writer">XmlWriter to write the element to.</param>
		/// <param name="sourceRolePlayer">ModelElement that will be the role player of the opposite role in the relationship when the deserialized model is resolved.</param>
		/// <param name="relSerializer">Data Directory to use when resolving the correct serializer for Domain ModelElements and Relationships.</param>
        public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(relSerializer != null);
		    if (relSerializer == null) throw new System.ArgumentNullException("relSerializer");

			// This text is what CreateMonikerInstance reads back from the same attribute when
			// loading.
			string monikerValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerValue));
			
			// The tag and attribute names must match MonikerTagName and MonikerAttributeName,
			// which TryCreateMonikerInstance tests on load.
			writer.WriteStartElement(this.MonikerTagName);
			global::Company.Language4.Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write the elements and attributes for this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize into the Xml.</param>
		/// <param name="writer">XmlWriter to write the element to.</param>
		/// <param name="rootElementSettings">If this parameter is non-null, write this element as the root of
		/// an Xml document and apply the given Xml schema and version information. If this parameter is null,
		/// write this element as a child of the current parent element.</param>
        public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");

			// Only a root element with a target namespace declares the schema namespace and the
			// domain model namespaces. A nested element is written with just its tag.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);	
			}

			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Written in "D" form (32 hex digits in groups of 8-4-4-4-12 with hyphens), which
			// CreateInstance parses back with new Guid(id).
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only for the root element, matching the ReadExtensions
				// call in Read.
				global::Company.Language4.Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so the writer's element nesting stays
			// balanced.
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// This handles contained children.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize into the Xml.</param>
		/// <param name="writer">XmlWriter to write the element to.</param>
        protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			global::Company.Language4.MultipleAssociation instance = element as global::Company.Language4.MultipleAssociation;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of MultipleAssociation!");
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instance, writer);
			}
		}

		/// <summary>
		/// WriteChildElements handles contained children that could have more than one instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize into the Xml.</param>
		/// <param name="writer">XmlWriter to write the element to.</param>
        private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Company.Language4.MultipleAssociation element, System.Xml.XmlWriter writer)
		{
			// The <types> wrapper is written only when at least one link exists. No links writes
			// nothing, and on reading an absent wrapper gives the same empty result. Each link is
			// written in full form by its own class's serializer.
			System.Collections.ObjectModel.ReadOnlyCollection<global::Company.Language4.MultipleAssociationRole> types = global::Company.Language4.MultipleAssociationRole.GetLinksToTypes(element);
			if (!serializationContext.Result.Failed && types.Count > 0)
			{
				writer.WriteStartElement("types");
				foreach (global::Company.Language4.MultipleAssociationRole child in types)
				{
					// Stops writing links once a failure is recorded. The wrapper is still closed
					// below, so the XML stays balanced.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(childSerializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
					childSerializer.Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
			global::Company.Language4.AssociationClassRelationship associationClass = global::Company.Language4.AssociationClassRelationship.GetLinkToAssociationClass(element);
			if (!serializationContext.Result.Failed && associationClass != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(global::Company.Language4.AssociationClassRelationship.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for AssociationClassRelationship!");
				writer.WriteStartElement("associationClass");
				
				System.Type type = typeof(global::Company.Language4.AssociationClassRelationship);
				// Derived link types are written in full form so their own properties survive. A
				// link of exactly AssociationClassRelationship is written as a ModelClass moniker,
				// which is the short form ReadAssociationClassRelationshipInstance tries first.
				if (associationClass.GetType() != type)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedLinkSerializer = serializationContext.Directory.GetSerializer(associationClass.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(derivedLinkSerializer != null, "Cannot find serializer for " + associationClass.GetDomainClass().Name + "!");
					derivedLinkSerializer.Write(serializationContext, associationClass, writer);
				}
				else
				{
					global::Company.Language4.ModelClass associationClassElement = associationClass.AssociationClass;
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(associationClassElement.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(monikerSerializer != null, "Cannot find serializer for " + associationClassElement.GetDomainClass().Name + "!");
					// The relationship serializer is passed so the reference text is computed
					// relative to this MultipleAssociation.
					monikerSerializer.WriteMoniker(serializationContext, associationClassElement, writer, element, linkSerializer);
				}
				writer.WriteEndElement();
            }
        }

		/// <summary>
		/// Calculate the Qualified Name of the ModelElement.
		/// </summary>
		/// <param name="directory">Data Directory to use when resolving the correct serializer for Domain ModelElements and Relationships.</param>
		/// <param name="element">ModelElement containing the qualified name.</param>
		/// <returns>String containing the Qualified Name of the ModelElement</returns>
        public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
            System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new System.ArgumentNullException("element");
			
			global::Company.Language4.MultipleAssociation instance = element as global::Company.Language4.MultipleAssociation;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of MultipleAssociation!");
			string name = instance.Name;
			string parentQualifiedName = null;
			// Climbs the embedding chain through each parent's own serializer. With Name "A": no
			// parent, or an empty parent name, gives "/A". A parent name "P" that IsFullyQualified
			// rejects gives "/P/A". A parent name Q that it accepts gives "Q/A". A null Name
			// formats as empty, so "/" is returned.
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				parentQualifiedName = parentSerializer.CalculateQualifiedName(directory, parent);
			}
			if (string.IsNullOrEmpty(parentQualifiedName))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(parentQualifiedName))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentQualifiedName, name);
			}
			else
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifiedName, name);
			}
		}

		/// <summary>
		/// Retrieve the Moniker Qualifier relative to the given ModelElement.
		/// </summary>
		/// <param name="directory">Data Directory to use when resolving the correct serializer for Domain ModelElements and Relationships.</param>
		/// <param name="element">ModelElement for which to determine the moniker qualifier.</param>
		/// <returns>String containing the qualifier portion of the Moniker.</returns>
        public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
            System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new System.ArgumentNullException("element");
			
			global::Company.Language4.MultipleAssociation instance = element as global::Company.Language4.MultipleAssociation;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of MultipleAssociation!");

			// The qualifier comes from the embedding parent. An element with no parent has an
			// empty qualifier.
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
