using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Company.Language4
{
	// Connector serialization behavior for UnidirectionalConnector.
	/// <summary>
	/// Serializes and deserializes a UnidirectionalConnector to and from XML.
	/// </summary>
	public class UnidirectionalConnectorSerializer : AssociationConnectorSerializer
	{
		#region Overidden Methods

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Renaming this changes the element name in saved files. Files written before the
				// change would use a name this serializer no longer expects.
				return "unidirectionalConnector";
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for its Moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Tag of the reference element that WriteMoniker writes, separate from the tag of
				// a full connector.
				return "unidirectionalConnectorMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the attribute that holds the moniker to an element of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Must stay equal to the literal "Id" that Write emits and CreateInstance reads;
				// references and elements share one attribute name.
				return "Id";
			}
		}

		/// <summary>
		/// Reads a UnidirectionalConnector from XML: its attributes, extensions and child elements.
		/// The reader is positioned after the element when Read exits.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">The model element that data will be added to.</param>
		/// <param name="reader">XmlReader positioned on the element for this serializer.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			// The assert stops debug builds at the call site. The throw still rejects null in
			// release builds, where Debug.Assert is compiled out.
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Attributes are read first, while the reader still sits on this element's start tag.
			// After SkipToFirstChild they are no longer on the current node.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// A failure while reading attributes skips all child content, but the final Skip still
			// runs so the reader leaves this element.
			if (!serializationContext.Result.Failed)
			{
				// Read child content if the element is not empty
				if (!reader.IsEmptyElement)
				{
					// Reached only when the element has content. A self-closing element has no
					// child nodes and goes straight to the final Skip.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions before all so datas of extensions can be read
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop ends on a failed result, end of input, or any node that is not an
					// element, normally this element's end tag. Each pass moves the reader: either
					// ReadElements consumes children, or the Skip below passes the one it left
					// behind.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// The base reads the child elements it recognises; the check below catches
						// the case where it stopped on one it did not.
						base.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If still stuck on element after deserialization, let the user know the content is unexpected and
							// skip to the next element to continue deserialization.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Without this Skip an unrecognised child would leave the reader in
							// place and the loop would never end. The unknown element is reported
							// as a message, not thrown, so reading continues with its siblings.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Position the reader at the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates a new UnidirectionalConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on a element that contains XmlTagName.</param>
		/// <param name="partition">Partition that the instance will be created in.</param>
		/// <returns>A new UnidirectionalConnector, or null if the Id is not valid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ElementId

			// Deserialize ElementId
			string xmlGuid = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id does not fail the load. A new Guid is generated and a
				// warning is recorded through MissingId, so the element still loads under a newly
				// generated Id.
				if (string.IsNullOrEmpty(xmlGuid))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Text that is not a Guid throws FormatException, which is caught below and
					// reported as an invalid Id.
					id = new Guid(xmlGuid);
				}
				// The Id is passed as a property assignment at creation, so the element keeps the
				// Id saved in the file. That Id is also the text WriteMoniker writes for it.
				return new UnidirectionalConnector(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) // ElementId
				);
			}
			catch (ArgumentNullException)
			{
				// Each catch reports the raw attribute text and falls through to return null.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			#endregion

			// Reached only from a catch block, after the error has been reported; the caller
			// receives no element.
			return null;
		}

		/// <summary>
		/// Creates a moniker to a UnidirectionalConnector from the Id attribute of the moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the moniker element.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Moniker will be created in.</param>
		/// <returns>Moniker instance, or null if the Id is missing or not valid.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Moniker is defined as an attibute.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent attribute and an empty value both count as missing. The message is
			// recorded and no moniker is created.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Use consistent string format to avoid glitches due to differences in locales.
				Guid monikerId = new Guid(monikerString);
				// Round-tripping through Guid turns any accepted spelling, such as braces or
				// upper-case hex, into the 36-character lower-case hyphenated form. So a reference
				// matches however its Id was spelled. The provider has no effect on Guid
				// formatting.
				monikerString = monikerId.ToString("D", CultureInfo.CurrentCulture);

				// The key combines the normalised Id, the referring relationship's class and this
				// connector's class; changing any of them gives a different key.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerString, relDomainClassId, UnidirectionalConnector.DomainClassId, partition.Store),
					partition.Store);

				// Get information to track location of Moniker's storage
				moniker.Location = serializationContext.Location;
				// A reader without line information leaves Line and Column at their defaults;
				// Location is set either way.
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
				// Only parse errors are caught. The raw text is reported and null is returned, as
				// for a missing moniker.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given UnidirectionalConnector by Id.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be monikerized.</param>
		/// <param name="writer">Writer. Must not be null.</param>
		/// <param name="sourceRolePlayer">Element that refers to the monikerized element. Must not be null.</param>
		/// <param name="relSerializer">Xml serializer of the referring relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion

			// The moniker text is the element's Id in "D" form, the same form
			// CreateMonikerInstance normalises to, so a written moniker reads back to the same Id
			// text.
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
			// An empty string here would be treated as a missing moniker on read; debug builds
			// stop at this point.
			Debug.Assert(!string.IsNullOrEmpty(monikerString));

			// Serialize moniker as an element
			writer.WriteStartElement(MonikerTagName);
			// The attribute name is MonikerAttributeName, which is what CreateMonikerInstance
			// reads back.
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement(/* MonikerTagName */);
		}

		/// <summary>
		/// Writes a UnidirectionalConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be serialized. Must not be null.</param>
		/// <param name="writer">Xml writer. Must not be null.</param>
		/// <param name="rootElementSettings">Settings of the root element, or null if this element is not the root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			// The namespace is declared only on a root element with a non-empty target namespace.
			// Nested elements are started with the plain tag name.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				// Declares the domain model namespaces on the root start tag, before any attribute
				// or child is written.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null) // Serialize the DslVersion only at root level
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Serialize the ID of the element
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Every attribute, including Id and dslVersion, must come before the first child.
			// XmlWriter throws InvalidOperationException for an attribute written after child
			// content.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only at the root and only if nothing has failed so far.
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write out the Elements of any child relationships
			if (!serializationContext.Result.Failed)
			{
				// After a failure the child relationships are left out.
				base.WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so the writer's element nesting stays
			// balanced.
			writer.WriteEndElement(/* XmlTagName */);
		}

		#endregion

		#region CalculateQualifiedName overriding
		/// <summary>
		/// Calculate a qualified name for this class: the element Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// element must be a UnidirectionalConnector. The as cast gives null for any other
			// type. Only debug builds report this; release builds then throw
			// NullReferenceException on the next line.
			UnidirectionalConnector typedElement = element as UnidirectionalConnector;
			Debug.Assert(typedElement != null, "Expecting an instance of UnidirectionalConnector!");

			// "D" gives 32 hex digits in hyphenated 8-4-4-4-12 groups with no braces, independent
			// of culture. Write and WriteMoniker rely on this same form.
			return typedElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		#endregion

		#region GetMonikerQualifier overriding
		/// <summary>
		/// Calculate qualifier for Moniker's name: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// No qualifier is used: the Id alone is taken to be unique, so monikers are not scoped
			// by any parent name.
			return string.Empty;
		}
		#endregion
	}

	// Connector serialization behavior for BidirectionalConnector.
	/// <summary>
	/// Serializes and deserializes a BidirectionalConnector to and from XML.
	/// </summary>
	public class BidirectionalConnectorSerializer : AssociationConnectorSerializer
	{
		#region Overidden Methods

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Element tag for this connector in saved files. Renaming it stops files written
				// with the old tag from matching.
				return "bidirectionalConnector";
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for its Moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "bidirectionalConnectorMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the attribute that holds the moniker to an element of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Kept equal to the "Id" literal used by Write and CreateInstance.
				return "Id";
			}
		}

		/// <summary>
		/// Reads a BidirectionalConnector from XML: its attributes, extensions and child elements.
		/// The reader is positioned after the element when Read exits.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">The model element that data will be added to.</param>
		/// <param name="reader">XmlReader positioned on the element for this serializer.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
			// Debug.Assert is compiled out of release builds, where the throw alone rejects null.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Attributes must be read before SkipToFirstChild moves the reader off the start tag.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// On failure the children are not read, but the final Skip still moves the reader past
			// this element.
			if (!serializationContext.Result.Failed)
			{
				// Read child content if the element is not empty
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions before all so datas of extensions can be read
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Same loop contract as the other connector readers: stop on failure, end of
					// input or a non-element node, and make progress on every pass.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If still stuck on element after deserialization, let the user know the content is unexpected and
							// skip to the next element to continue deserialization.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Required for progress; an unknown child left in place would make
							// this loop spin on it.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Position the reader at the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates a new BidirectionalConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on a element that contains XmlTagName.</param>
		/// <param name="partition">Partition that the instance will be created in.</param>
		/// <returns>A new BidirectionalConnector, or null if the Id is not valid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ElementId

			// Deserialize ElementId
			string xmlGuid = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id gets a new one, which is reported, and loading continues.
				if (string.IsNullOrEmpty(xmlGuid))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Bad Guid text throws here and is reported by the catch blocks below; the
					// method then returns null.
					id = new Guid(xmlGuid);
				}
				// Creating with the Id assignment keeps the saved Id, which WriteMoniker also uses
				// as the reference text.
				return new BidirectionalConnector(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) // ElementId
				);
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			#endregion

			return null;
		}

		/// <summary>
		/// Creates a moniker to a BidirectionalConnector from the Id attribute of the moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the moniker element.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Moniker will be created in.</param>
		/// <returns>Moniker instance, or null if the Id is missing or not valid.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Moniker is defined as an attibute.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// Absent and empty values are both reported as a missing moniker.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Use consistent string format to avoid glitches due to differences in locales.
				Guid monikerId = new Guid(monikerString);
				// Normalises to the lower-case hyphenated "D" form, so any accepted spelling of
				// the same Guid gives the same key text.
				monikerString = monikerId.ToString("D", CultureInfo.CurrentCulture);

				// The class Id here must be this serializer's connector class. The four
				// serializers differ only in it and in their tag names.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerString, relDomainClassId, BidirectionalConnector.DomainClassId, partition.Store),
					partition.Store);

				// Get information to track location of Moniker's storage
				moniker.Location = serializationContext.Location;
				// Line and Column are filled only when the reader supplies line information.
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
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given BidirectionalConnector by Id.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be monikerized.</param>
		/// <param name="writer">Writer. Must not be null.</param>
		/// <param name="sourceRolePlayer">Element that refers to the monikerized element. Must not be null.</param>
		/// <param name="relSerializer">Xml serializer of the referring relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion

			// The moniker text is the "D" form Id, matching what CreateMonikerInstance produces
			// from it.
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));

			// Serialize moniker as an element
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement(/* MonikerTagName */);
		}

		/// <summary>
		/// Writes a BidirectionalConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be serialized. Must not be null.</param>
		/// <param name="writer">Xml writer. Must not be null.</param>
		/// <param name="rootElementSettings">Settings of the root element, or null if this element is not the root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Written at the root only; the Version needs all four components for ToString(4).
			if (rootElementSettings != null && rootElementSettings.Version != null) // Serialize the DslVersion only at root level
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Serialize the ID of the element
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Properties go out as attributes before any child is written, as XmlWriter requires.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only at the root and only while no failure has been
				// recorded.
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write out the Elements of any child relationships
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}

			// The closing tag is written even after a failure, keeping the output nesting
			// balanced.
			writer.WriteEndElement(/* XmlTagName */);
		}

		#endregion

		#region CalculateQualifiedName overriding
		/// <summary>
		/// Calculate a qualified name for this class: the element Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Anything other than a BidirectionalConnector yields null here; release builds then
			// throw NullReferenceException when reading Id.
			BidirectionalConnector typedElement = element as BidirectionalConnector;
			Debug.Assert(typedElement != null, "Expecting an instance of BidirectionalConnector!");

			return typedElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		#endregion

		#region GetMonikerQualifier overriding
		/// <summary>
		/// Calculate qualifier for Moniker's name: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Empty qualifier: the Id alone names the element.
			return string.Empty;
		}
		#endregion
	}

	// Connector serialization behavior for AggregationConnector.
	/// <summary>
	/// Serializes and deserializes a AggregationConnector to and from XML.
	/// </summary>
	public class AggregationConnectorSerializer : AssociationConnectorSerializer
	{
		#region Overidden Methods

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Renaming this changes the element name in saved files, and files with the old
				// name are no longer recognised by this serializer.
				return "aggregationConnector";
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for its Moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "aggregationConnectorMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the attribute that holds the moniker to an element of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Must match the "Id" literal written by Write and read by CreateInstance.
				return "Id";
			}
		}

		/// <summary>
		/// Reads a AggregationConnector from XML: its attributes, extensions and child elements.
		/// The reader is positioned after the element when Read exits.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">The model element that data will be added to.</param>
		/// <param name="reader">XmlReader positioned on the element for this serializer.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Must precede SkipToFirstChild, which leaves the start tag whose attributes are read
			// here.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// Read child content if the element is not empty
				if (!reader.IsEmptyElement)
				{
					// Only for elements with content; a self-closing element goes directly to the
					// final Skip.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions before all so datas of extensions can be read
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop stops on failure, end of input or the end tag, and each pass
					// consumes at least one child.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If still stuck on element after deserialization, let the user know the content is unexpected and
							// skip to the next element to continue deserialization.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unrecognised child is what keeps the loop advancing.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Position the reader at the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates a new AggregationConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on a element that contains XmlTagName.</param>
		/// <param name="partition">Partition that the instance will be created in.</param>
		/// <returns>A new AggregationConnector, or null if the Id is not valid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ElementId

			// Deserialize ElementId
			string xmlGuid = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// An absent or empty Id gets a generated Guid and a MissingId message instead of
				// failing.
				if (string.IsNullOrEmpty(xmlGuid))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(xmlGuid);
				}
				// The saved Id is assigned at creation, so WriteMoniker's reference text matches
				// it.
				return new AggregationConnector(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) // ElementId
				);
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			#endregion

			// Only reached after a catch has reported the bad Id.
			return null;
		}

		/// <summary>
		/// Creates a moniker to a AggregationConnector from the Id attribute of the moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the moniker element.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Moniker will be created in.</param>
		/// <returns>Moniker instance, or null if the Id is missing or not valid.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Moniker is defined as an attibute.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// Missing or empty moniker text is reported and yields null.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Use consistent string format to avoid glitches due to differences in locales.
				Guid monikerId = new Guid(monikerString);
				// Brings every accepted Guid spelling to one "D" form before the key is built.
				monikerString = monikerId.ToString("D", CultureInfo.CurrentCulture);

				// The key uses AggregationConnector.DomainClassId, tying the reference to this
				// connector class.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerString, relDomainClassId, AggregationConnector.DomainClassId, partition.Store),
					partition.Store);

				// Get information to track location of Moniker's storage
				moniker.Location = serializationContext.Location;
				// Position fields are set only when the reader implements IXmlLineInfo.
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
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given AggregationConnector by Id.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be monikerized.</param>
		/// <param name="writer">Writer. Must not be null.</param>
		/// <param name="sourceRolePlayer">Element that refers to the monikerized element. Must not be null.</param>
		/// <param name="relSerializer">Xml serializer of the referring relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check Parameters
			// The throw still guards release builds, where this assert is compiled out.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion

			// Uses the same "D" form Id that CreateMonikerInstance normalises to.
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));

			// Serialize moniker as an element
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement(/* MonikerTagName */);
		}

		/// <summary>
		/// Writes a AggregationConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be serialized. Must not be null.</param>
		/// <param name="writer">Xml writer. Must not be null.</param>
		/// <param name="rootElementSettings">Settings of the root element, or null if this element is not the root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// dslVersion appears at the root only; a Version with fewer than four components makes
			// ToString(4) throw.
			if (rootElementSettings != null && rootElementSettings.Version != null) // Serialize the DslVersion only at root level
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Serialize the ID of the element
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// All attributes must be written before WriteExtensions or WriteElements add child
			// content.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write out the Elements of any child relationships
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}

			// Written regardless of failure, so the start and end tags stay paired.
			writer.WriteEndElement(/* XmlTagName */);
		}

		#endregion

		#region CalculateQualifiedName overriding
		/// <summary>
		/// Calculate a qualified name for this class: the element Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Expects an AggregationConnector. Any other type gives null, which only the debug
			// assert reports.
			AggregationConnector typedElement = element as AggregationConnector;
			Debug.Assert(typedElement != null, "Expecting an instance of AggregationConnector!");

			return typedElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		#endregion

		#region GetMonikerQualifier overriding
		/// <summary>
		/// Calculate qualifier for Moniker's name: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// No qualifier is needed because the Id alone identifies the element.
			return string.Empty;
		}
		#endregion
	}

	// Connector serialization behavior for CompositionConnector.
	/// <summary>
	/// Serializes and deserializes a CompositionConnector to and from XML.
	/// </summary>
	public class CompositionConnectorSerializer : AssociationConnectorSerializer
	{
		#region Overidden Methods

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Tag in saved files; a rename stops files with the old tag from matching.
				return "compositionConnector";
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for its Moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "compositionConnectorMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the attribute that holds the moniker to an element of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The same "Id" literal that Write and CreateInstance use.
				return "Id";
			}
		}

		/// <summary>
		/// Reads a CompositionConnector from XML: its attributes, extensions and child elements.
		/// The reader is positioned after the element when Read exits.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">The model element that data will be added to.</param>
		/// <param name="reader">XmlReader positioned on the element for this serializer.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
			// Release builds rely on the throw, since the assert is compiled out.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Read while still on the start tag; the attributes are out of reach once
			// SkipToFirstChild runs.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// An attribute failure skips the children but not the final Skip.
			if (!serializationContext.Result.Failed)
			{
				// Read child content if the element is not empty
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions before all so datas of extensions can be read
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Ends on failure, end of input or a non-element node; the Skip below
					// guarantees progress past unknown children.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If still stuck on element after deserialization, let the user know the content is unexpected and
							// skip to the next element to continue deserialization.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Without this Skip an unrecognised child would stall the loop on the
							// same node.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Position the reader at the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates a new CompositionConnector with the Id read from the XML (a new Id, reported, if it is missing).
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on a element that contains XmlTagName.</param>
		/// <param name="partition">Partition that the instance will be created in.</param>
		/// <returns>A new CompositionConnector, or null if the Id is not valid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ElementId

			// Deserialize ElementId
			string xmlGuid = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id gets a fresh Guid, which is reported, and loading goes on.
				if (string.IsNullOrEmpty(xmlGuid))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Invalid text throws here; the catches below report it and the method returns
					// null.
					id = new Guid(xmlGuid);
				}
				// Keeps the saved Id, so it matches the reference text WriteMoniker produces.
				return new CompositionConnector(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) // ElementId
				);
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			#endregion

			return null;
		}

		/// <summary>
		/// Creates a moniker to a CompositionConnector from the Id attribute of the moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the moniker element.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Moniker will be created in.</param>
		/// <returns>Moniker instance, or null if the Id is missing or not valid.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Moniker is defined as an attibute.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent attribute and an empty one are both treated as a missing moniker.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Use consistent string format to avoid glitches due to differences in locales.
				Guid monikerId = new Guid(monikerString);
				// Normalises the Guid text, so differently spelled references to one element share
				// a key.
				monikerString = monikerId.ToString("D", CultureInfo.CurrentCulture);

				// CompositionConnector.DomainClassId is part of the key, alongside the Id and the
				// relationship class.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerString, relDomainClassId, CompositionConnector.DomainClassId, partition.Store),
					partition.Store);

				// Get information to track location of Moniker's storage
				moniker.Location = serializationContext.Location;
				// Without line information only Location is recorded.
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
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Writes a moniker element referring to the given CompositionConnector by Id.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be monikerized.</param>
		/// <param name="writer">Writer. Must not be null.</param>
		/// <param name="sourceRolePlayer">Element that refers to the monikerized element. Must not be null.</param>
		/// <param name="relSerializer">Xml serializer of the referring relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion

			// The same "D" Id text that reading normalises to, so the reference round-trips.
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));

			// Serialize moniker as an element
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement(/* MonikerTagName */);
		}

		/// <summary>
		/// Writes a CompositionConnector as XML: its Id, its properties as attributes and its child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be serialized. Must not be null.</param>
		/// <param name="writer">Xml writer. Must not be null.</param>
		/// <param name="rootElementSettings">Settings of the root element, or null if this element is not the root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Written at the root only; the Version must have all four parts for ToString(4).
			if (rootElementSettings != null && rootElementSettings.Version != null) // Serialize the DslVersion only at root level
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Serialize the ID of the element
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Kept before extensions and children, because XmlWriter rejects attributes after
			// child content.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write out the Elements of any child relationships
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}

			// Always closes the element, whether or not a failure occurred.
			writer.WriteEndElement(/* XmlTagName */);
		}

		#endregion

		#region CalculateQualifiedName overriding
		/// <summary>
		/// Calculate a qualified name for this class: the element Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Anything other than a CompositionConnector gives null here and, in release builds, a
			// NullReferenceException on the next line.
			CompositionConnector typedElement = element as CompositionConnector;
			Debug.Assert(typedElement != null, "Expecting an instance of CompositionConnector!");

			return typedElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		#endregion

		#region GetMonikerQualifier overriding
		/// <summary>
		/// Calculate qualifier for Moniker's name: none, the Id is unique.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Empty qualifier: the Id alone names the element.
			return string.Empty;
		}
		#endregion
	}
}
