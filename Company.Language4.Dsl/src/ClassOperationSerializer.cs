using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
namespace Company.Language4
{
	/// <summary>
	/// ClassOperationSerializer serializes instances of Company.Language4.ClassOperation.
	/// </summary>
	public class ClassOperationSerializer : OperationSerializer
	{
		/// <summary>
		/// Maps the XML tag of each concrete descendant of ClassOperation to its class info. It is
		/// built on the first tag that is not this class's own, and Reset drops it.
		/// </summary>
		private Dictionary<string, DomainClassInfo>  derivedClasses;

		/// <summary>
		/// Maps the moniker tag of every descendant to its class info, abstract descendants
		/// included.
		/// </summary>
		private Dictionary<string, DomainClassInfo>  derivedClassMonikers;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ClassOperationSerializer()
		{
		}

		/// <summary>
		/// Resets the serializer to its initial state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables makes the next read rebuild them from the serializer directory
			// in use at that time.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}


		/// <summary>
		/// Gets the XML tag name.
		/// </summary>
		/// <value>The XML tag name.</value>
		public override string XmlTagName
		{ 
			// This is the element name in saved files. Renaming it stops existing files from
			// matching in TryCreateInstance.
			[DebuggerStepThrough]
			get { return @"classOperation"; }
		}

		/// <summary>
		/// Gets the XML tag name for a moniker for a Company.Language4.ClassOperation.
		/// </summary>
		/// <value>The XML tag name for a moniker.</value>
		public override string MonikerTagName
		{ 
			// This is the moniker element name; existing files depend on it just as they do on
			// XmlTagName.
			[DebuggerStepThrough]
			get { return @"classOperationMoniker"; }
		}


		/// <summary>
		/// Gets the attribute name (e.g., "ref") of the XML attribute representing the <see cref="Reference" /> of a ClassOperationMoniker.
		/// </summary>
		/// <value>A string containing the attribute name.</value>
		public override string MonikerAttributeName
		{
			// References to a ClassOperation are kept in a "name" attribute holding the qualified
			// name, so a reference follows the operation's Name rather than its Id.
			[DebuggerStepThrough]
			get { return @"name"; }
		}

		/// <summary>
		/// Reads the serialized properties and elements belonging to an instance of Company.Language4.ClassOperation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Deserialized instance.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(null != serializationContext);
			// Debug.Assert only stops debug builds; the explicit throw keeps the same contract in
			// release builds.
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }

			Debug.Assert(null != element);
			if (element == null) { throw new System.ArgumentNullException("element"); }

			Debug.Assert(null != reader);
			if (reader == null) { throw new System.ArgumentNullException("reader"); }

