using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms; // For MessageBox
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;
#pragma warning disable 1591 // Ignore "Missing XML Comment" warning
namespace Company.Language4
{
	#region AssociationSerializer
	/// <summary>
	/// Serializer AssociationSerializer for DomainRelationship Association.
	/// </summary>
	public class AssociationSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Lazily built map from XML tag name to a concrete descendant of Association. It is filled
		/// on first use by TryCreateInstance and cleared by Reset, so each serialization run
		/// rebuilds it from the current directory.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Map from moniker tag name to a descendant of Association, built on first use by
		/// TryCreateMonikerInstance. Unlike derivedClasses, abstract descendants are not filtered
		/// out of it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructor, Domain Properties
		/// <summary>
		/// AssociationSerializer Constructor
		/// </summary>
		public AssociationSerializer()
			: base()
		{
		}
		/// <summary>
		/// Reset serializer state and release references at the end of a serialization using this instance.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables makes the next run rebuild them, so a run never reuses lookups
			// built against another directory.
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
				// The lookup tables below skip any class whose tag name is empty. No XML element
				// is therefore ever matched to this serializer directly; reading goes through the
				// derived serializers.
				return string.Empty;
			}
		}
		/// <summary>
		/// The xml tag name for reading and writing domain relationship monikers.
		/// (Abstract domain relationships have no concrete monikers.)
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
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
				return string.Empty;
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
			// Instances are never read here; TryCreateInstance hands the element to the serializer
			// of the concrete descendant.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Deserialize the role players of a document element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance for the xml.</param>
		/// <param name="reader">XmlReader instance for document element.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
			// The target role player is a ModelClass, so its serializer builds the moniker for
			// each candidate element.
			Moniker otherRolePlayerMoniker = null; DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId); Debug.Assert(roleSerializer != null, "Cannot find serializer for ModelClass!");
			// Scans sibling elements until one yields a moniker. The loop stops on a failed
			// context, end of input, or a non-element node such as the parent's end tag.
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// The cast requires element to be an Association; any other link type throws
				// InvalidCastException here.
				otherRolePlayerMoniker = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Association)element).Source, Association.DomainClassId, element.Partition);
				
				
				if (otherRolePlayerMoniker != null)
				{
					#region Update value role player
					// Only the target role is set here. The moniker is resolved to a ModelClass
					// later, not looked up now.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Association.TargetDomainRoleId, otherRolePlayerMoniker);
					#endregion
					// Moves past the consumed element before leaving, so the caller resumes at the
					// next sibling. Only the first matching element is used.
					SerializationUtilities.Skip(reader);
					break;
				}
				// An element that gives no moniker is reported and skipped, and the scan goes on
				// with the next sibling.
				Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// No usable element was found, either because there were none or because the scan was
			// cut short. This is reported instead of thrown, and the link is left without a
			// target.
			if (otherRolePlayerMoniker == null)
			{
				Language4SerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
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
			// Inherited attributes are read first, then this class's own four.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader); // Inherited state read
			Association instance = element as Association;
			Debug.Assert(instance != null, "Expecting an instance of Association");
			#region Deserialize Multiplicity from attribute sourceMultiplicity
			// Each block checks Failed, so once an error is recorded the remaining attributes are
			// not read.
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourceMultiplicity");
				// An absent attribute leaves the property at whatever value it already holds.
				if (stringValue != null)
				{
					Multiplicity castValue;
					if (SerializationUtilities.TryGetValue<Multiplicity>(serializationContext, stringValue, out castValue))
					{
						instance.SourceMultiplicity = castValue;
					}
					else
					{
						// A value that cannot be converted is reported and ignored, and the
						// property keeps its prior value. Reading still continues.
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceMultiplicity", typeof(Multiplicity), stringValue);
					}
				}
			}
			#endregion
			#region Deserialize string from attribute sourceRoleName
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourceRoleName");
				if (stringValue != null)
				{
					string castValue;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, stringValue, out castValue))
					{
						instance.SourceRoleName = castValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceRoleName", typeof(string), stringValue);
					}
				}
			}
			#endregion
			#region Deserialize Multiplicity from attribute targetMultiplicity
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetMultiplicity");
				if (stringValue != null)
				{
					Multiplicity castValue;
					if (SerializationUtilities.TryGetValue<Multiplicity>(serializationContext, stringValue, out castValue))
					{
						instance.TargetMultiplicity = castValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetMultiplicity", typeof(Multiplicity), stringValue);
					}
				}
			}
			#endregion
			#region Deserialize string from attribute targetRoleName
			if (!serializationContext.Result.Failed)
			{
				string stringValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetRoleName");
				if (stringValue != null)
				{
					string castValue;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, stringValue, out castValue))
					{
						instance.TargetRoleName = castValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetRoleName", typeof(string), stringValue);
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// Try to create element link instance with the current reader node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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
				// Built once per run, on the first element seen.
				if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClasses != null);
				DomainClassInfo elementClass = null;
				// An unknown tag returns null without moving the reader, so the caller can try
				// other serializers on the same node.
				if (derivedClasses.TryGetValue(elementName, out elementClass) && elementClass != null)
				{
					// Registered serializers for descendants must derive from
					// AssociationSerializer. Any other type gives null here, and the next call
					// throws.
					AssociationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as AssociationSerializer;
					Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
					element = ser.CreateInstance(serializationContext, reader, partition);
				}
			}
			return element;
		}
		/// <summary>
		/// Throws NotSupportedException
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Reached only if a descendant's serializer does not override CreateInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Try to create a derived element link instance for current xml document element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to use for xml.</param>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <returns>An element link instance if successful, null otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Anything that is not an ElementLink, including null, comes back as null.
			return TryCreateInstance(serializationContext, reader, partition) as ElementLink;
		}

		/// <summary>
		/// Initialize the the current directory for the types that can serialized
		/// using this relationship serializer. The default implementation
		/// provides support for the domain model that hosts this serializer.
		/// You should override this if your custom serializer is meant to serialize
		/// one or more domain models other than the model that owns this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Keys compare with the current culture.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(Association.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			// A class with no descendants leaves the table empty, so every lookup returns null.
			if (descendants != null)
			{
				Type type;
				DomainClassXmlSerializer serializer;
				string xmlTagName;
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					type = derivedClassInfo.ImplementationClass;
					// we don't ever want to serialize abstract classes, so skip them
					if (!type.IsAbstract)
					{
						serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants sharing a tag name trip this assert in debug
								// builds. In release builds Dictionary.Add throws
								// ArgumentException instead.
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
		/// Create a moniker for the current node, if it's a valid derived type of Association.
		/// Otherwise return null.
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
				// Built once per run, on the first moniker element seen.
				if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClassMonikers != null);
				DomainClassInfo elementClass = null;
				// An unknown tag gives a null moniker and leaves the reader in place.
				if (derivedClassMonikers.TryGetValue(elementName, out elementClass) && elementClass != null)
				{
					AssociationSerializer ser = serializationContext.Directory.GetSerializer(elementClass.Id) as AssociationSerializer;
					Debug.Assert(ser != null, "Cannot find serializer for " + elementClass.Name + "!");
					// Dispatched to the descendant's serializer, so the overridable names used
					// inside are that serializer's.
					moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create a moniker for the current node from its moniker attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader at related element.</param>
		/// <param name="sourceRolePlayer">Source element for moniker.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId</param>
		/// <param name="partition">Partition to use for InTagState</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// MonikerAttributeName is virtual. Through the dispatch above it is the descendant's
			// attribute name, not this class's empty one.
			String attributeValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty attribute is reported and yields null. The caller treats null as
			// "no moniker".
			if (string.IsNullOrEmpty(attributeValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					Guid id = new Guid(attributeValue);
					// Normalises to lowercase hyphenated form without braces, so the key matches
					// CalculateQualifiedName. For example,
					// "{ABCDEF01-2345-6789-ABCD-EF0123456789}" becomes
					// "abcdef01-2345-6789-abcd-ef0123456789".
					attributeValue = id.ToString("D", CultureInfo.CurrentCulture);
					Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, Association.DomainClassId, partition.Store), partition.Store);
					// Location, line and column let a moniker that fails to resolve later be
					// reported at its place in the file.
					moniker.Location = serializationContext.Location;
					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					// Line information is recorded only when the reader implements IXmlLineInfo;
					// otherwise those fields keep their defaults.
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
		}
		/// <summary>
		/// Initialize the the current directory for the types that can serialized
		/// using this relationship serializer. The default implementation
		/// provides support for the domain model that hosts this serializer.
		/// You should override this if your custom serializer is meant to serialize
		/// one or more domain models other than the model that owns this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// Keys compare with the current culture, as in the instance table.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo serializedClassInfo = domainDataDirectory.GetDomainClass(Association.DomainClassId);
			Debug.Assert(serializedClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = serializedClassInfo.AllDescendants;
			if (descendants != null)
			{
				DomainClassXmlSerializer serializer;
				string xmlTagName;
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// Abstract descendants are not skipped here; only a non-empty MonikerTagName
					// decides whether a class gets an entry.
					serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null) {
						xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// A duplicate tag trips this assert in debug builds; in release builds
							// Add throws ArgumentException.
							Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagName));
							derivedClassMonikers.Add(xmlTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Write
		/// <summary>
		/// Reports that an Association cannot be serialized as a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as a moniker.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		/// <param name="sourceRolePlayer">Instance of role player</param>
		/// <param name="relSerializer">Instance of serializer for relationship that can walk the role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Only reports the problem and writes nothing to the output.
			Language4SerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Association");
		}

		/// <summary>
		/// Serialize the element as xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Settings associated with serializing the root element currently being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Instances are written by the serializers of concrete descendants.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Serialize properties as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize as an xml element.</param>
		/// <param name="writer">XmlWriter to use for writing xml.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Base attributes are written first, so inherited attributes come before this class's
			// own in the output.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Association instance = element as Association;
			Debug.Assert(instance != null, "Expecting an instance of Association");
			#region Gather sourceMultiplicity and write as attribute Multiplicity 
			if (!serializationContext.Result.Failed)
			{
				Multiplicity xmlValue = instance.SourceMultiplicity;
				string stringValue = SerializationUtilities.GetString<Multiplicity>(serializationContext, xmlValue);
				if (!serializationContext.Result.Failed)
				{
					#region Validate sourceMultiplicity value imported by Association
					// "ZeroMany" is skipped unless defaults are requested. Leaving it out relies
					// on the reader keeping the property's existing value when the attribute is
					// absent.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "ZeroMany") != 0)
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourceMultiplicity", stringValue);
					}
					#endregion
				}
			}
			#endregion
			#region Gather sourceRoleName and write as attribute string
			// Shared by the source and target role-name blocks.
			string roleValue;
			if (!serializationContext.Result.Failed)
			{
				roleValue = instance.SourceRoleName;
				if (!serializationContext.Result.Failed)
				{
					#region Validate sourceRoleName value imported by Association
					// A null name is never written, even with
					// WriteOptionalPropertiesWithDefaultValue set. An empty name is written only
					// when that option is set.
					if (roleValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(roleValue, string.Empty) != 0))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourceRoleName", roleValue);
					}
					#endregion
				}
			}
			#endregion
			#region Gather targetMultiplicity and write as attribute Multiplicity 
			if (!serializationContext.Result.Failed)
			{
				Multiplicity xmlValue = instance.TargetMultiplicity;
				string stringValue = SerializationUtilities.GetString<Multiplicity>(serializationContext, xmlValue);
				if (!serializationContext.Result.Failed)
				{
					#region Validate targetMultiplicity value imported by Association
					// Same default rule as sourceMultiplicity.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "ZeroMany") != 0)
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetMultiplicity", stringValue);
					}
					#endregion
				}
			}
			#endregion
			#region Gather targetRoleName and write as attribute string
			if (!serializationContext.Result.Failed)
			{
				roleValue = instance.TargetRoleName;
				if (!serializationContext.Result.Failed)
				{
					#region Validate targetRoleName value imported by Association
					// Same null and empty rules as sourceRoleName.
					if (roleValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(roleValue, string.Empty) != 0))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetRoleName", roleValue);
					}
					#endregion
				}
			}
			#endregion
		}
		#endregion
		#region Moniker Write
		/// <summary>
		/// Calculate the qualified name for the specified element.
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
			Association instance = element as Association;
			Debug.Assert(instance != null, "Expecting an instance of Association!");
			// The "D" form matches how CreateMonikerInstance normalises GUIDs it reads, so written
			// and read keys compare equal.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Get the moniker qualifier location.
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
			// Always empty, so SerializeReference never trims the name of an element whose
			// serializer is this one.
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
			// A fully qualified string is used unchanged. Otherwise it is prefixed with the
			// source's qualifier: qualifier "Pkg" and moniker "Item" give "Pkg/Item". An empty
			// qualifier gives "/Item".
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// Association.DomainClassId is passed as the relationship and domainClassId as the
				// expected class of the target.
				key = new MonikerKey(monikerString, Association.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), Association.DomainClassId, domainClassId, store);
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
			Debug.Assert(targetElement is ModelClass, "Expecting an instance of ModelClass!");
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// Without a target qualifier the full qualified name is always returned.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Make sure the target qualifier, if it exists, is not the source qualifier
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					#region Trim qualifier information from full qualified name
					// Trimming assumes the qualified name begins with the qualifier followed by
					// "/".
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
					// Drops the qualifier and its slash: qualifier "Pkg" (length 3) and name
					// "Pkg/Item" give Substring(4), which is "Item".
					string partialQualifiedName = qualifiedName.Substring(targetQualifier.Length + 1);
					// The short form is kept only if it does not itself look fully qualified.
					// Otherwise MonikerizeReference would use it as is instead of adding the
					// qualifier back, so the full name is written.
					if (!SimpleMonikerResolver.IsFullyQualified(partialQualifiedName)) qualifiedName = partialQualifiedName;
					#endregion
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
				// The Id attribute is written and read for this relationship.
				return true;
			}
		}
		/// <summary>
		/// Should the serializer use the full moniker form for instances of this class.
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
