using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	#region InterfaceOperation serializer
	/// <summary>
	/// Serializer InterfaceOperationSerializer for InterfaceOperation.
	/// </summary>
	public class InterfaceOperationSerializer : OperationSerializer
	{
		#region Construction
		/// <summary>
		/// InterfaceOperationSerializer Constructor.
		/// </summary>
		public InterfaceOperationSerializer()
		{
		}
		#endregion
		#region Reset
		/// <summary>
		/// Reset all properties cached by Read* methods.
		/// </summary>
		public override void Reset()
		{
			// Clears the cached lookup tables so they are rebuilt from the directory on next use.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion
		#region Read Methods
        /// <summary>
		/// Table of derived classes lookup by class tag in upper case.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		/// <summary>
        /// Table of derived classes lookup by moniker tag in upper case. 
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Override XmlTagName property to return the XML serialization name for InterfaceOperation.
		/// </summary>
		public override String XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "interfaceOperation";
			}
		}
		/// <summary>
		/// Override MonikerTagName property to return the XML serialization name for InterfaceOperation moniker.
		/// </summary>
		public override String MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "interfaceOperationMoniker";
			}
		}
		/// <summary>
		/// Override MonikerAttributeName property to return the XML attribute name for the InterfaceOperation moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "name";
			}
		}

		/// <summary>
		/// Read XML element and initialize properties of the newly created InterfaceOperation instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be initialize.</param>
		/// <param name="reader">XML reader.</param>
		/// <returns>Nothing.</returns>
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
			// Attributes are read first. Child elements are read only if no failure has been
			// recorded.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the regular child elements.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                    // Each pass reads the known child elements. An element left unread is reported
                    // and skipped, so one unknown child does not stop the rest from being read.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
                        this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
                            Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Always moves the reader past the end of this element, whether or not reading failed,
			// so the caller continues at the next sibling.
			SerializationUtilities.Skip(reader);
		}
        
        /// <summary>
		/// Create a derived class instance when using derived XML tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">
		/// XML reader that is currently positioned at the start of the derived class
		/// or one if its ancestors.
		/// </param>
		/// <param name="partition">Partition.</param>
		/// <returns>Derived class instance or null.</returns>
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
            ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				// An exact tag match creates an InterfaceOperation. Any other tag is looked up
				// among the derived classes, comparing in the current culture like the lookup
				// table.
				if (String.Compare(nodeName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first use and kept until Reset.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// A tag that matches no derived class returns null.
					if (derivedClasses.TryGetValue(nodeName, out derivedClass) && derivedClass != null)
					{
						InterfaceOperationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceOperationSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}
        
		/// <summary>
		/// Create an InterfaceOperation instance.
		/// Override the Id property with a value from an 'Id' attribute.
		/// </summary>
		/// <remarks>
		/// This is the default implementation.
		/// You may override this method to call a custom base constructor,
		/// or call a constructor other that the one with the partition parameter,
		/// or return an existing element.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XML reader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>InterfaceOperation instance created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			String idString = reader.GetAttribute("Id");
			Guid idGuid;
			try
			{
				// A missing or empty Id still creates the element, with a fresh Guid and a
				// MissingId message.
				if (String.IsNullOrEmpty(idString))
				{
					idGuid = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idGuid);
				}
				else
				{
					// A malformed Id throws FormatException or OverflowException. These are caught
					// below, reported as InvalidPropertyValue, and null is returned.
					idGuid = new Guid(idString);
				}
				// The Id is passed as a property assignment so the element keeps its serialized
				// identity.
				return new InterfaceOperation(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, idGuid));
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
		}
        
        /// <summary>
		/// Construct the lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Used to get domain class metadata.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Keyed by each derived serializer's XmlTagName with current-culture comparison,
			// matching TryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo interfaceOperationClass = domainDataDirectory.GetDomainClass(InterfaceOperation.DomainClassId);
			Debug.Assert(interfaceOperationClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = interfaceOperationClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					Type typeInfo = derivedClass.ImplementationClass;
					if (!typeInfo.IsAbstract)
						// We need instances, so we can't support abstract classes.
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string localName = derivedSerializer.XmlTagName;
							// Serializers without a tag name are left out. Add throws on a
							// duplicate tag in any build; the assert only reports it earlier in
							// debug.
							if (!String.IsNullOrEmpty(localName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(localName));
								derivedClasses.Add(localName, derivedClass);
							}
						}
					}
					else
					{
						// NOTE: We're skipping abstract classes.
					}
				}
			}
		}
		#endregion
		#region Read Monikers
		/// <summary>
		/// Try to create a derived class instance when using derived XML tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">
		/// XML reader that is currently positioned at the start of the ReferenceTo
		/// element.  This will be moved passed the end of the element.
		/// </param>
		/// <param name="sourceRolePlayer">Host element (-to-be) that refers to this one.</param>
		/// <param name="relDomainClassId">Domain relationship.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Derived class instance or null.</returns>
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
            Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				if (String.Compare(nodeName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(nodeName, out derivedClass) && derivedClass != null)
					{
						InterfaceOperationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceOperationSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Create a moniker instance.
		/// </summary>
		/// <remarks>
		/// This is the default implementation.
		/// You may override this method to call a custom base constructor,
		/// or return an existing element.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XML reader.</param>
		/// <param name="sourceRolePlayer">Host element (-to-be) that refers to this one.</param>
		/// <param name="relDomainClassId">Domain relationship.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>InterfaceOperation instance created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// An empty or missing name attribute reports MissingMoniker and yields no moniker.
			string qualifiedName = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (String.IsNullOrEmpty(qualifiedName))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The moniker holds only the qualified name, to be resolved to an element later. Its
			// location, line and column are recorded for reporting.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, InterfaceOperation.DomainClassId,
				qualifiedName, partition.Store);
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			// Line and column are set only when the reader implements IXmlLineInfo.
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

        /// <summary>
		/// Construct the lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Used to get domain class metadata.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo interfaceOperationClass = domainDataDirectory.GetDomainClass(InterfaceOperation.DomainClassId);
			Debug.Assert(interfaceOperationClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = interfaceOperationClass.AllDescendants;
			if (descendants != null)
			{
				// Abstract classes are not skipped here, unlike in the XML tag table, because
				// creating a moniker does not instantiate the class.
				foreach (DomainClassInfo derivedClass in descendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string localName = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(localName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(localName));
							derivedClassMonikers.Add(localName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#region Write Methods
		/// <summary>
		/// Serialize the given moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="writer">XmlWriter, where the ModelElement is written.</param>
		/// <param name="sourceRolePlayer">Host element (-to-be) that refers to this one.</param>
		/// <param name="relSerializer">Domain relationship serializer.</param>
		/// <returns>Nothing.</returns>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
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
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			string qualifiedName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			// The qualified name written here is what CreateMonikerInstance reads back from the
			// name attribute.
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize the given InterfaceOperation element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation to be serialized.</param>
		/// <param name="writer">XmlWriter, where the element is written.</param>
		/// <param name="rootElementSettings">Null if serializing non-root elements.</param>
		/// <returns>Nothing.</returns>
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
			// Only a root element gets the target namespace and the domain model namespace
			// declarations; nested elements are written without a namespace.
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
			// Written in "D" form, 32 hex digits in hyphenated groups, which CreateInstance parses
			// back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for root elements.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

        /// <summary>
		/// Calculate the qualified name of the given element.
		/// The qualified name of the given element is calculated based on the qualified name
		/// of its logical parent in the containment tree plus the appropriate part of
		/// the given element.
		/// </summary>
		/// <param name="directory">XmlSerializer directory.</param>
		/// <param name="element">Element being serialized.</param>
		/// <returns>Qualified name or null if invalid element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			InterfaceOperation instance = element as InterfaceOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceOperation!");
			string unqualifiedPart = instance.Name;
			string containerName = null;
			ModelElement container = DomainClassInfo.FindEmbeddingElement(instance);
			if (container != null)
			{
                DomainClassXmlSerializer containerSerializer = directory.GetSerializer(container.GetDomainClass().Id);
                Debug.Assert(containerSerializer != null, "Cannot find serializer for " + container.GetDomainClass().Name + "!");
				containerName = containerSerializer.CalculateQualifiedName(directory, container);
			}
			// With Name "Run", no container name gives "/Run". A fully qualified container name X
			// gives "X/Run", and any other container name X gives "/X/Run".
			if (String.IsNullOrEmpty(containerName))
			{
				return String.Format(CultureInfo.CurrentCulture, "/{0}",
					unqualifiedPart);
			}
			if (SimpleMonikerResolver.IsFullyQualified(containerName))
				// Container name is already fully qualified.
			{
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}",
					containerName, unqualifiedPart);
			}
			return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}",
				containerName, unqualifiedPart);
		}

		/// <summary>
		/// Determine the moniker qualifier for the specified semantic element.
		/// This moniker qualifier is prepended to semantic element moniker when
		/// it is constructed.
		/// </summary>
		/// <param name="directory">XmlSerializer directory.</param>
		/// <param name="element">Element being serialized.</param>
		/// <returns>Moniker qualifier.  String.Empty if no qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			InterfaceOperation instance = element as InterfaceOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceOperation!");

			// The qualifier comes from the chain of embedding containers; an element with no
			// container has an empty qualifier.
			ModelElement container = DomainClassInfo.FindEmbeddingElement(instance);
			if (container != null)
			{
				DomainClassXmlSerializer containerSerializer = directory.GetSerializer(container.GetDomainClass().Id);
				Debug.Assert(containerSerializer != null, "Cannot find serializer for " + container.GetDomainClass().Name + "!");
				return containerSerializer.GetMonikerQualifier(directory, container);
			}
			else
			{
                return String.Empty;
			}
		}
		#endregion
	}
	#endregion
}
