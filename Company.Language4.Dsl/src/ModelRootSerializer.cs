namespace Company.Language4
{
	/// <summary>
	/// Reads and writes ModelRoot as a "modelRoot" element, and references to it as
	/// "modelRootMoniker" with a "name" attribute. Tags belonging to derived classes are routed to
	/// their serializers through lookup tables that are built lazily.
	/// </summary>
	public class ModelRootSerializer : NamedElementSerializer
	{
		/// <summary>
		/// This maps the XML tag of each concrete descendant to its class. Null means the table has
		/// not been built yet. It is built on the first tag that does not match "modelRoot".
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// This maps the moniker tag of each descendant to its class. Null means the table has not
		/// been built yet.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ModelRootSerializer()
		{
		}

		/// <summary>
		/// Resets the serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables makes the next lookup rebuild them from the directory of that
			// serialization.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XML Root Tag for this domain class. This field is constant.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return @"modelRoot";
			}
		}

		/// <summary>
		/// Gets the XML Root Tag for monikers for this domain class. This field is constant.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return @"modelRootMoniker";
			}
		}

		/// <summary>
		/// Gets the XML attribute for monikers for this domain class. This field is constant.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return @"name";
			}
		}

		/// <summary>
		/// Reads the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Domain Element.</param>
		/// <param name="reader">Reader to read from.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// read attributes...
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// read elements if we can...
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no children or end tag, so nothing is read beyond its
				// attributes.
				if (!reader.IsEmptyElement)
				{
					// This moves the reader from the start tag onto the first child. Extensions
					// must come first among the children.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// read extensions...
					Company.Language4.Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// now, look for child elements...
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// read any child elements we may have...
						this.ReadElements(serializationContext, element, reader);

						// everything else is unexpected...
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							Company.Language4.Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// The unexpected element must be consumed after reporting it.
							// Otherwise the reader stays on it and the enclosing loop never
							// advances.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// This runs even when reading failed or the element was empty. It moves the reader
			// past this element's end tag, so the caller's loop continues at the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the child elements for the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Domain Element.</param>
		/// <param name="reader">Reader to read from.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Base-class child elements are read first, so in the file they must come before
			// "comments" and "types".
			base.ReadElements(serializationContext, element, reader);
			Company.Language4.ModelRoot typedElement = element as Company.Language4.ModelRoot;
			System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of ModelRoot!");

			// now, look for child elements...
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
				ReadChildElements(serializationContext, typedElement, reader);
		}

		/// <summary>
		/// Reads the child elements for the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="element">Domain Element.</param>
		private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Company.Language4.ModelRoot element, System.Xml.XmlReader reader)
		{
			// now, look for child elements...
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				switch (reader.LocalName)
				{
					case @"comments":
						// An empty wrapper has no children and is consumed in one step.
						if (reader.IsEmptyElement)
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						else
						{
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							ReadModelRootHasCommentsInstances(serializationContext, element, reader);
							// This consumes the wrapper's end tag after its children have been
							// read.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					case @"types":
						// An empty wrapper has no children and is consumed in one step.
						if (reader.IsEmptyElement)
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						else
						{
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							ReadModelRootHasTypesInstances(serializationContext, element, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					// An unknown tag ends this method without consuming it. Read then reports it
					// as unexpected and skips it. The "comments" and "types" wrappers may appear
					// in either order and more than once.
					default:
						// done here...
						return;
				}
			}
		}

		/// <summary>
		/// Reads the child elements for the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="element">Domain Element.</param>
		private static void ReadModelRootHasCommentsInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Company.Language4.ModelRoot element, System.Xml.XmlReader reader)
		{
			// Each pass must consume exactly one child element, whether through a serializer's
			// Read or through Skip. An element that is neither a Comment nor a
			// ModelRootHasComments link is skipped here without any message.
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Company.Language4.Comment.DomainClassId);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for Comment!");
				// The short form comes first: the child element is the Comment itself, possibly a
				// derived class. A null result means the tag is not a Comment tag, or its Id was
				// malformed, and the full-form link is tried next.
				Company.Language4.Comment newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Company.Language4.Comment;
				if (newElement != null)
				{
					// The comment is attached to this root through the embedding link before its
					// own content is read.
					element.Comments.Add(newElement);
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newElementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(newElementSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					newElementSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					System.Type relType = typeof(Company.Language4.ModelRootHasComments);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Company.Language4.ModelRootHasComments.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for ModelRootHasComments!");
					Company.Language4.ModelRootHasComments newRel = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Company.Language4.ModelRootHasComments;
					if (newRel != null)
					{
						// Only the exact base link type is reported here, because the writer emits
						// that type in short form (the bare Comment element). Derived link types
						// are legitimately written in full form. The link is still read either
						// way.
						if (newRel.GetType() == relType)
							Company.Language4.Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(Company.Language4.ModelRootHasComments));
						// A full-form link is nested inside this root, so the ModelRoot end is set
						// from the enclosing element rather than read from the link element.
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newRel, Company.Language4.ModelRootHasComments.ModelRootDomainRoleId, element);
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newRelSerializer = serializationContext.Directory.GetSerializer(newRel.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(newRelSerializer != null, "Cannot find serializer for " + newRel.GetDomainClass().Name + "!");
						newRelSerializer.Read(serializationContext, newRel, reader);
					}
					else
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Reads the child elements for the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="element">Domain Element.</param>
		private static void ReadModelRootHasTypesInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Company.Language4.ModelRoot element, System.Xml.XmlReader reader)
		{
			// Each pass must consume exactly one child element. A tag that is neither a ModelType
			// nor a ModelRootHasTypes link is skipped without a message.
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Company.Language4.ModelType.DomainClassId);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ModelType!");
				Company.Language4.ModelType newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Company.Language4.ModelType;
				if (newElement != null)
				{
					element.Types.Add(newElement);
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newElementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(newElementSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					newElementSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					System.Type relType = typeof(Company.Language4.ModelRootHasTypes);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Company.Language4.ModelRootHasTypes.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for ModelRootHasTypes!");
					Company.Language4.ModelRootHasTypes newRel = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Company.Language4.ModelRootHasTypes;
					if (newRel != null)
					{
						// Only the exact base link type is reported. Derived link types are
						// written in full form and are read the same way.
						if (newRel.GetType() == relType)
							Company.Language4.Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(Company.Language4.ModelRootHasTypes));
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newRel, Company.Language4.ModelRootHasTypes.ModelRootDomainRoleId, element);
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newRelSerializer = serializationContext.Directory.GetSerializer(newRel.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(newRelSerializer != null, "Cannot find serializer for " + newRel.GetDomainClass().Name + "!");
						newRelSerializer.Read(serializationContext, newRel, reader);
					}
					else
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Create an instance of the element being read. Uses the element factory.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>A code-generated domain class instance.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				string tag = reader.LocalName;
				// The exact tag "modelRoot" creates a ModelRoot. Any other tag is looked up among
				// concrete descendants. An unknown tag returns null and consumes nothing, leaving
				// the caller to decide what to do with it.
				if (string.Compare(tag, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
					element = CreateInstance(serializationContext, reader, partition);
				else
				{
					// try derived domain class...
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(tag, out derivedClass) && derivedClass != null)
					{
						// A derived class's serializer must itself derive from
						// ModelRootSerializer, because only that type exposes this CreateInstance.
						Company.Language4.ModelRootSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as Company.Language4.ModelRootSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create an instance of the element being read. Uses the element factory.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>A code-generated domain class instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// get Id...
			System.Guid id;
			string strId = reader.GetAttribute(@"Id");
			try
			{
				// A missing or empty Id still produces an element, with a fresh Guid, and is
				// reported rather than rejected.
				if (string.IsNullOrEmpty(strId))
				{
					id = System.Guid.NewGuid();
					Company.Language4.Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
					id = new System.Guid(strId);
				// The Id is assigned at construction, so the element keeps the identity written in
				// the file.
				return new Company.Language4.ModelRoot(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				Company.Language4.Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), strId);
			}
			catch (System.FormatException)
			{
				Company.Language4.Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), strId);
			}
			catch (System.OverflowException)
			{
				Company.Language4.Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), strId);
			}
			return null;
		}

		/// <summary>
		/// Constructs the derived classes lookup hashtable.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="domainDataDirectory">Data directory to get the domain model from.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo info = domainDataDirectory.GetDomainClass(Company.Language4.ModelRoot.DomainClassId);
			System.Diagnostics.Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = info.AllDescendants;
			if (allDescendants != null)
			{
				foreach(Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					// get class...
					System.Type type = descendant.ImplementationClass;
					// take only concrete classes...
					if (!type.IsAbstract)
					{
						// get the serializer...
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							// get its tag...
							string xmlTagName = serializer.XmlTagName;
							// Descendants whose serializer has an empty tag cannot be matched, so
							// they are left out.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// add it to the lookup table...
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								// Dictionary.Add throws on a duplicate tag. Two concrete
								// descendants with the same tag therefore fail here, and not only
								// on the debug assert.
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create the moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Domain relationship being serialized.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>A code-generated moniker implementation or null if not understood.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// only when no errors exist...
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				// is this a root element?
				string tag = reader.LocalName;
				// The exact tag "modelRootMoniker" is read by this serializer. Other tags go to a
				// descendant's serializer or yield null.
				if (string.Compare(tag, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				else
				{
					// try derived domain class...
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					// get class...
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(tag, out derivedClass) && (derivedClass != null))
					{
						// get serializer for the derived class...
						Company.Language4.ModelRootSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as Company.Language4.ModelRootSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// read "this" class...
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create the moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Domain relationship being serialized.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>A code-generated moniker implementation.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// get MonikerAttributeName attribute...
			string strName = Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A moniker without a "name" attribute is reported, and null is returned instead of an
			// unresolved moniker.
			if (string.IsNullOrEmpty(strName))
			{
				Company.Language4.Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			// get serializer...
			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// monikerize...
			Microsoft.VisualStudio.Modeling.Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Company.Language4.ModelRoot.DomainClassId, strName, partition.Store);
			// Location, line and column are stored so a moniker that fails to resolve can be
			// reported at its place in the file. They are set only when the reader provides
			// IXmlLineInfo.
			moniker.Location = serializationContext.Location;
			System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>
		/// Constructs the derived classes monikers lookup hashtable.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="domainDataDirectory">Data directory to get the domain model from.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo info = domainDataDirectory.GetDomainClass(Company.Language4.ModelRoot.DomainClassId);
			System.Diagnostics.Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = info.AllDescendants;
			if (allDescendants != null)
			{
				// Abstract descendants are kept here, unlike in the element table. A moniker only
				// refers to an existing element and never creates an instance of the class.
				foreach(Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					// get the serializer...
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						// get its tag...
						string monikerTagName = serializer.MonikerTagName;
						// Descendants whose serializer has an empty moniker tag cannot be matched,
						// so they are left out.
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// add it to the lookup table...
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the element's moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">Writer to write to.</param>
		/// <param name="sourceRolePlayer">Source of the reference.</param>
		/// <param name="relSerializer">Serializer for containing the relationship.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");

			// The reference text comes from the relationship's serializer. For a reference "Root1"
			// the output is <modelRootMoniker name="Root1" />.
			string reference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(reference));

			// monikerize...
			writer.WriteStartElement(this.MonikerTagName);
			Company.Language4.Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, reference);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the given domain element to the given XML writer.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">Writer to write to.</param>
		/// <param name="rootElementSettings">DomainModel Root Element properties for the root of this serialized element, may be <see langword="null" /> if this is not the root.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// write element tag, namespace declarations if not already declared in the document (rootElementSettings != null)...
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
				writer.WriteStartElement(this.XmlTagName);

			// write dslVersion...
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));

			// write class attributes...
			writer.WriteAttributeString(@"Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			// Every attribute must be written before extensions and child elements. XmlWriter
			// cannot add attributes to an element once content has started, so moving this below
			// WriteElements would fail.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// write extensions if some root...
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Company.Language4.Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// write domain class elements...
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// write end element...
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the elements for the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Domain Element.</param>
		/// <param name="writer">Writer to write to.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			Company.Language4.ModelRoot typedElement = element as Company.Language4.ModelRoot;
			System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of ModelRoot!");

			// write child elements...
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, typedElement, writer);
		}


		/// <summary>
		/// Writes the child elements for the given XML element into the given domain element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Domain Element.</param>
		/// <param name="writer">Writer to write to.</param>
		private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Company.Language4.ModelRoot element, System.Xml.XmlWriter writer)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<Company.Language4.ModelRootHasComments> linksToComments = Company.Language4.ModelRootHasComments.GetLinksToComments(element);
			// An empty collection writes no "comments" wrapper at all. The reader treats a missing
			// wrapper the same as an empty one.
			if (!serializationContext.Result.Failed && linksToComments.Count > 0)
			{
				// write element start...
				writer.WriteStartElement(@"comments");

				// get the expected type of roles for the given relationship...
				System.Type expectedType = typeof(Company.Language4.ModelRootHasComments);
				// now serialize all relationships and respective models...
				foreach (Company.Language4.ModelRootHasComments relInstance in linksToComments)
				{
					// quit when errors exist...
					if (serializationContext.Result.Failed)
						break;

					// get type...
					if (relInstance.GetType() != expectedType)
					{
						// derived link type, write full-form...
						// get serializer for the derived class...
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						derivedSerializer.Write(serializationContext, relInstance, writer);
						// Skipping the short-form write keeps the comment from being written
						// twice.
						continue;
					}

					// get class...
					Company.Language4.Comment comment = relInstance.Comment;
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(comment.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(elementSerializer != null, "Cannot find serializer for " + comment.GetDomainClass().Name + "!");
					elementSerializer.Write(serializationContext, comment, writer);
				}
				
				// write element end...
				writer.WriteEndElement();
			}
			
			System.Collections.ObjectModel.ReadOnlyCollection<Company.Language4.ModelRootHasTypes> linksToTypes = Company.Language4.ModelRootHasTypes.GetLinksToTypes(element);
			// An empty collection writes no "types" wrapper. "comments" is written before "types",
			// though the reader accepts either order.
			if (!serializationContext.Result.Failed && linksToTypes.Count > 0)
			{
				// write element start...
				writer.WriteStartElement(@"types");

				// get the expected type of roles for the given relationship...
				System.Type expectedType = typeof(Company.Language4.ModelRootHasTypes);
				// now serialize all relationships and respective models...
				foreach (Company.Language4.ModelRootHasTypes relInstance in linksToTypes)
				{
					// quit when errors exist...
					if (serializationContext.Result.Failed)
						break;

					// get type...
					if (relInstance.GetType() != expectedType)
					{
						// derived link type, write full-form...
						// get serializer for the derived class...
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						derivedSerializer.Write(serializationContext, relInstance, writer);
						continue;
					}

					// get class...
					Company.Language4.ModelType modelType = relInstance.Type;
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(modelType.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(elementSerializer != null, "Cannot find serializer for " + modelType.GetDomainClass().Name + "!");
					elementSerializer.Write(serializationContext, modelType, writer);
				}
				
				// write element end...
				writer.WriteEndElement();
			}
			
		}

		/// <summary>
		/// Calculates the qualified name for the given element. To be used when moniker resolution fails.
		/// An empty string or a moniker is returned.
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">Element which could not be resolved.</param>
		/// <returns>A moniker or an empty string.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Company.Language4.ModelRoot typedElement = element as Company.Language4.ModelRoot;
			System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of ModelRoot!");
			
			// get name property...
			string strName = typedElement.Name;
			
			// find embedding element, if any...
			string embeddingElementMoniker = null;
			// The name is built recursively up the embedding chain, each level asking its own
			// serializer.
			Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(typedElement);
			if (embeddingElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingElementSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(embeddingElementSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				// get moniker...
				embeddingElementMoniker = embeddingElementSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			
			// return name...
			if (string.IsNullOrEmpty(embeddingElementMoniker))
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", strName);
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(embeddingElementMoniker))
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", embeddingElementMoniker, strName);
			else
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", embeddingElementMoniker, strName);
		}

		/// <summary>
		/// Calculates the qualifier for the given element for monikers. To be used when moniker resolution fails.
		/// May returns an empty string (if there is no qualifier).
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">Element which could not be resolved.</param>
		/// <returns>A moniker or an empty string.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Company.Language4.ModelRoot typedElement = element as Company.Language4.ModelRoot;
			System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of ModelRoot!");
			
			// find embedding element, if any...
			Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(typedElement);
			// The qualifier is taken from the outermost embedding element. An element with no
			// embedding element has no qualifier, so it returns an empty string.
			if (embeddingElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingElementSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(embeddingElementSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				// get moniker...
				return embeddingElementSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				// The top of the embedding chain has no qualifier.
				return string.Empty;
			}
		}
	}
}
