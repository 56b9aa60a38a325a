/*
 * Reads and writes three kinds of diagram link shape as XML, each through its own serializer class
 * built on BinaryLinkShapeSerializer, and all three classes follow one identical pattern. On load,
 * TryCreateInstance looks at the start tag under the reader. When the tag is the class's own name,
 * or the name registered for a concrete descendant class, CreateInstance builds the shape with the
 * Guid from its Id attribute. Read expects the reader on that start tag: it fills properties from
 * the attributes and child elements, then leaves the reader past the element. References travel as
 * monikers: WriteMoniker emits a small element holding the Id, and CreateMonikerInstance turns
 * such an element back into a Moniker keyed by that Id. Each serializer builds two tag-to-class
 * tables on first need and Reset discards them; errors are reported through the serialization
 * context rather than thrown, and several steps stop once its result is marked failed.
 */
namespace Company.Language4
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	
	/// <summary>
	/// Serializes and deserializes a MultipleAssociationRoleConnector to and from XML.
	/// </summary>
	public class MultipleAssociationRoleConnectorSerializer : BinaryLinkShapeSerializer
	{
		#region MultipleAssociationRoleConnectorSerializer XML Element and Attribute Methods

		/// <summary>
		/// Resets the serializer: clears the lookup dictionaries.
		/// </summary>
		public override void Reset()
		{
			// The base serializer's own state is reset first. Then both cached lookup tables are
			// dropped, so the next unfamiliar tag met by TryCreateInstance or
			// TryCreateMonikerInstance rebuilds them from the current domain data directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Name of the XML element serialized by this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This element name is used when writing and when matching in TryCreateInstance.
				// The match is a case-sensitive current-culture comparison, so
				// "MultipleAssociationRoleConnector" with a capital M would not be recognised.
				return "multipleAssociationRoleConnector";
			}
		}

		/// <summary>
		/// Name of the XML element that refers to an instance of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is written by WriteMoniker and recognised by TryCreateMonikerInstance.
				// It is kept distinct from XmlTagName, so the two entry points recognise different
				// elements.
				return "multipleAssociationRoleConnectorMoniker";
			}
		}

		/// <summary>
		/// Name of the attribute holding the identity of the instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The same attribute name carries a connector's own Guid in Write and
				// CreateInstance, and carries the referenced Guid inside a moniker element.
				return "Id";
			}
		}

		#endregion

		#region MultipleAssociationRoleConnector Serialization Methods

		/// <summary>
		/// Reads the XML representation of a MultipleAssociationRoleConnector into the given element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes can only be read while the reader still sits on the start tag, so
			// properties are taken from attributes before the reader is moved into the content.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// A self-closing element such as <multipleAssociationRoleConnector Id="..."/> has
				// no content, so child reading is bypassed and only the final Skip runs.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Extension data gets the first look at the children, before the loop over the
					// regular child elements starts.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Each pass lets the base class consume the child elements it knows, then
					// deals with any element that stopped it. The loop ends on a recorded failure,
					// at end of input, or when the reader reaches a non-element node such as the
					// closing tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);
						// An element still under the reader after ReadElements was not recognised.
						// Reporting it and skipping it also moves the reader on, so the loop
						// cannot spin on the same node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs on every path, including failure and empty elements, so the reader is
			// moved past this connector's element before returning.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates the element whose XML representation the reader points at, if its tag is this class's or a derived class's.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement modelElement = null;
			// Null is returned without reading anything if an earlier step already failed, the
			// input is exhausted, or the reader is not on an element start.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// The class's own tag goes straight to this serializer's CreateInstance. Any other
				// tag may still belong to a concrete descendant class.
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The descendant table is built on first need and reused afterwards, until
					// Reset clears it.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo domainClass;
					// A tag found in neither place leaves modelElement null, so null is returned
					// for elements this serializer does not handle.
					if (derivedClasses.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// The serializer registered for the matched descendant is fetched from
							// the directory and cast to this class, and the element is then
							// created by that serializer's CreateInstance.
							MultipleAssociationRoleConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as MultipleAssociationRoleConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates a MultipleAssociationRoleConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// GetAttribute returns null when the attribute is absent, and the empty check below
			// treats that like an empty value.
			string id = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				// A missing or empty Id is not fatal. A fresh Guid is generated and reported
				// through MissingId, so the connector still loads with a new identity. Otherwise
				// the text is parsed: "abc" throws FormatException, and so does any value that is
				// not 32 hex digits in an accepted layout.
				if (string.IsNullOrEmpty(id))
				{
					guid = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
					guid = new Guid(id);

				// No other attributes need extra processing
				return new MultipleAssociationRoleConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (ArgumentNullException)
			{
				// Each parse failure is reported as an invalid Id, together with the offending
				// text, and execution falls through to return null instead of throwing.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				// A value of the wrong length or containing non-hex characters, such as "abc",
				// lands here.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				// This case is reported in the same way as a format error.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			// Null means no connector was created; the reason has already been recorded in the
			// serialization context by one of the handlers above.
			return null;
		}

		/// <summary>
		/// Builds the lookup table from XML tag to concrete derived domain class.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// Keys compare with current-culture rules, matching the string.Compare used for this
			// class's own tag in TryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// The root is this connector's own domain class; the table holds entries only for the
			// descendants it reports.
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(MultipleAssociationRoleConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for MultipleAssociationRoleConnector!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					Type domainClassType = domainClass.ImplementationClass;
					// Abstract implementation classes are left out because no instance of them can
					// be created from an element tag.
					if (!domainClassType.IsAbstract)
					{
						// A descendant gets an entry only if it has a registered serializer with a
						// non-empty tag name; for any other descendant, its tag is treated as
						// unknown.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Tag names must be unique across descendants. A duplicate trips
								// the assertion in debug builds, and Dictionary.Add throws
								// ArgumentException on a duplicate key in every build.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, domainClass);
							}
						}
					}
					else
					{
						// do nothing since we don't need to deal with abstract classes
					}
				}
			}
		}

		/// <summary>
		/// Creates the moniker whose XML representation the reader points at, if its tag is this class's or a derived class's.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;
			// This uses the same gate as TryCreateInstance: on failure, at end of input, or on a
			// non-element node, null is returned and nothing is read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The moniker table is kept separate from the element table because it is
					// keyed by MonikerTagName. It too is built only on first use.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo domainClass;
					if (derivedClassMonikers.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// The moniker is built by the serializer registered for the matched
							// descendant class, reached through the directory just as in
							// TryCreateInstance.
							MultipleAssociationRoleConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as MultipleAssociationRoleConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker to a MultipleAssociationRoleConnector from the Id attribute of the moniker element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute is read through the language's helper, which is given the source role
			// player, rather than straight from the reader as CreateInstance does.
			string id = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// Unlike CreateInstance, no Guid is generated here. The missing reference is reported
			// and null is returned.
			if (string.IsNullOrEmpty(id))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing and then reformatting normalises the text. For example,
				// "{ABCDEF01-2345-6789-ABCD-EF0123456789}" with braces and capitals becomes
				// "abcdef01-2345-6789-abcd-ef0123456789", the same 'D' form that
				// CalculateQualifiedName writes, so both sides produce the same text for one Guid.
				Guid guid = new Guid(id);
				id = guid.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalised Id, the relationship being read and this
				// connector's domain class id, and it is created against the partition's store.
				Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, MultipleAssociationRoleConnector.DomainClassId, partition.Store), partition.Store);
				// Location, line and column record where the reference was read. Line information
				// exists only when the reader implements IXmlLineInfo, as XmlTextReader does;
				// otherwise those two stay unset.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					moniker.Line = info.LineNumber;
					moniker.Column = info.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The raw attribute text is reported, because id is only reassigned after a
				// successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
		}

		/// <summary>
		/// Builds the lookup table from moniker XML tag to derived domain class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			// The table is built like the element table, except that abstract descendants are
			// kept: resolving a moniker only records a key and creates no instance of the class.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(MultipleAssociationRoleConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for MultipleAssociationRoleConnector!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (serializer != null)
					{
						// Entries are keyed by each descendant serializer's MonikerTagName, not
						// its XmlTagName.
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, domainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given MultipleAssociationRoleConnector by Id.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			// The qualified name is the connector's Guid in 'D' form, 36 characters such as
			// "abcdef01-2345-6789-abcd-ef0123456789", and it becomes the Id attribute of the
			// reference element.
			string elementName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(elementName));
			// This produces one empty element, roughly <multipleAssociationRoleConnectorMoniker
			// Id="abcdef01-..."/>, which is the shape CreateMonikerInstance reads back.
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, elementName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a MultipleAssociationRoleConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			// With a target namespace in the root settings, the element is written in that
			// namespace and the domain model namespace declarations are added to it. Without
			// settings, or with an empty namespace, a plain element is written.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is written explicitly ahead of the other properties, under the same name
			// CreateInstance reads back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when root settings were supplied and nothing has failed
			// so far.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Child elements are skipped once a failure is recorded, but the end tag below is
			// still written, so the start tag is always closed.
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		#endregion

		#region MultipleAssociationRoleConnector Qualified Name and Moniker Qualifier

		/// <summary>
		/// Qualified name of a MultipleAssociationRoleConnector: its Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// The assertion states the expectation that only this connector type reaches this
			// serializer.
			MultipleAssociationRoleConnector instance = element as MultipleAssociationRoleConnector;
			Debug.Assert(instance != null, "Expecting an instance of MultipleAssociationRoleConnector!");
			// The culture argument has no effect on Guid 'D' formatting; the result is 32
			// lowercase hex digits in 8-4-4-4-12 groups.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Moniker qualifier of a MultipleAssociationRoleConnector: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// No qualifier is added, so the Id from CalculateQualifiedName stands alone in a
			// moniker.
			return string.Empty;
		}

		#endregion

		#region Member variables

		/// <summary>
		/// Lookup table: XML tag to concrete derived domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table: moniker XML tag to derived domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
	}

	/// <summary>
	/// Serializes and deserializes a AssociationClassConnector to and from XML.
	/// </summary>
	public class AssociationClassConnectorSerializer : BinaryLinkShapeSerializer
	{
		#region AssociationClassConnectorSerializer XML Element and Attribute Methods

		/// <summary>
		/// Resets the serializer: clears the lookup dictionaries.
		/// </summary>
		public override void Reset()
		{
			// As in the other serializers, the base state is reset and the two lazily built tag
			// tables are dropped so they are rebuilt on next use.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Name of the XML element serialized by this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Read and write use this tag, and TryCreateInstance compares it case-sensitively
				// against the reader's local name, ignoring any prefix.
				return "associationClassConnector";
			}
		}

		/// <summary>
		/// Name of the XML element that refers to an instance of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This reference-element tag is matched by TryCreateMonikerInstance and emitted by
				// WriteMoniker.
				return "associationClassConnectorMoniker";
			}
		}

		/// <summary>
		/// Name of the attribute holding the identity of the instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion

		#region AssociationClassConnector Serialization Methods

		/// <summary>
		/// Reads the XML representation of a AssociationClassConnector into the given element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are taken first, while the reader is still on the start tag; once it
			// moves to the children they are out of reach.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// For an empty element, nothing but the final Skip remains to be done.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Extension data is offered the children before the regular element loop
					// starts.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop runs only while the reader stands on an element start. A text node
					// or the closing tag ends it without error.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);
						// Whatever element the base class left unread is reported as unexpected
						// and skipped, which guarantees progress on the next pass.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// The reader is moved past this element whether reading succeeded, failed or found no
			// content.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates the element whose XML representation the reader points at, if its tag is this class's or a derived class's.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement modelElement = null;
			// A failed context, end of input or a non-element node yields null.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// An exact tag match creates an AssociationClassConnector here. Any other tag is
				// checked against the descendant table.
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is filled the first time a foreign tag is seen, and it stays
					// cached until Reset.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo domainClass;
					// An unknown tag leaves the result null, so the element is not claimed by this
					// serializer.
					if (derivedClasses.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// Creation is handed to the serializer the directory holds for the
							// matched descendant class.
							AssociationClassConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as AssociationClassConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates a AssociationClassConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// An absent attribute yields null here, and that is treated the same as an empty
			// string.
			string id = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				// With no usable Id, a new Guid is made and reported through MissingId. Any other
				// text must parse as a Guid, or one of the handlers below reports it.
				if (string.IsNullOrEmpty(id))
				{
					guid = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
					guid = new Guid(id);

				// No other attributes need extra processing
				return new AssociationClassConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (ArgumentNullException)
			{
				// The invalid text is passed to the message, and null is returned after the last
				// handler.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			// Only the catch blocks reach this line, so a null result always comes with a recorded
			// message.
			return null;
		}

		/// <summary>
		/// Builds the lookup table from XML tag to concrete derived domain class.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// Current-culture keys keep the lookup consistent with the string.Compare applied to
			// the class's own tag.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Descendants are found from this connector's DomainClassInfo in the domain data
			// directory.
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(AssociationClassConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for AssociationClassConnector!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					Type domainClassType = domainClass.ImplementationClass;
					// Only concrete classes are listed, because only they can be instantiated from
					// an element.
					if (!domainClassType.IsAbstract)
					{
						// Descendants lacking a serializer or a tag name are left out, so their
						// tags fall through as unknown.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing a tag trip the assertion in debug
								// builds; Add throws ArgumentException on the duplicate in any
								// build.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, domainClass);
							}
						}
					}
					else
					{
						// do nothing since we don't need to deal with abstract classes
					}
				}
			}
		}

		/// <summary>
		/// Creates the moniker whose XML representation the reader points at, if its tag is this class's or a derived class's.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;
			// Nothing is attempted after a failure, at end of input, or when the reader is not on
			// an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Monikers use their own table, keyed by MonikerTagName, which is built once
					// and then reused.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo domainClass;
					if (derivedClassMonikers.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// The descendant's serializer produces the moniker through its own
							// CreateMonikerInstance.
							AssociationClassConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as AssociationClassConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker to a AssociationClassConnector from the Id attribute of the moniker element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The Id is read through the helper, with the source role player passed along as
			// context.
			string id = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A reference without an Id cannot be resolved, so it is reported as a missing moniker
			// and null is returned.
			if (string.IsNullOrEmpty(id))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Braced, parenthesised or plain 32-digit text all parse, and the next line
				// rewrites each of them as lowercase hyphenated 'D' text, matching what
				// CalculateQualifiedName writes.
				Guid guid = new Guid(id);
				id = guid.ToString("D", CultureInfo.CurrentCulture);
				// The key is scoped to the relationship id passed in and to
				// AssociationClassConnector's domain class id.
				Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, AssociationClassConnector.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// A reader without line information leaves the moniker's line and column unset.
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					moniker.Line = info.LineNumber;
					moniker.Column = info.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The original attribute text appears in the message, since id is replaced only
				// after a successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
		}

		/// <summary>
		/// Builds the lookup table from moniker XML tag to derived domain class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			// Unlike the element table, abstract descendants are kept here, since a moniker only
			// names an element and creates nothing.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(AssociationClassConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for AssociationClassConnector!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					// Each descendant contributes its serializer's MonikerTagName when that name
					// is not empty.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, domainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given AssociationClassConnector by Id.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			// The moniker's Id is the connector's Guid text, produced by CalculateQualifiedName.
			string elementName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(elementName));
			// A single empty element is written with the Id attribute as its only content.
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, elementName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a AssociationClassConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			// A target namespace in the root settings places the element in that namespace and
			// adds the domain model namespace declarations to it.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id attribute always comes first and uses the lowercase 'D' Guid form.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extension data is written only with root settings present and no failure recorded.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			// The element is closed on every path, keeping the writer's start and end tags
			// balanced even after a failure.
			writer.WriteEndElement();
		}

		#endregion

		#region AssociationClassConnector Qualified Name and Moniker Qualifier

		/// <summary>
		/// Qualified name of a AssociationClassConnector: its Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// This cast expects an AssociationClassConnector, and the assertion checks that in
			// debug builds.
			AssociationClassConnector instance = element as AssociationClassConnector;
			Debug.Assert(instance != null, "Expecting an instance of AssociationClassConnector!");
			// The Guid is formatted as 32 lowercase hex digits in five hyphenated groups; the
			// culture argument does not change it.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Moniker qualifier of a AssociationClassConnector: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// An empty qualifier leaves the bare Id as the moniker's whole identity.
			return string.Empty;
		}

		#endregion

		#region Member variables

		/// <summary>
		/// Lookup table: XML tag to concrete derived domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table: moniker XML tag to derived domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
	}

	/// <summary>
	/// Serializes and deserializes a GeneralizationConnector to and from XML.
	/// </summary>
	public class GeneralizationConnectorSerializer : BinaryLinkShapeSerializer
	{
		#region GeneralizationConnectorSerializer XML Element and Attribute Methods

		/// <summary>
		/// Resets the serializer: clears the lookup dictionaries.
		/// </summary>
		public override void Reset()
		{
			// The base state is reset, then both tag tables are cleared so the next foreign tag
			// rebuilds them.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Name of the XML element serialized by this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This element name is compared case-sensitively with the reader's local name, so
				// "GeneralizationConnector" with a capital G would not match.
				return "generalizationConnector";
			}
		}

		/// <summary>
		/// Name of the XML element that refers to an instance of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag marks a reference to a GeneralizationConnector, written by WriteMoniker
				// and matched when monikers are read.
				return "generalizationConnectorMoniker";
			}
		}

		/// <summary>
		/// Name of the attribute holding the identity of the instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion

		#region GeneralizationConnector Serialization Methods

		/// <summary>
		/// Reads the XML representation of a GeneralizationConnector into the given element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Properties are read from attributes before the reader leaves the start tag.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no content to read, so only the final Skip applies.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Child elements are consumed until a failure, end of input, or a non-element
					// node such as the closing tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);
						// Any element the base class did not consume is reported and skipped, so
						// every pass moves the reader forward.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// The reader always ends up past this element, including after a failure.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates the element whose XML representation the reader points at, if its tag is this class's or a derived class's.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement modelElement = null;
			// When the context has failed or the reader is not on an element, null comes back.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// Its own tag is handled directly. Other tags are looked up among concrete
				// descendants.
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on the first foreign tag and reused until
					// Reset.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo domainClass;
					// A tag with no entry gives null, leaving the element to other serializers.
					if (derivedClasses.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// Creation is delegated to the serializer registered for the
							// descendant class.
							GeneralizationConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as GeneralizationConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates a GeneralizationConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The Id attribute is read directly from the reader; if it is absent, the value is
			// null.
			string id = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				// An empty or absent Id gets a generated Guid that is reported through MissingId,
				// and the connector is still created. Otherwise the text is parsed.
				if (string.IsNullOrEmpty(id))
				{
					guid = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
					guid = new Guid(id);

				// No other attributes need extra processing
				return new GeneralizationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				// Malformed text such as "abc" is reported with its value, and null is returned
				// after the handlers.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			// A null result here always follows a reported invalid Id.
			return null;
		}

		/// <summary>
		/// Builds the lookup table from XML tag to concrete derived domain class.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// The keys use the same current-culture comparison that is applied to the class's own
			// tag.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(GeneralizationConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for GeneralizationConnector!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					Type domainClassType = domainClass.ImplementationClass;
					// Abstract descendants are skipped because they cannot be instantiated from an
					// element.
					if (!domainClassType.IsAbstract)
					{
						// Only descendants that have a serializer with a non-empty tag are added.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Duplicate tags break the table: debug builds assert, and Add
								// throws ArgumentException.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, domainClass);
							}
						}
					}
					else
					{
						// do nothing since we don't need to deal with abstract classes
					}
				}
			}
		}

		/// <summary>
		/// Creates the moniker whose XML representation the reader points at, if its tag is this class's or a derived class's.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;
			// The same gate as for elements applies: failure, end of input or a non-element node
			// give null.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The moniker tag table is separate from the element table and is filled once,
					// on first need.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo domainClass;
					if (derivedClassMonikers.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							GeneralizationConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as GeneralizationConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							// The descendant's own serializer builds the moniker.
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker to a GeneralizationConnector from the Id attribute of the moniker element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The referenced Id is read through the helper, with the source role player passed as
			// context.
			string id = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing reference is reported and gives null; no Guid is invented for a moniker.
			if (string.IsNullOrEmpty(id))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing validates the text, and it throws FormatException for anything that is
				// not a Guid.
				Guid guid = new Guid(id);
				// Reformatting in 'D' form makes "{ABCDEF01-2345-6789-ABCD-EF0123456789}" and
				// "abcdef0123456789abcdef0123456789" produce the same key text as the written Id,
				// provided the digits match.
				id = guid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, GeneralizationConnector.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Where the reader supports line information, its line and position are copied
				// onto the moniker.
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					moniker.Line = info.LineNumber;
					moniker.Column = info.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The unparsed text is what gets reported, because id still holds the original
				// value.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
		}

		/// <summary>
		/// Builds the lookup table from moniker XML tag to derived domain class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			// Abstract descendants are included, because a moniker records a key and does not
			// instantiate the class.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(GeneralizationConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for GeneralizationConnector!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					// Each descendant's serializer supplies the MonikerTagName used as that
					// descendant's key.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, domainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given GeneralizationConnector by Id.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			// The element's qualified name, its Guid text, becomes the moniker's Id attribute.
			string elementName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(elementName));
			// This writes one empty reference element, roughly <generalizationConnectorMoniker
			// Id="..."/>.
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, elementName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a GeneralizationConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			// A target namespace from the root settings is applied to the element, together with
			// the domain model namespace declarations.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is written in 'D' form, which is the form CreateInstance parses back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for calls with root settings and no failure so far.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Child elements are written only while no failure is recorded.
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			// The end tag is written unconditionally, so the element is closed even after a
			// failure.
			writer.WriteEndElement();
		}

		#endregion

		#region GeneralizationConnector Qualified Name and Moniker Qualifier

		/// <summary>
		/// Qualified name of a GeneralizationConnector: its Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// The assertion expects only GeneralizationConnector instances to reach this
			// serializer.
			GeneralizationConnector instance = element as GeneralizationConnector;
			Debug.Assert(instance != null, "Expecting an instance of GeneralizationConnector!");
			// This returns the 36-character lowercase 'D' Guid text that monikers and
			// CreateMonikerInstance share.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Moniker qualifier of a GeneralizationConnector: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// There is no qualifier, so the Id alone identifies the connector in a moniker.
			return string.Empty;
		}

		#endregion

		#region Member variables

		/// <summary>
		/// Lookup table: XML tag to concrete derived domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table: moniker XML tag to derived domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
	}
}
