using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Company.Language4
{
	/// <summary>
	/// ModelAttribute serializer.
	/// </summary>
	public class ModelAttributeSerializer : ClassModelElementSerializer
	{
		/// <summary>
		/// Cache from XML tag name to each non-abstract descendant of ModelAttribute that has a
		/// serializer; null until first needed and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Cache from moniker tag name to each descendant of ModelAttribute whose serializer has a
		/// moniker tag; abstract descendants are included.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// ModelAttribute serializer.
		/// </summary>
		public ModelAttributeSerializer()
			: base()
		{
		}
		
		/// <summary>
		/// Reset the metadata for this class. To be called when 
		/// the type of this serializer instance is re-elected via overrides.
		/// </summary>
		public override void Reset()
		{
			// The caches hold tag names taken from other serializers, so they are dropped and
			// rebuilt when serializers are re-elected.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion
		#region Overrides from DomainClassXmlSerializer
		/// <summary>
		/// Xml tag name of ModelAttribute.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Tag names are part of the file format: TryCreateInstance matches them by exact
				// name, so changing one makes existing files unreadable.
				return "modelAttribute";
			}
		}
		
		/// <summary>
		/// Xml moniker tag name of ModelAttribute.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "modelAttributeMoniker";
			}
		}
		
		/// <summary>
		/// Xml name of Name domain property in monikers of ModelAttribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Moniker elements carry the referenced element's qualified name in this
				// attribute.
				return "name";
			}
		}
		#endregion
		#region Overrides from ClassModelElementSerializer
		/// <summary>
		/// Read the Xml representation of a model element corresponding to this class and all its
		/// embedded elements including child properties that are defined in this Xml served by this serializer. 
		/// Initialize the passed in model element accordingly.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="element">Element in the semantic model to be initialized.</param>
		/// <param name="reader">XmlReader containing the Xml representation to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Attributes are read while the reader is still on the start tag, before it moves to
			// the children.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// An empty element has no children and no end tag, so only attributes are read.
				if (!reader.IsEmptyElement)
				{
					// The reader moves from the start tag to the first child before extensions and
					// child elements are read.
					SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Stops at this element's end tag or at a node that is not an element, such as
					// CDATA.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) // Stop at end tag or unread node type e.g. CDATA or Entity
					{
						// ReadElements consumes the children it knows; if the reader is still on
						// an element afterwards, that child is unknown and is reported and skipped
						// so the following children can still be read.
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader); // Log an error message
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Whatever happened above, this moves the reader past this element's end tag; the
			// caller continues from the next sibling, so this must run even after a failure.
			SerializationUtilities.Skip(reader); // Skipping over the current node
		}

		/// <summary>
		/// Read properties from Xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="element">Element in the semantic model to be initialized.</param>
		/// <param name="reader">XmlReader containing the Xml representation to read from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class reads its own attributes first; each property below is read only
			// while the result has not failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			ModelAttribute modelAttributeInstance = element as ModelAttribute;
			System.Diagnostics.Debug.Assert(modelAttributeInstance != null, "Expecting an instance of ModelAttribute");
			
			// Type domain property
			if (!serializationContext.Result.Failed)
			{
				string typeAttribValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				// An absent attribute leaves the property at its current value; a value that
				// cannot be converted is reported as ignored and also leaves it unchanged.
				if (typeAttribValue != null)
				{
					string type;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, typeAttribValue, out type))
					{
						modelAttributeInstance.Type = type;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(string), typeAttribValue);							
					}
				}
			}
			// InitialValue domain property
			if (!serializationContext.Result.Failed)
			{
				string initialValueAttribValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "initialValue");
				if (initialValueAttribValue != null)
				{
					string initialValue;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, initialValueAttribValue, out initialValue))
					{
						modelAttributeInstance.InitialValue = initialValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "initialValue", typeof(string), initialValueAttribValue);							
					}
				}
			}
			// Multiplicity domain property
			if (!serializationContext.Result.Failed)
			{
				string multiplicityAttribValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "multiplicity");
				if (multiplicityAttribValue != null)
				{
					string multiplicity;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, multiplicityAttribValue, out multiplicity))
					{
						modelAttributeInstance.Multiplicity = multiplicity;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "multiplicity", typeof(string), multiplicityAttribValue);							
					}
				}
			}
		}

		/// <summary>
		/// If serialization of this element fails then return a new instance that denotes the error 
		/// so that users can record it in the log.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition in which the element to be placed.</param>
		/// <returns>Domain-specific modeling element instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			ModelElement newInstance = null;

			// Returns null once the result has failed, at end of input, or when the reader is not
			// on a start tag.
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// The local name is compared, so the tag's namespace prefix is not considered. An
				// exact match creates this class; any other tag is looked up among derived
				// classes.
				if (string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built on first need and kept until Reset, so the descendants are looked up
					// once per serializer.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// An unknown tag yields null without moving the reader; the caller decides
					// whether that is an error.
					if ((derivedClasses.TryGetValue(tagName, out derivedClass)) && (derivedClass != null))
					{
						// A derived class's serializer must derive from ModelAttributeSerializer
						// to be used here.
						ModelAttributeSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id) as ModelAttributeSerializer;
						System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// The derived serializer creates the instance, so the element gets the
						// class its tag names.
						newInstance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// If serialization of this element fails then return a new instance that denotes the error 
		/// so that users can record it in the log.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition in which the element to be placed.</param>
		/// <returns>Domain-specific modeling element instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idAttrib = reader.GetAttribute("Id");
			Guid id;
			ModelAttribute newInstance = null;
			// A missing or empty Id is not an error: a fresh Guid is used and a MissingId message
			// is logged. A malformed Id is caught below, logged as invalid, and leaves the result
			// null, so no element is created.
			try
			{
				if (string.IsNullOrEmpty(idAttrib)) // Id is not authored use a new guid
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idAttrib);
				}
				newInstance = new ModelAttribute(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException) 
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idAttrib);							
			}
			catch (FormatException) 
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idAttrib);							
			}
			catch (OverflowException) 
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idAttrib);							
			}
			return newInstance;
		}
		
		#region Private/helpers
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(derivedClasses == null);
			// Uses the same culture-sensitive comparison as the exact-match test in
			// TryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ModelAttribute.DomainClassId);
			System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type implementationClass = descendant.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags get no entry.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (derivedClassSerializer != null)
						{
							string xmlName = derivedClassSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(xmlName))
							{
								// Tag names must be unique among descendants; a duplicate fails
								// the assert in debug builds, and Dictionary.Add throws
								// ArgumentException in any build.
								System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlName));
								derivedClasses.Add(xmlName, descendant);
							}
						}
					}
				}
			}
		}
		#endregion
		#endregion
		#region Overrides from DomainClassXmlSerializer

		/// <summary>
		/// Handle <i>moniker</i> element that denotes a role player of 
		/// a <c>ModelElement</c> through a non-containment <c>DomainRelationship</c>.
		/// The serializer should create an instance when given the <paramref name="reader"/> is
		/// positioned on a matching start tag that is to be serialized by the serializer.
		/// Use <see cref="Moniker"/> and/or <see cref="SimpleMonikerResolver"/> to remember the monikerized ModelElement.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="reader">XmlReader to be read from.</param>
		/// <param name="sourceRolePlayer"><c>ModelElement</c> playing source role of the <c>DomainRelationship</c>.</param>
		/// <param name="relDomainClassId">Identifier of <c>DomainRelationshipInfo</c> via which <paramref name="sourceRolePlayer"/> is monikerized.</param>
		/// <param name="partition">Partition in which the relationship will be placed.</param>
		/// <returns>An instance of the target type of the defining attribute,
		/// or <see langword="null" /> if the passed element is not a match.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlName = reader.LocalName;
				if (string.Compare(xmlName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if ((derivedClassMonikers.TryGetValue(xmlName, out derivedClass)) && (derivedClass != null))
					{
						ModelAttributeSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id) as ModelAttributeSerializer;
						System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Create moniker instance. Use <see cref="Moniker"/> and/or <see cref="SimpleMonikerResolver"/> to remember 
		/// the monikerized ModelElement.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="reader">XmlReader to be read from.</param>
		/// <param name="sourceRolePlayer"><c>ModelElement</c> playing source role of the <c>DomainRelationship</c>.</param>
		/// <param name="relDomainClassId">Identifier of <c>DomainRelationshipInfo</c> via which <paramref name="sourceRolePlayer"/> is monikerized.</param>
		/// <param name="partition">Partition in which the relationship will be placed.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The name is read through the helper with sourceRolePlayer as the element; a missing
			// or empty name logs MissingMoniker and gives no moniker.
			string monikerAttribValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerAttribValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relSerializer = 
				serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// The moniker is built by the relationship's serializer from the name and the
			// ModelAttribute class id; it is resolved to an element only later.
			System.Diagnostics.Debug.Assert(relSerializer != null, string.Concat("Cannot find serializer for DomainRelationship with Id ", relDomainClassId, "!"));
			// named composite attribute
			Moniker result = relSerializer.MonikerizeReference(serializationContext,
				sourceRolePlayer,
				ModelAttribute.DomainClassId,
				monikerAttribValue,
				partition.Store);
			// The file, line and column are stored on the moniker so that a reference that fails
			// to resolve, which is found only after the whole file is read, can be reported at its
			// place in the file.
			result.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			// Line info is available only when the reader implements IXmlLineInfo; otherwise line
			// and column keep their defaults.
			if (lineInfo != null)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			}
			return result;
		}

		#region Private/helpers
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ModelAttribute.DomainClassId);
			System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				// Unlike the element table, abstract descendants are not filtered out here.
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (derivedClassSerializer != null)
					{
						string monikerName = derivedClassSerializer.MonikerTagName;
						// some classes may not have external monikers, so monikerName can be null in that case
						if (!string.IsNullOrEmpty(monikerName))
						{
							System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(monikerName));
							derivedClassMonikers.Add(monikerName, descendant);
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Write a moniker using the serializationContext to create a moniker for element.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");

			// The relationship serializer produces the reference text, written as
			// <modelAttributeMoniker name="..."/>; CreateMonikerInstance reads the same attribute
			// back.
			string name = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(name));
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, name);
			writer.WriteEndElement();
		}
		#endregion
		#region Write
		/// <summary>
		/// Create an Xml representation of the passed in model element corresponding to this class 
		/// and all its embedded elements and write it to the Xml document.
		/// Read properties through the passed in object.
		/// Note that we 
		/// may be asked to write just a subset of the element if serializationContext.ElementsToBeWritten
		/// is set by the calling serializer, and we check the satisfaction of this condition through this property.
		/// The responsibility of serializing such elements (dangling children of the method caller)
		/// is implicitly on the method (if caller is relationship serializer) when the child is 
		/// serialized as a source of a relationship.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="element">ModelAttribute instance to write out an Xml representation for.</param>
		/// <param name="writer">XmlWriter to write representation to.</param>
		/// <param name="rootElementSettings">Non-null instance only if called for writing root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Only the root element carries the schema namespace and the domain-model namespace
			// declarations.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The "D" format gives 32 hex digits in hyphenated groups of 8-4-4-4-12;
			// CreateInstance parses it back with new Guid, so saved files round-trip.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for the root element.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// After a failure the children are skipped, but the end tag is still written so the
			// writer stays balanced.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write properties of the Xml object qua attributes.
		/// </summary>
		/// <param name="serializationContext">Serialzation context.</param>
		/// <param name="element">ModelAttribute instance to write out an Xml representation for.</param>
		/// <param name="writer">XmlWriter to write representation to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			ModelAttribute modelAttributeInstance = element as ModelAttribute;
			System.Diagnostics.Debug.Assert(modelAttributeInstance != null, "Expecting an instance of ModelAttribute");
			string propertyValue;
			// Type domain property
			if (!serializationContext.Result.Failed)
			{
				propertyValue = modelAttributeInstance.Type;
				if (!serializationContext.Result.Failed)
				{
					// Null is never written; an empty string is written only when
					// WriteOptionalPropertiesWithDefaultValue is set. The same rule applies to
					// initialValue below.
					if (propertyValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || 0 != string.CompareOrdinal(propertyValue, string.Empty)))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", propertyValue);
					}
				}
			}
			// InitialValue domain property
			if (!serializationContext.Result.Failed)
			{
				propertyValue = modelAttributeInstance.InitialValue;
				if (!serializationContext.Result.Failed)
				{
					if (propertyValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || 0 != string.CompareOrdinal(propertyValue, string.Empty)))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "initialValue", propertyValue);
					}
				}
			}
			// Multiplicity domain property
			if (!serializationContext.Result.Failed)
			{
				propertyValue = modelAttributeInstance.Multiplicity;
				if (!serializationContext.Result.Failed)
				{
					// Multiplicity "1" is treated as the default and omitted unless
					// WriteOptionalPropertiesWithDefaultValue is set: "1" writes nothing, "0..*"
					// writes multiplicity="0..*". On reading, an absent attribute leaves the
					// property unset, so the omission relies on a new ModelAttribute defaulting to
					// "1".
					if (propertyValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || 0 != string.CompareOrdinal(propertyValue, "1")))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "multiplicity", propertyValue);
					}
				}
			}
		}
		#endregion
		
		#region Custom code
		#region Moniker helpers
		/// <summary>
		/// Calculates the full moniker string to uniquely refer to <i>element</i>.
		/// This method is called to generate a moniker to be passed as a choice value for a polymorphic-member.
		/// The element passed here should be one that would otherwise not need a moniker because
		/// the model relationship that it plays a role in is inherently forward resolvable. For example,
		/// containment relationships fall in this category; an element that has a container does not
		/// need to store a moniker to the container at runtime.
		/// </summary>
		/// <param name="directory">Serializer directory for deciding serializer based on element DomainClass.</param>
		/// <param name="element">ModelElement to calculate the qualified moniker for.</param>
		/// <returns>A moniker that may not be unique at the level of the model file, but is a minimally qualified name.
		/// </returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ModelAttribute modelAttribute = element as ModelAttribute;
			System.Diagnostics.Debug.Assert(modelAttribute != null, "Expecting an instance of ModelAttribute!");
			string simpleName = modelAttribute.Name;
			// If 'this' is fully qualified moniker, then we will return that same otherwise
			// we should take our full name from 'this.FindEmbeddingElement()'
			string namePrefix = null;
			// The prefix is the embedding element's own qualified name, computed by that element's
			// serializer, so names nest along the embedding chain.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(modelAttribute);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				namePrefix = embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			if (String.IsNullOrEmpty(namePrefix))
			{
				// Worked names for an attribute named "size": no embedding element or an empty
				// prefix gives "/size"; a fully qualified prefix P gives "P/size"; any other
				// prefix P gives "/P/size".
				return string.Format(/*NonCultureBecauseHandledSeparatelyByMonikerResolver*/CultureInfo.CurrentCulture, "/{0}", simpleName);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(namePrefix))
			{
				return string.Format(/*NonCultureBecauseHandledSeparatelyByMonikerResolver*/CultureInfo.CurrentCulture, "{0}/{1}", namePrefix, simpleName);
			}
			else
			{
				return string.Format(/*NonCultureBecauseHandledSeparatelyByMonikerResolver*/CultureInfo.CurrentCulture, "/{0}/{1}", namePrefix, simpleName);
			}
		}

		/// <summary>
		/// Gets the moniker qualifier appended to the unqualified moniker of <i>element</i>
		/// while calculating fully/partially qualified name of the element.
		/// If CalculateQualifiedName returns "/Root/Foo" then GetMonikerQualifier returns "Root".
		/// If CalculateQualifiedName returns "/Bar" then GetMonikerQualifier returns "".
		/// This method is called to generate a moniker to be passed as a choice value for a polymorphic-member.
		/// The element passed here should be one that would otherwise not need a moniker because
		/// the model relationship that it plays a role in is inherently forward resolvable. For example,
		/// containment relationships fall in this category; an element that has a container does not
		/// need to store a moniker to the container at runtime.
		/// </summary>
		/// <param name="directory">Serializer directory for deciding serializer based on element DomainClass.</param>
		/// <param name="element">ModelElement to calculate the moniker qualifier for.</param>
		/// <returns>The moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			ModelAttribute modelAttribute = element as ModelAttribute;
			System.Diagnostics.Debug.Assert(modelAttribute != null, "Expecting an instance of ModelAttribute!");
			// FindEmbeddingElement is distinct from FindEmbeddingContainer, it also returns the
			// reference container, while FindEmbeddingContainer is only concerned with the container
			// chain through embedding relationships.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(modelAttribute);
			// The qualifier is the embedding element's full qualified name from its serializer, or
			// an empty string when there is none.
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			return string.Empty;
		}
		#endregion
		#endregion
	}
}
