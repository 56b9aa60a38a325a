/*
 * Reads and writes ImplementationConnector links as XML elements and as moniker references. Read
 * takes attributes first, then extension data, then child elements. It reports and skips any child
 * element it does not recognise. TryCreateInstance and TryCreateMonikerInstance dispatch on the
 * element's local name: they either build the object here or hand off to the serializer of a
 * concrete descendant class, found through tag tables that are built lazily. Write emits
 * attributes, extensions and children in a fixed order. Monikers identify a connector by its Id
 * Guid in "D" format, which is the same text that CalculateQualifiedName produces.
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
	/// The two cached lookup tables make each serializer instance stateful from the first lookup
	/// until Reset is called.
	/// </summary>
	public class ImplementationConnectorSerializer : BinaryLinkShapeSerializer
	{
		public override void Reset()
		{
			// Clearing both tables forces them to be rebuilt from the current directory on the
			// next unmatched tag, so stale class-to-tag mappings are not reused.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// TryCreateInstance compares incoming tags against this name, and other
				// serializers' lookup tables key this class by it.
				return "implementationConnector";
			}
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "implementationConnectorMoniker";
			}
		}

		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// CreateMonikerInstance reads this attribute and WriteMoniker writes it; Write and
				// CreateInstance use the literal "Id" instead.
				return "Id";
			}
		}

		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// If reading attributes fails, the child content is not processed, but the element is
			// still skipped at the end.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
		        if (!reader.IsEmptyElement)
		        {
					// Moves the reader onto the first child so that extensions and known child
					// elements are read in that order.
					SerializationUtilities.SkipToFirstChild(reader);

					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// After ReadElements consumes every child it recognises, a reader still
					// sitting on an element means the child is unknown. It is reported, skipped,
					// and the loop tries again until an end tag, EOF or a failure is reached.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs on every path, including after a failure, so the reader is moved on from this
			// element before returning.
			SerializationUtilities.Skip(reader);
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader,  Partition partition)
		{
			Debug.Assert(serializationContext != null);
	        if (serializationContext == null) throw new ArgumentNullException("serializationContext");
	        Debug.Assert(reader != null);
	        if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
	        if (partition == null) throw new ArgumentNullException("partition");
			
			ModelElement modelElement = null;
			// Returns null without reading when an earlier step failed, at EOF, or when the reader
			// is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// The tag comparison is case-sensitive and uses the current culture.
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader,  partition);
				}
				else
				{
					// The table is built only when a tag first fails to match this class's own
					// tag.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					
					DomainClassInfo domainClass;
					// An unknown tag, or a null entry, leaves modelElement null, so the caller
					// receives no element.
					if (derivedClasses.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// The descendant's registered serializer must derive from this class,
							// because CreateInstance is protected and is called on that instance.
							ImplementationConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ImplementationConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader,  partition);
						}
					}
				}
			}
			return modelElement;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				// A missing or empty Id does not stop creation: a new random Guid is generated and
				// a MissingId message is logged.
				if (string.IsNullOrEmpty(id))
				{
					guid = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
					guid = new Guid(id);

				// No other attributes need extra processing
				return new ImplementationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (ArgumentNullException)
			{
				// Any Guid parse failure is logged as an invalid Id value, and the method falls
				// through to return null.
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
			return null;
		}
		
		/// <summary>
		/// Maps each XmlTagName to its domain class. Only non-abstract descendants of
		/// ImplementationConnector that have a registered serializer with a non-empty tag are
		/// included. A duplicate tag only trips the assert in debug builds; in release builds
		/// Dictionary.Add throws ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(ImplementationConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					Type domainClassType = domainClass.ImplementationClass;
					// Abstract classes cannot be instantiated from XML, so they get no entry.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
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
		/// Null until the first unmatched element tag is seen, and set back to null by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
        
		/// <summary>
		/// Mirrors TryCreateInstance, but matches moniker tags and produces a Moniker instead of an
		/// element.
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					
					DomainClassInfo domainClass;
					if (derivedClassMonikers.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							ImplementationConnectorSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ImplementationConnectorSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The Id is read through the helper, which also receives the source role player,
			// rather than directly from the reader as CreateInstance does.
			string id = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// Unlike a missing element Id, a missing moniker Id cannot be replaced by a new Guid,
			// so it is reported and no moniker is created.
			if (string.IsNullOrEmpty(id))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid guid = new Guid(id);
				// Normalises the Id to lowercase hyphenated 8-4-4-4-12 form. For example, 32 hex
				// digits without hyphens, or a braced Guid, both become the same text, matching
				// what CalculateQualifiedName writes.
				id = guid.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalised Id, the relationship class, the
				// ImplementationConnector class and the store.
				Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, ImplementationConnector.DomainClassId, partition.Store), partition.Store);
				// The file location and the line and column, when the reader provides them, are
				// stored so later messages can point at the source.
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
		/// Builds the moniker-tag table the same way as the element-tag table, keyed on
		/// MonikerTagName. Abstract descendants are not filtered out here.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(ImplementationConnector.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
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
		/// Null until the first unmatched moniker tag is seen, and set back to null by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        
		/// <summary>
		/// Writes an empty implementationConnectorMoniker element whose Id attribute holds the
		/// element's qualified name. sourceRolePlayer and relSerializer are only null-checked.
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
			// This is the Id in "D" format, the same form CreateMonikerInstance normalises
			// incoming Ids to.
			string elementName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(elementName));
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, elementName);
			writer.WriteEndElement();
		}

		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
	        if (serializationContext == null) throw new ArgumentNullException("serializationContext");
	        Debug.Assert(element != null);
	        if (element == null) throw new ArgumentNullException("element");
	        Debug.Assert(writer != null);
	        if (writer == null) throw new ArgumentNullException("writer");
			// The schema namespace and the domain model namespace declarations are written only
			// when settings with a non-empty target namespace are given.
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
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			// Properties are written as attributes before any extension data or child elements.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extension data is written only when root element settings are supplied.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			// The end tag is written even after a failure, so the writer's element nesting stays
			// balanced.
			writer.WriteEndElement();
		}
			
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// A non-ImplementationConnector element only trips the assert in debug builds; in
			// release builds the null instance throws NullReferenceException.
			ImplementationConnector instance = element as ImplementationConnector;
			Debug.Assert(instance != null, "Expecting an instance of ImplementationConnector!");
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Monikers carry no qualifier; the Guid text from CalculateQualifiedName is the whole
		/// name.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			return string.Empty;
		}
	}
}
