/*
 * Reads and writes Comment model elements as XML for the Visual Studio modeling serialization
 * framework, and lets other elements refer to a Comment by its Guid Id. On load, Read takes the
 * "text" attribute first and then the "subjects" children. Each child is either a short-form
 * moniker of a ModelType, which becomes a CommentReferencesSubjects link, or a full link element,
 * which is passed to the relationship's serializer. On save, Write emits the comment element with
 * its Id and text, then one moniker per subject, or the full element for a derived link type.
 * TryCreateInstance and TryCreateMonikerInstance match the current tag against this class first,
 * then against derived classes through two lookup tables that are built on first use and cleared
 * by Reset. Most steps check serializationContext.Result.Failed and stop doing further work once a
 * failure has been recorded.
 */
using Microsoft.VisualStudio.Modeling;

#pragma warning disable 1591 // Ignore "Missing XML Comment" warning
namespace Company.Language4
{
	#region Comment serializer

	/// <summary>
	/// Serializer for the Comment domain class (monikerized by Id).
	/// </summary>
	public class CommentSerializer : DomainClassXmlSerializer
	{
		/// <summary>
		/// Maps the XmlTagName of each non-abstract descendant of Comment that has a serializer to
		/// its DomainClassInfo; stays null until TryCreateInstance first meets a tag other than
		/// "comment".
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps the MonikerTagName of each descendant of Comment that has a serializer to its
		/// DomainClassInfo, abstract descendants included; stays null until
		/// TryCreateMonikerInstance first meets a tag other than "commentMoniker".
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// CommentSerializer Constructor
		/// </summary>
		public CommentSerializer()
			: base()
		{
		}

