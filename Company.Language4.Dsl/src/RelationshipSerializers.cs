using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
#pragma warning disable 1591 // Ignore "Missing XML Comment" warning
namespace Company.Language4
{
	#region UnidirectionalAssociationSerializer
	/// <summary>
	/// Serializer UnidirectionalAssociationSerializer for DomainRelationship UnidirectionalAssociation.
	/// </summary>
	public class UnidirectionalAssociationSerializer : AssociationSerializer
	{
		#region Constructor, Domain Properties
		/// <summary>
		/// UnidirectionalAssociationSerializer Constructor
		/// </summary>
		public UnidirectionalAssociationSerializer()
			: base()
		{
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			// Existing files carry this tag on every full link of this relationship, so renaming
			// it stops files written earlier from matching.
			[DebuggerStepThrough]
			get
			{
				return "unidirectionalAssociation";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This is the tag WriteMoniker emits when the link is only referenced. It differs
				// from XmlTagName so a reference is never read as a full link.
				return "unidirectionalAssociationMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// A moniker of this link carries the link's Guid in this attribute.
				// CreateMonikerInstance parses the value as a Guid and rejects any other text.
				return "Id";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Steps run in a fixed order: attributes, then child elements (extensions, the target
			// moniker, the remaining elements), then a final Skip. The Skip runs whether or not
			// anything failed, so the reader always leaves this link's element and the caller
			// resumes at the next sibling. base.ReadPropertiesFromAttributes is bound
			// non-virtually, so an override of it in a class derived from this serializer is not
			// used by this Read.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no children and so cannot hold the target moniker. That
				// case is reported as a dangling relationship instead of descending.
				if (!reader.IsEmptyElement)
				{
					// Attributes must already have been read, because after this call the reader
					// is no longer on the start tag.
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions come first, the same order in which Write emits extensions before
					// the target moniker.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// This has to run before ReadElements. The target moniker is looked for among
					// the leading children, and any element ahead of it is reported and skipped
					// inside ReadTargetRolePlayer.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// The loop stops on failure, at end of input, or at the first non-element
					// node, normally this element's end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// If the reader still sits on an element after ReadElements, that element
						// is taken as unknown. Skipping it makes every pass advance the reader.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// No target moniker is set on the link in this case.
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "UnidirectionalAssociation");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a UnidirectionalAssociation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each child element is offered in turn to the ModelClass serializer. The first one
			// that yields a moniker sets the target role and ends the search, and every element
			// before it is reported as unexpected and skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			// The target role is typed ModelClass, so that class's serializer decides whether a
			// child element is a moniker. It is looked up once, outside the loop.
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// UnidirectionalSource is passed as the source role player and this relationship's
				// class id as the relationship, so the moniker key records which link made the
				// reference.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((UnidirectionalAssociation)element).UnidirectionalSource, UnidirectionalAssociation.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Only a moniker is stored here, so the target element does not need to have
					// been read yet. The moniker is resolved later.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, UnidirectionalAssociation.UnidirectionalTargetDomainRoleId, otherRolePlayerMoniker);
					// This moves past the moniker element, leaving the caller's loop on the next
					// sibling.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// This is also reached when the loop ended on failure, end of input or a non-element
			// node before any moniker was found.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "UnidirectionalAssociation");
			}
		}
		/// <summary>
		/// Create an instance of UnidirectionalAssociation from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// GetAttribute returns null when the link element has no "Id" attribute.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing or empty Id does not stop loading. A new Guid is used and reported
				// through MissingId, so the link gets a fresh identity.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts the forms Guid.ToString produces ("D", "N",
					// "B", "P", "X"). Other text throws FormatException, which is reported below
					// and turned into a null result.
					id = new Guid(idStr);
				}
				// The link is created with no role players. The target is attached later through a
				// moniker. The Id is fixed through a PropertyAssignment so monikers that name this
				// Guid find this link.
				return new UnidirectionalAssociation(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// This is reached only after an invalid Id was reported. Null tells the caller that no
			// link was created.
			return null;
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node from its Id attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker element's "Id" attribute is read through the helper, with the source
			// role player as context.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty value is reported as a missing moniker. Null is returned, so no
			// moniker is created for this element.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(attributeValue);
				// The value is normalised to the 36-character "D" form: 32 lowercase hex digits
				// grouped 8-4-4-4-12 with hyphens. A braced 38-character "B" value loses its
				// braces, and a 32-digit "N" value gains four hyphens. The key then matches the
				// "D" form Write uses for the Id attribute.
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalised Id, the relationship through which the reference
				// was made, and this link's domain class.
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, UnidirectionalAssociation.DomainClassId, partition.Store), partition.Store);
				// Location, Line and Column stay on the moniker so that a later failure to resolve
				// it can be reported at this place in the file.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				// With a reader that does not implement IXmlLineInfo, Line and Column are left
				// unset.
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// attributeValue still holds the raw text here, because the reassignment above
				// runs only after parsing succeeded.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a UnidirectionalAssociation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writes a single empty moniker element whose "Id" attribute holds this link's
			// qualified name from CalculateQualifiedName.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// The value comes from the inherited CalculateQualifiedName. CreateMonikerInstance
			// parses what is read back as a Guid.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the UnidirectionalAssociation link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Output order: start tag, namespace declarations, dslVersion, Id, property
			// attributes, extensions, target moniker, other children. All attributes must come
			// before the first child, because XmlWriter does not accept attributes once child
			// content has been written. Read consumes the parts in this same order.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// Namespaces are declared only when settings carry a target namespace, that is, when
			// this link is the root element being written.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written in "D" form. CreateInstance reads it back with the Guid
			// constructor.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when rootElementSettings is supplied, and never after a
			// failure.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				UnidirectionalAssociation instance = element as UnidirectionalAssociation;
				Debug.Assert(instance != null, "Expecting an instance of UnidirectionalAssociation!");
				ModelClass targetElement = instance.UnidirectionalTarget;
				// The serializer is chosen by the target's actual domain class, so the moniker tag
				// is the one for that class.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				// The target moniker is the first child after extensions, the position
				// ReadTargetRolePlayer searches from.
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.UnidirectionalSource, this);
			}
			if (!serializationContext.Result.Failed)
			{
				// Remaining child elements follow the moniker, matching the ReadElements loop that
				// runs after ReadTargetRolePlayer.
				this.WriteElements(serializationContext, element, writer);
			}
			// This runs even after a failure, so the start tag opened above is always closed.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// Turns a reference string into a moniker key. A fully qualified string is used as it
			// is. Any other string is prefixed with the source element's qualifier and "/". For
			// example, qualifier "Model1" and "Order" give "Model1/Order"; an empty qualifier
			// gives "/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			// The test uses the library's SimpleMonikerResolver, the same test SerializeReference
			// applies before shortening a name.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, UnidirectionalAssociation.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// The prefix comes from the source element's own serializer, the one
				// SerializeReference compares against when it strips the qualifier.
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), UnidirectionalAssociation.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// This is the inverse of MonikerizeReference. The target's qualified name is shortened
			// only when the target has a non-empty qualifier equal to the source's qualifier. For
			// example, with both qualifiers "Model1" and the name "Model1/Order", Substring(6 + 1)
			// leaves "Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// With an empty target qualifier there is nothing to strip, and the full qualified
			// name is returned.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Substring below depends on this prefix. A qualified name shorter than the
					// qualifier plus "/" would make it throw ArgumentOutOfRangeException.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// The short form is used only when it is not itself fully qualified.
					// MonikerizeReference adds the prefix back only to strings that are not fully
					// qualified, so a remainder that passed as fully qualified would be read
					// without "Model1/".
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
	#endregion
	#region BidirectionalAssociationSerializer
	/// <summary>
	/// Serializer BidirectionalAssociationSerializer for DomainRelationship BidirectionalAssociation.
	/// </summary>
	public class BidirectionalAssociationSerializer : AssociationSerializer
	{
		#region Constructor, Domain Properties
		/// <summary>
		/// BidirectionalAssociationSerializer Constructor
		/// </summary>
		public BidirectionalAssociationSerializer()
			: base()
		{
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			// Existing files carry this tag on every full bidirectional link, so renaming it stops
			// earlier files from matching.
			[DebuggerStepThrough]
			get
			{
				return "bidirectionalAssociation";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This is the tag WriteMoniker emits for a reference to the link. It is kept apart
				// from XmlTagName so a reference is never read as a full link.
				return "bidirectionalAssociationMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Monikers of this link carry its Guid here, and CreateMonikerInstance parses the
				// value as a Guid.
				return "Id";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Steps: attributes, then children (extensions, target moniker, other elements), then
			// a final Skip that always runs so the caller resumes at the next sibling.
			// base.ReadPropertiesFromAttributes is bound non-virtually, so an override of it in a
			// derived serializer is bypassed here.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// Without children there is no target moniker, so the link is reported as
				// dangling.
				if (!reader.IsEmptyElement)
				{
					// Attributes were read while the reader was still on the start tag. After this
					// call they are out of reach.
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions precede the target moniker, as Write emits them.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The target moniker must be read before the general ReadElements loop.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// An element still under the reader after ReadElements is unknown.
						// Skipping it keeps each pass moving forward.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// The link is left with no target moniker.
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "BidirectionalAssociation");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a BidirectionalAssociation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Offers each child element to the ModelClass serializer until one yields a moniker.
			// Every element before the match is reported as unexpected and skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			// The target role is typed ModelClass. Its serializer is looked up once, before the
			// loop.
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// BidirectionalSource and this relationship's class id go into the moniker key as
				// the context of the reference.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((BidirectionalAssociation)element).BidirectionalSource, BidirectionalAssociation.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Only the moniker is stored. The target element may appear later in the file.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, BidirectionalAssociation.BidirectionalTargetDomainRoleId, otherRolePlayerMoniker);
					// This leaves the reader on the sibling after the moniker element.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// This is also reached when the loop stopped on failure or at a non-element node
			// before any moniker matched.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "BidirectionalAssociation");
			}
		}
		/// <summary>
		/// Create an instance of BidirectionalAssociation from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null when the element has no "Id" attribute.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing or empty Id is replaced by a new Guid and reported, so loading
				// continues.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Only the forms produced by Guid.ToString are accepted. Other text throws and
					// is reported below.
					id = new Guid(idStr);
				}
				// The link is created without role players, and the target is attached later by
				// moniker. The Id is assigned so monikers naming this Guid reach this link.
				return new BidirectionalAssociation(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null after an invalid Id; the caller gets no link.
			return null;
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node from its Id attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The value of the moniker element's "Id" attribute, read through the helper.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty value is reported, and no moniker is created.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(attributeValue);
				// The value is rewritten to the "D" form (36 characters, lowercase, hyphenated
				// 8-4-4-4-12) so braced or unhyphenated input gives the same key as the Id that
				// Write emits.
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				// The key records the normalised Id, the referencing relationship, and this link's
				// domain class.
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, BidirectionalAssociation.DomainClassId, partition.Store), partition.Store);
				// The position is kept so an unresolved moniker can be reported where it appeared.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				// Readers without IXmlLineInfo leave Line and Column unset.
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The raw text is reported, because the reassignment above happens only after a
				// successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a BidirectionalAssociation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writes one empty moniker element holding this link's qualified name in its "Id"
			// attribute.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the BidirectionalAssociation link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Order: start tag, namespaces, dslVersion, Id, property attributes, extensions,
			// target moniker, other children. Attributes must all precede the first child written
			// to the XmlWriter.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// Namespace declarations are written only for the root element, which is recognised by
			// a non-empty SchemaTargetNamespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) needs all four parts defined. It throws ArgumentException for a
			// version such as new Version(2, 1).
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// "D" form, which CreateInstance reads back and CreateMonikerInstance normalises to.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				BidirectionalAssociation instance = element as BidirectionalAssociation;
				Debug.Assert(instance != null, "Expecting an instance of BidirectionalAssociation!");
				ModelClass targetElement = instance.BidirectionalTarget;
				// Looked up by the target's actual class, so that class's moniker tag is written.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				// The moniker is the first child after extensions, where ReadTargetRolePlayer
				// looks for it.
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.BidirectionalSource, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Always reached, so the element stays closed even after a failure.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// A fully qualified string becomes the key unchanged. Otherwise the source's qualifier
			// and "/" are prefixed: "Model1" with "Order" gives "Model1/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, BidirectionalAssociation.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// An empty source qualifier still adds the slash, giving "/Order".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), BidirectionalAssociation.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Shortens the target's qualified name only when source and target share a non-empty
			// qualifier, so that MonikerizeReference can rebuild it from the source's qualifier.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// An empty target qualifier means the full name is returned unchanged.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Substring relies on this prefix being present.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// For example, "Model1/Order" with qualifier "Model1" becomes "Order", unless
					// "Order" would itself pass as fully qualified. In that case
					// MonikerizeReference would not put the prefix back.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
	#endregion
	#region AggregationSerializer
	/// <summary>
	/// Serializer AggregationSerializer for DomainRelationship Aggregation.
	/// </summary>
	public class AggregationSerializer : AssociationSerializer
	{
		#region Constructor, Domain Properties
		/// <summary>
		/// AggregationSerializer Constructor
		/// </summary>
		public AggregationSerializer()
			: base()
		{
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			// Existing files use this tag for every full aggregation link, so renaming it breaks
			// reading them.
			[DebuggerStepThrough]
			get
			{
				return "aggregation";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The tag for a reference to an aggregation link, kept distinct from XmlTagName.
				return "aggregationMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The Guid of the link goes in this attribute, and CreateMonikerInstance parses it
				// as a Guid.
				return "Id";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Attributes first, then children in the order extensions, target moniker, other
			// elements. The closing Skip always runs so the caller continues after this element.
			// The base. call means an override of ReadPropertiesFromAttributes in a derived
			// serializer is not used.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// An empty element cannot carry the target moniker and is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// From here on the start tag's attributes are no longer reachable, which is
					// why they were read first.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Must come before ReadElements, because the target moniker is searched for
					// among the leading children.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// An element that ReadElements left unconsumed is unknown and is skipped,
						// so the loop always advances.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// No target moniker is set on the link.
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Aggregation");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a Aggregation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Scans child elements until the ModelClass serializer yields a moniker. Elements
			// before it are reported and skipped, and the first match ends the search.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// AggregationSource and the relationship id form the context for the moniker key.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Aggregation)element).AggregationSource, Aggregation.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Only the moniker is stored here. The target does not need to be loaded yet.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Aggregation.AggregationTargetDomainRoleId, otherRolePlayerMoniker);
					// Moves past the moniker element so the caller sees the next sibling.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when the loop stopped before any moniker matched.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Aggregation");
			}
		}
		/// <summary>
		/// Create an instance of Aggregation from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null when the "Id" attribute is absent.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is replaced by a fresh Guid and reported, instead of failing.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Text in a form Guid.ToString does not produce throws and is reported below.
					id = new Guid(idStr);
				}
				// Created without role players; the target arrives later by moniker. The Id
				// assignment lets monikers naming this Guid find the link.
				return new Aggregation(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null means no link was created.
			return null;
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node from its Id attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty moniker value is reported, and no moniker is produced.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(attributeValue);
				// Normalised to the 36-character "D" form so "B", "N", "P" or uppercase input
				// yields the same key as the Id Write emits.
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				// Key parts: the normalised Id, the referencing relationship, and Aggregation's
				// class id.
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, Aggregation.DomainClassId, partition.Store), partition.Store);
				// The position is stored for reporting a moniker that cannot be resolved later.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The unparsed text is reported, since the reassignment only follows a successful
				// parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a Aggregation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Emits an empty moniker element with the link's qualified name in "Id".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the Aggregation link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Attributes (namespaces, dslVersion, Id, properties) must all be written before any
			// child, then extensions, the target moniker and the other children, mirroring Read.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The "D" form matches what CreateMonikerInstance normalises incoming monikers to.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				Aggregation instance = element as Aggregation;
				Debug.Assert(instance != null, "Expecting an instance of Aggregation!");
				ModelClass targetElement = instance.AggregationTarget;
				// The target's real class picks the serializer, and so the moniker tag that is
				// written.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				// Placed as the first child after extensions, where ReadTargetRolePlayer starts.
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.AggregationSource, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Closes the element on every path, failure included.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// A fully qualified string is taken as the key. Otherwise it is prefixed with the
			// source qualifier and "/", so "Model1" with "Order" gives "Model1/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, Aggregation.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), Aggregation.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Strips the shared qualifier from the target's name only when it is non-empty and
			// equal to the source's qualifier.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Substring below needs qualifiedName to start with the qualifier and "/".
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// With qualifier "Model1", "Model1/Order" becomes "Order", but only if "Order"
					// is not fully qualified. Otherwise MonikerizeReference would take it without
					// the prefix.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
	#endregion
	#region CompositionSerializer
	/// <summary>
	/// Serializer CompositionSerializer for DomainRelationship Composition.
	/// </summary>
	public class CompositionSerializer : AssociationSerializer
	{
		#region Constructor, Domain Properties
		/// <summary>
		/// CompositionSerializer Constructor
		/// </summary>
		public CompositionSerializer()
			: base()
		{
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			// The full-link tag for compositions. Files written earlier depend on it.
			[DebuggerStepThrough]
			get
			{
				return "composition";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The reference tag for composition links, separate from XmlTagName.
				return "compositionMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Holds the link's Guid, and CreateMonikerInstance parses it as one.
				return "Id";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Attributes, then extensions, target moniker and other children, then a Skip that
			// runs on every path. base.ReadPropertiesFromAttributes is bound non-virtually, so a
			// derived override is not used.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// Without children there is no target moniker, and the link is reported as
				// dangling.
				if (!reader.IsEmptyElement)
				{
					// The attributes had to be read before this moves the reader off the start
					// tag.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Runs before ReadElements, because the target moniker is expected among the
					// first children.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// An element left over after ReadElements counts as unknown. Skipping it
						// guarantees progress.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// The link stays without a target moniker.
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Composition");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a Composition link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Offers each child to the ModelClass serializer until a moniker is produced. Earlier
			// elements are reported and skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// CompositionSource and the relationship id become the context of the moniker key.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Composition)element).CompositionSource, Composition.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// The moniker is stored now and resolved later, so the target may come later
					// in the file.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Composition.CompositionTargetDomainRoleId, otherRolePlayerMoniker);
					// Leaves the reader on the element after the moniker.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when nothing matched before the loop stopped.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Composition");
			}
		}
		/// <summary>
		/// Create an instance of Composition from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null when "Id" is missing from the element.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// Loading continues with a new Guid, and MissingId reports the replacement.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Only Guid.ToString forms parse. Anything else throws and is reported below.
					id = new Guid(idStr);
				}
				// No role players yet. The fixed Id lets monikers naming it reach this link.
				return new Composition(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null signals that no link was created.
			return null;
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node from its Id attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty moniker value yields a report and no moniker.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(attributeValue);
				// Normalised to the hyphenated lowercase "D" form (36 characters) so the key
				// matches the Id that Write emits, whatever form the file used.
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				// The key joins the normalised Id, the referencing relationship, and Composition's
				// class id.
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, Composition.DomainClassId, partition.Store), partition.Store);
				// Kept so a failure to resolve this moniker can name its place in the file.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// Reports the raw text, since the reassignment only follows a successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a Composition link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writes the link's qualified name into the "Id" attribute of an empty moniker
			// element.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the Composition link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Attributes first (namespaces, dslVersion, Id, properties), then extensions, the
			// target moniker and other children, in the order Read expects.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Throws ArgumentException if the version lacks Build or Revision, because four parts
			// are requested.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				Composition instance = element as Composition;
				Debug.Assert(instance != null, "Expecting an instance of Composition!");
				ModelClass targetElement = instance.CompositionTarget;
				// Chosen by the target's runtime class, which decides the moniker tag.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				// First child after extensions, where ReadTargetRolePlayer begins looking.
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.CompositionSource, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Always closes the element, even after a failure.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// Fully qualified strings are kept as they are. Others get the source qualifier and
			// "/" in front, so "Model1" with "Order" gives "Model1/Order", and an empty qualifier
			// gives "/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, Composition.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), Composition.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Returns the target's qualified name, stripped of a non-empty qualifier shared with
			// the source, so MonikerizeReference rebuilds the same key.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The Substring below assumes this prefix.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// "Model1/Order" becomes "Order" only when "Order" is not fully qualified. A
					// fully qualified remainder would not be re-prefixed on reading.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
	#endregion
	#region GeneralizationSerializer
	/// <summary>
	/// Serializer GeneralizationSerializer for DomainRelationship Generalization.
	/// </summary>
	public class GeneralizationSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// These tables map tags to concrete descendants of Generalization. derivedClasses is keyed
		/// by XmlTagName and derivedClassMonikers by MonikerTagName. Both are built on first need
		/// and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// GeneralizationSerializer Constructor
		/// </summary>
		public GeneralizationSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Clearing the tables forces them to be rebuilt from the serializer directory of the
			// next serialization.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Existing files use this tag for full generalization links. The derived-class
				// table holds the tags of subclasses, not this one.
				return "generalization";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The moniker tag for this class. TryCreateMonikerInstance checks it before the
				// derived-class table.
				return "generalizationMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The link's Guid goes here, and CreateMonikerInstance parses it as a Guid.
				return "Id";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// This calls ReadPropertiesFromAttributes virtually, so the override below, which
			// reads "discriminator", takes part. A final Skip runs on every path.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no target moniker and is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// The start tag's attributes are out of reach after this, which is why they
					// were read first.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The private static ReadTargetRolePlayer below is always used, because
					// derived serializers cannot replace it.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// An element that ReadElements did not consume is unknown and is skipped,
						// so every pass advances.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Generalization");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a Generalization link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The superclass is the source role player, and the child moniker names the subclass.
			// Elements before the first moniker the ModelClass serializer accepts are reported and
			// skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Superclass supplies the context for the moniker key. The moniker itself
				// identifies the subclass.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Generalization)element).Superclass, Generalization.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Sets the Subclass role, the same role Write emits as a moniker. The target
					// may be defined later in the file.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Generalization.SubclassDomainRoleId, otherRolePlayerMoniker);
					// Leaves the reader on the next sibling after the moniker.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached if the loop ended before any moniker matched.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Generalization");
			}
		}
		/// <summary>
		/// Deserialize properties specified as attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for attributes.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base attributes are read first. An absent "discriminator" leaves the property
			// unchanged. A value TryGetValue rejects is reported as ignored, and reading
			// continues.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Generalization instance = element as Generalization;
			Debug.Assert(instance != null, "Expecting an instance of Generalization");
			#region Deserialize string from attribute discriminator
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "discriminator");
				if (stringValue != null)
				{
					string castValue;
					// A string target type accepts the text as it is. The failure branch keeps the
					// same shape as the other typed properties.
					if (SerializationUtilities.TryGetValue<string>(serializationContext, stringValue, out castValue))
					{
						instance.Discriminator = castValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "discriminator", typeof(string), stringValue);
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// Try to create an element link instance of Generalization (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Accepts this class's own tag as well as the tags of concrete subclasses.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from Generalization with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Accepts subclass tags only. A result that is not an ElementLink comes back as null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
		/// <summary>
		/// Returns null on prior failure, at end of input, on a non-element node, or for an unknown
		/// tag. Tags are compared with the current culture, the same comparer the lookup table
		/// uses.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool includeThisClass)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				// The own tag is checked first, so the table is built only when some other tag
				// turns up.
				if (includeThisClass && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built once, on first need. Reset sets it back to null.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					// An entry with a null class is treated like a missing one.
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The serializer registered for a subclass must itself be a
						// GeneralizationSerializer, otherwise ser is null here.
						GeneralizationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as GeneralizationSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						// The subclass's serializer creates the instance, so the link gets the
						// subclass's type.
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of Generalization from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null when the element has no "Id" attribute.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is replaced with a new Guid and reported, so loading continues.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Only the forms Guid.ToString produces parse. Other text throws and is
					// reported below.
					id = new Guid(idStr);
				}
				// Created with no role players; the Subclass role is set later by moniker.
				return new Generalization(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null means no link was created for this element.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Called only while the table is null, once per serialization.
			Debug.Assert(derivedClasses == null);
			// Keys use the current culture, matching the string.Compare call in
			// InternalTryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(Generalization.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for Generalization!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						// A descendant with no serializer, or with an empty tag, gets no entry and
						// cannot be created from this lookup.
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// Outside debug builds a duplicate tag is not caught by the
								// assertion. Dictionary.Add then throws ArgumentException.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node if it is a Generalization moniker (or one of a derived class), otherwise return null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader with node at element to examine for moniker creation.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		/// <returns>A valid Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The tag is matched against MonikerTagName, not XmlTagName. Null is returned on prior
			// failure, at end of input, on a non-element node or for an unknown tag.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily, like the instance table, and cleared by Reset.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo elementClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The serializer registered for a subclass must be a
						// GeneralizationSerializer, or ser is null.
						GeneralizationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as GeneralizationSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						// The subclass serializer builds the moniker, so the key carries that
						// subclass's domain class id.
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create a moniker for the current node from its Id attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty value is reported, and no moniker is created.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(attributeValue);
				// Normalised to the 36-character "D" form so the key equals what
				// CalculateQualifiedName below produces for the same link.
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				// The key holds the normalised Id, the referencing relationship, and
				// Generalization's class id.
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, Generalization.DomainClassId, partition.Store), partition.Store);
				// The position is kept so an unresolved moniker can be reported at its line and
				// column.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The raw value is reported, because the reassignment happens only after a
				// successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Abstract descendants are not filtered out here as they are in the instance table.
			// Nothing is instantiated from this table; it only maps moniker tags.
			Debug.Assert(derivedClassMonikers == null);
			// The current-culture comparer matches the comparison in TryCreateMonikerInstance.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(Generalization.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for Generalization!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// A duplicate moniker tag makes Add throw ArgumentException when the
							// assertion is compiled out.
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a Generalization link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// The attribute value is the link's Id in "D" form, from CalculateQualifiedName below.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the Generalization link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Order: start tag, namespaces, dslVersion, Id, property attributes including
			// "discriminator", extensions, subclass moniker, other children. XmlWriter needs every
			// attribute before the first child.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				Generalization instance = element as Generalization;
				Debug.Assert(instance != null, "Expecting an instance of Generalization!");
				// Subclass is written as the moniker and Superclass passed as the source, the
				// reverse of the pairing ReadTargetRolePlayer reads back.
				ModelClass targetElement = instance.Subclass;
				// Picked by the subclass element's actual domain class, which decides the moniker
				// tag.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.Superclass, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Closes the element on every path, keeping the output well formed.
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize properties as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as an xml element.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// A null discriminator is never written. An empty one is written only when
			// WriteOptionalPropertiesWithDefaultValue is set. The reader leaves the property
			// untouched when the attribute is absent.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Generalization instance = element as Generalization;
			Debug.Assert(instance != null, "Expecting an instance of Generalization");
			#region Gather discriminator and write as attribute string
			if (!serializationContext.Result.Failed)
			{
				string stringValue = instance.Discriminator;
				if (!serializationContext.Result.Failed)
				{
					// Ordinal comparison against string.Empty means only a zero-length value is
					// treated as the default.
					if (stringValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, string.Empty) != 0))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "discriminator", stringValue);
					}
				}
			}
			#endregion
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a Generalization link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Links of this class are named by their Id in "D" form, the same form
			// CreateMonikerInstance normalises incoming monikers to.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Generalization instance = element as Generalization;
			Debug.Assert(instance != null, "Expecting an instance of Generalization!");
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Get the moniker qualifier location (links are monikerized by Id: none).
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate qualifer for.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The empty qualifier means SerializeReference never shortens the name of a target of
			// this class.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			return string.Empty;
		}
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// A fully qualified string becomes the key unchanged. Otherwise the source qualifier
			// and "/" are prefixed: "Model1" with "Order" gives "Model1/Order", and an empty
			// qualifier gives "/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, Generalization.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), Generalization.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Shortens the target's name only when its non-empty qualifier equals the source's.
			// MonikerizeReference then restores the prefix from the source's qualifier.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelClass, "Expecting an instance of ModelClass!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The Substring below requires this prefix.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// "Model1/Order" becomes "Order" only if "Order" is not fully qualified.
					// Otherwise MonikerizeReference would not add the prefix back.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Whether this domain class serializer serializes the "Id" attribute.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
	#endregion
	#region MultipleAssociationRoleSerializer
	/// <summary>
	/// Serializer MultipleAssociationRoleSerializer for DomainRelationship MultipleAssociationRole.
	/// </summary>
	public class MultipleAssociationRoleSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Tag-to-class tables for concrete descendants of MultipleAssociationRole, built on first
		/// use and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// MultipleAssociationRoleSerializer Constructor
		/// </summary>
		public MultipleAssociationRoleSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Dropping the tables makes the next serialization rebuild them from its own
			// serializer directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The tag existing files use for full links of this relationship.
				return "multipleAssociationRole";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The reference tag, matched first in TryCreateMonikerInstance.
				return "multipleAssociationRoleMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Holds the link's Guid, parsed as a Guid by CreateMonikerInstance.
				return "Id";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The virtual ReadPropertiesFromAttributes call lets the override below read
			// "multiplicity" and "roleName". The closing Skip runs on every path.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// An element with no children cannot hold the Type moniker and is reported as
				// dangling.
				if (!reader.IsEmptyElement)
				{
					// Attributes must be read before this, because the reader leaves the start tag
					// here.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The private static version below is always used, so a derived serializer
					// cannot change how the target is found.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// Leftover elements after ReadElements are unknown. Skipping them keeps
						// the loop moving.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "MultipleAssociationRole");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a MultipleAssociationRole link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// MultipleAssociation is the source role player, and the child moniker names the
			// ModelClass for the Type role. Elements before the first accepted moniker are
			// reported and skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// MultipleAssociation provides the context of the moniker key.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((MultipleAssociationRole)element).MultipleAssociation, MultipleAssociationRole.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Stores the moniker for the Type role. The ModelClass may be defined later in
					// the file.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, MultipleAssociationRole.TypeDomainRoleId, otherRolePlayerMoniker);
					// Leaves the reader after the moniker element.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when no child yielded a moniker before the loop stopped.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "MultipleAssociationRole");
			}
		}
		/// <summary>
		/// Deserialize properties specified as attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for attributes.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each attribute is read on its own: a rejected "multiplicity" is reported and
			// "roleName" is still read, unless the result has already failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			MultipleAssociationRole instance = element as MultipleAssociationRole;
			Debug.Assert(instance != null, "Expecting an instance of MultipleAssociationRole");
			#region Deserialize Multiplicity from attribute multiplicity
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "multiplicity");
				if (stringValue != null)
				{
					Multiplicity castValue;
					// Text that does not parse as a Multiplicity is reported as ignored, and the
					// property keeps its current value.
					if (SerializationUtilities.TryGetValue<Multiplicity>(serializationContext, stringValue, out castValue))
					{
						instance.Multiplicity = castValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "multiplicity", typeof(Multiplicity), stringValue);
					}
				}
			}
			#endregion
			#region Deserialize string from attribute roleName
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "roleName");
				if (stringValue != null)
				{
					string castValue;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, stringValue, out castValue))
					{
						instance.RoleName = castValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "roleName", typeof(string), stringValue);
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// Try to create an element link instance of MultipleAssociationRole (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Matches this class's tag and the tags of concrete subclasses.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from MultipleAssociationRole with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Matches subclass tags only. A result that is not an ElementLink becomes null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
		/// <summary>
		/// Null on prior failure, at end of input, on a non-element node or for an unknown tag.
		/// Comparisons use the current culture, like the table's comparer.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool includeThisClass)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (includeThisClass && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built only when a tag other than this class's own appears.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's registered serializer must be a
						// MultipleAssociationRoleSerializer, otherwise ser is null.
						MultipleAssociationRoleSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as MultipleAssociationRoleSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						// The subclass serializer creates the link, so its type is the subclass.
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of MultipleAssociationRole from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null when "Id" is absent.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is replaced by a new Guid and reported.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// Created without role players; Type is attached later by moniker.
				return new MultipleAssociationRole(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null after an invalid Id has been reported.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// The current-culture comparer keeps lookups consistent with string.Compare in
			// InternalTryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(MultipleAssociationRole.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for MultipleAssociationRole!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						// Descendants without a serializer or tag get no entry.
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// A duplicate tag throws ArgumentException here once the debug
								// assertion is compiled out.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node if it is a MultipleAssociationRole moniker (or one of a derived class), otherwise return null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader with node at element to examine for moniker creation.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		/// <returns>A valid Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				// Compared against MonikerTagName. Full-link tags never match here.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo elementClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The serializer for a subclass must be a
						// MultipleAssociationRoleSerializer, or ser is null.
						MultipleAssociationRoleSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as MultipleAssociationRoleSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create a moniker for the current node from its Id attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty value is reported, and no moniker is created.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(attributeValue);
				// Rewritten to the "D" form so any accepted Guid spelling gives the key
				// CalculateQualifiedName produces.
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, MultipleAssociationRole.DomainClassId, partition.Store), partition.Store);
				// The position is kept for reporting the moniker if it cannot be resolved.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// The original text is reported, since the reassignment follows only a successful
				// parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Abstract descendants are included, because this table only maps moniker tags and
			// creates no instances.
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(MultipleAssociationRole.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for MultipleAssociationRole!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// Add throws ArgumentException on a duplicate moniker tag in builds
							// without the assertion.
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a MultipleAssociationRole link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// The link's Id in "D" form, from CalculateQualifiedName below.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the MultipleAssociationRole link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Attributes (namespaces, dslVersion, Id, multiplicity, roleName) come before any
			// child, followed by extensions, the Type moniker and other children, in the order
			// Read expects.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Four parts are requested, so a version missing Build or Revision throws
			// ArgumentException.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				MultipleAssociationRole instance = element as MultipleAssociationRole;
				Debug.Assert(instance != null, "Expecting an instance of MultipleAssociationRole!");
				// The Type role is written as the moniker, with MultipleAssociation as the source
				// role player.
				ModelClass targetElement = instance.Type;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.MultipleAssociation, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Runs on every path, so the element is always closed.
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize properties as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as an xml element.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Base properties are written first, then multiplicity and roleName, each only if the
			// result has not failed.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			MultipleAssociationRole instance = element as MultipleAssociationRole;
			Debug.Assert(instance != null, "Expecting an instance of MultipleAssociationRole");
			#region Gather multiplicity and write as attribute Multiplicity
			if (!serializationContext.Result.Failed)
			{
				Multiplicity xmlValue = instance.Multiplicity;
				// GetString can mark the result as failed, which is why the result is checked
				// again before writing.
				string stringValue = SerializationUtilities.GetString<Multiplicity>(serializationContext, xmlValue);
				if (!serializationContext.Result.Failed)
				{
					// "ZeroMany" is omitted unless defaults are requested. Reading leaves the
					// property untouched when the attribute is absent.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "ZeroMany") != 0)
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "multiplicity", stringValue);
					}
				}
			}
			#endregion
			#region Gather roleName and write as attribute string
			if (!serializationContext.Result.Failed)
			{
				string stringValue = instance.RoleName;
				if (!serializationContext.Result.Failed)
				{
					// A null roleName is never written. An empty one is written only when defaults
					// are requested.
					if (stringValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, string.Empty) != 0))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "roleName", stringValue);
					}
				}
			}
			#endregion
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a MultipleAssociationRole link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Named by the link's Id in "D" form, the form CreateMonikerInstance normalises to.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			MultipleAssociationRole instance = element as MultipleAssociationRole;
			Debug.Assert(instance != null, "Expecting an instance of MultipleAssociationRole!");
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Get the moniker qualifier location (links are monikerized by Id: none).
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate qualifer for.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// No qualifier, so SerializeReference never strips a prefix from a target of this
			// class.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			return string.Empty;
		}
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// The source is expected to be a MultipleAssociation. A string that is not fully
			// qualified is prefixed with its qualifier and "/": "Model1" with "Order" gives
			// "Model1/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is MultipleAssociation, "Expecting an instance of MultipleAssociation!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, MultipleAssociationRole.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), MultipleAssociationRole.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// The target is expected to be a ModelClass and the source a MultipleAssociation. The
			// name is shortened only when both share a non-empty qualifier.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is MultipleAssociation, "Expecting an instance of MultipleAssociation!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The Substring below depends on this prefix.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// The shortened name is used only when it is not fully qualified, so
					// MonikerizeReference can restore the prefix.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Whether this domain class serializer serializes the "Id" attribute.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
	#endregion
	#region AssociationClassRelationshipSerializer
	/// <summary>
	/// Serializer AssociationClassRelationshipSerializer for DomainRelationship AssociationClassRelationship.
	/// </summary>
	public class AssociationClassRelationshipSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Tag-to-class tables for concrete descendants of AssociationClassRelationship, built
		/// lazily and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// AssociationClassRelationshipSerializer Constructor
		/// </summary>
		public AssociationClassRelationshipSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Forces the tables to be rebuilt for the next serialization.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The tag existing files use for a full link of this relationship.
				return "associationClassRelationship";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The reference tag, checked before the derived-class table.
				return "associationClassRelationshipMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Monikers of this link hold a "source->target" name from CalculateQualifiedName,
				// not a Guid, so CreateMonikerInstance does not parse them.
				return "name";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The virtual ReadPropertiesFromAttributes call lets any override take part. The final
			// Skip always runs.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// No children means no target moniker, and the link is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// The attributes had to be read before the reader leaves the start tag here.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The private static version below is always used, and derived serializers
					// cannot replace it.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// An element ReadElements did not consume is unknown and skipped, so the
						// loop advances.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "AssociationClassRelationship");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a AssociationClassRelationship link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// MultipleAssociation is the source role player, and the child moniker names the
			// ModelClass for the AssociationClass role. Elements before the first accepted moniker
			// are reported and skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// The role serializer is ModelClass's, because the target role is typed
				// ModelClass.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((AssociationClassRelationship)element).MultipleAssociation, AssociationClassRelationship.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Stores the moniker for the AssociationClass role, to be resolved later.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, AssociationClassRelationship.AssociationClassDomainRoleId, otherRolePlayerMoniker);
					// Leaves the reader after the moniker element.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when nothing matched before the loop stopped.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "AssociationClassRelationship");
			}
		}
		/// <summary>
		/// Try to create an element link instance of AssociationClassRelationship (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Matches this class's tag and the tags of concrete subclasses.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from AssociationClassRelationship with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Subclass tags only. A non-ElementLink result becomes null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
		/// <summary>
		/// Null on failure, at end of input, on a non-element node or for an unknown tag. Tags are
		/// compared with the current culture.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool includeThisClass)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (includeThisClass && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built on the first tag that is not this class's own.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's serializer must be an
						// AssociationClassRelationshipSerializer, or ser is null.
						AssociationClassRelationshipSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as AssociationClassRelationshipSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of AssociationClassRelationship from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Full links still carry an "Id" attribute even though monikers use "name". Null when
			// it is absent.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is replaced by a fresh Guid and reported.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// Created without role players; the AssociationClass role is set later by moniker.
				return new AssociationClassRelationship(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null after an invalid Id has been reported.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// The current-culture comparer matches the comparison in InternalTryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(AssociationClassRelationship.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for AssociationClassRelationship!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// A duplicate tag throws ArgumentException from Add when the debug
								// assertion is absent.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node if it is a AssociationClassRelationship moniker (or one of a derived class), otherwise return null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader with node at element to examine for moniker creation.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		/// <returns>A valid Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				// Compared against MonikerTagName only.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo elementClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's serializer must be an
						// AssociationClassRelationshipSerializer, or ser is null.
						AssociationClassRelationshipSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as AssociationClassRelationshipSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create a moniker for the current node from its name attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty name is reported, and no moniker is created.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			// The name is used verbatim, with no normalisation, so it must match
			// CalculateQualifiedName's output exactly, case and spacing included.
			Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, AssociationClassRelationship.DomainClassId, partition.Store), partition.Store);
			// The position is kept so a name that cannot be resolved is reported where it
			// appeared.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// Abstract descendants stay in this table, because only moniker tags are mapped and
			// nothing is instantiated.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(AssociationClassRelationship.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for AssociationClassRelationship!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// A duplicate moniker tag throws ArgumentException here in builds
							// without the assertion.
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (named by its role players) of a AssociationClassRelationship link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// The "name" attribute gets the "source->target" string from CalculateQualifiedName
			// below.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the AssociationClassRelationship link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Attributes (namespaces, dslVersion, Id, properties) come before any child, then
			// extensions, the AssociationClass moniker and other children.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) throws ArgumentException when Build or Revision is undefined.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				AssociationClassRelationship instance = element as AssociationClassRelationship;
				Debug.Assert(instance != null, "Expecting an instance of AssociationClassRelationship!");
				// The AssociationClass role is written as the moniker, with MultipleAssociation as
				// the source.
				ModelClass targetElement = instance.AssociationClass;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.MultipleAssociation, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Closes the element on every path.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (named by its role players) of a AssociationClassRelationship link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Both role players must be set, because each one is dereferenced below.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			AssociationClassRelationship instance = element as AssociationClassRelationship;
			Debug.Assert(instance != null, "Expecting an instance of AssociationClassRelationship!");
			// The link is written in short form, without its Id: it is named by its role players.
			DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(instance.MultipleAssociation.GetDomainClass().Id);
			DomainClassXmlSerializer targetSerializer = directory.GetSerializer(instance.AssociationClass.GetDomainClass().Id);
			// Each side is named by its own serializer. For example, if those return
			// "Model1/Order" and "Model1/OrderInfo", the result is
			// "Model1/Order->Model1/OrderInfo". CreateMonikerInstance uses such a value as the key
			// unchanged.
			return string.Format(CultureInfo.CurrentCulture, "{0}->{1}", sourceSerializer.CalculateQualifiedName(directory, instance.MultipleAssociation), targetSerializer.CalculateQualifiedName(directory, instance.AssociationClass));
		}
		/// <summary>
		/// Get the moniker qualifier location (links are monikerized by Id: none).
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate qualifer for.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The empty qualifier means SerializeReference never strips a prefix from a target of
			// this class.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			return string.Empty;
		}
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// The source is expected to be a MultipleAssociation. A name that is not fully
			// qualified gets its qualifier and "/" in front: "Model1" with "Order" gives
			// "Model1/Order".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is MultipleAssociation, "Expecting an instance of MultipleAssociation!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, AssociationClassRelationship.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), AssociationClassRelationship.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Shortens the target's name only when source and target share a non-empty qualifier.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is MultipleAssociation, "Expecting an instance of MultipleAssociation!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The Substring below needs this prefix.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// Kept long when the remainder would be fully qualified, since
					// MonikerizeReference would not add the prefix back.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Whether this domain class serializer serializes the "Id" attribute.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Unlike the Guid-named relationships, this one returns false. Its monikers are
				// built from the role players' names, not the Id.
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region ImplementationSerializer
	/// <summary>
	/// Serializer ImplementationSerializer for DomainRelationship Implementation.
	/// </summary>
	public class ImplementationSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Tag-to-class tables for concrete descendants of Implementation, built lazily and cleared
		/// by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// ImplementationSerializer Constructor
		/// </summary>
		public ImplementationSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Forces the tables to be rebuilt from the next serialization's directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The tag existing files use for a full implementation link.
				return "implementation";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The reference tag, checked before the derived-class table.
				return "implementationMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The moniker value is the "source->target" name from CalculateQualifiedName and
				// is not parsed as a Guid.
				return "name";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The virtual ReadPropertiesFromAttributes call lets any override run. The final Skip
			// runs on every path.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// No children means no Implementor moniker, and the link is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// The reader leaves the start tag here, so the attributes had to be read
					// first.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The private static version below is used, and a derived serializer cannot
					// replace it.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// A leftover element after ReadElements is unknown and skipped, keeping
						// the loop advancing.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Implementation");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a Implementation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Implement is the source role player, and the child moniker names the ModelType for
			// the Implementor role. The ModelType serializer is used because that role is typed
			// ModelType.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelType.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelType!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Implement provides the context for the moniker key.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Implementation)element).Implement, Implementation.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Stores the Implementor moniker for later resolution.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Implementation.ImplementorDomainRoleId, otherRolePlayerMoniker);
					// Moves past the moniker element.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when the loop ended before any moniker matched.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Implementation");
			}
		}
		/// <summary>
		/// Try to create an element link instance of Implementation (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Matches this class's tag and the tags of concrete subclasses.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from Implementation with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Subclass tags only. A non-ElementLink result becomes null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
		/// <summary>
		/// Null on failure, at end of input, on a non-element node or for an unknown tag.
		/// Comparisons use the current culture.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool includeThisClass)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (includeThisClass && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built on the first tag that is not this class's own.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's serializer must be an ImplementationSerializer, or ser is
						// null.
						ImplementationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ImplementationSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of Implementation from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Full links carry an "Id" even though monikers are name-based. Null when it is
			// absent.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is replaced by a fresh Guid and reported.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// Created without role players; Implementor is attached later by moniker.
				return new Implementation(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null after an invalid Id has been reported.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// The current-culture comparer matches string.Compare in InternalTryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(Implementation.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for Implementation!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// Add throws ArgumentException on a duplicate tag once the
								// assertion is compiled out.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node if it is a Implementation moniker (or one of a derived class), otherwise return null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader with node at element to examine for moniker creation.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		/// <returns>A valid Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				// Compared against MonikerTagName.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo elementClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's serializer must be an ImplementationSerializer, or ser is
						// null.
						ImplementationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ImplementationSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create a moniker for the current node from its name attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty name is reported, and no moniker is created.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			// The name is used verbatim, so it has to equal CalculateQualifiedName's output
			// exactly.
			Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, Implementation.DomainClassId, partition.Store), partition.Store);
			// The position is kept to report a name that fails to resolve.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// Abstract descendants are kept, because only moniker tags are mapped here.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(Implementation.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for Implementation!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// A duplicate moniker tag throws ArgumentException from Add in builds
							// without the assertion.
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (named by its role players) of a Implementation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// The "name" attribute gets the "source->target" string from CalculateQualifiedName
			// below.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the Implementation link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// All attributes precede the first child, then come extensions, the Implementor
			// moniker and other children, in the order Read consumes them.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Four version parts are required, or ArgumentException is thrown.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				Implementation instance = element as Implementation;
				Debug.Assert(instance != null, "Expecting an instance of Implementation!");
				// The Implementor is written as the moniker, with Implement as the source role
				// player.
				ModelType targetElement = instance.Implementor;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.Implement, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Always closes the element.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (named by its role players) of a Implementation link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Both Implement and Implementor must be set, because each is dereferenced below.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Implementation instance = element as Implementation;
			Debug.Assert(instance != null, "Expecting an instance of Implementation!");
			// The link is written in short form, without its Id: it is named by its role players.
			DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(instance.Implement.GetDomainClass().Id);
			DomainClassXmlSerializer targetSerializer = directory.GetSerializer(instance.Implementor.GetDomainClass().Id);
			// For example, role names "IShape" and "Circle" from their serializers give
			// "IShape->Circle".
			return string.Format(CultureInfo.CurrentCulture, "{0}->{1}", sourceSerializer.CalculateQualifiedName(directory, instance.Implement), targetSerializer.CalculateQualifiedName(directory, instance.Implementor));
		}
		/// <summary>
		/// Get the moniker qualifier location (links are monikerized by Id: none).
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate qualifer for.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// With an empty qualifier, SerializeReference never shortens the name of a target of
			// this class.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			return string.Empty;
		}
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// The source is expected to be a ModelInterface. A name that is not fully qualified is
			// prefixed with its qualifier and "/".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelInterface, "Expecting an instance of ModelInterface!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, Implementation.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), Implementation.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// The name is shortened only when a non-empty target qualifier equals the source's. It
			// is kept long if the remainder would be fully qualified.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelInterface, "Expecting an instance of ModelInterface!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelType, "Expecting an instance of ModelType!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The Substring below relies on this prefix.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Whether this domain class serializer serializes the "Id" attribute.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// False here, matching the name-based monikers built from the role players.
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region CommentReferencesSubjectsSerializer
	/// <summary>
	/// Serializer CommentReferencesSubjectsSerializer for DomainRelationship CommentReferencesSubjects.
	/// </summary>
	public class CommentReferencesSubjectsSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Tag-to-class tables for concrete descendants of CommentReferencesSubjects, built lazily
		/// and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// CommentReferencesSubjectsSerializer Constructor
		/// </summary>
		public CommentReferencesSubjectsSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Forces the tables to be rebuilt for the next serialization.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The tag existing files use for a full link of this relationship.
				return "commentReferencesSubjects";
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The reference tag, checked before the derived-class table.
				return "commentReferencesSubjectsMoniker";
			}
		}
		/// <summary>
		/// The xml attribute name for serializing the Moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The moniker value is the "comment->subject" name from CalculateQualifiedName,
				// used without Guid parsing.
				return "name";
			}
		}
		#endregion
		#region ElementLink Read
		/// <summary>
		/// Deserialization implementation for ElementLink instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">Reader to use for xml.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The virtual ReadPropertiesFromAttributes call lets any override run. The final Skip
			// runs on every path.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read properties serialized as XML attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read nested XML elements, which include at least the instance of target role-player.
			if (!serializationContext.Result.Failed)
			{
				// Without children there is no Subject moniker, and the link is reported as
				// dangling.
				if (!reader.IsEmptyElement)
				{
					// The attributes had to be read before the reader leaves the start tag here.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The private static version below is always the one used.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						// Elements left after ReadElements are unknown and skipped, so the loop
						// advances.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CommentReferencesSubjects");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (a moniker) of a CommentReferencesSubjects link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Comment is the source role player, and the child moniker names the ModelType for the
			// Subject role. Elements before the first accepted moniker are reported and skipped.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Moniker otherRolePlayerMoniker = null;
			DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelType.DomainClassId);
			Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelType!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Comment provides the context of the moniker key.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((CommentReferencesSubjects)element).Comment, CommentReferencesSubjects.DomainClassId, element.Partition);
				if (otherRolePlayerMoniker != null)
				{
					// Stores the Subject moniker, to be resolved later.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, CommentReferencesSubjects.SubjectDomainRoleId, otherRolePlayerMoniker);
					// Leaves the reader after the moniker element.
					SerializationUtilities.Skip(reader);
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when no moniker matched before the loop stopped.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CommentReferencesSubjects");
			}
		}
		/// <summary>
		/// Try to create an element link instance of CommentReferencesSubjects (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Matches this class's tag and the tags of concrete subclasses.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from CommentReferencesSubjects with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Subclass tags only. A non-ElementLink result becomes null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
		/// <summary>
		/// Null on failure, at end of input, on a non-element node or for an unknown tag.
		/// Comparison uses the current culture.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool includeThisClass)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (includeThisClass && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built on the first tag that is not this class's own.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's serializer must be a CommentReferencesSubjectsSerializer,
						// or ser is null.
						CommentReferencesSubjectsSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as CommentReferencesSubjectsSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of CommentReferencesSubjects from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null when the element has no "Id".
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is replaced by a new Guid and reported.
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// Created without role players; Subject is set later by moniker.
				return new CommentReferencesSubjects(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			// Null after an invalid Id has been reported.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// The current-culture comparer matches InternalTryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(CommentReferencesSubjects.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for CommentReferencesSubjects!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// A duplicate tag throws ArgumentException from Add without the
								// debug assertion.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker Read
		/// <summary>
		/// Create a moniker for the current node if it is a CommentReferencesSubjects moniker (or one of a derived class), otherwise return null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader with node at element to examine for moniker creation.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		/// <returns>A valid Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				// Compared against MonikerTagName.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo elementClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// A subclass's serializer must be a CommentReferencesSubjectsSerializer,
						// or ser is null.
						CommentReferencesSubjectsSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as CommentReferencesSubjectsSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create a moniker for the current node from its name attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty name is reported, and no moniker is created.
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			// The name is used verbatim and must equal CalculateQualifiedName's output exactly.
			Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, CommentReferencesSubjects.DomainClassId, partition.Store), partition.Store);
			// The position is kept so an unresolved name can be reported where it appeared.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// Abstract descendants stay in, because only moniker tags are mapped here.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(CommentReferencesSubjects.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for CommentReferencesSubjects!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// A duplicate moniker tag throws ArgumentException here in builds
							// without the assertion.
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (named by its role players) of a CommentReferencesSubjects link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			// The "name" attribute gets the "comment->subject" string from CalculateQualifiedName
			// below.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the CommentReferencesSubjects link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// All attributes come before the first child, then extensions, the Subject moniker and
			// other children, in the order Read expects.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) throws ArgumentException unless all four parts are defined.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target role-player as a moniker.
			if (!serializationContext.Result.Failed)
			{
				CommentReferencesSubjects instance = element as CommentReferencesSubjects;
				Debug.Assert(instance != null, "Expecting an instance of CommentReferencesSubjects!");
				// The Subject is written as the moniker, with Comment as the source role player.
				ModelType targetElement = instance.Subject;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.WriteMoniker(serializationContext, targetElement, writer, instance.Comment, this);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Closes the element on every path.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (named by its role players) of a CommentReferencesSubjects link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Both Comment and Subject must be set, because each is dereferenced below.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			CommentReferencesSubjects instance = element as CommentReferencesSubjects;
			Debug.Assert(instance != null, "Expecting an instance of CommentReferencesSubjects!");
			// The link is written in short form, without its Id: it is named by its role players.
			DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(instance.Comment.GetDomainClass().Id);
			DomainClassXmlSerializer targetSerializer = directory.GetSerializer(instance.Subject.GetDomainClass().Id);
			// For example, names "Note1" and "Order" from the two serializers give "Note1->Order".
			return string.Format(CultureInfo.CurrentCulture, "{0}->{1}", sourceSerializer.CalculateQualifiedName(directory, instance.Comment), targetSerializer.CalculateQualifiedName(directory, instance.Subject));
		}
		/// <summary>
		/// Get the moniker qualifier location (links are monikerized by Id: none).
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate qualifer for.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The empty qualifier means a target of this class is never shortened by
			// SerializeReference.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			return string.Empty;
		}
		/// <summary>
		/// Resolve a MonikerReference found as a value of a property.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="domainClassId">Expected class of resolved element.</param>
		/// <param name="monikerString">Moniker matching a ModelElement instance.</param>
		/// <param name="store">Store containing Moniker.</param>
		/// <returns>A moniker that qualifies the reference.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			// The source is expected to be a Comment. A name that is not fully qualified is
			// prefixed with the comment's qualifier and "/", and an empty qualifier gives a
			// leading "/".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Comment, "Expecting an instance of Comment!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, CommentReferencesSubjects.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), CommentReferencesSubjects.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}
		/// <summary>
		/// Serialize a MonikerReference for the provided target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Element serializing the moniker.</param>
		/// <param name="targetElement">Target element for qualified name.</param>
		/// <returns>A relative moniker name based on the target model element and the context model element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Shortens the target's name only when a non-empty target qualifier equals the
			// comment's. It is kept long if the remainder would be fully qualified, so
			// MonikerizeReference rebuilds the same key.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Comment, "Expecting an instance of Comment!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is ModelType, "Expecting an instance of ModelType!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The Substring below depends on this prefix.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
				}
			}
			return qualifiedName;
		}
		/// <summary>
		/// Whether this domain class serializer serializes the "Id" attribute.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Should the serializer use the full form for instances of this class.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// False, matching monikers named by the role players rather than by Id.
				return false;
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
