namespace Company.Language4
{
	#region Serializers

	/// <summary>
	/// Serializer ModelInterfaceSerializer for ModelInterface.
	/// </summary>
	public class ModelInterfaceSerializer : ModelTypeSerializer
	{
		/// <summary>
		/// Table of mappings between classifier element names and serializers, used to polymorphically resolve elements during deserialization.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Table of mappings between monikers for classifiers and serializers, used to polymorphically resolve monikers during deserialization.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// ModelInterfaceSerializer Constructor.
		/// </summary>
		public ModelInterfaceSerializer() : base()
		{
		}

		/// <summary>
		/// Resets any state information being stored by the serializer in-between files.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			// Both lookup tables are built lazily on the first tag that is not this class's own
			// tag, so clearing them here makes the next file rebuild them from the current
			// directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Access information about the class we are serializing.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// TryCreateInstance compares this name against reader.LocalName, and Write emits
				// it, so renaming it stops previously saved files from loading as ModelInterface.
				return "modelInterface";
			}
		}

		/// <summary>
		/// Returns the XML Tag for the serialized moniker for the class we are serializing.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Used both when writing monikers and when recognising them in
				// TryCreateMonikerInstance, so the two directions stay symmetric only while this
				// value is shared.
				return "modelInterfaceMoniker";
			}
		}

		/// <summary>
		/// Returns the name of the attribute that stores the moniker string for the class we are serializing.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The moniker string is read from and written to this attribute; WriteMoniker and
				// CreateMonikerInstance must agree on it.
				return "name";
			}
		}

		/// <summary>
		/// Reads XML data for a single element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to deserialize into.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			
			// Attributes must be read while the reader still sits on the start tag, before
			// SkipToFirstChild moves it into the content.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// On failure the children are not read, but the final Skip still runs, so the reader
			// always leaves this element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no content or closing tag; the final Skip alone moves past
				// it.
				if (!reader.IsEmptyElement)
				{
					// Move past the opening tag of current element, and position
					// reader at the first child element of current element (if any).
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the known children, the same order Write uses
					// (WriteExtensions before WriteElements).
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements consumes every child it recognises and stops at the first
					// unknown one; that one is reported and skipped, and the loop retries so known
					// children after it are still read.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Read child element(s) (if any) and store read instances locally until deferred deserialization completes.
						this.ReadElements(serializationContext, element, reader);
						// Let user do some pre-processing, then check if there are any
						// additional unknown XML child elements...
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// Signal that we found an unknown/unexpected XML element...
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip past unknown/unexpected XML element...
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			
			// Move past the closing tag of current element...
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads XML data for child element(s), and potentially invokes deserializers for contained child element(s).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to write to.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Base-class children are read first, so they must precede this class's children in
			// the file; WriteElements writes them in the same order.
			base.ReadElements(serializationContext, element, reader);
						ModelInterface instance = element as ModelInterface;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ModelInterface!");
			// Read all child elements...
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Read internal child element(s) of current element...
				ReadChildElements(serializationContext, instance, reader);
			}
		}

		/// <summary>
		/// Read all child element(s) of ModelInterface instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to write to.</param>
		/// <param name="reader">XmlReader to read from.</param>
		private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ModelInterface element, System.Xml.XmlReader reader)
		{
			// Handles "operations" and "implementors" in any order and any number of times; any
			// other element name ends the loop with the reader left on it.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "operations":
					{
						// An empty wrapper holds no children, and calling SkipToFirstChild on it
						// would move into the following sibling.
						if (!reader.IsEmptyElement)
						{
							// Move past the opening tag of current element, and position reader at the first child element of current element (if any).
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							
							ReadInterfaceHasOperationInstances(serializationContext, element, reader);
						}
						
						// Move past the closing tag of current element...
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						// Go back and test the next sibling instead of falling through to the
						// break.
						continue;
					}
					case "implementors":
					{
						if (!reader.IsEmptyElement)
						{
							// Move past the opening tag of current element, and position reader at the first child element of current element (if any).
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							
							ReadImplementationInstances(serializationContext, element, reader);
						}
						
						// Move past the closing tag of current element...
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						continue;
					}
				}
				// Unknown name: stop here so the caller (Read) reports and skips this element.
				break;
			}
		}

		/// <summary>
		/// Attempt to deserialize a InterfaceOperation and assign it to the InterfaceHasOperation.Operation via the InterfaceHasOperation.Interface linkage.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelInterface being read.</param>
		/// <param name="reader">XmlReader to read from.</param>
		private static void ReadInterfaceHasOperationInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ModelInterface element, System.Xml.XmlReader reader)
		{
			// Each child is either an operation element (short form) or a relationship element
			// (long form); anything matching neither is skipped silently.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				InterfaceOperation instance = null;
				// The serializer for the base class is used because its TryCreateInstance also
				// resolves tags of derived operation classes.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(InterfaceOperation.DomainClassId);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for InterfaceOperation!");
				// Null when the tag is not an operation tag, or when the element could not be
				// created, for example because of an unparsable Id.
				instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as InterfaceOperation;
				if (instance != null)
				{
					// Add read instance to locally scoped list of instances until deferred deserialization completes.
					element.Operations.Add(instance);
					// Read properties...
					serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					// The element was not an operation, so try reading it as an
					// InterfaceHasOperation relationship element instead.
					System.Type shortFormRelClassType = typeof(InterfaceHasOperation);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(InterfaceHasOperation.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for InterfaceHasOperation!");
					// The relationship is created without its source; SetRolePlayer attaches this
					// interface, and reading the relationship supplies the rest.
					InterfaceHasOperation relInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as InterfaceHasOperation;
					if (relInstance != null)
					{
						// Check whether we are reading in short-form relationship and log error as appropriate.
						if (relInstance.GetType() == shortFormRelClassType)
						{
							Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(InterfaceHasOperation));
						}
						// Close the relationship, with this moniker as the source...
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relInstance, InterfaceHasOperation.InterfaceDomainRoleId, element);
						// Now read properties on relationship and then contained element...
						serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relInstance, reader);
					}
					else
					{
						// Skip past unknown/unexpected XML element...
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Attempt to deserialize monikers for Implementor elements and close associated implementation relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelInterface being read.</param>
		/// <param name="reader">XmlReader to read from.</param>
		private static void ReadImplementationInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ModelInterface element, System.Xml.XmlReader reader)
		{
			// Each child is either a moniker element naming an implementor or a full
			// Implementation relationship element.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The ModelType serializer is used so that moniker tags of every ModelType-derived
				// class are recognised.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ModelType.DomainClassId);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ModelType!");
				// The moniker is not resolved yet; the relationship holds it as the implementor
				// and it is resolved after loading, using the location stored on it.
				Microsoft.VisualStudio.Modeling.Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, Implementation.DomainClassId, element.Partition);
				if (moniker != null)
				{
					// Instantiate the relationship, with this moniker as the source.
					new Implementation(element.Partition, 
						new Microsoft.VisualStudio.Modeling.RoleAssignment(Implementation.ImplementDomainRoleId, element),
						new Microsoft.VisualStudio.Modeling.RoleAssignment(Implementation.ImplementorDomainRoleId, moniker)
						);
					// Skip past the moniker element to the next sibling.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
				else
				{
					// No moniker could be made from this element, so try reading it as an
					// Implementation relationship element.
					System.Type shortFormRelClassType = typeof(Implementation);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Implementation.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for Implementation!");
					// Null here means the element is neither a moniker nor a relationship, and it
					// is skipped without a message.
					Implementation relInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Implementation;
					if (relInstance != null)
					{
						// Check whether we are reading in short-form relationship and log error as appropriate.
						if (relInstance.GetType() == shortFormRelClassType)
						{
							Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(Implementation));
						}
						// Close the relationship, with this moniker as the source...
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relInstance, Implementation.ImplementDomainRoleId, element);
						// Now read properties on relationship and then contained element...
						serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relInstance, reader);
					}
					else
					{
						// Skip past unknown/unexpected XML element...
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Creates a ModelInterface instance or one of its derived instances based on the current XML element being read in.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="partition">Partition to create this instance in.</param>
		/// <returns>The instance that was created or null if creation isn't warranted.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			
			// Null is returned when the context has already failed, the reader is not on an
			// element, or the tag is unknown; callers treat null as "not mine".
			Microsoft.VisualStudio.Modeling.ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact tag match creates this class; any other tag may belong to a derived
				// class and is looked up in the table. The table uses the same current-culture
				// comparison.
				if ((string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) != 0))
				{
					if (this.derivedClasses == null)
					{
						// Built at most once per file; Reset sets it back to null.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo targetClass = null;
					// A tag absent from the table yields null rather than an error.
					if (this.derivedClasses.TryGetValue(localName, out targetClass) && targetClass != null)
					{
						// The cast to this class is needed because the protected CreateInstance
						// can only be called through a reference of this serializer type.
						ModelInterfaceSerializer serializer = serializationContext.Directory.GetSerializer(targetClass.Id) as ModelInterfaceSerializer;
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + targetClass.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
				else
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
			}
			return instance;
		}

		/// <summary>
		/// Creates a ModelInterface instance in specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="partition">Partition to create this instance in.</param>
		/// <returns>The new ModelInterface instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// A missing or empty Id is not fatal: a fresh Guid is generated, a warning is logged
			// and the element is still created.
			string idString = reader.GetAttribute("Id");
			
			System.Guid id;
			try
			{
				if (string.IsNullOrEmpty(idString))
				{
					id = System.Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id such as "abc" throws FormatException; it is reported as an
					// invalid value and the method returns null, so no element is created.
					id = new System.Guid(idString);
				}
				return new ModelInterface(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			
			// Reached only when the Id attribute could not be parsed.
			return null;
		}

		/// <summary>
		/// Iterates over all sub classes of a given class, looks up their serializers, gets their respective XML tags and caches them in a lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Data directory to get information about current domain.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			
			// Keys use the current-culture comparer, matching the string.Compare used in
			// TryCreateInstance.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo targetClass = domainDataDirectory.GetDomainClass(ModelInterface.DomainClassId);
			System.Diagnostics.Debug.Assert(targetClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants does not include ModelInterface itself; the class's own tag is
			// handled by the XmlTagName comparison.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = targetClass.AllDescendants;
			if (descendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in descendants)
				{
					System.Type implementationClass = classInfo.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created.
					// The moniker table keeps them, since a moniker creates no instance.
					if (!implementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);
						if (serializer != null)
						{
							string serializerXmlTagName = serializer.XmlTagName;
							// Descendants without a tag name are not registered, so their elements
							// are never resolved here.
							if (!string.IsNullOrEmpty(serializerXmlTagName))
							{
								// Two descendants sharing a tag make Dictionary.Add throw
								// ArgumentException in release builds.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey (serializerXmlTagName));
								this.derivedClasses.Add(serializerXmlTagName, classInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Optionally creates moniker associated with creation of relationship between current instance and indicated target role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="sourceRolePlayer">The parent element from which to create this moniker.</param>
		/// <param name="relDomainClassId">The DomainClassId of DomainRelationship model element.</param>
		/// <param name="partition">Partition to create this instance in.</param>
		/// <returns>A ModelInterface moniker as a child instance to be created in the target container or if no creation is warranted, null.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact match on the moniker tag creates a ModelInterface moniker; any other
				// tag is looked up among the derived moniker tags.
				if ((string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) != 0))
				{
					if (this.derivedClassMonikers == null)
					{
						// Built at most once per file; Reset sets it back to null.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo targetClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out targetClass) && targetClass != null)
					{
						// The cast to this class allows calling the protected
						// CreateMonikerInstance on the derived serializer.
						ModelInterfaceSerializer serializer = serializationContext.Directory.GetSerializer(targetClass.Id) as ModelInterfaceSerializer;
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + targetClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
				else
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates moniker instance of a ModelInterface model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="sourceRolePlayer">The parent element from which to create this moniker.</param>
		/// <param name="relDomainClassId">The DomainClassId of DomainRelationship associated with source role player.</param>
		/// <param name="partition">Partition to create this instance in.</param>
		/// <returns>The new Moniker instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The helper reads the attribute named by MonikerAttributeName, which is the attribute
			// WriteMoniker writes.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			
			// A missing or empty reference is reported and null is returned;
			// ReadImplementationInstances then tries the element as a relationship.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				// The relationship serializer turns the string back into a moniker. It is the
				// inverse of the SerializeReference call used in WriteMoniker.
				Microsoft.VisualStudio.Modeling.Moniker monikerInstance = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ModelInterface.DomainClassId, monikerString, partition.Store);
				// Store location information on Moniker for subsequent fixup (if any).
				monikerInstance.Location = serializationContext.Location;
				// Line and column are set only when the reader implements IXmlLineInfo; otherwise
				// they keep their defaults and errors show no position.
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					monikerInstance.Line = lineInfo.LineNumber;
					monikerInstance.Column = lineInfo.LinePosition;
				}
				return monikerInstance;
			}
		}

		/// <summary>
		/// Iterates over all classifier sub classes of a given containing class, looks up their serializers, gets their respective moniker XML tags and caches them in a lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Data directory to get information about current domain.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo targetClass = domainDataDirectory.GetDomainClass(ModelInterface.DomainClassId);
			System.Diagnostics.Debug.Assert(targetClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = targetClass.AllDescendants;
			if (descendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in descendants)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (serializer != null)
					{
						string serializerMonikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(serializerMonikerTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey (serializerMonikerTagName));
							this.derivedClassMonikers.Add(serializerMonikerTagName, classInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes XML representation for moniker associated with a ModelInterface instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelInterface instance to write out in XML format.</param>
		/// <param name="writer">XmlWriter to write serialized XML data to.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relSerializer">The serializer.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
			{
				throw new System.ArgumentNullException("relSerializer");
			}
			
			// The string produced here is read back by MonikerizeReference when the file is
			// loaded.
			string serializedMoniker = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(serializedMoniker));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, serializedMoniker);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes XML representation for a ModelInterface instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelInterface instance to write out in XML format.</param>
		/// <param name="writer">XmlWriter to write serialized XML data to.</param>
		/// <param name="rootElementSettings">The output initialization information.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			
			// Namespace declarations are written only when settings with a target namespace are
			// given, which is the case for a root element.
			if ((rootElementSettings != null) && (!string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)))
			{
				// Write beginning tag for current element, along with namespace information...
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Write beginning tag for current element...
				writer.WriteStartElement(this.XmlTagName);
			}
			// ToString(4) writes all four parts, for example 1.0.0.0. It throws ArgumentException
			// if the Version lacks build or revision parts.
			if ((rootElementSettings != null) && (rootElementSettings.Version != null)) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Write ref id and present...
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			
			// Write properties as attributes...
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when settings are supplied.
			if ((rootElementSettings != null) && (!serializationContext.Result.Failed))
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			// Write child element(s)...
			if (!serializationContext.Result.Failed)
			{
				// Children follow all attributes, because XmlWriter cannot add attributes once
				// child content has started.
				this.WriteElements(serializationContext, element, writer);
			}
			
			// Write ending tag for current element...
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes XML data for child element(s), and potentially invokes serializers for contained child element(s).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to write.</param>
		/// <param name="writer">XmlWriter to write serialized XML data to.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// Base-class children are written before this class's children; ReadElements reads
			// them in the same order.
			base.WriteElements(serializationContext, element, writer);
						ModelInterface instance = element as ModelInterface;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ModelInterface!");
			// Serialize child element(s)...
			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, instance, writer);
		}

		/// <summary>
		/// Write XML data for child element(s) of an element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to write.</param>
		/// <param name="writer">XmlWriter to write serialized XML data to.</param>
		private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ModelInterface element, System.Xml.XmlWriter writer)
		{
			// The "operations" wrapper is written only when there is at least one link, so an
			// interface without operations writes no wrapper.
			System.Collections.ObjectModel.ReadOnlyCollection<InterfaceHasOperation> interfaceHasOperationLinks = InterfaceHasOperation.GetLinksToOperations(element);
			if (!serializationContext.Result.Failed && interfaceHasOperationLinks.Count > 0)
			{
				writer.WriteStartElement("operations");
				System.Type relType = typeof(InterfaceHasOperation);
				foreach (InterfaceHasOperation link in interfaceHasOperationLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// WriteElement Id on relationship - We write out one of the following...
					//  - the InterfaceHasOperationOperation element with embedded InterfaceOperation contained element
					//  - the InterfaceOperation element with embedded InterfaceHasOperationOperation relationship
					// Default to serializing source element (i.e. contained model element without explicit reference to relationship)...
					if (link.GetType() == relType)
					{
						// A link of exactly InterfaceHasOperation is written in short form as the
						// operation element itself; a derived link type is written as a
						// relationship element, keeping its own properties.
						InterfaceOperation linkOperation = link.Operation;
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkOperation.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + linkOperation.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, linkOperation, writer);
					}
					else
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
				}
				writer.WriteEndElement();
			}
			
			System.Collections.ObjectModel.ReadOnlyCollection<Implementation> implementationLinks = Implementation.GetLinksToImplementors(element);
			if (!serializationContext.Result.Failed && implementationLinks.Count > 0)
			{
				// Passed to WriteMoniker so each implementor reference is serialized relative to
				// this interface.
				Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Implementation.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for Implementation!");
				writer.WriteStartElement("implementors");
				System.Type relType = typeof(Implementation);
				foreach (Implementation link in implementationLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// WriteElement moniker...
					// Default to serializing source element (i.e. moniker without explicit reference to relationship)...
					if (link.GetType() != relType)
					{
						// A derived Implementation type is written as a full relationship element
						// so its extra data survives.
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						// The implementor's own serializer supplies the moniker tag, so derived
						// tags are written; the ModelType serializer resolves them when reading.
						Microsoft.VisualStudio.Modeling.ModelElement linkImplementor = link.Implementor;
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkImplementor.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + linkImplementor.GetDomainClass().Name + "!");
						serializer.WriteMoniker(serializationContext, linkImplementor, writer, element, relSerializer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Calculates the element's fully qualified name from the model root.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">ModelInterface instance to determine qualifier for.</param>
		/// <returns>Qualifier string.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
						ModelInterface instance = element as ModelInterface;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ModelInterface!");
			// Worked example: with no embedding parent an interface named IFoo gives "/IFoo". If
			// the parent returns "Pkg" and that is not fully qualified, the result is "/Pkg/IFoo".
			string selfName = instance.Name;
			string parentQualifiedName = null;
			// Get immediate ancestor from parent
			Microsoft.VisualStudio.Modeling.ModelElement parentElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			// The parent's serializer computes its own name recursively, so the result reflects
			// the whole embedding chain.
			if (parentElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parentElement.GetDomainClass().Name + "!");
				parentQualifiedName = parentSerializer.CalculateQualifiedName(directory, parentElement);
			}
			// An empty parent name is treated like no parent, so the result still starts with a
			// single slash.
			if (string.IsNullOrEmpty(parentQualifiedName))
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", selfName);
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(parentQualifiedName))
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentQualifiedName, selfName);
			else
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifiedName, selfName);
		}

		/// <summary>
		/// Calculates the qualifier to use for its moniker. Only used to break ties when two elements have the same fully qualified name.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">ModelInterface instance to determine qualifier for.</param>
		/// <returns>Qualifier string.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
						ModelInterface instance = element as ModelInterface;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ModelInterface!");
			// The qualifier is taken from the embedding parent, so all elements under one parent
			// share it.
			Microsoft.VisualStudio.Modeling.ModelElement parentElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parentElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parentElement.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parentElement);
			}
			// An element without an embedding parent has an empty qualifier.
			return string.Empty;
		}
	}
	#endregion
}
