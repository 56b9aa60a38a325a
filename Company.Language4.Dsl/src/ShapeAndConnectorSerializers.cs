using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace Company.Language4
{
	// Shape serialization behavior for MultipleAssociationShape.
	/// <summary>
	/// Serializes and deserializes a MultipleAssociationShape to and from XML.
	/// </summary>
	public class MultipleAssociationShapeSerializer : global::Microsoft.VisualStudio.Modeling.Diagrams.ImageShapeSerializer
	{
		#region Constructors and overrides
		
				/// <summary>
		/// Clears the serializer so it can be used to serialize or deserialize a new object.
		/// </summary>
		public override void Reset()
		{
			// Dropping both lookup tables together with the base state makes a reused serializer
			// rebuild its tag mappings on the next lookup.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion
		#region Overidden Methods
		
		/// <summary>
		/// Gets the XML tag or element name that this serializer expects.
		///
		/// XmlTagName must be unique within the namespace, so it is strongly recommended
		/// that XmlTagName not conflict with any other serializer.  XmlTagName must be preserved
		/// in derived serializers because this is required in order to identify the XML that is to
		/// pass to a serializer.
		///
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "multipleAssociationShape";
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for its Moniker element.
		///
		/// MonikerTagName should be unique within the namespace, so it is strongly recommended
		/// that MonikerTagName not conflict with any other serializer.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "multipleAssociationShapeMoniker";
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for the Moniker attribute. 
		/// This attribute is the moniker to an element of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Reads an element from XML using the specified reader, attaches properties
		/// to the element, and adds the element to the model.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">The model element that data will be added to.</param>
		/// <param name="reader">XmlReader positioned inside an element for this ElementSerializer. The data
		/// is retrieved from this element and added to the model element. The reader is positioned on the end element that
		/// ends the element that was just read when Read exits.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Attributes are read while the reader is still on the start tag. SkipToFirstChild
			// moves past the start tag, so this order cannot be swapped.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// After a failed attribute read no children are visited. The final Skip below still
			// runs, so the caller's reader stays positioned past this element.
			if (!serializationContext.Result.Failed)
			{
				// Read child content if the element is not empty
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions before all so datas of extensions can be read
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop continues only while the reader is on an element. A text node, an
					// end tag or EOF ends it and leaves the end tag for the final Skip.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If still stuck on element after deserialization, let the user know the content is unexpected and
							// skip to the next element to continue deserialization.
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unrecognised element makes sure the reader moves
							// forward. Without it, ReadElements would see the same element on
							// every pass and the loop would never end.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Position the reader at the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Create a root domain element from the name of the current element in the reader.
		/// This is the element that contains the XmlTagName.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned inside an unknown element that the application wants to create
		/// an instance of.  If this serializer is a root element serializer
		/// then the reader will be positioned on the root element.</param>
		/// <param name="partition">Partition that the root element will be created in.</param>
		/// <returns>A new root element or null, if an instance could not be created.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			// Stays null when the context has already failed, at EOF, or when the reader is not on
			// an element.
			ModelElement element = null;

			// Position the reader at the first element for this serializer
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// An exact tag match creates this class directly. Any other tag is looked up among
				// the concrete descendants. Both paths compare with the current culture, because
				// the table's comparer uses the same rule as this Compare.
				if (string.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Cache the class infos for better performance
					if (this.derivedClasses == null)
					{
						// The table is built on the first tag that does not match and reused until
						// Reset clears it. It therefore reflects the directory and partition of
						// the first such call after each Reset.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClasses != null);

					DomainClassInfo classInfo = null;                   
					// An unknown tag leaves element null, so null tells the caller this serializer
					// does not handle the element. The reader is not moved on this path.
					if (this.derivedClasses.TryGetValue(name, out classInfo) && !Equals(classInfo, null))
					{

						// The serializer registered for the derived class must itself be a
						// MultipleAssociationShapeSerializer. Otherwise the cast gives null and
						// the call below throws NullReferenceException. Calling the derived
						// serializer's CreateInstance is what produces the derived type.
						MultipleAssociationShapeSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as MultipleAssociationShapeSerializer;
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						element = domainClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates a new element of the type supported by the DomainClass that this serializer serializes.
		/// Override this method in derived class serializers such that it will create an instance
		/// of the DomainClass that the serializer handles.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on a element that contains XmlTagName.</param>
		/// <param name="partition">Partition that the instance will be created in.</param>
		/// <returns>A new instance of this elements DomainClass.</returns>
		/// <remarks>
		/// This method creates an instance but should not set the properties
		/// of the instance. Properties are set after the instance is merged into the view.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			

			#region ElementId

			// Deserialize ElementId
			string xmlGuid = reader.GetAttribute("Id");
			Guid id;
			// Parsing and construction share one try block. A malformed Id therefore records
			// InvalidPropertyValue and returns null instead of throwing. Exceptions of these three
			// types raised by the constructor are caught here too.
			try
			{
				// A missing or empty Id is not fatal. A new Guid is generated and a MissingId
				// message is recorded, so the shape loads with an id that Write will later store.
				if (string.IsNullOrEmpty(xmlGuid))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(xmlGuid);
				}
				// Only the id is assigned at creation. Other properties are read afterwards by
				// Read.
				return new MultipleAssociationShape(
					partition, 
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) // ElementId
				);
			}
			catch (ArgumentNullException )
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (FormatException )
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			catch (OverflowException )
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlGuid);
			}
			#endregion

			return null;
		}
		
				/// <summary>
				/// Maps the XmlTagName of each concrete descendant of MultipleAssociationShape to
				/// its class info. A descendant without a registered serializer or with an empty
				/// tag is left out, so it can never be created by tag.
				/// </summary>
				private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo myDomainClass = domainDataDirectory.GetDomainClass(MultipleAssociationShape.DomainClassId);
			Debug.Assert(myDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = myDomainClass.AllDescendants;
			// When AllDescendants is null the table stays empty, and every non-matching tag then
			// yields null.
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					System.Type descendantClass = descendant.ImplementationClass;
					// Abstract classes are left out because no instance can be created for them.
					// The moniker table below keeps them.
					if (!descendantClass.IsAbstract)
					{
						DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (classSerializer != null)
						{
							string tag = classSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tag))
							{
								// Two descendants sharing one tag break the lookup. The assert
								// fires in debug builds, and Dictionary.Add throws
								// ArgumentException in every build.
								Debug.Assert(!this.derivedClasses.ContainsKey(tag));
								this.derivedClasses.Add(tag, descendant);
							}
						}
					}
					else
					{
						// Do not construct mapping for abstract domain class. Abstract class cannot be instanciated.
					}
				}
			}
		}

		/// <summary>
		/// Creates a new Moniker instance by deserializing the current element of the XmlReader.
		/// If the current element XmlTagName is not of the correct type then the serializer
		/// can look at derived classed for a matching tag name. For example, InheritanceRelationship's
		/// serializer could look at BaseClassHasDerivedClasses and GeneralizationHasSpecialization to see if their XmlTagName matches.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the XML string that is being deserialized.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Monker will be created in.</param>
		/// <returns>Moniker instance or null if a moniker instance cannot be created.</returns>
		/// <remarks>
		/// Derived class should also create a moniker instance into its own partition store.
		/// Derived class must not keep a reference because Moniker is a DomainClass instance so the serializer should treat it as such.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check Parameters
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
			#endregion

			Moniker moniker = null;

			// Position the reader at the first moniker element for this serializer
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// Monikers are matched on MonikerTagName, not on XmlTagName.
				if (string.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Cache the class infos for better performance
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClassMonikers != null);

					DomainClassInfo classInfo = null;
					// An unknown moniker tag yields null and leaves the reader where it was.
					if (this.derivedClassMonikers.TryGetValue(name, out classInfo) && !Equals(classInfo, null))
					{
						// We need to find the right serializer to serialize/deserialize current element. 
						// serializationContext.Directory.GetSerializer(classInfo.Id) is not applicable in this case because 
						// some serializer may serves multiple domain class and hence each domain class should reference to another serializer. 
						// This is like flyweight design pattern - each domain class's id references to the same serializer instance.
						// Therefore, we need to find out the right serializer instance.
						MultipleAssociationShapeSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as MultipleAssociationShapeSerializer;
						// If the registered serializer is not a
						// MultipleAssociationShapeSerializer, the cast gives null and the next
						// call throws NullReferenceException.
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						moniker = domainClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a new Moniker instance and return it.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the XML string that is being deserialized.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Monker will be created in.</param>
		/// <returns>Moniker instance.</returns>
		/// <remarks>
		/// TryCreateMonikerInstance will call this instance if the current element XmlTagName matches the result of GetXmlTag.
		/// Moniker instances are DomainInstance objects in the model and the appropriate override that takes a partition
		/// and a set of property assignments must be used to create the instance. If these are not used then the domain xml serializer
		/// directive will not keep track of the Moniker instance nor will it be added to the model and degrade the performance
		/// of the designer significantly.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Moniker is defined as an attibute.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty attribute is reported as a missing moniker rather than an invalid
			// Guid, and no moniker is created.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// The attribute text is parsed into a Guid and printed again in "D" form, so every
			// accepted spelling of one id gives the same moniker key. Braced, parenthesised,
			// uppercase or bare 32-digit text all become 36 lowercase characters: 32 hex digits in
			// 8-4-4-4-12 groups joined by 4 hyphens. CalculateQualifiedName writes ids in this
			// same form, so keys written and read back compare equal.
			try
			{
				// Construct moniker string. 
				Guid monikerId = new Guid(monikerString);

				// Use consigent string format to avoid glitches due to differences in locales and user's preferences.
				monikerString = monikerId.ToString("D", CultureInfo.CurrentCulture); 

				// The moniker name is locale independent.
				//     Use "D" for String format: {00000000-0000-0000-0000-000000000000} and
				//     use CultureInfo.CurrentCulture to give the fastest performance
				//     because guid is an internal structure.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerString, relDomainClassId, MultipleAssociationShape.DomainClassId, partition.Store),
					partition.Store);

				// Get information to track location of Moniker's storage
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader implements IXmlLineInfo.
				// Otherwise only Location is set here.
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					moniker.Line = info.LineNumber;
					moniker.Column = info.LinePosition;
				}
				return moniker;
			}
			catch (FormatException )
			{
				// Only Guid parse failures are caught. The message carries the raw attribute text,
				// because monikerString is reassigned only after a successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException )
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		
				/// <summary>
				/// Same construction as the class table, but keyed by MonikerTagName and without
				/// the abstract filter. A moniker only names an element and creates no instance.
				/// </summary>
				private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo myDomainClass = domainDataDirectory.GetDomainClass(MultipleAssociationShape.DomainClassId);
			Debug.Assert(myDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = myDomainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (classSerializer != null)
					{
						string tag = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							// A duplicate moniker tag makes Dictionary.Add throw
							// ArgumentException, even where the assert is compiled out.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tag));
							this.derivedClassMonikers.Add(tag, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the Xml to the writer that represents a moniker reference to this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be monikerized.</param>
		/// <param name="writer">Writer. Must not be null.</param>
		/// <param name="sourceRolePlayer">Role player of one end of the relationship between the element and the element that moniker it. This must not be null.</param>
		/// <param name="relSerializer">Xml serializer for the relationship super type for moniker relationship.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check Parameters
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
			#endregion

			// The written id is the element's Guid in "D" form, the same form
			// CreateMonikerInstance normalises to when reading. The assert expects a non-empty
			// name.
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
        Debug.Assert(!string.IsNullOrEmpty(monikerString));

			// Serialize moniker as an element
			writer.WriteStartElement(MonikerTagName);
			// Also serialize to the MonikerAttributeName so it is backword compatible with Microsoft.Visualstudio.modeling.dll v. 8 and prior to 1.2 versions.
            Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			// Nothing but the Id attribute is written inside, so the moniker is closed as an empty
			// element.
			writer.WriteEndElement(/* MonikerTagName */);

		}
		#endregion
		#region Other Methods

		/// <summary>
		/// Writes an XmlWriter entry for an element and any of its child elements and xml sub-trees.
		/// The XmlWriter is positioned at the appropriate place to serialize the next element.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be serialized. Must not be null.</param>
		/// <param name="writer">Xml writer. Must not be null.</param>
		/// <param name="rootElementSettings">Included if this element has been deteremined to be the root element otherwise null.  This provides a way
		/// for the serializer to write out root element only settings such as a versioning attribute containing the DSL version.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			// Only a root element that has a target namespace is written with that namespace and
			// the domain model namespace declarations. Any other element, including a root without
			// a namespace, gets a plain start tag.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// ElementHint tells us that this ElementSerializer is serializing a root element and should do any Root Element
				// specific behavior as needed. This is the same as XmlTagName. We need to write this item out with
				// the namespace and make sure that the namespaces get written for the domain model.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}		

			if (rootElementSettings != null && rootElementSettings.Version != null) // Serialize the DslVersion only at root level
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Serialize the ID of the element if present
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Every attribute, including Id and dslVersion, must come before the extensions and
			// child elements below. XmlWriter cannot add attributes to an element once its content
			// has started.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// If a root element serializer then Serialize extensions

			//  If there is a root element serializer based class that should always write Extensions.
			//  As a result, we can just check for rootElementSettings
			if (rootElementSettings != null && serializationContext.Result.Failed == false)
			{
				// Extensions are written only when this element is written as the root.
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write out the Elements of any child relationships
			if (serializationContext.Result.Failed == false)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement(/* XmlTagName */);
		}

		#endregion

		#region CalculateQualifiedName overriding
		/// <summary>
		/// Calculate a qualified name for this class. This name can be monikerized and stored in the file.
		/// The qualified name is generated according the the element Id, which is Guid.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// The element must be a MultipleAssociationShape. In release builds the assert is
			// compiled out, and any other type throws NullReferenceException on the next line.
			MultipleAssociationShape typedElement = element as MultipleAssociationShape;
			Debug.Assert(typedElement != null, "Expecting an instance of MultipleAssociationShape!");
			
			// The qualified name is the 36-character "D" form of the Id. Guid formatting ignores
			// the format provider, so the culture argument does not change the text.
			return typedElement.Id.ToString("D", CultureInfo.CurrentCulture);
			
		}
		#endregion

		#region GetMonikerQualifier overriding
		/// <summary>
		/// Calculate qualifier for Moniker's name. 
		///				If it's not overriden in derived class, different subclass instances may waste storage space to serialize same information of qualifier.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			// An empty qualifier means monikers of this class are resolved by the Guid name alone.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Because id inherits from ModelElement, this property must be reimplemented if it is not a Guid or string.  It can be multiple properties.
			return string.Empty;
			
		}
		#endregion
		
			
		/// <summary>
		/// Tag lookup tables, built lazily on the first tag that does not match. Null means not yet
		/// built, and Reset sets both back to null.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

																		}

	// Connector serialization behavior for AssociationConnector.
	/// <summary>
	/// Serializes and deserializes a AssociationConnector to and from XML.
	/// </summary>
	public class AssociationConnectorSerializer : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShapeSerializer
	{
		#region Constructors and overrides
		
				/// <summary>
		/// Clears the serializer so it can be used to serialize or deserialize a new object.
		/// </summary>
		public override void Reset()
		{
			// Dropping both lookup tables together with the base state makes a reused serializer
			// rebuild its tag mappings on the next lookup.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion
		#region Overidden Methods
		
		/// <summary>
		/// Gets the XML tag or element name that this serializer expects.
		///
		/// XmlTagName must be unique within the namespace, so it is strongly recommended
		/// that XmlTagName not conflict with any other serializer.  XmlTagName must be preserved
		/// in derived serializers because this is required in order to identify the XML that is to
		/// pass to a serializer.
		///
		/// AssociationConnector should not contain an XmlTag because 
		/// AssociationConnector participates in DSL definition,
		/// but AssociationConnector's role players do not participate in DSL definition.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The lookup tables skip serializers whose tag is empty, so this empty tag never
				// matches an element on its own account.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the XML tag or element name that this serializer expects to see for its Moniker element.
		///
		/// MonikerTagName should be unique within the namespace, so it is strongly recommended
		/// that MonikerTagName not conflict with any other serializer.
		///
		/// AssociationConnector should not contain an MonikerTag because 
		/// AssociationConnector participates in DSL definition,
		/// but AssociationConnector's role players do not participate in DSL definition.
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
		/// Gets the XML tag or element name that this serializer expects to see for the Moniker attribute. 
		/// This attribute is the moniker to an element of this type.
		///
		/// AssociationConnector should not contain an MonikerAttribute because 
		/// AssociationConnector participates in DSL definition,
		/// but AssociationConnector's role players do not participate in DSL definition.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads an element from XML using the specified reader, attaches properties
		/// to the element, and adds the element to the model.
		///
		/// AssociationConnector should not contain an overriden read method because 
		/// AssociationConnector participates in DSL definition,
		/// but AssociationConnector's role players do not participate in DSL definition.
		///
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">The model element that data will be added to.</param>
		/// <param name="reader">XmlReader positioned inside an element for this ElementSerializer. The data
		/// is retrieved from this element and added to the model element. The reader is positioned on the end element that
		/// ends the element that was just read when Read exits.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reading through this class always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// AssociationConnector should not contain an TryCreateInstance method because 
		/// AssociationConnector participates in DSL definition,
		/// but AssociationConnector's role players do not participate in DSL definition.
		///
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned inside an unknown element that the application wants to create
		/// an instance of.  If this serializer is a root element serializer
		/// then the reader will be positioned on the root element.</param>
		/// <param name="partition">Partition that the root element will be created in.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check Parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			ModelElement element = null;

			// Position the reader at the first element for this serializer
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// There is no direct tag check, because the empty XmlTagName could never match.
				// Only descendants with a non-empty tag of their own can be created.
				string name = reader.LocalName;
				// Cache the class infos for better performance
				if (this.derivedClasses == null)
				{
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				Debug.Assert(this.derivedClasses != null);

				DomainClassInfo classInfo = null;
				if (this.derivedClasses.TryGetValue(name, out classInfo) && !Equals(classInfo, null))
				{

					// The registered serializer must derive from AssociationConnectorSerializer
					// and override CreateInstance, since the CreateInstance in this class always
					// throws NotSupportedException.
					AssociationConnectorSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as AssociationConnectorSerializer;
					Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					element = domainClassSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return element;
		}

		/// <summary>
		/// AssociationConnector should not contain an CreateInstance method because 
		/// AssociationConnector participates in DSL definition,
		/// but AssociationConnector's role players do not participate in DSL definition.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on a element that contains XmlTagName.</param>
		/// <param name="partition">Partition that the instance will be created in.</param>
		/// <returns>A new instance of this elements DomainClass.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Always throws. TryCreateInstance therefore has to reach a derived serializer's
			// override to create a connector.
			throw new NotSupportedException();
		}
		
				/// <summary>
				/// Same mapping as in the shape serializer: concrete descendants of
				/// AssociationConnector that have a registered serializer and a non-empty
				/// XmlTagName.
				/// </summary>
				private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo myDomainClass = domainDataDirectory.GetDomainClass(AssociationConnector.DomainClassId);
			Debug.Assert(myDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = myDomainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					System.Type descendantClass = descendant.ImplementationClass;
					// Abstract classes are left out because no instance can be created for them.
					// The moniker table keeps them.
					if (!descendantClass.IsAbstract)
					{
						DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (classSerializer != null)
						{
							string tag = classSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tag))
							{
								// A duplicate tag makes Dictionary.Add throw ArgumentException,
								// even where the assert is compiled out.
								Debug.Assert(!this.derivedClasses.ContainsKey(tag));
								this.derivedClasses.Add(tag, descendant);
							}
						}
					}
					else
					{
						// Do not construct mapping for abstract domain class. Abstract class cannot be instanciated.
					}
				}
			}
		}

		/// <summary>
		/// Creates a new Moniker instance by deserializing the current element of the XmlReader.
		/// If the current element XmlTagName is not of the correct type then the serializer
		/// can look at derived classed for a matching tag name. For example, InheritanceRelationship's
		/// serializer could look at BaseClassHasDerivedClasses and GeneralizationHasSpecialization to see if their XmlTagName matches.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the XML string that is being deserialized.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Monker will be created in.</param>
		/// <returns>Moniker instance or null if a moniker instance cannot be created.</returns>
		/// <remarks>
		/// Derived class should also create a moniker instance into its own partition store.
		/// Derived class must not keep a reference because Moniker is a DomainClass instance so the serializer should treat it as such.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check Parameters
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
			#endregion

			Moniker moniker = null;

			// Position the reader at the first moniker element for this serializer
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// No direct MonikerTagName check is made, because the empty tag could never match.
				// Only descendants' moniker tags are looked up.
				string name = reader.LocalName;
				// Cache the class infos for better performance
				if (this.derivedClassMonikers == null)
				{
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				Debug.Assert(this.derivedClassMonikers != null);

				DomainClassInfo classInfo = null;
				// An unknown moniker tag yields null and leaves the reader where it was.
				if (this.derivedClassMonikers.TryGetValue(name, out classInfo) && !Equals(classInfo, null))
				{
					// We need to find the right serializer to serialize/deserialize current element. 
					// serializationContext.Directory.GetSerializer(classInfo.Id) is not applicable in this case because 
					// some serializer may serves multiple domain class and hence each domain class should reference to another serializer. 
					// This is like flyweight design pattern - each domain class's id references to the same serializer instance.
					// Therefore, we need to find out the right serializer instance.
					AssociationConnectorSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as AssociationConnectorSerializer;
					// If the registered serializer is not an AssociationConnectorSerializer, the
					// cast gives null and the next call throws NullReferenceException.
					Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					moniker = domainClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a new Moniker instance and return it.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="reader">XmlReader positioned on the XML string that is being deserialized.</param>
		/// <param name="sourceRolePlayer">Element that moniker will restore.</param>
		/// <param name="relDomainClassId">Domain Class Id for relationship between Moniker's element and the element the moniker is in.</param>
		/// <param name="partition">Partition that the Monker will be created in.</param>
		/// <returns>Moniker instance.</returns>
		/// <remarks>
		/// TryCreateMonikerInstance will call this instance if the current element XmlTagName matches the result of GetXmlTag.
		/// Moniker instances are DomainInstance objects in the model and the appropriate override that takes a partition
		/// and a set of property assignments must be used to create the instance. If these are not used then the domain xml serializer
		/// directive will not keep track of the Moniker instance nor will it be added to the model and degrade the performance
		/// of the designer significantly.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Moniker is defined as an attibute.
			string monikerString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty attribute is reported as a missing moniker, and no moniker is
			// created.
			if (string.IsNullOrEmpty(monikerString))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// The attribute text is parsed into a Guid and printed again in "D" form, so braced,
			// uppercase or bare spellings of one id all give the same 36-character key. This
			// matches the form CalculateQualifiedName writes.
			try
			{
				// Construct moniker string. 
				Guid monikerId = new Guid(monikerString);

				// Use consigent string format to avoid glitches due to differences in locales and user's preferences.
				monikerString = monikerId.ToString("D", CultureInfo.CurrentCulture); 

				// The moniker name is locale independent.
				//     Use "D" for String format: {00000000-0000-0000-0000-000000000000} and
				//     use CultureInfo.CurrentCulture to give the fastest performance
				//     because guid is an internal structure.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerString, relDomainClassId, AssociationConnector.DomainClassId, partition.Store),
					partition.Store);

				// Get information to track location of Moniker's storage
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader implements IXmlLineInfo.
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					moniker.Line = info.LineNumber;
					moniker.Column = info.LinePosition;
				}
				return moniker;
			}
			catch (FormatException )
			{
				// The message carries the raw attribute text, because monikerString is reassigned
				// only after a successful parse.
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException )
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		
				/// <summary>
				/// Keyed by MonikerTagName and without the abstract filter, because a moniker
				/// creates no instance.
				/// </summary>
				private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo myDomainClass = domainDataDirectory.GetDomainClass(AssociationConnector.DomainClassId);
			Debug.Assert(myDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = myDomainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (classSerializer != null)
					{
						string tag = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							// A duplicate moniker tag makes Dictionary.Add throw ArgumentException
							// in every build.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tag));
							this.derivedClassMonikers.Add(tag, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Error - should never try to monikerize an AssociationConnector because it participate in DSL definition.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// An error is recorded on the context instead of throwing, and nothing is written, so
			// the writer's output keeps its nesting.
			Language4SerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AssociationConnector");
		}

		/// <summary>
		/// Writes an XmlWriter entry for an element and any of its child elements and xml sub-trees.
		/// The XmlWriter is positioned at the appropriate place to serialize the next element.
		/// 
		/// AssociationConnector should not write XML for its model element.
		/// AssociationConnector should route informaiton to its role players. Role players handle all the information about VisualStudio connection.
		/// 
		/// Hense, there should be no XML tag to serialize AssociationConnector.
		/// </summary>
		/// <param name="serializationContext">Serialization context. Must not be null.</param>
		/// <param name="element">Element that will be serialized. Must not be null.</param>
		/// <param name="writer">Xml writer. Must not be null.</param>
		/// <param name="rootElementSettings">If this serializer should not serialize root element, this parameter is always null.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Always throws NotSupportedException. No connector XML is written through this class.
			throw new NotSupportedException();
		}

		#endregion

		#region CalculateQualifiedName overriding
		/// <summary>
		/// Calculate a qualified name for this class. This name can be monikerized and stored in the file.
		/// The qualified name is generated according the the element Id, which is Guid.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// The element must be an AssociationConnector. In release builds the assert is
			// compiled out, and any other type throws NullReferenceException on the next line.
			AssociationConnector typedElement = element as AssociationConnector;
			Debug.Assert(typedElement != null, "Expecting an instance of AssociationConnector!");
			
			// The qualified name is the 36-character "D" form of the Id. The culture argument does
			// not change Guid text.
			return typedElement.Id.ToString("D", CultureInfo.CurrentCulture);
			
		}
		#endregion

		#region GetMonikerQualifier overriding
		/// <summary>
		/// Calculate qualifier for Moniker's name. 
		///				If it's not overriden in derived class, different subclass instances may waste storage space to serialize same information of qualifier.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Message constructed from constant strings.")]
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			// An empty qualifier means connector monikers are resolved by the Guid name alone.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Because id inherits from ModelElement, this property must be reimplemented if it is not a Guid or string.  It can be multiple properties.
			return string.Empty;
			
		}
		#endregion
		
			
		/// <summary>
		/// Tag lookup tables, built lazily. Null means not yet built, and Reset sets both back to
		/// null.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;



																		}
}
