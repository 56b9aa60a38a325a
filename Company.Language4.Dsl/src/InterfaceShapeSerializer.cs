using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using System.Globalization;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace Company.Language4
{
	/// <summary>
	/// Serializer InterfaceShapeSerializer for DomainClass InterfaceShape.
	/// </summary>
	public class InterfaceShapeSerializer : CompartmentShapeSerializer
	{
		/// <summary>
		/// Lookup table from XML element name to the concrete descendant DomainClassInfo.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table from moniker XML element name to the descendant DomainClassInfo.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor.
		/// </summary>
		public InterfaceShapeSerializer()
		{
		}

		/// <summary>
		/// Resets the state of the InterfaceShapeSerializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables makes the next lookup rebuild them from the directories of the
			// partition and context then in use. The tables are built lazily and only once,
			// because each Construct method asserts its table is null.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Retrieve name of the XML element whic represents the data for the DomainClass InterfaceShape.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return @"interfaceShape"; }
		}

        /// <summary>
        /// Retrieve name of the XML element which represents the moniker for the DomainClass InterfaceShape.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return @"interfaceShapeMoniker"; }
        }

        /// <summary>
        /// Retrieve name of the XML attribute which captures the moniker value for the DomainClass InterfaceShape.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return @"Id"; }
        }

		/// <summary>
		/// Read XML element representing a DomainClass InterfaceShape into an existing ModelElement instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instance in which to capture the data derived from the XML</param>
		/// <param name="reader">XmlReader to read serialized XML content from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			// The asserts stop a debug run at the caller. The throws keep the same argument checks
			// in release builds.
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			// Read in properties that are serialized as XML attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// No point in trying to read child XML content if an error occured
			// while reading in the values for serialized properties.
			if (!serializationContext.Result.Failed)
			{
				// Only read child content if the XML element is not empty.
				if (!reader.IsEmptyElement)
				{
					// Move reader to the Name of the first child element. If the current
					// element does not have any child elements at all, the reader
					// will be moved to the EndElement node of the current element.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read in the extensions to the XML format.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Repeatedly read child XML elements while we have not reached the
					// EndElement node of the current element.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Read child XML elements which actually correspond to embedding
						// relationships.
						this.ReadElements(serializationContext, element, reader);

						// ReadElements consumes only the child elements it recognises. If the
						// reader is still on an element, nothing consumed it, so it is reported
						// and skipped. Without the skip, this loop would revisit the same element
						// forever.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Skip XML fragment represeting the current element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserialize XML content into a new instance of the DomainClass InterfaceShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to deserialize from</param>
		/// <param name="partition">Partition to create the new instance in</param>
		/// <returns>New model element or null</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			ModelElement result = null;

			// Returns null without reading anything when a failure is already recorded or the
			// reader is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				// The comparison uses the same culture-sensitive rules as the lookup table's
				// comparer, so a tag matched here and a tag matched there follow one rule.
				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// InterfaceShape instanced required
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Try to see if the XML element represents one of our descendant classes

					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);

					// See if we have the serializer corresponding to the XML element name.
					DomainClassInfo derivedClassInfo = null;
					// Only concrete descendants whose serializer has a non-empty tag name are in
					// the table. An unknown tag leaves the result null and the reader unmoved,
					// which lets the caller try other serializers.
					if (this.derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The name in the XML element matches one of our descendant DomainClass name.
						InterfaceShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InterfaceShapeSerializer;
						// Every descendant serializer must derive from InterfaceShapeSerializer.
						// Otherwise the cast yields null and the next line throws in release
						// builds.
						Debug.Assert(derivedSerializer != null, @"Cannot find serializer for " + derivedClassInfo.Name + @"!");
						result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Create an instance of the DomainClass InterfaceShape from XML fragment.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader from which to create an instance of the element</param>
		/// <param name="partition">Partition in which to create the new Element</param>
		/// <returns>New instance of the Element</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Read the Id of the new instance
			string strId = reader.GetAttribute(@"Id");
			System.Guid id;
			try
			{
				// A missing or empty Id still produces an element, so its content can be read. The
				// fresh Guid is passed to the error report so the substitution can be traced.
				if (string.IsNullOrEmpty(strId))
				{
					// Every element instance must have an Id -- hence, we generate
					// one here. We must still though report an error.
					id = System.Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id throws FormatException or OverflowException. Each failure is
					// reported below and yields a null element, the same result the caller gets
					// for an unrecognised tag.
					id = new System.Guid(strId);
				}

				// Create a new instance in the specified partition.
				return new InterfaceShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), strId);
				return null;
			}
			catch (System.FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), strId);
				return null;
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), strId);
				return null;
			}
		}

		/// <summary>
		/// Builds a lookup table to lookup DomainClassInfo object from the XML element name which
		/// corresponds to to the XML serialization format of the DomainClass InterfaceShape or its
		/// descendants.  Only concrete (i.e., non-abstract) classes are included into the lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory from which to retrieve metadata</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Built once per Reset. Calling this again without a Reset would trip this assert.
			Debug.Assert(this.derivedClasses == null);

			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Find the DomainClassInfo object corresponding to the DomainClass InterfaceShape
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceShape.DomainClassId);
			Debug.Assert(domainClassInfo != null, @"Cannot find DomainClassInfo for ModelRoot!");

			// Iterate over all of the descendants of the DomainClassInfo object
			ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;
			// With no descendants the table stays empty. Every tag other than this class's own
			// then resolves to null.
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					// Let's see if we can add this descendant to the lookup table
					System.Type descendantClass = descendant.ImplementationClass;

					// Only non-abstract classes can be represented in the serialization format
					if (!descendantClass.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							// We can add this descendant to the lookup table
							string xmlTagName = descendantSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Descendant tag names must be unique. A duplicate passes the
								// assert in release builds, but Dictionary.Add then throws
								// ArgumentException.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								// Add to lookup table
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Deserialize XML content into a Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to deserialize from</param>
		/// <param name="sourceRolePlayer">Source ModelElement of the ElementLink containing an embedding Relationship with the Moniker Element</param>
		/// <param name="relDomainClassId">Relationship class containing this source ModelElement to create the moniker for.</param>
		/// <param name="partition">Partition to create a Moniker in</param>
		/// <returns>Moniker</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			Moniker result = null;

			// Returns null without reading when a failure is already recorded or the reader is not
			// on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Moniker for an InterfaceShape instanced required
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Try to see if the XML element represents a descendant class of InterfaceShape

					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

					// See if we have the serializer corresponding to the XML element name.
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The name in the XML element matches the MonikerTagName of our descendant DomainClass name.
						InterfaceShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InterfaceShapeSerializer;
						Debug.Assert(derivedSerializer != null, @"Cannot find serializer for " + derivedClassInfo.Name + @"!");
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Create a Moniker from XML fragment.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader from which to create an instance of the element</param>
		/// <param name="sourceRolePlayer">Source ModelElement of the ElementLink containing an embedding Relationship with the Moniker Element</param>
		/// <param name="relDomainClassId">Relationship class containing this source ModelElement to create the moniker for.</param>
		/// <param name="partition">Partition in which to create the new Moniker</param>
		/// <returns>New instance of the Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Read the moniker attribute from the saved file, and verify that it exists.
			string fileMoniker = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// Unlike CreateInstance, no Guid is invented here. A moniker must point at an existing
			// element, so a made-up Id could never resolve.
			if (string.IsNullOrEmpty(fileMoniker))
			{
				// if this doesn't exist, then there's no way to associate this content with another item, so return serialization error
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				// Validate that the moniker Guid is well formed before attempting to load it
				try
				{
					// The Guid constructor accepts several layouts, and each is rewritten to the
					// single hyphenated form. For example, a braced value and a 32-digit value
					// without hyphens give the same 8-4-4-4-12 string. It then matches the Id that
					// Write and CalculateQualifiedName emit, so the MonikerKey compares equal.
					System.Guid monikerId = new System.Guid(fileMoniker);
					// Normalize the Guid to its "D" format (32 lower-case hex digits with hyphens).
					fileMoniker = monikerId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);

					// Create a new moniker with the type associated with this class.
					Moniker instance = new Moniker(new MonikerKey(fileMoniker, relDomainClassId, InterfaceShape.DomainClassId, partition.Store), partition.Store);
					// Location, Line and Column let a moniker that later fails to resolve be
					// reported at its place in the file. Line and Column are set only when the
					// reader supplies line information.
					instance.Location = serializationContext.Location;

					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					if (lineInfo != null)
					{
						instance.Line = lineInfo.LineNumber;
						instance.Column = lineInfo.LinePosition;
					}
					return instance;
				}
				// Report an invalid moniker value.
				catch (System.FormatException)
				{
					// fileMoniker still holds the raw attribute text here, because the failing
					// constructor call comes before the normalising assignment.
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), fileMoniker);
					return null;
				}
				catch (System.OverflowException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), fileMoniker);
					return null;
				}
			}
		}

		/// <summary>
		/// Builds a lookup table to lookup DomainClassInfo object from the moniker XML element name which
		/// corresponds to to the XML serialization format of the DomainClass InterfaceShape or its
		/// descendants, including abstract ones.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory from which to retrieve metadata</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Find the DomainClassInfo object corresponding to the DomainClass InterfaceShape
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceShape.DomainClassId);
			Debug.Assert(domainClassInfo != null, @"Cannot find DomainClassInfo for ModelRoot!");

			// Iterate over all of the descendants of the DomainClassInfo object
			ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					// Let's see if we are able to add this descendant to the lookup table.
					// All DomainClasses have descendant monikers, even abstract ones.
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						// We can add this descendant to the lookup table
						string xmlTagName = descendantSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Moniker tag names must be unique across descendants. In release
							// builds a duplicate makes Add throw ArgumentException.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
							// Add to lookup table
							this.derivedClassMonikers.Add(xmlTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serialize the Moniker. This is called when the target of the relationship is outside the partition we are serializing and
		/// we don't have a "graph root" across the relationship (i.e. our DomainClass InterfaceShape is a target
		/// of the embedding relationship.)
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element we want to write as a Moniker</param>
		/// <param name="writer">XmlWriter to which moniker should be serialized.</param>
		/// <param name="sourceRolePlayer">Source ModelElement of the ElementLink containing an embedding Relationship with the Moniker Element</param>
		/// <param name="relSerializer">Relationship class containing this source ModelElement to create the moniker for.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new System.ArgumentNullException("relSerializer");

			// Use the qualified name of the element as the moniker value.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			// The moniker value is the element Id in "D" form, the same text Write puts in the Id
			// attribute. CreateMonikerInstance normalises to that form when reading it back.
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			// Close the element.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize the InterfaceShape to an XML fragment.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element to serialize</param>
		/// <param name="writer">XmlWriter to which to serialize the element</param>
		/// <param name="rootElementSettings">Root Element settings used for serizlizing the root(topmost) element</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");

			// The target namespace and the domain model namespace declarations are written only on
			// a root element that has a target namespace. Nested elements are written without a
			// namespace argument.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) requires all four components to be defined, as in 1.0.0.0. A
			// Version built from fewer parts makes it throw ArgumentException.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));
			// Serialize the Id of the instance being serialized
			writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for the root element, which is the only call that
			// receives root settings.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Serialize the extensions to the XML format
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// After a failure the child elements are skipped, but the end tag below is still
			// written so the writer's element nesting stays balanced.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// Serialize out the end of the root element (domain class) end tag..
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a Qualified Name for the object being serialized.
		/// </summary>
		/// <param name="directory">Serializer directory</param>
		/// <param name="element">Element which is potentially part of the graph to serialize</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			InterfaceShape instanceToBeSerialized = element as InterfaceShape;
			Debug.Assert(instanceToBeSerialized != null, @"Expecting an instance of InterfaceShape!");

			// The qualified name is the Id alone. It must stay in "D" form to match the normalised
			// value built from the Id attribute on reading.
			return instanceToBeSerialized.Id.ToString(@"D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Get moniker qualifier if the serializer supports custom qualifiers.
		/// </summary>
		/// <returns>Moniker qualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The arguments are validated even though neither is used, so a null still fails the
			// same way as in the other overrides.
			Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			// No qualifier
			return string.Empty;
		}
	}
}
