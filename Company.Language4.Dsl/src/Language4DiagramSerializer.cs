#pragma warning disable 1591

namespace Company.Language4
{
	/// <summary>
	/// Serializer class for Language4Diagram.
	/// </summary>
	public class Language4DiagramSerializer : Microsoft.VisualStudio.Modeling.Diagrams.DiagramSerializer
	{
		#region Constructor, State

		/// <summary>
		/// These map a derived serializer's XmlTagName, or its MonikerTagName, to the domain class
		/// it serializes. Each is built the first time an unknown tag is met and is cleared by
		/// Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Initializes a new instance of <see cref="Language4DiagramSerializer"/>.
		/// </summary>
		public Language4DiagramSerializer()
			: base()
		{
		}

		#endregion // Constructor, State

#region Reset()
		/// <summary>
		/// Called when the serializer is reset so that it can clean up any state information.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Dropping both tables makes the next read rebuild them from the directory used by
			// that read.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
#endregion // Reset()
#region XmlTagName property
		/// <summary>
		/// Gets the tag name when serializing.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return @"language4Diagram"; }
		}
#endregion // XmlTagName property

#region MonikerTagName property
		/// <summary>
		/// Gets the tag name when serializing a moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return @"language4DiagramMoniker"; }
		}
#endregion // MonikerTagName property

#region MonikerAttributeName property
		/// <summary>
		/// Gets the attribute name when serializing a native link.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return @"Id"; }
		}
#endregion // MonikerAttributeName property

#region Read method
		/// <summary>
		/// Reads <see cref="Language4Diagram"/>-specific information from XML.  Assumes that context and element are non-null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to read into.</param>
		/// <param name="reader">Reader to read state from.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			// Debug.Assert stops only debug builds; the throw enforces the same non-null rule in
			// release builds.
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");

			// Attributes are read before any child. A failed result skips all child reading, but
			// the final Skip still runs, so the reader always leaves this element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// We may have been reading extensions / custom attributes and we should have stopped at the closing element.
				// Otherwise, skip until we hit the first child.
				// Read extensions first, so that codegen can still override when we read children (e.g. ShapeMap)
				if (!reader.IsEmptyElement)
				{
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Look for Extensions
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements consumes the children it recognizes. Anything still positioned
					// at an element afterwards is reported and skipped, so each pass moves the
					// reader forward and the loop ends at the closing tag or on failure.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// Read unrecognized elements to
							// report serialization error,
							// then skip to end element.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}

			}

			// Skip to end element, or self
			// closed element.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
#endregion // Read method

#region TryCreateInstance method
		/// <summary>
		/// Creates an instance of Language4Diagram if the specified XML node represents it or its descendent classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read state from.  The reader should be positioned at the start element.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>Instance of Language4Diagram or null.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");

			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string kind = reader.LocalName;
				// The comparison is case-sensitive and uses the current culture. A tag that
				// differs only in case goes to the derived lookup instead of being taken as this
				// diagram.
				if (string.Compare(kind, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					// Create the instance of the diagram since the serializer is directly bound to this diagram class.
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Create an instance of a derived class whose serializer is directly bound to it and whose serializer's
					// XmlTagName matches the current element name (which is used as an argument for local variable kind here).

					// First make sure to construct the mapping between XmlTagName (for serializers) and their respecitve
					// domain classes. The lookup table is built on demand when the first derived element is encountered.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// A tag with no entry leaves the result null, so other serializers can handle
					// the element. The serializer found must derive from
					// Language4DiagramSerializer, because CreateInstance is called on the cast
					// result and Debug.Assert is compiled out of release builds.
					if (derivedClasses.TryGetValue(kind, out domainClass) && domainClass != null)
					{
						Language4DiagramSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as Language4DiagramSerializer;

						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}
#endregion // TryCreateInstance

#region CreateInstance method
		/// <summary>
		/// Creates an instance of Language4Diagram.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read state from.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>Instance of Language4Diagram.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idValue = reader.GetAttribute(@"Id");
			global::System.Guid id;
			try
			{
				// A missing or empty Id is not fatal. A fresh Guid is made and MissingId is
				// reported, so the diagram still loads, but under a new Id.
				if (string.IsNullOrEmpty(idValue))
				{
					id = global::System.Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id makes the Guid constructor throw FormatException or
					// OverflowException. Both are reported below, and no diagram is created.
					id = new global::System.Guid(idValue);
				}
				return new Language4Diagram(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment,id));
			}
				catch (global::System.ArgumentNullException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(global::System.Guid), idValue);
					return null;
				}
				catch (global::System.FormatException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(global::System.Guid), idValue);
					return null;
				}
				catch (global::System.OverflowException)
				{
					Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(global::System.Guid), idValue);
					return null;
				}
		}
