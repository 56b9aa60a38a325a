namespace Company.Language4
{
	#region OperationSerializer class
	/// <summary>
	/// Deserializer for Operation
	/// </summary>
	public class OperationSerializer : ClassModelElementSerializer
	{
		#region Private data
		/// <summary>
		/// Built lazily on first use and kept for the life of this serializer. It maps an XML tag
		/// to the concrete descendant of Operation that owns that tag.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same idea for moniker tags. It is filled separately, and unlike derivedClasses it does
		/// not skip abstract descendants.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion // Private data

		#region Constructors
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public OperationSerializer()
			: base()
		{
		}

		#endregion // Constructors

		#region Public methods
		/// <summary>
		/// Reset serializer cache.
		/// </summary>
		public override void Reset() 
		{
			base.Reset();
			// Nulling both tables forces them to be rebuilt from the directory on the next lookup.
			// Stale entries would otherwise outlive the serializers they were built from.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion  // Public methods

		#region Public properties
		/// <summary>
		/// Serializer doesn't support stand alone serialization.
		/// </summary>
		public override string XmlTagName
		{
			// An empty tag is what makes lookup tables built the way
			// ConstructDerivedClassesLookupTable does leave this class out. Only concrete
			// descendants with real tags are matched.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This serializer doesn't support stand-alone serialization
				return string.Empty;
			}
		}

		/// <summary>
		/// Serializer doesn't support stand alone serialization.
		/// </summary>
		public override string MonikerTagName
		{
			// An empty moniker tag likewise keeps this class out of moniker lookup tables built by
			// ConstructDerivedClassMonikersLookupTable.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This serializer doesn't support stand-alone serialization
				return string.Empty;
			}
		}

		/// <summary>
		/// Serializer doesn't support stand alone serialization.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This serializer doesn't support stand-alone serialization
				return string.Empty;
			}
		}
		#endregion  // public properties

		#region Read methods

		/// <summary>
		/// This class does not override Read method because this class does not support
		/// stand-alone serialization and will only be invoked when the owners of embedded
		/// elements can't find an appropriate serializer for a given xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="reader"><see cref="XmlReader" /> to use for reading.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Operation is never read as a standalone element. It is only reached through
			// TryCreateInstance, which dispatches to a derived serializer.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Read properties from attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="reader"><see cref="XmlReader" /> to use for reading.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Inherited attributes are read first. Each block below runs only while no error has
			// been recorded, so one failure stops the rest.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Operation modelElement = element as Operation;
			global::System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of Operation");
			if (!serializationContext.Result.Failed)
			{
				string attribValue;
				
				attribValue = global::Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "signature");
				// Null means the attribute is absent, and the property keeps whatever value the
				// element already has.
				if (attribValue != null)
				{
					string convertedValue;
					// Strings are passed through TryGetValue like other types, so any failure is
					// reported in the same way.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out convertedValue))
					{
						modelElement.Signature = convertedValue;
					}
					else
					{
						// A value that cannot be converted is reported and skipped. The property
						// keeps its prior value and loading continues.
						global::Company.Language4.Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "signature", typeof(string), attribValue);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				string attribValue;
				
				attribValue = global::Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "concurrency");
				if (attribValue != null)
				{
					global::Company.Language4.OperationConcurrency convertedValue;
					// The attribute text must convert to an OperationConcurrency value. Anything
					// else falls through to IgnoredPropertyValue.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<global::Company.Language4.OperationConcurrency>(serializationContext, attribValue, out convertedValue))
					{
						modelElement.Concurrency = convertedValue;
					}
					else
					{
						global::Company.Language4.Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "concurrency", typeof(global::Company.Language4.OperationConcurrency), attribValue);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				string attribValue;
				
				attribValue = global::Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "precondition");
				if (attribValue != null)
				{
					string convertedValue;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out convertedValue))
					{
						modelElement.Precondition = convertedValue;
					}
					else
					{
						global::Company.Language4.Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "precondition", typeof(string), attribValue);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				string attribValue;
				
				attribValue = global::Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "postcondition");
				if (attribValue != null)
				{
					string convertedValue;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out convertedValue))
					{
						modelElement.Postcondition = convertedValue;
					}
					else
					{
						global::Company.Language4.Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "postcondition", typeof(string), attribValue);
					}
				}
			}
		}

		/// <summary>
		/// Tries to create an instance of derived class associated with the given
		/// xml tag and deserializes the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> to use for reading.</param>
		/// <param name="partition">Partition in which new element is to be created.</param>
		/// <returns>Model element created.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Validate arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			// Each null check both asserts and throws, so release builds still reject null
			// arguments.
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			#region Make sure the current reader position is a valid xml element
			// Lookup happens only when the reader sits on an element node and no error has been
			// recorded. At end of file or on text or whitespace, the method returns null without
			// advancing the reader.
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
			#endregion  // Validate parameters and xml element
				// We can directly call base class which will check the type 
				// and call our CreateInstance, but to minimize extra code execution,
				// we just do everything here.
				string elementXmlTag = reader.LocalName;
				// The table is built from the first caller's partition and serializer directory.
				// Later calls reuse it until Reset.
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				global::System.Diagnostics.Debug.Assert(derivedClasses != null);
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
				// A tag with no entry, or an entry holding null, leaves element null. The caller
				// takes that to mean this tag is not an Operation descendant.
				if (derivedClasses.TryGetValue(elementXmlTag, out domainClass)
					&& domainClass != null)
				{
					// We have a matching domain class.  Retrieve its serializer and
					// ask the serializer to construct the model element.
					OperationSerializer serializer = 
						serializationContext.Directory.GetSerializer(domainClass.Id) as OperationSerializer;
					global::System.Diagnostics.Debug.Assert(serializer != null,
						"Cannot find serializer for " + domainClass.Name + "!");
					// The cast to OperationSerializer is what lets this protected CreateInstance
					// be called on another serializer instance. This class's own CreateInstance
					// throws, so only a derived serializer found in the table ever builds the
					// element.
					element = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return element;
		}
		#endregion // Read methods

		#region Helper methods

		/// <summary>
		/// This class does not override CreateInstance method because this class does not support
		/// stand-alone serialization and will only be invoked when the owners of embedded
		/// elements can't find an appropriate serializer for a given xml tag.
		/// This class only provides TryCreateInstance method which allow derived classes to be
		/// deserialized at the place of its deriving class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> to use for reading.</param>
		/// <param name="partition">Partition in which new element is to be created.</param>
		/// <returns>Model element created.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Code of this method will never be called but is required
			// to implement this abstract method.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Construct a table of xml tag names and <see cref="DomainClassInfo"/>\s for all of
		/// classes that derive from Operation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClasses == null);
			// The table uses StringComparer.CurrentCulture, so tag lookups are case-sensitive and
			// follow the current culture, not ordinal rules.
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			// Obtain the domain class descriptor for the base class of all derived classes
			// that we plan to use in this context.
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(Operation.DomainClassId);
			global::System.Diagnostics.Debug.Assert(baseDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Find all concrete classes that derive from the base domain class
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = baseDomainClass.AllDescendants;
			#pragma warning disable 168 // unused variable
			if (descendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in descendants)
				{
					global::System.Type type = derivedDomainClass.ImplementationClass;
					// Abstract descendants are left out because no element can be created for
					// them. Their concrete subclasses are still visited, since AllDescendants
					// lists every level.
					if (!type.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedClassSerializer != null)
						{
							string xmlTagName = derivedClassSerializer.XmlTagName;
							// Serializers that report an empty tag, as this one does, never enter
							// the table. That keeps non-standalone serializers from claiming a
							// tag.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								global::System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// In builds without asserts, a second descendant with the same tag
								// makes Add throw ArgumentException, which aborts building the
								// table.
								derivedClasses.Add(xmlTagName, derivedDomainClass);
							}
						}
					}
					else
					{
						// We also could assert that none of the classes that
						// derive from an abstract class are concrete, but
						// this doesn't appear to be the hierarchy that we
						// need to support, and cross-file hierarchies are 
						// difficult to know when all potential serializer classes
						// have been loaded.
					}
				}
			}
			#pragma warning restore 168
		}

		/// <summary>
		/// Tries to create an instance of derived moniker class associated with the given
		/// xml tag and deserializes the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> to use for reading.</param>
		/// <param name="sourceRolePlayer">Source element of the relationship that contains this moniker.</param>
		/// <param name="relDomainClassId">Relationship domain class Id.</param>
		/// <param name="partition">Partition in which new element is to be created.</param>
		/// <returns>Model element created.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Validate arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			// Each null check both asserts and throws, so release builds still reject null
			// arguments.
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.Moniker returnValue = null;
			#region Make sure the current reader position is a valid xml element
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
			#endregion  // Validate parameters and xml element
				// We can directly call base class which will check the type 
				// and call our CreateMonikerInstance, but to minimize extra code execution,
				// we just do everything here.
				string elementXmlTag = reader.LocalName;
				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				global::System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
				if (derivedClassMonikers.TryGetValue(elementXmlTag, out domainClass)
					&& domainClass != null)
				{
					// We have a matching domain class.  Retrieve its serializer and
					// ask the serializer to construct the model element.
					OperationSerializer serializer = 
						serializationContext.Directory.GetSerializer(domainClass.Id) as OperationSerializer;
					global::System.Diagnostics.Debug.Assert(serializer != null,
						"Cannot find serializer for " + domainClass.Name + "!");
					// The derived serializer reads the moniker itself. When called through that
					// instance, MonikerAttributeName resolves to that serializer's own override.
					returnValue = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return returnValue;
		}

		/// <summary>
		/// This class does not override CreateMonikerInstance method because this class does not support
		/// stand-alone serialization and will only be invoked when the owners of embedded
		/// elements can't find an appropriate serializer for a given xml tag.
		/// This class only provides TryCreateMonikerInstance method which allow derived classes to be
		/// deserialized at the place of its deriving class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> to use for reading.</param>
		/// <param name="sourceRolePlayer">Source element of the relationship that contains this moniker.</param>
		/// <param name="relDomainClassId">Relationship domain class Id.</param>
		/// <param name="partition">Partition in which new element is to be created.</param>
		/// <returns>Model element created.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Stays null when the moniker attribute is missing, so callers must handle a null
			// result.
			global::Microsoft.VisualStudio.Modeling.Moniker returnValue = null;
			// Obtain a forward reference moniker
			string monikerValue = global::Company.Language4.Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty moniker attribute is reported and null is returned. No reference
			// is created for it.
			if (string.IsNullOrEmpty(monikerValue))
			{
				global::Company.Language4.Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
			}
			else
			{
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = 
					serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				global::System.Diagnostics.Debug.Assert(relationshipSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				// The reference is only recorded here, typed against Operation, and resolved after
				// loading. The target need not exist yet.
				returnValue = relationshipSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Operation.DomainClassId, monikerValue, partition.Store);
				// The file location is stored so that a reference which later fails to resolve can
				// be reported at its source.
				returnValue.Location = serializationContext.Location;
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				// Line and column are filled in only when the reader implements IXmlLineInfo.
				// Otherwise they keep their default values.
				if (lineInfo != null)
				{
					returnValue.Line = lineInfo.LineNumber;
					returnValue.Column = lineInfo.LinePosition;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Construct a monikerization table of xml tag names and 
		/// <see cref="DomainClassInfo"/>\s for classes that derive from 
		/// Operation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			// Obtain the domain class descriptor for the base class of all derived classes
			// that we plan to use in this context.
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(Operation.DomainClassId);
			global::System.Diagnostics.Debug.Assert(baseDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Find all domain classes that derive from the base domain class
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = baseDomainClass.AllDescendants;
			// All descendants with a non-empty moniker tag are listed, abstract or not, because a
			// reference may name any of them.
			if (descendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in descendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer =
						serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedClassSerializer != null)
					{
						string xmlTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Duplicate moniker tags across descendants are not allowed. Add
							// throws in builds where the assert is compiled out.
							global::System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagName));
							derivedClassMonikers.Add(xmlTagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker for the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="writer"> <see cref="XmlWriter"/> to use for serialization.</param>
		/// <param name="sourceRolePlayer">Source element of the relationship that contains this moniker.</param>
		/// <param name="relSerializer">Custom relationship serializer. Can be null if serializer for this element is not a custom relationship serializer.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Operation elements are never written as monikers. A message is recorded instead and
			// nothing is written.
			global::Company.Language4.Language4SerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Operation");
		}

		#endregion // Helper methods

		#region Write methods
		/// <summary>
		/// This class does not override Write method because this class does not support
		/// stand-alone serialization and will only be invoked when the owners of embedded
		/// elements can't find an appropriate serializer for a given xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="writer"> <see cref="XmlWriter"/> to use for serialization.</param>
		/// <param name="rootElementSettings">Additional settings for the root element.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Writing is likewise never done by this class directly.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Write the properties of the specified element as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="writer">Current <see cref="XmlWriter"/>.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Base-class attributes are written first, so they precede these in the output.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// In-line attribute writing
			Operation modelElement = element as Operation;
			global::System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of Operation");
			string stringConvertedValue;
			// Each property is guarded by Failed, so once an error is recorded, the remaining
			// attributes are skipped.
			if (!serializationContext.Result.Failed)
			{
				stringConvertedValue = modelElement.Signature;
				if (!serializationContext.Result.Failed)
				{
					// A null value is never written. An empty string is written only when
					// WriteOptionalPropertiesWithDefaultValue is set, and the comparison is
					// ordinal.
					if (stringConvertedValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringConvertedValue, string.Empty) != 0))
					{
						global::Company.Language4.Language4SerializationHelper.Instance.WriteAttributeString(
							serializationContext,
							element,
							writer,
							"signature",
							stringConvertedValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				global::Company.Language4.OperationConcurrency propertyValue = modelElement.Concurrency;
				// The enum is converted to text before the Failed check, so a conversion failure
				// recorded by GetString stops the attribute from being written.
				string convertedPropertyValue = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// The value is omitted when its text is "Sequential", unless optional defaults
					// are requested. On reading, an absent attribute leaves Concurrency unchanged.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(convertedPropertyValue, "Sequential") != 0)
					{
						global::Company.Language4.Language4SerializationHelper.Instance.WriteAttributeString(
							serializationContext,
							element,
							writer,
							"concurrency",
							convertedPropertyValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				stringConvertedValue = modelElement.Precondition;
				if (!serializationContext.Result.Failed)
				{
					if (stringConvertedValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringConvertedValue, string.Empty) != 0))
					{
						global::Company.Language4.Language4SerializationHelper.Instance.WriteAttributeString(
							serializationContext,
							element,
							writer,
							"precondition",
							stringConvertedValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				stringConvertedValue = modelElement.Postcondition;
				if (!serializationContext.Result.Failed)
				{
					if (stringConvertedValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringConvertedValue, string.Empty) != 0))
					{
						global::Company.Language4.Language4SerializationHelper.Instance.WriteAttributeString(
							serializationContext,
							element,
							writer,
							"postcondition",
							stringConvertedValue);
					}
				}
			}
			
		}
		#endregion // Write methods

		#region Calculate name methods
		/// <summary>
		/// Calculates fully qualified name for this model element.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <returns>Fully qualified name of this model element.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Validate parameters 
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			Operation modelElement = element as Operation;
			global::System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of Operation!");
			// The name is appended to the embedding element's qualified name, built recursively up
			// the embedding chain.
			string ownName = modelElement.Name;
			string parentMonikerDescriptor = null;
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(modelElement);
			if (embeddingElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingSerializer =
					directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(embeddingSerializer != null,
					"Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				parentMonikerDescriptor = embeddingSerializer.CalculateQualifiedName(
					directory,
					embeddingElement);
			}
			if (string.IsNullOrEmpty(parentMonikerDescriptor))
			{
				// With no embedding element or an empty parent name, the result is just "/" plus
				// the name. For example, "Op1" gives "/Op1", and a null name gives "/".
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}", ownName);
			}
			else if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(parentMonikerDescriptor))
			{
				// A parent name judged fully qualified is used as is. A parent name P gives
				// "P/Op1".
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentMonikerDescriptor, ownName);
			}
			else
			{
				// Otherwise a leading slash is added, so a parent name P gives "/P/Op1".
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentMonikerDescriptor, ownName);
			}
		}
		/// <summary>
		/// Gets object used to qualify monikers for this element.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <returns>Fully qualified description of this element.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Validate parameters 
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			
			Operation modelElement = element as Operation;
			global::System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of Operation!");
			// The qualifier is taken from the embedding element's serializer. An Operation with no
			// embedding element gets an empty qualifier.
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(modelElement);
				if (embeddingElement != null)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingSerializer =
						directory.GetSerializer(embeddingElement.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(embeddingSerializer != null,
						"Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
					return embeddingSerializer.GetMonikerQualifier(
						directory,
						embeddingElement);
				}
				else
				{
					return string.Empty;
				}
		}
		#endregion // Calculate name methods
	}
	#endregion  // OperationSerializer class
}
