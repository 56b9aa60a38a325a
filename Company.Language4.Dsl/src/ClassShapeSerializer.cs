using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Globalization;
using System.Xml;

namespace Company.Language4
{
	/// <summary>
	/// Custom serializer for ClassShape.
	/// </summary>
	public class ClassShapeSerializer : CompartmentShapeSerializer
	{
		/// <summary>
		/// Lazily built map from XML tag name to a concrete descendant of ClassShape, so
		/// TryCreateInstance can hand elements with a derived tag to that class's serializer. Reset
		/// clears it, so each read rebuilds it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same idea for moniker tag names. Unlike derivedClasses it also includes abstract
		/// descendants, because a moniker only refers to an existing element and never creates one.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// ClassShapeSerializer constructor.
		/// </summary>
		public ClassShapeSerializer()
			: base()
		{
		}

		/// <summary>
		/// Reset the serializer before reading.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Clearing both tables makes the next read rebuild them from the serializer directory
			// of that read's context.
			this.derivedClasses = null;

			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Name of top-level XML tag representing the element that this serializer handles.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "classShape";
			}
		}

		/// <summary>
		/// Name of XML tag used to represent a moniker to the element that this serializer handles.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "classShapeMoniker";
			}
		}

		/// <summary>
		/// Name of XML attribute used to represent the Moniker of the element that this serializer handles.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get
			{
				// The same attribute name holds both the element's own Id on a classShape element
				// and the referenced Id on a classShapeMoniker element.
				return "Id";
			}
		}

		#region Reader methods

		/// <summary>
		/// Read an element from the current XML reader. The implementing method is responsible for placing
		/// the reader on the element's EndElement, or, in cases where IsEmptyElement returns true, simply reading past the start element.
		/// </summary>
		/// <remarks>
		/// NOTE: XmlReaders must skip over XML Whitespace nodes (see http://www.w3.org/TR/REC-xml/#dt-whitespace). 
		/// The reader cannot be pointing to an XML Whitespace node when this method returns.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be initialized.</param>
		/// <param name="reader">Reader to read serialized state from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Validate arguments

			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			#endregion

			// Read attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Once an error is recorded in the result, child content is not parsed, but the Skip
			// below still runs so the reader ends past this element.
			if (!serializationContext.Result.Failed)
			{
				// Read elements
				if (!reader.IsEmptyElement)
				{
					// advance to the child node (skip whitespace) following the element
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Each pass must consume at least one element, either through ReadElements or
					// through the Skip below. Otherwise the loop would never leave an unknown
					// child.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);

						// ReadElements stops on the first child it does not recognise. Reporting
						// it and skipping its whole subtree lets the following known children
						// still be read.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// got unknown XML element
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// skip past element's end tag
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Create an instance of an element based on the reader's current node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read serialized state from.</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>Model element if matching xml element tag is found, otherwise null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Validate arguments

			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			#endregion

			ModelElement newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// check if the reader is pointing to a matching XML tag representing the element that this serializer handles
				string localName = reader.LocalName;
				// Both this comparison and the lookup tables use the current culture. A tag has to
				// match in both places for the same element to resolve the same way.
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// use this serializer to create instance
					newInstance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// this instance cannot be created by this serializer, check if matches XML tag representing
					// derived classes that this serializer handles
					if (this.derivedClasses == null)
					{
						// Built on first use with the partition's DomainDataDirectory. After that
						// the table is reused until Reset, even if a later call passes a different
						// partition.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClasses != null);

					DomainClassInfo derivedClass = null;
					// A tag that matches neither this class nor any derived class leaves
					// newInstance null, so the caller can try other serializers.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) &&
						derivedClass != null)
					{
						// this serializer matches XML tag representing one of the derived classes that
						// it is responsible for, use derived serializer to create instance
						ClassShapeSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassShapeSerializer;

						// Every serializer registered for a descendant must derive from
						// ClassShapeSerializer. Otherwise the cast yields null and the next line
						// throws.
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						newInstance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Create an instance of a Company.Language4.ClassShape based on the passed in XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read serialized state from.</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>New instance of Company.Language4.ClassShape if XmlReader contains valid state for Company.Language4.ClassShape, otherwise null.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// parse Guid for Id from serialized state

			string idString = reader.GetAttribute("Id");

			Guid id;
			try
			{
				// A missing or empty Id is not fatal. The shape is still created with a fresh
				// Guid, and the substitution is reported through MissingId.
				if (String.IsNullOrEmpty(idString))
				{
					id = Guid.NewGuid();

					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A present but malformed Id is fatal for this element: the handlers below
					// report it and return null, so no shape is created.
					id = new Guid(idString);
				}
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

			// create instance
			ModelElement newInstance = new ClassShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			// The parsed or generated Guid becomes the element's Id. Write and
			// CalculateQualifiedName later emit this same value.
			return newInstance;
		}

		/// <summary>
		/// Construct a lookup table that maps the tag name representing a derived class
		/// to the DomainClassInfo of the derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use for getting DomainClassInfo for derived class.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			// Duplicate tag names among descendants make Add throw an ArgumentException. The
			// assert below only reports this in debug builds.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(ClassShape.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					Type implementationType = derivedClass.ImplementationClass;
					// Abstract implementation types are left out, so an XML tag naming an abstract
					// class is not created here. It goes through the unknown-element path instead.
					if (!implementationType.IsAbstract)
					{
						// only concrete classes needs instances to be created, classes that
						// are marked abstract in domain model are meant to be base classes for
						// other derived types
						DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (classSerializer != null)
						{
							string tagName = classSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								// Descendants whose serializer is missing or has an empty tag name
								// get no entry. Elements with their tags fall through as
								// unmatched.
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create an instance of a Moniker based on the reader's current node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read serialized state from.</param>
		/// <param name="sourceRolePlayer">Source model element to construct a moniker for.</param>
		/// <param name="relDomainClassId">Domain class id of relationship that the Source element plays a role in.</param>
		/// <param name="partition">Partition to create the moniker in.</param>
		/// <returns>Model element Moniker, null if Moniker cannot be constructed from serialized state.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			#region Validate arguments

			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			#endregion

			Moniker newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// check if the reader is pointing to a matching XML tag representing a Moniker for the element that this serializer handles
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// use this serializer to create instance
					newInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// this instance cannot be created by this serializer, check if matches XML tag representing
					// derived classes that this serializer's pair handles
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClassMonikers != null);

					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) &&
						derivedClass != null)
					{
						// this serializer matches XML tag representing one of the derived classes that
						// it is responsible for, use derived serializer to create instance
						ClassShapeSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassShapeSerializer;

						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						newInstance = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Create an instance of a Moniker based on the passed in XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read serialized state from.</param>
		/// <param name="sourceRolePlayer">Source model element to construct a moniker for.</param>
		/// <param name="relDomainClassId">Domain class id of relationship that the Source element plays a role in.</param>
		/// <param name="partition">Partition to create the moniker in.</param>
		/// <returns>New instance of Moniker if XmlReader contains valid state for Moniker, otherwise null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A null or empty attribute means no moniker is built. The caller receives null after
			// MissingMoniker is reported.
			if (string.IsNullOrEmpty(monikerValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// parse Guid for the Moniker value from serialized state
					Guid qualifierId = new Guid(monikerValue);

					// The Guid is re-emitted in "D" form (hyphenated, no braces) so the key
					// matches the Id text that Write and CalculateQualifiedName produce. For
					// example, a braced form of the same Guid resolves to the same key.
					monikerValue = qualifierId.ToString("D", CultureInfo.CurrentCulture);

					// The key pairs the Guid text with the relationship id and ClassShape's domain
					// class id. A reference therefore resolves only as a ClassShape in that
					// relationship.
					Moniker moniker = new Moniker(new MonikerKey(monikerValue, relDomainClassId, ClassShape.DomainClassId, partition.Store), partition.Store);

					// record location
					moniker.Location = serializationContext.Location;

					// Line and column are recorded only when the reader exposes IXmlLineInfo.
					// Otherwise the moniker keeps just the location from the context.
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
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerValue);

					return null;
				}
				catch (OverflowException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerValue);

					return null;
				}
			}
		}

		/// <summary>
		/// Construct a lookup table that maps the tag name representing a Moniker for a derived class
		/// to the DomainClassInfo of the derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use for getting DomainClassInfo for derived class.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(ClassShape.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					// There is no IsAbstract filter here, because references may be typed by an
					// abstract descendant's moniker tag.
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (classSerializer != null)
					{
						string tagName = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}

		#endregion

		#region Writer methods

		/// <summary>
		/// Write a reference to an existing model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to reference.</param>
		/// <param name="writer">Writer to write serialized state to.</param>
		/// <param name="sourceRolePlayer">Source model element to construct a moniker for.</param>
		/// <param name="relSerializer">Custom serializer for the relationship.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			#region Validate arguments

			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			#endregion

			// The moniker text is the element's Guid in "D" form, the same form
			// CreateMonikerInstance normalises to on reading. This is what lets a written
			// reference round-trip.
			string monikerValue = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerValue));

			// write moniker
			writer.WriteStartElement(MonikerTagName);

			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerValue);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write an entire element as XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be written.</param>
		/// <param name="writer">XmlWriter to write serialized state to.</param>
		/// <param name="rootElementSettings">Pass non-null value to indicate that this element is the root element of an XML document.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Validate arguments

			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			#endregion

			// Namespace declarations are written only for a root element that has a target
			// namespace. Nested shapes inherit the namespace from their enclosing elements.
			if ((rootElementSettings != null) && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// write dslVersion for root element
			if ((rootElementSettings != null) &&
				(rootElementSettings.Version != null))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// write ID as an attribute
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// write properties as attributes
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// write root element's custom attributes
			if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
				// Extensions are written only for a root element, matching the ReadExtensions call
				// at the start of Read.
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// write serialized state for child elements and relationships
			if (!serializationContext.Result.Failed)
			{
				// write all elements written as child XML nodes
				this.WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even when an earlier step failed, so the writer's element
			// nesting stays balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a fully qualified name for the element. Handles a Moniker being used as an XML attribute.
		/// </summary>
		/// <param name="directory">Domain model XML serializer directory.</param>
		/// <param name="element">Element to build qualified name for.</param>
		/// <returns>Fully qualified name of the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate arguments

			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			#endregion

			ClassShape instance = element as ClassShape;
			Debug.Assert(instance != null, "Expecting an instance of ClassShape!");

			// This cast assumes element is a ClassShape. Any other type gives null here and a
			// NullReferenceException in builds without the assert.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Return the qualifier to use for the moniker of the element.
		/// </summary>
		/// <param name="directory">Domain model XML serializer directory.</param>
		/// <param name="element">Element to build qualifier for.</param>
		/// <returns>Specialized qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate arguments

			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			#endregion

			// no need for qualifier
			return string.Empty;
		}
		#endregion
	}
}