#endregion // CreateInstance method

#region ConstructDerivedClassLookupTable method
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Uses the same current-culture comparison as the tag check in TryCreateInstance, so
			// both agree on which names match.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo diagramRoot = domainDataDirectory.GetDomainClass(Language4Diagram.DomainClassId);

			global::System.Diagnostics.Debug.Assert(diagramRoot != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = diagramRoot.AllDescendants;

			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					global::System.Type implementationClass = derivedClass.ImplementationClass;

					// Ignore abstract classes.
					if (!implementationClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string key = derivedSerializer.XmlTagName;
							// A serializer with an empty tag name cannot be matched by element
							// name, so it is left out.
							if (!string.IsNullOrEmpty(key))
							{
								// Two derived serializers with the same tag trip this assert in
								// debug builds. In any build, Add then throws ArgumentException.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(key));
								this.derivedClasses.Add(key, derivedClass);
							}
						}
					}
				}
			}
		}
#endregion // ConstructDerivedClassLookupTable method

#region TryCreateMonikerInstance method
		/// <summary>
		/// Creates an instance of the Language4Diagram Moniker if the node is of the serialized moniker type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read state from.</param>
		/// <param name="sourceRolePlayer">The domain class from which the link was made.</param>
		/// <param name="relDomainClassId">The DomainClassInfo from which the link was made.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>New instance of a Language4Diagram Moniker.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");

			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Uses the same case-sensitive, current-culture match as the element tag. A
				// matching name makes a moniker for this diagram class directly.
				if (string.Compare(localName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					// Create moniker instance for the diagram.
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Create a moniker instance for a derived class whose serializer has an XmlTagName equal to the name of
					// the current element

					// First make sure to construct the mapping between XmlTagName (for serializers) and their respecitve
					// domain classes (for diagrams that plug into product implementation diagrams).
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// An unknown moniker tag gives null. As with elements, the serializer found
					// must derive from this class for CreateMonikerInstance to be called on it.
					if (derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						Language4DiagramSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as Language4DiagramSerializer;
						
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}
#endregion // TryCreateMonikerInstance method

#region CreateMonikerInstance method
		/// <summary>
		/// Creates an instance of the Language4Diagram Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read state from.</param>
		/// <param name="sourceRolePlayer">The domain class from which the link was made.</param>
		/// <param name="relDomainClassId">The DomainClassInfo from which the link was made.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>New instance of a Language4Diagram Moniker.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty id reports MissingMoniker and gives no moniker. Unlike
			// CreateInstance, no Guid is generated here.
			if (string.IsNullOrEmpty(idValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				global::System.Guid id = new global::System.Guid(idValue);
				// Rewrites the id in the "D" form: 32 lowercase hex digits in 8-4-4-4-12 groups
				// with hyphens. A braced, unhyphenated or uppercase spelling of the same Guid
				// therefore gives the same key as the name CalculateQualifiedName writes.
				idValue = id.ToString(@"D", global::System.Globalization.CultureInfo.CurrentCulture);
				// The key always carries Language4Diagram.DomainClassId, even when this method is
				// reached through a derived tag, unless the derived serializer overrides it.
				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(idValue, relDomainClassId, Language4Diagram.DomainClassId, partition.Store), partition.Store);
				// Records where the moniker was read. The location is always kept; line and column
				// are kept only when the reader provides line info.
				moniker.Location = serializationContext.Location;
				global::System.Xml.IXmlLineInfo xmlLineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch (global::System.FormatException)
			{
				// A value the Guid constructor rejects is reported with the attribute name and the
				// raw text, and no moniker is created.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), idValue);
				return null;
			}
			catch (global::System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), idValue);
				return null;
			}
		}