			// Attributes are read while the reader is still on the start tag. After
			// SkipToFirstChild they can no longer be reached.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// After a failure no child content is read, but the final Skip still moves past the
			// whole element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <classOperation name="x"/> has no children and no end
				// tag, so moving to a first child would read into the next sibling.
				if (!reader.IsEmptyElement)
				{
					 // need to skip the start tag of the element
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the regular child elements.
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The loop stops at the end tag or on failure. Each pass has to consume an
					// element, which is why unexpected children are skipped below.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);
						// Unexpected child of ClassOperation element
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// The unexpected child is reported but does not fail the read.
							// Skipping it keeps the loop from staying on the same node.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Leaves the reader past this element, whether it had an end tag or was empty, so the
			// caller continues with the next sibling even after a failure.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the serialized properties from Xml to Dsl: Company.Language4.ClassOperation maps to
		///ClassOperation, and its XML attributes map to Dsl Properties .
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Deserialized instance.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			 // Deserializing superclass properties
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			ClassOperation instanceOfClassOperation = element as ClassOperation;
			Debug.Assert(null != instanceOfClassOperation, "Expecting an instance of ClassOperation");

			// Nothing is read here if the base attributes already failed.
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute gives null, and IsAbstract keeps its constructed value. This
				// matches the writer, which omits "False".
				string isAbstractValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, @"isAbstract");
				if (isAbstractValue != null)
				{
					bool isAbstract;
					// An unparsable value such as "yes" is reported as ignored, the property is
					// left unchanged, and reading continues.
					if (SerializationUtilities.TryGetValue(serializationContext, isAbstractValue, out isAbstract))
					{
						instanceOfClassOperation.IsAbstract = isAbstract;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, @"isAbstract", typeof(bool), isAbstractValue);
					}
				}
			}
		}

		/// <summary>
		/// Tries to create an instance of Company.Language4.ClassOperation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="partition">Partition where the instance will be created.</param>
		/// <returns>An instance of Company.Language4.ClassOperation or null, if an instance cannot be created.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }

			Debug.Assert(null != reader);
			if (reader == null) { throw new System.ArgumentNullException("reader"); }

			Debug.Assert(null != partition);
			if (partition == null) { throw new System.ArgumentNullException("partition"); }

			ModelElement element = null;

			// Returns null unless the reader is on an element. The caller decides what to do with
			// a tag this serializer does not create.
			if (!serializationContext.Result.Failed && ! reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string instanceName = reader.LocalName;
				// The match is exact and case-sensitive under the current culture, the same
				// comparison the lookup table uses.
				if (0 == string.Compare( instanceName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built lazily, once per serializer until Reset.
					if (null == derivedClasses)
					  this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					 Debug.Assert(null != derivedClasses);

					DomainClassInfo domainClass = null;
					// A tag unknown here yields null rather than an error.
					if (derivedClasses.TryGetValue(instanceName, out domainClass) && domainClass != null)
					{
						// The derived class's serializer creates the instance, so the element gets
						// the derived type.
						ClassOperationSerializer serializer =
							serializationContext.Directory.GetSerializer(domainClass.Id) as ClassOperationSerializer;
						Debug.Assert(null != serializer, "Cannot find serializer for " + domainClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of Company.Language4.ClassOperation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="partition">Partition where the instance should be created.</param>
		/// <returns>An instance of Company.Language4.ClassOperation.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			 // Passing an Id to the ClassOperation constructor will guarantee
			//  that this instance has the right Id
				string idValue = reader.GetAttribute(@"Id");
				Guid id;
				ModelElement newElement;
				try
				{
					// A missing or empty Id gets a fresh Guid and a MissingId report, and the
					// element is still created.
					if (string.IsNullOrEmpty(idValue))
					{
						id = Guid.NewGuid();
						Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
					}
					else
					{
						// The Guid constructor throws FormatException for text such as "abc". The
						// handlers below turn that into a report and a null result.
						id = new Guid(idValue);
					}
				
					// Passing the read Id keeps the element's identity across save and load, so
					// anything that refers to it by Id still finds it.
					newElement = new ClassOperation(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
					);
				}
				catch (ArgumentNullException)
				{
					// The handlers below turn a bad Id into an InvalidPropertyValue report and a
					// null element instead of an exception.
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(Guid), idValue);
					newElement = null;
				}
				catch (FormatException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(Guid), idValue);
					newElement = null;
				}
				catch (OverflowException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(Guid), idValue);
					newElement = null;
				}
				return newElement;
		} 

		/// <summary>
		/// Constructs a lookup table from XmlTagName to ClassOperation' derived classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context object to collect serialization problems.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClasses);
			// Uses the same current-culture comparison as the tag check in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ClassOperation.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					// we are not interested in abstract classes
					Type type = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry.
					if (!type.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Descendants without a serializer or a tag name are left out, so no
							// tag maps to them.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Dictionary.Add throws ArgumentException on a duplicate key, so
								// two descendants sharing a tag also fail the table build in
								// release builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
					else
					{
						// the instences of derived classes will be created, while
						//  creating the instance of base
					}
				}
			}
		}

		/// <summary>Tries to create a moniker for an instance of Company.Language4.ClassOperation.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The domain class id of the relationship for the moniker to be created.</param>
		/// <param name="partition">The partition where to create the moniker.</param>
		/// <returns>A moniker with the deserialized reference.</returns>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }

			Debug.Assert(null != reader);
			if (reader == null) { throw new System.ArgumentNullException("reader");}

			Debug.Assert(null != sourceRolePlayer);
			if (sourceRolePlayer == null) { throw new System.ArgumentNullException("sourceRolePlayer"); }

			Debug.Assert(null != partition);
			if (partition == null) { throw new System.ArgumentNullException("partition"); }

			Moniker monikerInstance = null;

			if (!serializationContext.Result.Failed && ! reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string instanceName = reader.LocalName;
				if (0 == string.Compare(instanceName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily on the first moniker tag that is not this class's own, and kept
					// until Reset.
					if (null == derivedClassMonikers)
					  this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != derivedClassMonikers);

					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(instanceName, out domainClass)
						&& domainClass != null)
					{
						ClassOperationSerializer serializer =
							serializationContext.Directory.GetSerializer(domainClass.Id) as ClassOperationSerializer;
						Debug.Assert(null != serializer, "Cannot find serializer for " + domainClass.Name + "!");
						monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}
		/// <summary>
		/// Create a moniker instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An XmlReader from where data is read.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The domain class id of the relationship for the moniker to be created.</param>
		/// <param name="partition">The partition where to create the moniker.</param>
		/// <returns>A reference to the new instance.</returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// The name is read against the source role player. A missing or empty name is reported
			// and yields null.
			string monikerName = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerName))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				// The relationship's serializer turns the name into a moniker. Resolving it to an
				// element happens later, against partition.Store.
				DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(null != relationshipSerializer, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				Moniker moniker = relationshipSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ClassOperation.DomainClassId, monikerName, partition.Store);
				// Location, line and column let an unresolved reference be reported at its place
				// in the file. Line and column are set only when the reader implements
				// IXmlLineInfo.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (null != lineInfo)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
		}
		/// <summary>
		/// Constructs a lookup table from Xml tag name of ClassOperation'
		/// moniker to its derived classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context to collect serialization problems.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClassMonikers);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ClassOperation.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					// Abstract descendants are kept here, unlike in the instance table, because
					// building a moniker creates no instance of the class.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							// verified that there is no chance of collision with
							//  base class name, because all monikers end with "Moniker"
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the Xml representation of an instance of ClassOperation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ClassOperation instance to be serialized.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="relSerializer">Serializer instance of the relationship belonging to the moniker.</param>
		/// <seealso cref="Moniker"/>
		/// <seealso cref="MonikerAttributeName"/>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }

			Debug.Assert(null != element);
			if (element == null) { throw new System.ArgumentNullException("element"); }

			Debug.Assert(null != writer);
			if (writer == null) { throw new System.ArgumentNullException("writer"); }

			Debug.Assert(null != sourceRolePlayer);
			if (sourceRolePlayer == null) { throw new System.ArgumentNullException("sourceRolePlayer"); }

			Debug.Assert(null != relSerializer);
			if (relSerializer == null) { throw new System.ArgumentNullException("relSerializer"); }

			// The name must be non-empty. Reading an empty name back gives a MissingMoniker report
			// and a null moniker.
			string monikerName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerName));
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the Xml representation of an instance of Company.Language4.ClassOperation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ClassOperation instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// Note: this method does not flush the XmlWriter.  Before closing or sending
		/// <param name="rootElementSettings">The RootElementSettings if the ClassOperation is being serialized as the root element, otherwise null.</param>
		/// the holding stream or file, you must explicitly call the Flush method or
		/// the Close method of the XmlWriter, otherwise some content may be lost.
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }

			Debug.Assert(null != element);
			if (element == null) { throw new System.ArgumentNullException("element"); }

			Debug.Assert(null != writer);
			if (writer == null) { throw new System.ArgumentNullException("writer"); }

			// Only a root element with a target namespace gets that namespace and the domain model
			// namespace declarations.
			if (null != rootElementSettings && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (null != rootElementSettings && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The "D" format writes 32 hex digits in hyphenated groups of 8-4-4-4-12, which
			// CreateInstance parses back.
			writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", CultureInfo.CurrentCulture));
			// Attributes must come before extensions and child elements, because an XmlWriter
			// cannot add attributes once content has been written.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for the root element.
			if (null != rootElementSettings && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// The element is closed even after a failure, so its start tag is always balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the properties for an instance of Company.Language4.ClassOperation that have no custom serializing behavior to XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ClassOperation instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			 // Serializing superclass properties
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			ClassOperation instanceOfClassOperation = element as ClassOperation;
			Debug.Assert(null != instanceOfClassOperation, "Expecting an instance of ClassOperation");

			if (!serializationContext.Result.Failed)
			{
				bool isAbstract = instanceOfClassOperation.IsAbstract;
				string isAbstractValue = SerializationUtilities.GetString(serializationContext, isAbstract);
				if (!serializationContext.Result.Failed)
				{
					// When default writing is off, false is not written. On reading, an absent
					// attribute leaves IsAbstract as constructed.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(isAbstractValue, @"False") != 0)
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, @"isAbstract", isAbstractValue);
					}
				}
			}		
		}
		/// <summary>
		/// Get the qualifier of a moniker of an element.
		/// </summary>
		/// <param name="directory">The directory for serializers.</param>
		/// <param name="element">The element to serialize.</param>
		/// <returns>A qualifier of the moniker for the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (directory == null) { throw new System.ArgumentNullException("directory"); }

			Debug.Assert(null != element);
			if (element == null) { throw new System.ArgumentNullException("element"); }

			ClassOperation instanceOfClassOperation = element as ClassOperation;
			Debug.Assert(null != instanceOfClassOperation, "Expecting an instance of ClassOperation!");

			string name = instanceOfClassOperation.Name;

			string qualifier = null;
			// Use the embedding element to qualify the name.
			ModelElement embedding = DomainClassInfo.FindEmbeddingElement(instanceOfClassOperation);
			if (null != embedding)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedding.GetDomainClass().Id);
				Debug.Assert(null != serializer, "Cannot find serializer for " + embedding.GetDomainClass().Name + "!");
				// This recurses up the embedding chain, so the qualifier covers every ancestor
				// that has a serializer.
				qualifier = serializer.CalculateQualifiedName(directory, embedding);
			}
			// For Name "Op1": with no embedding or an empty qualifier the result is "/Op1". A
			// qualifier Q judged fully qualified gives "Q/Op1", and any other Q gives "/Q/Op1".
			if (string.IsNullOrEmpty(qualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, name);
			}
			else
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, name);
			}
		}

		/// <summary>
		/// Get the qualifier of a moniker of an element.
		/// </summary>
		/// <param name="directory">The directory for serializers.</param>
		/// <param name="element">The element to get qualifier name. </param>
		/// <returns>A qualifier to prefix the moniker for a given element.</returns>
		///
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (directory == null) { throw new System.ArgumentNullException("directory"); }

			Debug.Assert(null != element);
			if (element == null) { throw new System.ArgumentNullException("element"); }

			ClassOperation instanceOfClassOperation = element as ClassOperation;
			Debug.Assert(null != instanceOfClassOperation, "Expecting an instance of ClassOperation!");
			// Defers to the embedding element, so an operation inside a ModelClass takes its
			// owner's qualifier. An operation with no embedding gets an empty qualifier.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(instanceOfClassOperation);
			if (null != embeddingElement)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(null != serializer, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
