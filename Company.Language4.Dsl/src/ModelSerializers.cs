/*
 * Reads and writes XML for ClassModelElement and ModelType elements, with ModelTypeSerializer
 * derived from ClassModelElementSerializer. Neither serializer reads, creates or writes an element
 * under its own tag: its tag names are empty, and Read, Write and CreateInstance throw.
 * TryCreateInstance and TryCreateMonikerInstance instead match the current XML element's local
 * name against a table of descendant domain classes. They then hand the work to the serializer
 * registered for the matched class. Each table is built lazily on first use, kept in instance
 * fields and dropped by Reset. ClassModelElementSerializer also handles the "description"
 * attribute and builds qualified names by walking up through embedding parents.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


using Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement;









namespace Company.Language4
{
	#region ClassModelElement serializer

	/// <summary>
	/// Serializer for ClassModelElement that adds the "description" attribute on top of
	/// NamedElementSerializer. It routes element and reference creation to the serializers of
	/// concrete descendant classes, chosen by XML tag.
	/// </summary>
	public class ClassModelElementSerializer : NamedElementSerializer
	{
		/// <summary>
		/// Maps the XML tag name of each non-abstract descendant of ClassModelElement to its domain
		/// class; null until TryCreateInstance first needs it or after Reset.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps the moniker tag name of each descendant of ClassModelElement to its domain class;
		/// null until TryCreateMonikerInstance first needs it or after Reset.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		public ClassModelElementSerializer()	
			: base()
			{
		}

		/// <summary>
		/// Clears both cached tables so the next lookup rebuilds them from the current directory,
		/// after the base serializer has reset its own state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// An empty tag keeps this class out of every lookup table built in this file, because
		/// those builders skip serializers whose tag name is null or empty.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Empty, so no moniker table built here maps a tag to this class.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// CreateMonikerInstance reads the attribute named by this virtual property, so the name
		/// that is used comes from the override on the serializer that actually runs it.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Elements of this class are never read directly through this serializer; a descendant's
		/// serializer must handle them.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Called after the base class has read its own attributes; it reads the "description"
		/// attribute into ClassModelElement.Description. Descendant serializers that do not
		/// override this method inherit the same handling.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			ClassModelElement instance = element as ClassModelElement;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ClassModelElement");
			// Once an earlier step has marked the result as failed, no further attributes are
			// read.
			if (!serializationContext.Result.Failed)
			{
				// A null value means the attribute is absent, and Description then keeps whatever
				// value it already had.
				string attribValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (attribValue != null)
				{
					string unescapedValue;
					// Converts the raw attribute text to a string value; when conversion fails,
					// the property is left unchanged and a message is logged instead.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out unescapedValue))
					{
						instance.Description = unescapedValue;
					}
					else
					{
						// Records that the value was ignored, with the reader's position, and does
						// not fail the whole load.
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), attribValue);
					}
				}
			}
		}

		/// <summary>
		/// Returns a new element for the current XML element when its local name matches a concrete
		/// descendant of ClassModelElement, and null otherwise. A null result lets the caller try
		/// other serializers. Arguments must not be null.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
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

			ModelElement instance = null;
			// Only a start of an element, read before end of input and with no prior failure, can
			// produce an instance; text, whitespace or end tags give null.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Only the local name is compared, so the element's namespace prefix does not
				// affect which class is chosen.
				string elementName = reader.LocalName;

				// Built once per serializer instance; Reset sets the field back to null so the
				// next call rebuilds it.
				if (this.derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				System.Diagnostics.Debug.Assert(this.derivedClasses != null);

				Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
				// A tag that is not in the table yields null rather than an error.
				if (this.derivedClasses.TryGetValue(elementName, out domainClass) && domainClass != null)
				{
					// The matched class's own serializer creates the element, so the concrete type
					// comes from that serializer's CreateInstance rather than from this one.
					ClassModelElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ClassModelElementSerializer;
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					instance = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return instance;
		}

		/// <summary>
		/// This serializer never creates instances itself; TryCreateInstance always delegates to a
		/// descendant's serializer.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			throw new System.NotSupportedException();
		}
		

		/// <summary>
		/// Fills derivedClasses from every descendant of ClassModelElement in the domain data
		/// directory. A class is added only when it is not abstract, has a registered serializer
		/// and that serializer reports a non-empty XmlTagName.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);

            // Keys compare case-sensitively under the current culture, so a tag written as "Foo"
            // does not match a table key "foo".
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo klass = domainDataDirectory.GetDomainClass(ClassModelElement.DomainClassId);
			System.Diagnostics.Debug.Assert(klass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants covers the whole subtree below ClassModelElement, not just its direct
			// children, so deeper subclasses are also reachable by tag.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = klass.AllDescendants;
			if (subClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo child in subClasses)
				{
					System.Type implClass = child.ImplementationClass;
					// Abstract implementation classes cannot be instantiated, so they get no entry
					// even if their serializer has a tag name.
					if (!implClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Serializers with an empty tag, such as the two in this file, are
							// skipped, so they never receive calls from the dispatch in
							// TryCreateInstance.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants with the same tag would make Add throw an
								// ArgumentException, even in builds where the assertion is
								// compiled out.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, child);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker for a reference written as the current XML element, for example the
		/// target end of a relationship. It matches the element's local name against the moniker
		/// tag table and delegates to the matched class's serializer. It returns null when nothing
		/// matches or reading cannot proceed.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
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

			Microsoft.VisualStudio.Modeling.Moniker instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// Built lazily and separately from the element table, since it is keyed by
				// MonikerTagName rather than XmlTagName.
				if (this.derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

				Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
				// The matched serializer's CreateMonikerInstance runs with that serializer's own
				// MonikerAttributeName override.
				if (this.derivedClassMonikers.TryGetValue(elementName, out domainClass) && domainClass != null)
				{
					ClassModelElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ClassModelElementSerializer;
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return instance;
		}

		/// <summary>
		/// Reads the referenced element's name from the moniker attribute. It then asks the
		/// relationship's serializer to turn that name into an unresolved moniker pointing at a
		/// ClassModelElement in the same store.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute is read in the context of the source role player, the element that
			// holds the reference.
			string name = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty reference name is reported as a missing moniker, and no moniker
			// is created.
			if (string.IsNullOrEmpty(name))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// relDomainClassId identifies the relationship being read, and its serializer decides
			// how the reference name becomes a moniker.
			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The target domain class is ClassModelElement itself, so the name can resolve to any
			// element of this class or its descendants.
			Microsoft.VisualStudio.Modeling.Moniker moniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, ClassModelElement.DomainClassId, name, partition.Store);
			// Copies the serialization context's location onto the moniker, so the moniker records
			// which input it came from.
			moniker.Location = serializationContext.Location;

			// Line and column are set only when the reader tracks positions, that is when it
			// implements IXmlLineInfo; otherwise they keep their defaults.
			System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}

			return moniker;
		}

		/// <summary>
		/// Fills derivedClassMonikers from the descendants of ClassModelElement whose serializers
		/// report a non-empty MonikerTagName. The same duplicate rule applies as for the element
		/// table.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo klass = domainDataDirectory.GetDomainClass(ClassModelElement.DomainClassId);
			System.Diagnostics.Debug.Assert(klass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = klass.AllDescendants;
			if (subClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo child in subClasses)
				{
					// Unlike the element table, abstract descendants are not filtered out here, so
					// any descendant whose serializer has a moniker tag is added.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, child);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes nothing and reports through the context that elements of this class cannot be
		/// written as monikers.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			Language4SerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ClassModelElement");
		}

		/// <summary>
		/// Writing always goes through the concrete element's own serializer; calling this one
		/// throws.
		/// </summary>
		public override void Write(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// After the base class writes its attributes, adds "description" unless the value is null.
		/// An empty value is also left out unless the context asks for optional properties with
		/// default values.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			ClassModelElement instance = element as ClassModelElement;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ClassModelElement");
			if (!serializationContext.Result.Failed)
			{
				string value;
				value = instance.Description;
				if (!serializationContext.Result.Failed)
				{
					// For example, Description "abc" writes description="abc". Description "" is
					// omitted when WriteOptionalPropertiesWithDefaultValue is false and written as
					// description="" when it is true. A null Description is never written.
					if (value != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(value, string.Empty) != 0))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", value);
					}
				}
			}
		}

		/// <summary>
		/// Builds a slash-separated path name for the element by appending its Name to the
		/// qualified name of its embedding parent. Each ancestor's serializer computes that parent
		/// name recursively.
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			ClassModelElement instance = element as ClassModelElement;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ClassModelElement!");

			string name = instance.Name;
			string parentMoniker = null;

			// The embedding parent is the element that contains this one; an element without one
			// gets a name rooted at "/".
			Microsoft.VisualStudio.Modeling.ModelElement parent = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				// Recursion runs through each ancestor's own serializer, so every level can format
				// its part differently.
				parentMoniker = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			// With Name "Foo": no parent or an empty parent name gives "/Foo". A fully qualified
			// parent name P gives "P/Foo", and any other parent name P gives "/P/Foo".
			if (string.IsNullOrEmpty(parentMoniker))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(parentMoniker))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentMoniker, name);
			}
			else
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentMoniker, name);
			}
		}

		/// <summary>
		/// Returns the moniker qualifier of the element's embedding parent, as computed by that
		/// parent's serializer, so the qualifier comes from the top of the embedding chain.
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			ClassModelElement instance = element as ClassModelElement;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ClassModelElement!");

			Microsoft.VisualStudio.Modeling.ModelElement parent = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				// Passes the question up one level; the parent's serializer may itself recurse
				// further.
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			else
			{
				// An element with no embedding parent has an empty qualifier.
				return string.Empty;
			}
		}
	}
	#endregion

	#region ModelType serializer

	/// <summary>
	/// Serializer for ModelType, with the same dispatch-only pattern as its base but rooted at
	/// ModelType. It overrides neither ReadPropertiesFromAttributes nor
	/// WritePropertiesAsAttributes, so the "description" handling is inherited.
	/// </summary>
	public class ModelTypeSerializer : ClassModelElementSerializer
	{
		/// <summary>
		/// These private fields are separate from the base class's fields of the same name; this
		/// class's lookups use only these.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		public ModelTypeSerializer()	
			: base()
			{
		}

		/// <summary>
		/// The base Reset clears the base class's tables; this override clears this class's own
		/// copies as well.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Empty, so this class is never added to the ClassModelElement tables above, which skip
		/// empty tags.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// ModelType elements must be read by a descendant's serializer; calling this one throws.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Same checks and lazy table build as the base version, but the tag is matched only
		/// against concrete descendants of ModelType, so descendants of ClassModelElement outside
		/// that subtree return null here.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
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

			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				if (this.derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				System.Diagnostics.Debug.Assert(this.derivedClasses != null);

				Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
				if (this.derivedClasses.TryGetValue(elementName, out domainClass) && domainClass != null)
				{
					// The matched class's serializer is expected to be a ModelTypeSerializer, and
					// its CreateInstance builds the element.
					ModelTypeSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ModelTypeSerializer;
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					instance = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return instance;
		}

		/// <summary>
		/// Never creates instances itself; creation is always left to a descendant's serializer.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			throw new System.NotSupportedException();
		}
		

		/// <summary>
		/// Same rules as the base table builder (not abstract, registered serializer, non-empty
		/// XmlTagName), applied to the subtree under ModelType.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);

            this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// Starting from ModelType rather than ClassModelElement limits the table to that
			// subtree.
			Microsoft.VisualStudio.Modeling.DomainClassInfo klass = domainDataDirectory.GetDomainClass(ModelType.DomainClassId);
			System.Diagnostics.Debug.Assert(klass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = klass.AllDescendants;
			if (subClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo child in subClasses)
				{
					System.Type implClass = child.ImplementationClass;
					if (!implClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, child);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Resolves a reference element by moniker tag among descendants of ModelType and delegates
		/// to the matched serializer; returns null when nothing matches.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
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

			Microsoft.VisualStudio.Modeling.Moniker instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				if (this.derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

				Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
				if (this.derivedClassMonikers.TryGetValue(elementName, out domainClass) && domainClass != null)
				{
					ModelTypeSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ModelTypeSerializer;
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return instance;
		}

		/// <summary>
		/// Same steps as the base version, except the moniker it builds targets ModelType, so the
		/// name must resolve to a ModelType or one of its descendants.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string name = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(name))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The target domain class here is ModelType, unlike the base version, which uses
			// ClassModelElement.
			Microsoft.VisualStudio.Modeling.Moniker moniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, ModelType.DomainClassId, name, partition.Store);
			moniker.Location = serializationContext.Location;

			System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}

			return moniker;
		}

		/// <summary>
		/// Includes every descendant of ModelType, abstract or not, whose serializer reports a
		/// non-empty MonikerTagName.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo klass = domainDataDirectory.GetDomainClass(ModelType.DomainClassId);
			System.Diagnostics.Debug.Assert(klass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = klass.AllDescendants;
			if (subClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo child in subClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, child);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports that ModelType elements cannot be written as monikers; nothing is written.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			Language4SerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ModelType");
		}

		/// <summary>
		/// Writing is left to the concrete class's serializer; calling this one throws.
		/// </summary>
		public override void Write(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Same path-building rule as the base version, applied to a ModelType instance, with the
		/// same recursion through each embedding parent's serializer.
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			ModelType instance = element as ModelType;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ModelType!");

			string name = instance.Name;
			string parentMoniker = null;

			Microsoft.VisualStudio.Modeling.ModelElement parent = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				parentMoniker = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			// With Name "Bar" and no parent moniker the result is "/Bar"; with a parent moniker P
			// it is "P/Bar" when P is fully qualified and "/P/Bar" otherwise.
			if (string.IsNullOrEmpty(parentMoniker))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(parentMoniker))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentMoniker, name);
			}
			else
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentMoniker, name);
			}
		}

		/// <summary>
		/// Returns the embedding parent's qualifier through that parent's serializer, or an empty
		/// string when the ModelType has no embedding parent.
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			ModelType instance = element as ModelType;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of ModelType!");

			Microsoft.VisualStudio.Modeling.ModelElement parent = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			else
			{
				return string.Empty;
			}
		}
	}
	#endregion

}
