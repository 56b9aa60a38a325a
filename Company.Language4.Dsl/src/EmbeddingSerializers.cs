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
	#region ClassHasAttributesSerializer
	/// <summary>
	/// Serializer ClassHasAttributesSerializer for DomainRelationship ClassHasAttributes.
	/// </summary>
	public class ClassHasAttributesSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Lazily built map from the XML tag of each concrete descendant of ClassHasAttributes to
		/// its class info. It lets a tag other than "classHasAttributes" still be turned into a
		/// link instance. Keys compare with the current culture, the same way string.Compare checks
		/// this class's own tag. It is built on the first tag that does not match and kept until
		/// Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same kind of map, keyed by MonikerTagName instead of XmlTagName. It is built separately
		/// because, unlike derivedClasses, it also holds abstract descendants.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// ClassHasAttributesSerializer Constructor
		/// </summary>
		public ClassHasAttributesSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Both tables come from the serializer directory and domain directory of one
			// serialization. Nulling them makes the next TryCreate call rebuild them against
			// whatever directories are in use then.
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
				return "classHasAttributes";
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
				return "classHasAttributesMoniker";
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
			// The reader must be on this link's start tag, because attributes are read from it
			// first. The unconditional Skip at the end leaves the reader past this element even
			// when reading failed or stopped early.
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
				// An empty element has no room for the embedded ModelAttribute. The link cannot
				// get its target, so it is reported as dangling instead of read.
				if (!reader.IsEmptyElement)
				{
					// The children are read in a fixed order: extensions first, then the target
					// role player, then any remaining elements. Write emits them in the same
					// order.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// This consumes exactly one ModelAttribute element, plus any unrecognized
					// siblings before it. The loop below starts at the element after it.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// ReadElements returns when it meets a child it does not know. The loop ends
					// on failure, at end of input, or on a non-element node such as the closing
					// tag.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Without this skip the reader would stay on the same unknown element
							// and the loop would never end.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasAttributes");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (the embedded ModelAttribute) of a ClassHasAttributes link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Stays null if no child ever produces a ModelAttribute, which triggers the dangling
			// report below.
			ModelAttribute targetRolePlayer = null;
			// Instances are created through the serializer of the base class ModelAttribute.
			// Reading the content then switches to the serializer of the created instance's actual
			// class.
			DomainClassXmlSerializer targetRoleSerializer = serializationContext.Directory.GetSerializer(ModelAttribute.DomainClassId);
			Debug.Assert(targetRoleSerializer != null, "Cannot find serializer for ModelAttribute!");
			// Children before the target that create no ModelAttribute are reported and skipped
			// one at a time. The first one that does create one ends the loop.
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				targetRolePlayer = targetRoleSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ModelAttribute;
				if (targetRolePlayer != null)
				{
					// Attaches the new ModelAttribute as this link's Attribute role player. The
					// link was created with no role assignments, so this is where its target is
					// set. The role is set before the attribute's own content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ClassHasAttributes.AttributeDomainRoleId, targetRolePlayer);
					// Looked up by the created instance's own class, which can be a subclass of
					// ModelAttribute with a serializer of its own.
					DomainClassXmlSerializer targetRoleInstanceSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(targetRoleInstanceSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					targetRoleInstanceSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only one target is read. Later children are left to the loop in Read.
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached when the loop stopped on failure or at end of input before any match,
			// so a failed read is additionally reported as dangling.
			if (targetRolePlayer == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasAttributes");
			}
		}
		/// <summary>
		/// Try to create an element link instance of ClassHasAttributes (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// With true, the exact tag "classHasAttributes" is accepted as well as the tags of
			// derived classes.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from ClassHasAttributes with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// With false, the check against this class's own tag is skipped and only the
			// derived-class table is consulted.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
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
			// Nothing is created, and null is returned, when the context has already failed, the
			// input is exhausted, or the reader is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (includeThisClass && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built on first need rather than in the constructor, because it needs the
					// partition's DomainDataDirectory and the context's serializer directory.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					// An unknown tag yields null, with no message from this method.
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The derived class's own serializer creates the instance, so the link
						// gets the derived class rather than ClassHasAttributes. CreateInstance is
						// virtual, so that serializer's override runs.
						ClassHasAttributesSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ClassHasAttributesSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of ClassHasAttributes from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing or empty Id does not fail. A fresh Guid is generated and MissingId is
			// reported, so the link still loads, with a new identity.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Any spelling the Guid constructor accepts is taken, for example with braces
					// or without hyphens. Parse failures land in the catch blocks, which report
					// the raw string and return null instead of throwing.
					id = new Guid(idStr);
				}
				// Only the Id is set here, and no role players. The target is assigned later by
				// ReadTargetRolePlayer, and other properties by ReadPropertiesFromAttributes in
				// Read.
				return new ClassHasAttributes(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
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
			// Null here means the Id was present but could not be parsed; the failure has already
			// been reported.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Runs at most once between Resets, because the caller checks for null first. The
			// assert catches a second build over a filled table.
			Debug.Assert(derivedClasses == null);
			// The comparer must agree with the culture-sensitive string.Compare used for this
			// class's own tag, so both kinds of match treat tag text alike.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ClassHasAttributes.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ClassHasAttributes!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						// Abstract descendants never reach this point. Descendants with no
						// registered serializer, or whose serializer has an empty tag, are also
						// left out, so their tags are treated as unknown.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants with the same tag would make Add throw
								// ArgumentException. The assert flags it first in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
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
		/// Create a moniker for the current node if it is a ClassHasAttributes moniker (or one of a derived class), otherwise return null.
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
			// Returns null with no message when the context has failed, at end of input, on a
			// non-element node, or on a tag that is neither this class's moniker tag nor a derived
			// one.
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
					// Built lazily like derivedClasses, but from moniker tags.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo elementClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						ClassHasAttributesSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ClassHasAttributesSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						// Dispatches to the derived class's serializer, so the moniker key carries
						// that class's id.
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
			// A null or empty value is reported as MissingMoniker and yields null. Unlike
			// CreateInstance, no Guid is made up, since a moniker has to name an existing link.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing and reformatting normalizes the text, so every accepted spelling of one
				// Guid gives the same key. For example, "{0000000A-000B-000C-000D-00000000000E}"
				// and "0000000A000B000C000D00000000000E" both become
				// "0000000a-000b-000c-000d-00000000000e". That is the same "D" form that Write and
				// CalculateQualifiedName produce.
				Guid id = new Guid(attributeValue);
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalized Id, the relationship the moniker was found
				// under, and ClassHasAttributes as the class it must resolve to.
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, ClassHasAttributes.DomainClassId, partition.Store), partition.Store);
				// Location, line and column travel with the moniker so that a later resolution
				// message can point at this place in the file.
				moniker.Location = serializationContext.Location;
				// Line and column stay unset when the reader does not implement IXmlLineInfo.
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
				// Text that is not a Guid is reported with its raw value, and no moniker is
				// returned.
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
			// Unlike the instance table, abstract descendants are included here. A moniker only
			// refers to an existing link and never constructs one.
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ClassHasAttributes.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ClassHasAttributes!");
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
							// Duplicate moniker tags would make Add throw. The assert reports it
							// first in debug builds.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a ClassHasAttributes link.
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
			// The moniker is the link's Id in "D" form, written as <classHasAttributesMoniker
			// Id="..."/>, which CreateMonikerInstance can parse back.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			// Written through the serialization helper; the matching read in CreateMonikerInstance
			// also goes through the helper.
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the ClassHasAttributes link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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
			// When settings are null or carry no namespace, the element is written without one and
			// takes whatever default namespace is in scope.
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
			// The Id is always written, since SerializesId is true, in "D" form such as
			// "0000000a-000b-000c-000d-00000000000e". CreateInstance parses it back, so the link
			// keeps its identity across a save and load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when root settings are given.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the embedded target role-player in full.
			if (!serializationContext.Result.Failed)
			{
				// Child order must match Read: extensions, then the target role player, then other
				// elements. Read expects the target before ReadElements runs.
				ClassHasAttributes instance = element as ClassHasAttributes;
				Debug.Assert(instance != null, "Expecting an instance of ClassHasAttributes!");
				// The link's Attribute must already be set; GetDomainClass is called on it
				// directly.
				ModelAttribute targetElement = instance.Attribute;
				// Written with the serializer of the target's actual class, so a subclass of
				// ModelAttribute keeps its own tag and content.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.Write(serializationContext, targetElement, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// The end tag is written even after a failure, so the start tag opened above is always
			// closed.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a ClassHasAttributes link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ClassHasAttributes instance = element as ClassHasAttributes;
			Debug.Assert(instance != null, "Expecting an instance of ClassHasAttributes!");
			// Links are named by their Id alone, with no containing path, which matches the empty
			// qualifier below. For example, "0000000a-000b-000c-000d-00000000000e".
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
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// Always empty, because the link's qualified name is its bare Id and needs no prefix.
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
			// A fully qualified string is used as it is. Any other string is relative to the
			// source element and gets the source's qualifier in front.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, ClassHasAttributes.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// For example, source qualifier "Root" and moniker "Attr" give "Root/Attr". An
				// empty qualifier gives "/Attr".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), ClassHasAttributes.DomainClassId, domainClassId, store);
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
			Debug.Assert(targetElement is ModelAttribute, "Expecting an instance of ModelAttribute!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// With an empty target qualifier, the full qualified name is returned unchanged.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// This is the inverse of MonikerizeReference: when source and target share a
					// qualifier, the prefix and its slash are dropped. For example, "Root/Attr"
					// with qualifier "Root" (length 4) becomes Substring(5), "Attr".
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// The short form is used only when it is not itself fully qualified. Otherwise
					// MonikerizeReference would take it as it is, without restoring the prefix.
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
				// Links carry an Id attribute, which Write emits and CreateInstance reads back.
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
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region ClassHasOperationsSerializer
	/// <summary>
	/// Serializer ClassHasOperationsSerializer for DomainRelationship ClassHasOperations.
	/// </summary>
	public class ClassHasOperationsSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Maps the tag of each concrete descendant of ClassHasOperations to its class info, using
		/// culture-sensitive keys. It is built on first need and dropped by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tags of descendants, including abstract ones, for TryCreateMonikerInstance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// ClassHasOperationsSerializer Constructor
		/// </summary>
		public ClassHasOperationsSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Clearing the tables forces a rebuild against the directories of the next
			// serialization.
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
				return "classHasOperations";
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
				return "classHasOperationsMoniker";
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
				// Without child elements the embedded ClassOperation is missing, so the link is
				// reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// Order matters: extensions, then the target ClassOperation, then remaining
					// elements, the same order Write uses.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Reads one ClassOperation and skips any unrecognized elements before it.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Stops on failure, at end of input, or at the first non-element node such as
					// the closing tag.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unknown element is what lets the loop make progress;
							// without it the loop would not end.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasOperations");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (the embedded ClassOperation) of a ClassHasOperations link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Remains null unless some child creates a ClassOperation, which decides whether the
			// dangling report below is issued.
			ClassOperation targetRolePlayer = null;
			// The base ClassOperation serializer recognizes the tag. Content is then read by the
			// serializer of the instance's actual class.
			DomainClassXmlSerializer targetRoleSerializer = serializationContext.Directory.GetSerializer(ClassOperation.DomainClassId);
			Debug.Assert(targetRoleSerializer != null, "Cannot find serializer for ClassOperation!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				targetRolePlayer = targetRoleSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassOperation;
				if (targetRolePlayer != null)
				{
					// Sets the link's Operation role. The link was created without role players.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ClassHasOperations.OperationDomainRoleId, targetRolePlayer);
					// Chosen by the runtime class, so a subclass of ClassOperation is read by its
					// own serializer.
					DomainClassXmlSerializer targetRoleInstanceSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(targetRoleInstanceSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					targetRoleInstanceSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Exactly one target per link; the rest of the children are left to Read.
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also hit when the loop stopped on failure or at end of input before any
			// ClassOperation was created.
			if (targetRolePlayer == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasOperations");
			}
		}
		/// <summary>
		/// Try to create an element link instance of ClassHasOperations (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Accepts the tag "classHasOperations" itself as well as the tags of derived classes.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from ClassHasOperations with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Skips the own-tag check, so only the derived-class table can produce an instance.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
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
					// Built here because the table needs the partition's DomainDataDirectory.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// Creation goes through the derived serializer's CreateInstance, so the
						// link has the derived class.
						ClassHasOperationsSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ClassHasOperationsSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of ClassHasOperations from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing or empty Id gets a generated Guid and a MissingId message, so the link
			// still loads.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Accepts any format the Guid constructor parses. A failure is reported with
					// the raw text and returns null.
					id = new Guid(idStr);
				}
				// No role players and no other properties yet: the target is set in
				// ReadTargetRolePlayer, and properties in Read.
				return new ClassHasOperations(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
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
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The caller builds this only when it is null; the assert guards against a second
			// build.
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ClassHasOperations.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ClassHasOperations!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						// Only non-abstract descendants with a serializer and a non-empty tag get
						// an entry.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// A repeated tag would make Add throw ArgumentException; the
								// assert catches it earlier in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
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
		/// Create a moniker for the current node if it is a ClassHasOperations moniker (or one of a derived class), otherwise return null.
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
						ClassHasOperationsSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ClassHasOperationsSerializer;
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
			// An empty value yields MissingMoniker and null; unlike CreateInstance, no Id is
			// invented.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// The round trip through Guid gives one key for every accepted spelling of the
				// same Id, for example with or without braces or in upper case.
				Guid id = new Guid(attributeValue);
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, ClassHasOperations.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader supplies IXmlLineInfo.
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
			// Includes abstract descendants, since building a moniker never instantiates the
			// class.
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ClassHasOperations.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ClassHasOperations!");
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
							// A duplicate moniker tag would make Add throw; the assert warns first
							// in debug builds.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a ClassHasOperations link.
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
			// The link's Id in "D" form, as CreateMonikerInstance expects it.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the ClassHasOperations link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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
			// Without a namespace from the settings, the element takes the default namespace in
			// scope.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// ToString(4) requires all four version components to be defined and throws
			// ArgumentException otherwise.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written and parsed back by CreateInstance, so the link keeps its
			// identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the embedded target role-player in full.
			if (!serializationContext.Result.Failed)
			{
				// Children are written in the order Read expects: extensions, the target
				// ClassOperation, then other elements.
				ClassHasOperations instance = element as ClassHasOperations;
				Debug.Assert(instance != null, "Expecting an instance of ClassHasOperations!");
				// The Operation role must be set; it is dereferenced without a check.
				ClassOperation targetElement = instance.Operation;
				// The serializer of the target's runtime class, so a subclass keeps its own tag.
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.Write(serializationContext, targetElement, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Closed unconditionally, so the XML stays well formed after a failure.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a ClassHasOperations link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ClassHasOperations instance = element as ClassHasOperations;
			Debug.Assert(instance != null, "Expecting an instance of ClassHasOperations!");
			// The bare Id is the whole qualified name; GetMonikerQualifier accordingly returns
			// empty.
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
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// Empty, since links are named by Id alone.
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
			// A fully qualified moniker is kept as it is; a relative one is prefixed with the
			// source's qualifier and "/".
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, ClassHasOperations.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// For example, qualifier "Root" and moniker "Op" give "Root/Op".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), ClassHasOperations.DomainClassId, domainClassId, store);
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
			Debug.Assert(targetElement is ClassOperation, "Expecting an instance of ClassOperation!");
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
					// The qualified name must start with the shared qualifier and a slash before
					// that prefix is cut off.
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					// For example, "Root/Op" with qualifier "Root" (4 characters) becomes
					// Substring(5), "Op".
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// Only a relative remainder is used, so MonikerizeReference can add the prefix
					// back.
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
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region InterfaceHasOperationSerializer
	/// <summary>
	/// Serializer InterfaceHasOperationSerializer for DomainRelationship InterfaceHasOperation.
	/// </summary>
	public class InterfaceHasOperationSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Maps the tags of concrete descendants of InterfaceHasOperation to their class info, with
		/// culture-sensitive keys. It is lazily built and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// InterfaceHasOperationSerializer Constructor
		/// </summary>
		public InterfaceHasOperationSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Clearing the tables makes the next lookup rebuild them from that serialization's
			// directories.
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
				return "interfaceHasOperation";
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
				return "interfaceHasOperationMoniker";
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
				// An empty element cannot hold the embedded InterfaceOperation, so the link is
				// reported as dangling.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Reads the target after the extensions and before the other elements,
					// mirroring the order in Write.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Required for progress: ReadElements stopped on this element, and it
							// has to be consumed before the loop continues.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceHasOperation");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (the embedded InterfaceOperation) of a InterfaceHasOperation link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			InterfaceOperation targetRolePlayer = null;
			DomainClassXmlSerializer targetRoleSerializer = serializationContext.Directory.GetSerializer(InterfaceOperation.DomainClassId);
			Debug.Assert(targetRoleSerializer != null, "Cannot find serializer for InterfaceOperation!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Elements the InterfaceOperation serializer cannot create from are reported and
				// skipped until one succeeds.
				targetRolePlayer = targetRoleSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as InterfaceOperation;
				if (targetRolePlayer != null)
				{
					// Sets the link's Operation role on a link that was created without role
					// players.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, InterfaceHasOperation.OperationDomainRoleId, targetRolePlayer);
					// Chosen by the created instance's runtime class rather than
					// InterfaceOperation itself.
					DomainClassXmlSerializer targetRoleInstanceSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(targetRoleInstanceSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					targetRoleInstanceSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only the first InterfaceOperation becomes the target.
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Covers both no matching child and a loop cut short by failure or end of input.
			if (targetRolePlayer == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceHasOperation");
			}
		}
		/// <summary>
		/// Try to create an element link instance of InterfaceHasOperation (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from InterfaceHasOperation with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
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
					// The derived-tag table is built on first use from the partition's
					// DomainDataDirectory.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The derived serializer creates the link, so its concrete class matches
						// the tag.
						InterfaceHasOperationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as InterfaceHasOperationSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of InterfaceHasOperation from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing Id is replaced by a new Guid with a MissingId message. A malformed Id is
			// reported and yields null.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// Created with only its Id. The target is attached in ReadTargetRolePlayer.
				return new InterfaceHasOperation(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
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
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(InterfaceHasOperation.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for InterfaceHasOperation!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						// Abstract descendants, those without a serializer, and those with an
						// empty tag get no entry, so their tags are treated as unknown.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add would throw ArgumentException on a duplicate tag; the assert
								// flags it first in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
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
		/// Create a moniker for the current node if it is a InterfaceHasOperation moniker (or one of a derived class), otherwise return null.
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
						InterfaceHasOperationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as InterfaceHasOperationSerializer;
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
			// An empty moniker Id is reported and gives null, with no made-up Guid.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Normalizing to "D" form makes differently written copies of the same Guid
				// produce equal keys.
				Guid id = new Guid(attributeValue);
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, InterfaceHasOperation.DomainClassId, partition.Store), partition.Store);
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
			// Abstract descendants are kept, because only a moniker, not an instance, is made from
			// these tags.
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(InterfaceHasOperation.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for InterfaceHasOperation!");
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
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a InterfaceHasOperation link.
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
			// The moniker is the link's Id in "D" form, parsable by CreateMonikerInstance.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the InterfaceHasOperation link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Requires a four-component version; ToString(4) throws ArgumentException otherwise.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written, so CreateInstance restores the same identity on load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the embedded target role-player in full.
			if (!serializationContext.Result.Failed)
			{
				InterfaceHasOperation instance = element as InterfaceHasOperation;
				Debug.Assert(instance != null, "Expecting an instance of InterfaceHasOperation!");
				// The Operation role must already be set; it is used without a null check.
				InterfaceOperation targetElement = instance.Operation;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.Write(serializationContext, targetElement, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Written even after a failure, so the element is always closed.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a InterfaceHasOperation link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			InterfaceHasOperation instance = element as InterfaceHasOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceHasOperation!");
			// Named by the bare Id, with no path, consistent with the empty qualifier.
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
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// Links have no qualifier because their name is the bare Id.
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
				key = new MonikerKey(monikerString, InterfaceHasOperation.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// For example, qualifier "Root" and moniker "Op" give "Root/Op"; an empty
				// qualifier gives "/Op".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), InterfaceHasOperation.DomainClassId, domainClassId, store);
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
			Debug.Assert(targetElement is InterfaceOperation, "Expecting an instance of InterfaceOperation!");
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
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					// For example, "Root/Op" with the shared qualifier "Root" gives Substring(5),
					// "Op".
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// A remainder that is itself fully qualified is not used, since
					// MonikerizeReference would not re-add the prefix to it.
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
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region ModelRootHasCommentsSerializer
	/// <summary>
	/// Serializer ModelRootHasCommentsSerializer for DomainRelationship ModelRootHasComments.
	/// </summary>
	public class ModelRootHasCommentsSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Maps the tags of concrete descendants of ModelRootHasComments to their class info, with
		/// culture-sensitive keys. It is built lazily and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// ModelRootHasCommentsSerializer Constructor
		/// </summary>
		public ModelRootHasCommentsSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// Dropping the tables makes the next use rebuild them for the directories then in use.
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
				return "modelRootHasComments";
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
				return "modelRootHasCommentsMoniker";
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
				// With no children there is no embedded Comment, so the link is reported as
				// dangling.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The Comment target is read after extensions and before other elements,
					// matching Write.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Consumes the unknown element so the next pass of the loop sees a new
							// node.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelRootHasComments");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (the embedded Comment) of a ModelRootHasComments link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Comment targetRolePlayer = null;
			DomainClassXmlSerializer targetRoleSerializer = serializationContext.Directory.GetSerializer(Comment.DomainClassId);
			Debug.Assert(targetRoleSerializer != null, "Cannot find serializer for Comment!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Children that do not yield a Comment are reported and skipped until one does.
				targetRolePlayer = targetRoleSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Comment;
				if (targetRolePlayer != null)
				{
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ModelRootHasComments.CommentDomainRoleId, targetRolePlayer);
					// The runtime class picks the serializer, so a subclass of Comment reads its
					// own content.
					DomainClassXmlSerializer targetRoleInstanceSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(targetRoleInstanceSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					targetRoleInstanceSerializer.Read(serializationContext, targetRolePlayer, reader);
					// One Comment per link; the remaining children go back to Read.
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Reached when no Comment was created, including after a failure or at end of input.
			if (targetRolePlayer == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelRootHasComments");
			}
		}
		/// <summary>
		/// Try to create an element link instance of ModelRootHasComments (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from ModelRootHasComments with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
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
					// Built on the first tag that is not "modelRootHasComments", from the
					// partition's domain directory.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The derived serializer's CreateInstance gives the link the class named
						// by the tag.
						ModelRootHasCommentsSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ModelRootHasCommentsSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of ModelRootHasComments from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Missing Id: a generated Guid and a MissingId message. Malformed Id:
			// InvalidPropertyValue and null.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// No role players yet; the Comment is attached in ReadTargetRolePlayer.
				return new ModelRootHasComments(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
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
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ModelRootHasComments.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ModelRootHasComments!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						// Only concrete descendants with a serializer and a non-empty tag are
						// added.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// A duplicate tag would make Add throw; the assert catches it
								// earlier in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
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
		/// Create a moniker for the current node if it is a ModelRootHasComments moniker (or one of a derived class), otherwise return null.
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
						ModelRootHasCommentsSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ModelRootHasCommentsSerializer;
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
			// Null or empty yields MissingMoniker and null; no Id is invented for a reference.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing, then formatting as "D", gives one key for every accepted spelling of
				// the same Guid.
				Guid id = new Guid(attributeValue);
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, ModelRootHasComments.DomainClassId, partition.Store), partition.Store);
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
			// Includes abstract descendants, since no instance is created from a moniker tag.
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ModelRootHasComments.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ModelRootHasComments!");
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
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a ModelRootHasComments link.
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
			// The link's Id in "D" form, as read back by CreateMonikerInstance.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the ModelRootHasComments link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// A version with fewer than four defined components makes ToString(4) throw
			// ArgumentException.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written so the link keeps its identity through a save and load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the embedded target role-player in full.
			if (!serializationContext.Result.Failed)
			{
				ModelRootHasComments instance = element as ModelRootHasComments;
				Debug.Assert(instance != null, "Expecting an instance of ModelRootHasComments!");
				// The Comment role must be set; it is dereferenced directly.
				Comment targetElement = instance.Comment;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.Write(serializationContext, targetElement, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// The end tag is written regardless of failure, keeping the output well formed.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a ModelRootHasComments link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ModelRootHasComments instance = element as ModelRootHasComments;
			Debug.Assert(instance != null, "Expecting an instance of ModelRootHasComments!");
			// The qualified name is the bare Id, so the qualifier below is empty.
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
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// Empty: a link's name needs no containing path.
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
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelRoot, "Expecting an instance of ModelRoot!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, ModelRootHasComments.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// For example, qualifier "Root" and moniker "Note" give "Root/Note".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), ModelRootHasComments.DomainClassId, domainClassId, store);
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
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelRoot, "Expecting an instance of ModelRoot!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is Comment, "Expecting an instance of Comment!");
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
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					// For example, "Root/Note" with the shared qualifier "Root" (4 characters)
					// becomes Substring(5), "Note".
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// The shortened form is used only if it is relative, so that
					// MonikerizeReference restores the prefix.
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
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region ModelRootHasTypesSerializer
	/// <summary>
	/// Serializer ModelRootHasTypesSerializer for DomainRelationship ModelRootHasTypes.
	/// </summary>
	public class ModelRootHasTypesSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Maps the tags of concrete descendants of ModelRootHasTypes to their class info, with
		/// culture-sensitive keys. It is lazily built and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// ModelRootHasTypesSerializer Constructor
		/// </summary>
		public ModelRootHasTypesSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			// The tables are rebuilt on next use against that serialization's directories.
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
				return "modelRootHasTypes";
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
				return "modelRootHasTypesMoniker";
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
				// An empty element cannot contain the embedded ModelType, so the link is reported
				// as dangling.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The target is read between the extensions and the other elements, matching
					// Write.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Encountered one unknown XML element, skip it and keep reading.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Without consuming this unknown element the loop would stop making
							// progress.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelRootHasTypes");
				}
			}
			// Advance the reader to the next element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserialize the target role player (the embedded ModelType) of a ModelRootHasTypes link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		private static void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			ModelType targetRolePlayer = null;
			DomainClassXmlSerializer targetRoleSerializer = serializationContext.Directory.GetSerializer(ModelType.DomainClassId);
			Debug.Assert(targetRoleSerializer != null, "Cannot find serializer for ModelType!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Children that produce no ModelType are reported and skipped until one does.
				targetRolePlayer = targetRoleSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ModelType;
				if (targetRolePlayer != null)
				{
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ModelRootHasTypes.TypeDomainRoleId, targetRolePlayer);
					// Picked by the runtime class, so ModelType subclasses are read by their own
					// serializers.
					DomainClassXmlSerializer targetRoleInstanceSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(targetRoleInstanceSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					targetRoleInstanceSerializer.Read(serializationContext, targetRolePlayer, reader);
					// The first ModelType becomes the sole target.
					break;
				}
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Also reached after a failure or at end of input with no ModelType created.
			if (targetRolePlayer == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelRootHasTypes");
			}
		}
		/// <summary>
		/// Try to create an element link instance of ModelRootHasTypes (or of a derived class) with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true);
		}
		/// <summary>
		/// Try to create an element link instance of a class derived from ModelRootHasTypes with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false) as ElementLink;
		}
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
					// Built on first need, because it depends on the partition's
					// DomainDataDirectory.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
					{
						// The derived serializer creates the link, so its class matches the
						// derived tag.
						ModelRootHasTypesSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ModelRootHasTypesSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
						element = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of ModelRootHasTypes from the Id of the current xml element; role players are set later.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>The new element link, null if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing Id gets a generated Guid and a MissingId message. An unparsable one is
			// reported and yields null.
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (string.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				// Created with its Id only; the ModelType target is attached in
				// ReadTargetRolePlayer.
				return new ModelRootHasTypes(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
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
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ModelRootHasTypes.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ModelRootHasTypes!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// we don't ever want to serialize abstract classes, so skip them
					if (!derivedClassInfo.ImplementationClass.IsAbstract)
					{
						// Descendants without a serializer, or with an empty tag, are left out and
						// cannot be created from XML.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws on a duplicate tag; the assert flags it first in
								// debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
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
		/// Create a moniker for the current node if it is a ModelRootHasTypes moniker (or one of a derived class), otherwise return null.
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
						ModelRootHasTypesSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as ModelRootHasTypesSerializer;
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
			// An empty moniker Id is reported as missing and gives null, with no invented Guid.
			string attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Re-formatting as "D" maps each accepted spelling of one Guid to the same key
				// text.
				Guid id = new Guid(attributeValue);
				attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, ModelRootHasTypes.DomainClassId, partition.Store), partition.Store);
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
			// Abstract descendants stay in, since reading a moniker creates no instance.
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(ModelRootHasTypes.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ModelRootHasTypes!");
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
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Write a moniker (the Id) of a ModelRootHasTypes link.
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
			// The Id in "D" form, matching what CreateMonikerInstance parses.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serialize the ModelRootHasTypes link as xml (full form).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// ToString(4) needs all four version components defined and throws ArgumentException
			// otherwise.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written, so CreateInstance restores the same identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the embedded target role-player in full.
			if (!serializationContext.Result.Failed)
			{
				ModelRootHasTypes instance = element as ModelRootHasTypes;
				Debug.Assert(instance != null, "Expecting an instance of ModelRootHasTypes!");
				// The Type role must be set, as it is dereferenced without a check.
				ModelType targetElement = instance.Type;
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				targetSerializer.Write(serializationContext, targetElement, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Closed even after a failure, so every start tag gets its end tag.
			writer.WriteEndElement();
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name (the Id) of a ModelRootHasTypes link.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Element to calculate name for.</param>
		/// <returns>Qualified name string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ModelRootHasTypes instance = element as ModelRootHasTypes;
			Debug.Assert(instance != null, "Expecting an instance of ModelRootHasTypes!");
			// The bare Id is the qualified name, in line with the empty qualifier.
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
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// Empty because links are identified by Id alone.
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
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelRoot, "Expecting an instance of ModelRoot!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");
			MonikerKey key = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, ModelRootHasTypes.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// For example, qualifier "Root" and moniker "T1" give "Root/T1"; an empty
				// qualifier gives "/T1".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), ModelRootHasTypes.DomainClassId, domainClassId, store);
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
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is ModelRoot, "Expecting an instance of ModelRoot!");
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
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					// For example, "Root/T1" with the shared qualifier "Root" becomes
					// Substring(5), "T1".
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// The remainder is used only if it is relative, so that MonikerizeReference
					// can add the prefix back.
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
				return false;
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