#endregion // CreateMonikerInstance method

#region ConstructDerivedClassMonikersLookupTable method
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo diagramRoot = domainDataDirectory.GetDomainClass(Language4Diagram.DomainClassId);

			global::System.Diagnostics.Debug.Assert(diagramRoot != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = diagramRoot.AllDescendants;

			if (allDescendants != null)
			{
				// Abstract classes are kept here, unlike in the element table, because this path
				// only builds a Moniker and constructs no element.
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string key = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(key))
						{
							// As in the element table, a duplicate moniker tag makes Add throw
							// ArgumentException.
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(key));
							this.derivedClassMonikers.Add(key, derivedClass);
						}
					}
				}
			}
		}
#endregion // ConstructDerivedClassMonikersLookupTable method

#region WriteMoniker method
		/// <summary>
		/// Writes the moniker of the serialized element in an external link as the Language4Diagram moniker tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Diagram element to write.</param>
		/// <param name="writer">Writer to write state to.</param>
		/// <param name="sourceRolePlayer">The domain class from which the link is being written.</param>
		/// <param name="relSerializer">Uses the local XmlTagName of the relationship as the parent element for the moniker tag.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");

			// The moniker is the diagram Id in "D" form, the same form CreateMonikerInstance
			// normalizes to, so a written moniker reads back to the same key.
			string name = CalculateQualifiedName(serializationContext.Directory, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(name));

			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, name);
			writer.WriteEndElement(); // monikerTagName
		}
#endregion // WriteMoniker method

#region Write method
		/// <summary>
		/// Writes the XML representation of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Writer to write state to.</param>
		/// <param name="rootElementSettings">Additional information if this element is the root of the document.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			
			// Write XML start element
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// With a target namespace, the root tag is written in it and the domain model
				// namespaces are declared on it. Otherwise the tag is written with no namespace.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Write dslVersion
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));

			// Write Id
			writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", global::System.Globalization.CultureInfo.CurrentCulture));

			// Write Properties
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write extensions
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only for the document root, which is when
				// rootElementSettings is non-null, and only if nothing has failed so far.
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write child elements
			if (!serializationContext.Result.Failed)
			{
				// After a failure the children are left out, but the end element below is still
				// written, so the start tag is always closed.
				this.WriteElements(serializationContext, element, writer);
			}

			// Write XML end element
			writer.WriteEndElement();
		}

#endregion // Write method

#region CalculateQualifiedName method
		/// <summary>
		/// Returns the external representation of this diagram instance.  This usually just means the string representation of the Id.
		/// </summary>
		/// <param name="directory">Directory of all serializers.</param>
		/// <param name="element">Diagram to calculate qualified name for.</param>
		/// <returns>String containing unique qualifier.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			var diagram = element as Language4Diagram;
			global::System.Diagnostics.Debug.Assert(diagram != null, "Expecting an instance of Language4Diagram!");
			// Only a Language4Diagram may be passed: the assert is gone in release builds, and
			// reading Id needs the cast to succeed. The "D" form gives 36 characters, matching the
			// Id attribute that Write emits.
			return diagram.Id.ToString(@"D", global::System.Globalization.CultureInfo.CurrentCulture);
		}
#endregion // CalculateQualifiedName method

#region GetMonikerQualifier method
		/// <summary>
		/// The external moniker when a diagram is a target of a moniker link and is not changed when its Id changes.
		/// </summary>
		/// <param name="directory">Directory of all serializers.</param>
		/// <param name="element">Diagram to get moniker qualifier for.</param>
		/// <returns>Empty string.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			// An empty qualifier means the moniker is the Id alone, with nothing prefixed to it.
			return string.Empty;
		}
#endregion // GetMonikerQualifier method
	}
}
#pragma warning restore 1591