		/// <summary>
		/// Resets the serializer. Resets cache for derived classes.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Nulling both tables makes the next lookup rebuild them from the directory and domain
			// data passed to that call.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// The name of the XmlTag that this serializer serializes.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// TryCreateInstance compares the current element name against this value, and
				// Write uses it as the start tag; a derived class's own tag is found through
				// derivedClasses instead.
				return "comment";
			}
		}

		/// <summary>
		/// The name of the MonikerXmlTag this serializer serializes.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Written by WriteMoniker for short-form references and matched by
				// TryCreateMonikerInstance before it falls back to derived moniker tags.
				return "commentMoniker";
			}
		}

		/// <summary>
		/// The Name of the Moniker Attribute pointed to by this serializer.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A moniker element carries the referenced Comment's Guid in this attribute, in
				// the same "D" form that CalculateQualifiedName produces.
				return "Id";
			}
		}

		/// <summary>
		/// Reads a Comment: attributes, then the child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element instance to read into.</param>
		/// <param name="reader">XmlReader positioned on the comment element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// Debug.Assert halts debug builds early, while the explicit throw still guards release
			// builds; the same pattern recurs in every public entry point below.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Attributes are read while the reader is still on the start tag, because they cannot
			// be reached once the reader moves into the children.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// A self-closing <comment .../> has no children, so it goes straight to the final
				// Skip.
				if (!reader.IsEmptyElement)
				{
					// Moves onto the first child, and ReadExtensions is given the chance to read
					// before the Comment's own child elements are read.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements returns at the first child it does not recognise. That element
					// is reported and skipped, and the loop resumes, so children subjects, x,
					// subjects give two read "subjects" and one message for x.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs on every path, including after a failure, and moves the reader past the
			// comment's end tag or past the empty element, leaving it on the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base attributes are read first; the Comment-specific "text" is read only if that
			// left no failure.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			Comment instance = element as Comment;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Comment");
			if (!serializationContext.Result.Failed)
			{
				// ReadAttribute returns null when "text" is absent, and in that case Text keeps
				// whatever value it already has.
				string attribValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "text");
				if (attribValue != null)
				{
					string unescapedValue;
					// When conversion fails, the raw string is reported as an ignored value and
					// Text is left unchanged rather than set to a partial value.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out unescapedValue))
					{
						instance.Text = unescapedValue;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "text", typeof(string), attribValue);
					}
				}
			}
		}

		protected override void ReadElements(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			Comment instance = element as Comment;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Comment!");
			// At the end of the children the reader sits on the comment's end tag, so
			// ReadChildElements is called only when the reader is on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
		}

		/// <summary>
		/// Only "subjects" is handled here; any other name returns at once so that Read's loop
		/// reports it. Repeated "subjects" elements each add further links to the same Comment.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, Comment element, System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "subjects":
						// <subjects/> holds no links, so it is only stepped over.
						if (reader.IsEmptyElement)
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						else
						{
							// Enters the element, reads every link child until the end tag is
							// reached, then Skip steps past </subjects> to the next sibling.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							ReadCommentReferencesSubjectsInstances(serializationContext, element, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					default:
						return;
				}
			}
		}

		/// <summary>
		/// Reads the monikers of the subjects (short form) and creates the CommentReferencesSubjects links.
		/// </summary>
		private static void ReadCommentReferencesSubjectsInstances(SerializationContext serializationContext, Comment element, System.Xml.XmlReader reader)
		{
			// Each child is tried first as a short-form moniker and then as a full link element;
			// unrecognised children are skipped.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The ModelType serializer is asked for a moniker because the subject end of the
				// link is a ModelType; it returns null when the tag is not one of its moniker
				// tags.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ModelType.DomainClassId);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ModelType!");
				Microsoft.VisualStudio.Modeling.Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, CommentReferencesSubjects.DomainClassId, element.Partition);
				if (moniker != null)
				{
					// The Subject role is assigned a moniker rather than an element, so the link
					// refers to the ModelType by key and not by a loaded instance.
					new CommentReferencesSubjects(element.Partition,
						new Microsoft.VisualStudio.Modeling.RoleAssignment(CommentReferencesSubjects.CommentDomainRoleId, element),
						new Microsoft.VisualStudio.Modeling.RoleAssignment(CommentReferencesSubjects.SubjectDomainRoleId, moniker)
						);
					// Creating a moniker does not move the reader, so the moniker element is
					// skipped explicitly here.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
				else
				{
					System.Type relType = typeof(CommentReferencesSubjects);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesSubjects.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesSubjects!");
					// Null means the tag is not a known CommentReferencesSubjects element either,
					// and the element is skipped without a message.
					CommentReferencesSubjects newRel = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CommentReferencesSubjects;
					if (newRel != null)
					{
						// The writer emits exactly CommentReferencesSubjects in short form, so
						// finding it in full form raises ExpectingShortFormRelationship; the link
						// is still read. Derived link types are expected in full form and raise no
						// message.
						if (newRel.GetType() == relType)
							Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CommentReferencesSubjects));
						// The Comment end is set here because the link element sits inside the
						// Comment, and the link's own serializer reads the rest.
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newRel, CommentReferencesSubjects.CommentDomainRoleId, element);
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newRelSerializer = serializationContext.Directory.GetSerializer(newRel.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(newRelSerializer != null, "Cannot find serializer for " + newRel.GetDomainClass().Name + "!");
						// Read consumes the whole link element, including its end tag, so no Skip
						// follows on this path.
						newRelSerializer.Read(serializationContext, newRel, reader);
					}
					else
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
		}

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
				// An exact match on "comment" creates a Comment here; any other tag is looked up
				// among the derived classes.
				if (string.Compare(elementName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first non-matching tag and then reused until Reset
					// clears it.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClasses != null);

					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// An unknown tag, for example one that belongs to an unrelated class, leaves
					// instance null so that the caller sees that no element was created.
					if (this.derivedClasses.TryGetValue(elementName, out domainClass) && domainClass != null)
					{
						// The lookup expects each derived class's serializer to be a
						// CommentSerializer, since it calls that serializer's CreateInstance.
						CommentSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as CommentSerializer;
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}

		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The Id attribute becomes the new element's Id, which is what lets monikers written
			// as that Id find it again.
			string strId = reader.GetAttribute("Id");
			try
			{
				System.Guid id;
				// A missing or empty Id still yields a Comment, given a fresh Guid, and the
				// MissingId message records the Guid that was chosen.
				if (string.IsNullOrEmpty(strId))
				{
					id = System.Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
					id = new System.Guid(strId);
				// The Id is passed as a property assignment at construction, so the element keeps
				// the Id from the file instead of receiving a generated one.
				return new Comment(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				// Each catch reports the raw Id string as an invalid Guid, and the method then
				// returns null without creating a Comment or moving the reader.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), strId);
			}
			catch (System.FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), strId);
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), strId);
			}
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);

			// Tags are keyed with a culture-aware comparer, the same comparison TryCreateInstance
			// uses for the base tag.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo klass = domainDataDirectory.GetDomainClass(Comment.DomainClassId);
			System.Diagnostics.Debug.Assert(klass != null, "Cannot find DomainClassInfo for Comment!");
			// AllDescendants covers subclasses at every depth, not only the direct ones.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = klass.AllDescendants;
			if (subClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo child in subClasses)
				{
					System.Type implClass = child.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry. Descendants
					// with no serializer, or with an empty tag, are left out as well.
					if (!implClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// If two descendants share a tag, Dictionary.Add throws
								// ArgumentException in release builds once the assert is compiled
								// out.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, child);
							}
						}
					}
				}
			}
		}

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
				// An exact "commentMoniker" is handled by this serializer; other tags are looked
				// up among the derived classes' moniker tags.
				if (string.Compare(elementName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on first need and reused until Reset clears it, in the same way as
					// derivedClasses.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out domainClass) && domainClass != null)
					{
						// The resolved class's serializer builds the moniker, so a derived class's
						// own moniker format is respected.
						CommentSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as CommentSerializer;
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// Creates the moniker of a Comment from its Id.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The Id is read with sourceRolePlayer as context, because the moniker appears inside
			// the referring element rather than inside a Comment.
			string idValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(idValue))
			{
				// An absent or empty Id produces no moniker; the MissingMoniker message names the
				// expected attribute.
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Parsing and then re-formatting with "D" canonicalises the key to 32 hex digits
				// in 8-4-4-4-12 groups without braces, so an Id written with braces and one
				// written without them give the same key.
				System.Guid id = new System.Guid(idValue);
				idValue = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the Id string, the relationship class and Comment's class id,
				// so references through different relationships produce different keys.
				Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(idValue, relDomainClassId, Comment.DomainClassId, partition.Store), partition.Store);
				// The file location, and the line and column when available, are stored on the
				// moniker so that it records where the reference appeared.
				moniker.Location = serializationContext.Location;

				// Not every XmlReader exposes line information; without it, Line and Column keep
				// their default values.
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (System.FormatException)
			{
				// A malformed Id is reported together with the value as it was read, and no
				// moniker is returned.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idValue);
				return null;
			}
			catch (System.OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idValue);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike derivedClasses, no IsAbstract check is made here, because a moniker only
			// names an element and creates none.
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo klass = domainDataDirectory.GetDomainClass(Comment.DomainClassId);
			System.Diagnostics.Debug.Assert(klass != null, "Cannot find DomainClassInfo for Comment!");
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
		/// Writes the moniker (the Id) of a Comment.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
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

			// The moniker value is the element's Id in "D" form, the same form that
			// CreateMonikerInstance parses back into a key.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerString));
			// Writes <commentMoniker Id="..."/>. The tag comes from the property, so a derived
			// serializer that overrides MonikerTagName writes its own tag.
			writer.WriteStartElement(this.MonikerTagName);
			Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}

		public override void Write(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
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

			// A target namespace is written only for a root element that has settings; nested
			// Comments are passed null settings and get a plain start tag.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// ToString(4) writes all four version parts, for example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written in "D" form, so CreateInstance can restore it exactly and
			// monikers elsewhere can match it.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when rootElementSettings is non-null.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so every start tag opened here is
			// closed.
			writer.WriteEndElement();
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Comment instance = element as Comment;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Comment");
			if (!serializationContext.Result.Failed)
			{
				// Read after the base attributes are written; nothing is emitted for "text" if the
				// base step failed.
				string value = instance.Text;
				if (!serializationContext.Result.Failed)
				{
					// Text is omitted when null, and when empty unless
					// WriteOptionalPropertiesWithDefaultValue is set. For example, an empty Text
					// with the flag off writes no attribute, and reading that back leaves Text
					// unchanged.
					if (value != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(value, string.Empty) != 0))
					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "text", value);
					}
				}
			}
		}

		protected override void WriteElements(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			Comment instance = element as Comment;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Comment!");
			// The Comment's own children are written only when the base step reported no failure.
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}

		/// <summary>
		/// Writes the subjects as bare monikers (short form), derived links in full.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, Comment element, System.Xml.XmlWriter writer)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<CommentReferencesSubjects> links = CommentReferencesSubjects.GetLinksToSubjects(element);
			// A Comment with no subjects writes no "subjects" element at all, which the reader
			// accepts because it reads children only when they are present.
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesSubjects.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesSubjects!");
				writer.WriteStartElement("subjects");
				System.Type relType = typeof(CommentReferencesSubjects);
				foreach (CommentReferencesSubjects link in links)
				{
					// Stops at the first failure, but the closing </subjects> is still written
					// below.
					if (serializationContext.Result.Failed)
						break;

					// A link of a derived relationship type is written in full by that type's
					// serializer, and the reader's fallback path reads it back.
					if (link.GetType() != relType)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						derivedSerializer.Write(serializationContext, link, writer);
					}
					else
					{
						ModelType subject = link.Subject;
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer subjectSerializer = serializationContext.Directory.GetSerializer(subject.GetDomainClass().Id);
						System.Diagnostics.Debug.Assert(subjectSerializer != null, "Cannot find serializer for " + subject.GetDomainClass().Name + "!");
						// The subject's own serializer chooses the moniker form, with this Comment
						// passed as source role player, matching the short form that
						// ReadCommentReferencesSubjectsInstances expects.
						subjectSerializer.WriteMoniker(serializationContext, subject, writer, element, relSerializer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Comments are monikerized by Id.
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Comment instance = element as Comment;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Comment!");
			// Uses the same "D" form as Write and CreateMonikerInstance, so a written reference
			// and the referenced Comment's Id compare equal.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Comments are monikerized by Id: no qualifier.
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			// The Guid alone identifies a Comment, so no qualifier is added to its moniker.
			return string.Empty;
		}
	}
	#endregion

}
#pragma warning restore 1591
