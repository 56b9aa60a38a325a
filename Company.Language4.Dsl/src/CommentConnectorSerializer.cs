namespace Company.Language4
{
	/// <summary>
	/// Serializes elements of the CommentConnector domain class.
	/// </summary>
	/// <remarks>
	/// In addition to standard XML serialization, this class supports serialization of monikers to 
	/// points to a CommentConnector element.
	/// </remarks>
	public class CommentConnectorSerializer : Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShapeSerializer
	{
		#region CommentConnectorSerializer Constructors
	
		/// <summary>
		/// CommentConnectorSerializer Constructor.
		/// </summary>
		public CommentConnectorSerializer()
		{
		}
		#endregion

		#region CommentConnectorSerializer XML Element and Attribute Methods
		
		/// <summary>
		/// Resets the serializer.
		/// </summary>
		/// <remarks>
		/// Clears all elements in the lookup dictionaries.
		/// </remarks>
		public override void Reset()
		{
			base.Reset();

			// The next unmatched tag rebuilds these tables from the current directory.
			// TryCreateInstance and TryCreateMonikerInstance both treat null as "not built yet".
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		
		/// <summary>
		/// Returns the name of the XML element serialized by this serializer.
		/// </summary>
		public override string XmlTagName		
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "commentConnector";
			}
		}
		
		/// <summary>
		/// Returns the name of the XML element serialized to represent a reference to an instance of this class.
		/// </summary>
		public override string MonikerTagName		
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "commentConnectorMoniker";
			}
		}	
		
		/// <summary>
		/// Returns the name of the attribute tag used to represent instance identity.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion

		#region CommentConnector Serialization Methods
		
		/// <summary>
		/// Read XML representation of the given element into the given element and sub-elements.
		/// </summary>
		/// <param name="reader">XmlReader from which to read element's representation.</param>
		/// <param name="serializationContext">SerializationContext to use for this serialization.</param>
		/// <param name="element">ModelElement or ElementGroup used to seed deserialization of model fragment.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Each check asserts in debug builds and also throws in release, so a null argument
			// always stops the call.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
				
			// Attributes are read while the reader is still on the start tag, because
			// SkipToFirstChild moves it off that tag.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// When the attributes fail, the children are not read. The final Skip still moves the
			// reader past this whole element, so the caller can go on with the next sibling.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Point to the first child element of this element when we begin reading.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					
					// Read and deserialize child elements until the end of this element's representation.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
					
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// ReadElements left the reader on an element it did not recognise, so
							// it is reported and skipped here. Without the skip the loop would see
							// the same element again and never end.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			
			// Point the reader back to the start of this element when we return.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Try to create an instance of the element whose XML representation is currently pointed at by the given XmlReader.
		/// If the element can be created, return the environment instance of the element.
		/// </summary>
		/// <param name="reader">XmlReader pointing at element representation.</param>
		/// <param name="serializationContext">SerializationContext to use for this serialization.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");
				
			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			
			// Check to see if there is an XML tag to be read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Tags are compared with the current culture, which is case-sensitive. The lookup
				// tables use the same comparer, so both paths match tags alike.
				string xmlTag = reader.LocalName;
				
				// Check to see if the XML element tag is a tag which could imply instances to be created for this class.
				if (string.Compare(xmlTag, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// The XML tag matches the tag for this class, which means no ambiguity, so create
					// an instance of the model element it serializes.
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The XML tag does not match that of this serializer, which means that we have a candidate
					// for polymorphic deserialization, because this serializer can possibly deserialize the class
					// implied by the specified tag.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						
					// The table is built on the first tag that is not this serializer's own, and
					// it is kept until Reset clears it.
					System.Diagnostics.Debug.Assert(derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag missing from the table leaves element null. This covers abstract
					// classes and classes without a serializer, and the caller gets null rather
					// than an error.
					if (derivedClasses.TryGetValue(xmlTag, out derivedClass) && derivedClass != null)
					{
						// Look for a custom serializer on the derived class
						CommentConnectorSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentConnectorSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// Hands off to the derived serializer so that its own CreateInstance
						// override builds the more specific class.
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates an instance of the element whose XML representation is currently pointed to by the given XmlReader.
		/// </summary>
		/// <param name="reader">XmlReader pointing at element representation.</param>
		/// <param name="serializationContext">SerializationContext to use for this serialization.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
				
			string idValue = reader.GetAttribute("Id");
			System.Guid id;

			try
			{
				// Ensure that the content of the attribute is a valid identifier.
				if (string.IsNullOrEmpty(idValue))
				{
					// A missing Id does not fail the read. A fresh Guid is made and a message is
					// logged, so each load of such a file gives the element a different Id.
					id = System.Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor throws FormatException for text it cannot parse. The
					// handlers below log it and the method returns null, so no element is created.
					id = new System.Guid(idValue);
				}

				Microsoft.VisualStudio.Modeling.ModelElement element;

				// BEGIN CUSTOM CODE: note that this code assumes there are no abstract classes in the hierarchy below this level,
				// because we don't know which class to instantiate.
				element = new CommentConnector(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
				// END CUSTOM CODE
					
				return element;
			}
			catch (System.ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idValue);
			}
			catch (System.FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idValue);
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idValue);
			}
			
			return null;
		}

		/// <summary>
		/// Builds the lookup dictionary for derived classes.
		/// </summary>
		/// <param name="domainDataDirectory">DomainDataDirectory for current deserialization.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// Create a mapping from XmlTagName to domain class representing all types of model element which should be allowed 
			// in place of an element implied by this serializer.
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Company.Language4.CommentConnector.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					// Abstract classes are left out because there would be nothing concrete to
					// build. Classes without a serializer, or with an empty tag, are left out too.
					System.Type derivedClassType = derivedClass.ImplementationClass;
					// Only include classes that are not abstract because abstract classes can't be instantiated.
					if (!derivedClassType.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string derivedClassXmlTag = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassXmlTag))
							{
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassXmlTag));
								// Dictionary.Add throws ArgumentException on a duplicate key. Two
								// descendants sharing an XmlTagName therefore stop the table from
								// being built, and the assert reports it earlier in debug builds.
								this.derivedClasses.Add(derivedClassXmlTag, derivedClass);
							}
						}
					}
				}	
			}
		}

		/// <summary>
		/// Read a moniker from the XML representation pointed to by the given XmlReader.
		/// </summary>
		/// <remarks>
		/// A reference to this instance can be (via qualified marker or otherwise),
		/// as a convenience, we return an actual instance to it instead (if it exists).
		/// </remarks>
		/// <param name="reader">XmlReader reference markup read from.</param>
		/// <param name="serializationContext">SerializationContext for the serialization.</param>
		/// <param name="sourceRolePlayer">ModelElement that moniker can be used to reference.</param>
		/// <param name="relDomainClassId">DomainClassId of relationship from which a moniker is being reference.</param>
		/// <param name="partition">Partition in which the moniker should be created.</param>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker result = null;
	
			// Check to see if there is an XML tag to be read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
	
				// Check to see if the XML element tag is a tag which could imply instances to be created for this class.
				if (string.Compare(xmlTag, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// The XML tag matches the tag for this class, which means no ambiguity, so create
					// an instance of the model element it serializes.
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The XML tag does not match that of this serializer, which means that we have a candidate
					// for polymorphic deserialization, because this serializer supports serialization of the element
					// implied by the specified XML tag in place of this serializer.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						
					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);

					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// Moniker tags that are not in the table give a null result rather than an
					// error.
					if (derivedClassMonikers.TryGetValue(xmlTag, out derivedClass) && derivedClass != null)
					{
						// Look for a custom serializer on the derived class
						CommentConnectorSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentConnectorSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// Hands off to the derived serializer so that its CreateMonikerInstance
						// override builds the key.
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Creates a moniker from the XML representation pointed to by the given XmlReader.
		/// </summary>
		/// <param name="reader">XmlReader reference markup read from.</param>
		/// <param name="serializationContext">SerializationContext for the serialization.</param>
		/// <param name="sourceRolePlayer">ModelElement that moniker can be used to reference.</param>
		/// <param name="relDomainClassId">DomainClass of relationship from which a moniker is being reference.</param>
		/// <param name="partition">Partition in which the moniker should be created.</param>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			
			// An absent or empty moniker attribute is logged and yields null. Unlike
			// CreateInstance, no Guid is made up, since a reference to an element that does not
			// exist cannot be resolved.
			if (string.IsNullOrEmpty(idValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			
			try
			{
				// Ensure that the content of the attribute is a valid identifier.
				System.Guid id = new System.Guid(idValue);
				// Rewrites the Id in the "D" form so the moniker key matches what
				// CalculateQualifiedName writes. A value written with braces, or as 32 bare hex
				// digits in the "N" form, becomes the 36-character hyphenated 8-4-4-4-12 form, so
				// both spellings resolve to the same element.
				idValue = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				
				// Return the moniker.
				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(idValue, relDomainClassId, Company.Language4.CommentConnector.DomainClassId, partition.Store), partition.Store);
				
				// Location, line and column are kept on the moniker so it can be tied back to its
				// place in the file. Line and column stay unset when the reader gives no line
				// information.
				moniker.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo xmlLineInfo = reader as System.Xml.IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				
				return moniker;
			}
			catch (System.FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), idValue);
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), idValue);
			}
			
			return null;
		}

		/// <summary>
		/// Builds the lookup dictionary for derived class monikers.
		/// </summary>
		/// <param name="domainDataDirectory">DomainDataDirectory for current deserialization.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// Create a mapping from XmlMonikerTagName to domain class representing all model element which should be allowed 
			// in place of the element implied by this serializer.
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Company.Language4.CommentConnector.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				// Unlike the instance table, this one keeps abstract classes. A moniker only names
				// an existing element, so nothing has to be instantiated.
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedXmlMonikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedXmlMonikerTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedXmlMonikerTagName));
							// As with the instance table, a repeated moniker tag makes Add throw
							// ArgumentException.
							this.derivedClassMonikers.Add(derivedXmlMonikerTagName, derivedClass);
						}
					}
				}	
			}
		}

		/// <summary>
		/// Write out a moniker representation.
		/// </summary>
		/// <param name="writer">XmlWriter for the serialization.</param>
		/// <param name="serializationContext">SerializationContext for the serialization.</param>
		/// <param name="element">ModelElement that moniker can be used to reference.</param>
		/// <param name="sourceRolePlayer">ModelElement used as the marker.</param>
		/// <param name="relSerializer">Serializer for relationship being used.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			
			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");

			// The moniker text is the element's Id in "D" form. This is the same form
			// CreateMonikerInstance normalises read values to, so written references read back to
			// the same key.
			string monikerName = this.CalculateQualifiedName(serializationContext.Directory, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerName));

			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerName);
			writer.WriteEndElement();
		}
				
		/// <summary>
		/// Write out a representation of this element and all sub-elements to XML.
		/// The representation generated here is such that theif the XML is read with Read() or
		/// TryCreateInstance, a ModelElement should be created which is equivalent to this ModelElement
		/// when it was serialized.
		/// </summary>
		/// <param name="writer">XmlWriter to use for this serialization.</param>
		/// <param name="serializationContext">SerializationContext to use for this serialization.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="rootElementSettings">Any settings which are to be applied on writing the root element of a serialization.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");
	
			// The target namespace and the domain model namespace declarations are written only
			// when rootElementSettings carries a non-empty target namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Every element gets its Id in "D" form, and CreateInstance reads this attribute back
			// as the element's identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only when rootElementSettings is supplied, while Read
				// always tries to read them.
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			if (!serializationContext.Result.Failed)
			{							
				// Child elements are skipped once the context has failed. The end tag below is
				// still written so the XML stays well formed.
				WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement();
		}
		#endregion

		#region CommentConnector Qualified Name and Marker Reference Handling
		/// <summary>
		/// Calculate a qualified name for the specified element.
		/// The qualified name should allow for a global grand-parent reference
		/// that can be used to resolve the element when reading the qualified name.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory for the serialization.</param>
		/// <param name="element">ModelElement for which we need to calculate a qualified name.</param>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null)
				throw new System.ArgumentNullException("directory");
			
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Company.Language4.CommentConnector realElement = element as Company.Language4.CommentConnector;
			System.Diagnostics.Debug.Assert(realElement != null, "Expecting an instance of CommentConnector!");
			
			// The qualified name is only the Id, so it does not change when the element moves
			// within the model.
			return realElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// This returns the serialized representation for the qualifier for the moniker element.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory for the serialization.</param>
		/// <param name="element">Element for which we need to return the qualifier.</param>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			// Monikers carry no qualifier, because the Guid alone identifies the element.
			return string.Empty;
		}
		#endregion
		
		#region Member variables
		/// <summary>
		/// This is a lookup table which is used to determine all of the environment DomainClass which can
		/// potentially be serialized by this serializer.
		/// KEY: The XML tag name
		/// VALUE: The domain class which can be serialized by this serializer.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// This is a lookup table which is used to determine all environment DomainClasses which can
		/// potentially be serialized by this serializer.
		/// KEY: The XML tag name
		/// VALUE: The domain class which can be serialized by this serializer.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
	}
}
