#pragma warning disable 1591

namespace Company.Language4
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	#region ModelClassSerializer
	
	/// <summary>
	/// Provides methods that can be used to serialize and deserialize instances of the ModelClass domain class.
	/// </summary>
	public class ModelClassSerializer : ModelTypeSerializer
	{
		/// <summary>
		/// Maps the element tag of each concrete derived class to its class info. It uses
		/// current-culture comparison, to match the String.Compare in TryCreateInstance, and stays
		/// null until the first tag that is not this class's own.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag of each derived class to its class info. It is built lazily like
		/// derivedClasses and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, domain class Id
		/// <summary>
		/// ModelClassSerializer Constructor
		/// </summary>
		public ModelClassSerializer()
		{
		}
		#endregion
		
		#region Serializer properties
		/// <summary>
		/// Resets the serializer. Resets cache for derived classes.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			// Clearing the caches makes both derived-class tables rebuild on next use from the
			// directory then in effect. Without this, tags registered after the first lookup would
			// never be matched.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// The name of the XmlTag that this serializer serializes.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag is compared against reader.LocalName in TryCreateInstance and written
				// by Write. Changing it breaks reading of files already saved.
				return "modelClass";
			}
		}
		
		/// <summary>
		/// The name of the MonikerXmlTag this serializer serializes.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "modelClassMoniker";
			}
		}

		/// <summary>
		/// The Name of the Moniker Attribute pointed to by this serializer.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The reference attribute is named "name". CreateMonikerInstance reads it and
				// WriteMoniker writes it, so both must agree.
				return "name";
			}
		}
		#endregion

		#region Read methods
		/// <summary>
		/// Deserializes an instance of ModelClass using the given XmlReader.
		/// This method reads the root element(s) and sets the attributes from the
		/// element and child elements as properties.
		/// It then creates child objects recursively from the child elements and
		/// sets the links.
		/// PRECONDITION: XmlReader should position on the corresponding element before calling this method
		/// POSTCONDITION: XmlReader will be positioned right after the end element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The element instance that this serializer will be bound to.</param>
		/// <param name="reader">XmlReader to read serialized data for this DomainClass.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (object.ReferenceEquals(serializationContext, null)) throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (object.ReferenceEquals(element, null)) throw new global::System.ArgumentNullException("element");
			
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			#endregion
			
			// Read properties from attributes.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading attributes failed, the child elements are not read, but the element is
			// still skipped below.
			if (!serializationContext.Result.Failed)
			{
				// Read child elements, if the element is not empty.
				if (!(reader.IsEmptyElement))
				{
					// Moves onto the first child node so that the extension reader and the loop
					// below start inside the element.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read custom extensions.
			        #region ModelClass ReadExtensions
					Language4SerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					#endregion
					
					// Read child element / relationship subelements
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
						{
							Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// A child element that ReadElements did not consume is reported and
							// skipped here. Without the skip, the reader would stay on the same
							// element and this while loop would never end.
							SerializationUtilities.Skip(reader);
						}
					} // while
				}
			}
			// This Skip runs on every path, including an empty element or a failed read, and it is
			// what moves the reader past the end tag as the summary promises. Callers loop on the
			// reader's position, so dropping it leaves them on the same node again.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads properties from attributes. Calls DomainClassXmlSerializer.ReadPropertiesFromAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element instance that this serializer will be bound to.</param>
		/// <param name="reader">XmlReader to read serialized data for this DomainClass.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{	
			// Read inherited properties.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// Cast to generated domain class.
			ModelClass targetElement = element as ModelClass;
			global::System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelClass");	

			// Read Kind
			string attrValue_Kind;
			if (!serializationContext.Result.Failed)
			{
				attrValue_Kind = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "kind");
				if (attrValue_Kind != null)
				{
					string val;
					// A value that cannot be converted is reported and ignored, leaving Kind
					// unchanged. Serialization continues.
					if(SerializationUtilities.TryGetValue(serializationContext, attrValue_Kind, out val))
					{
						targetElement.Kind = val;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "kind", typeof(string), attrValue_Kind);
					}
				}
			}

			// Read IsAbstract
			string attrValue_IsAbstract;
			if (!serializationContext.Result.Failed)
			{
				attrValue_IsAbstract = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "isAbstract");
				if (attrValue_IsAbstract != null)
				{
					InheritanceModifier val;
					// An unrecognized InheritanceModifier text is reported and ignored. IsAbstract
					// keeps its existing value.
					if(SerializationUtilities.TryGetValue(serializationContext, attrValue_IsAbstract, out val))
					{
						targetElement.IsAbstract = val;
					}
					else
					{
						Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isAbstract", typeof(InheritanceModifier), attrValue_IsAbstract);
					}
				}
			}

		    #region ModelClass ModelClass ReadPropertiesFromAttributes
			#endregion
			
		}
		
		/// <summary>
		/// Reads elements (child elements and link sub-elements).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element instance that this serializer will be bound to.</param>
		/// <param name="reader">XmlReader to read serialized data for this DomainClass.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{	
			// Read child elements and link sub-elements.
			base.ReadElements(serializationContext, element, reader);
			
			// Cast to generated domain class.
			ModelClass targetElement = element as ModelClass;
			global::System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelClass!");
							
			// Process child elements.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
				ReadChildElements(serializationContext, targetElement, reader);
			
	        #region ModelClass ModelClass ReadLocalElements
			#endregion
		}
		
		private static void ReadChildElements(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				switch (reader.LocalName)
				{
				// Read UnidirectionalTargets
				case "unidirectionalTargets":
					// An empty container is skipped in a single step. Otherwise the reader enters
					// it, reads all children, and then skips the end tag to land on the next
					// sibling.
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadUnidirectionalAssociationInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				// Read Attributes
				case "attributes":
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadClassHasAttributesInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				// Read Operations
				case "operations":
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadClassHasOperationsInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				// Read Subclasses
				case "subclasses":
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadGeneralizationInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				// Read BidirectionalTargets
				case "bidirectionalTargets":
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadBidirectionalAssociationInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				// Read AggregationTargets
				case "aggregationTargets":
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadAggregationInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				// Read CompositionTargets
				case "compositionTargets":
					if (!(reader.IsEmptyElement))
					{
						SerializationUtilities.SkipToFirstChild(reader);
						ReadCompositionInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
					else
						SerializationUtilities.Skip(reader);
					break;
				default:
					// An unknown tag ends the switch loop without consuming the element. The outer
					// Read then reports it as unexpected and skips it. Container tags may come in
					// any order and may repeat, because the switch runs once per sibling.
					return;
				}
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of UnidirectionalAssociation.
		/// </summary>
		private static void ReadUnidirectionalAssociationInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(UnidirectionalAssociation.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for UnidirectionalAssociation!");
                
                // Try creating an instance from the Xml element.
                UnidirectionalAssociation newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as UnidirectionalAssociation;
                if (newElement != null)
                {
                    // Set up the role.
                    DomainRoleInfo.SetRolePlayer(newElement, UnidirectionalAssociation.UnidirectionalSourceDomainRoleId, element);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating a Moniker instance
                else
                {
                    // Find the serializer for the moniker owner
                    DomainClassXmlSerializer monikerOwnerSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
                    global::System.Diagnostics.Debug.Assert(monikerOwnerSerializer != null, "Cannot find serializer for ModelClass!");
                    
                    // Try to deserialize a moniker. This can be used to find
                    // a corresponding element in the model. In the case the element
                    // is found set up the relationship. Otherwise return a moniker.
                    Moniker moniker = monikerOwnerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, UnidirectionalAssociation.DomainClassId, element.Partition);
                    if (moniker != null)
                    {
                        Language4SerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(UnidirectionalAssociation));
                        // The link is created with the moniker as its target role player.
                        new UnidirectionalAssociation(element.Partition, new RoleAssignment(UnidirectionalAssociation.UnidirectionalSourceDomainRoleId, element), new RoleAssignment(UnidirectionalAssociation.UnidirectionalTargetDomainRoleId, moniker));
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of ClassHasAttributes.
		/// </summary>
		private static void ReadClassHasAttributesInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ModelAttribute.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ModelAttribute!");
                
                // Try creating an instance from the Xml element.
                ModelAttribute newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ModelAttribute;
                if (newElement != null)
                {
                    // Set up the role.
                    element.Attributes.Add(newElement);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating an instance of ClassHasAttributes using the current xml element.
                else
                {
                    // Get the type that represents the most abstract class.
                    Type rootType = typeof(ClassHasAttributes);
                    
                    // Find the serializer.
                    DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ClassHasAttributes.DomainClassId) as DomainRelationshipXmlSerializer;
                    global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for ClassHasAttributes!");
                    
                    // Try creating an instance from the Xml element.
                    ClassHasAttributes newLink = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasAttributes;
                    if (newLink != null)
                    {
                        // A full-form link of exactly the root type is still accepted, but a
                        // warning is logged, because the writer uses short form for it. Links of
                        // derived relationship types must be written in full form, since the short
                        // form cannot carry their type.
                        if(newLink.GetType() == rootType)
                        {
                       		Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ClassHasAttributes));
                       	}
                        DomainRoleInfo.SetRolePlayer(newLink, ClassHasAttributes.ModelClassDomainRoleId, element);

                        // Read the instance and its subelements from the Xml element.
                        serializer = serializationContext.Directory.GetSerializer(newLink.GetDomainClass().Id);
                        global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newLink.GetDomainClass().Name + "!");
                        serializer.Read(serializationContext, newLink, reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of ClassHasOperations.
		/// </summary>
		private static void ReadClassHasOperationsInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ClassOperation.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ClassOperation!");
                
                // Try creating an instance from the Xml element.
                ClassOperation newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassOperation;
                if (newElement != null)
                {
                    // Set up the role.
                    element.Operations.Add(newElement);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating an instance of ClassHasOperations using the current xml element.
                else
                {
                    // Get the type that represents the most abstract class.
                    Type rootType = typeof(ClassHasOperations);
                    
                    // Find the serializer.
                    DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ClassHasOperations.DomainClassId) as DomainRelationshipXmlSerializer;
                    global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for ClassHasOperations!");
                    
                    // Try creating an instance from the Xml element.
                    ClassHasOperations newLink = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasOperations;
                    if (newLink != null)
                    {
                        // Same rule as for attributes: a root-type link in full form is accepted
                        // with a warning, and derived link types stay full form.
                        if(newLink.GetType() == rootType)
                        {
                       		Language4SerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ClassHasOperations));
                       	}
                        DomainRoleInfo.SetRolePlayer(newLink, ClassHasOperations.ModelClassDomainRoleId, element);

                        // Read the instance and its subelements from the Xml element.
                        serializer = serializationContext.Directory.GetSerializer(newLink.GetDomainClass().Id);
                        global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newLink.GetDomainClass().Name + "!");
                        serializer.Read(serializationContext, newLink, reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of Generalization.
		/// </summary>
		private static void ReadGeneralizationInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Generalization.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for Generalization!");
                
                // Try creating an instance from the Xml element.
                Generalization newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Generalization;
                if (newElement != null)
                {
                    // Set up the role.
                    DomainRoleInfo.SetRolePlayer(newElement, Generalization.SuperclassDomainRoleId, element);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating a Moniker instance
                else
                {
                    // Find the serializer for the moniker owner
                    DomainClassXmlSerializer monikerOwnerSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
                    global::System.Diagnostics.Debug.Assert(monikerOwnerSerializer != null, "Cannot find serializer for ModelClass!");
                    
                    // Try to deserialize a moniker. This can be used to find
                    // a corresponding element in the model. In the case the element
                    // is found set up the relationship. Otherwise return a moniker.
                    Moniker moniker = monikerOwnerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Generalization.DomainClassId, element.Partition);
                    if (moniker != null)
                    {
                        Language4SerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Generalization));
                        new Generalization(element.Partition, new RoleAssignment(Generalization.SuperclassDomainRoleId, element), new RoleAssignment(Generalization.SubclassDomainRoleId, moniker));
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of BidirectionalAssociation.
		/// </summary>
		private static void ReadBidirectionalAssociationInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(BidirectionalAssociation.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for BidirectionalAssociation!");
                
                // Try creating an instance from the Xml element.
                BidirectionalAssociation newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as BidirectionalAssociation;
                if (newElement != null)
                {
                    // Set up the role.
                    DomainRoleInfo.SetRolePlayer(newElement, BidirectionalAssociation.BidirectionalSourceDomainRoleId, element);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating a Moniker instance
                else
                {
                    // Find the serializer for the moniker owner
                    DomainClassXmlSerializer monikerOwnerSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
                    global::System.Diagnostics.Debug.Assert(monikerOwnerSerializer != null, "Cannot find serializer for ModelClass!");
                    
                    // Try to deserialize a moniker. This can be used to find
                    // a corresponding element in the model. In the case the element
                    // is found set up the relationship. Otherwise return a moniker.
                    Moniker moniker = monikerOwnerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, BidirectionalAssociation.DomainClassId, element.Partition);
                    if (moniker != null)
                    {
                        Language4SerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(BidirectionalAssociation));
                        new BidirectionalAssociation(element.Partition, new RoleAssignment(BidirectionalAssociation.BidirectionalSourceDomainRoleId, element), new RoleAssignment(BidirectionalAssociation.BidirectionalTargetDomainRoleId, moniker));
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of Aggregation.
		/// </summary>
		private static void ReadAggregationInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Aggregation.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for Aggregation!");
                
                // Try creating an instance from the Xml element.
                Aggregation newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Aggregation;
                if (newElement != null)
                {
                    // Set up the role.
                    DomainRoleInfo.SetRolePlayer(newElement, Aggregation.AggregationSourceDomainRoleId, element);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating a Moniker instance
                else
                {
                    // Find the serializer for the moniker owner
                    DomainClassXmlSerializer monikerOwnerSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
                    global::System.Diagnostics.Debug.Assert(monikerOwnerSerializer != null, "Cannot find serializer for ModelClass!");
                    
                    // Try to deserialize a moniker. This can be used to find
                    // a corresponding element in the model. In the case the element
                    // is found set up the relationship. Otherwise return a moniker.
                    Moniker moniker = monikerOwnerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Aggregation.DomainClassId, element.Partition);
                    if (moniker != null)
                    {
                        Language4SerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Aggregation));
                        new Aggregation(element.Partition, new RoleAssignment(Aggregation.AggregationSourceDomainRoleId, element), new RoleAssignment(Aggregation.AggregationTargetDomainRoleId, moniker));
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		
		/// <summary>
		/// Deserializes one or more instances of Composition.
		/// </summary>
		private static void ReadCompositionInstances(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
                #region Try creating an element instance from the current xml element.
                // Find the serializer.
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Composition.DomainClassId);
                global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for Composition!");
                
                // Try creating an instance from the Xml element.
                Composition newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Composition;
                if (newElement != null)
                {
                    // Set up the role.
                    DomainRoleInfo.SetRolePlayer(newElement, Composition.CompositionSourceDomainRoleId, element);

                    // Read the instance and its subelements from the Xml element.
                    serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, newElement, reader);
                }
                #endregion
                #region Otherwise try creating a Moniker instance
                else
                {
                    // Find the serializer for the moniker owner
                    DomainClassXmlSerializer monikerOwnerSerializer = serializationContext.Directory.GetSerializer(ModelClass.DomainClassId);
                    global::System.Diagnostics.Debug.Assert(monikerOwnerSerializer != null, "Cannot find serializer for ModelClass!");
                    
                    // Try to deserialize a moniker. This can be used to find
                    // a corresponding element in the model. In the case the element
                    // is found set up the relationship. Otherwise return a moniker.
                    Moniker moniker = monikerOwnerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Composition.DomainClassId, element.Partition);
                    if (moniker != null)
                    {
                        Language4SerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Composition));
                        new Composition(element.Partition, new RoleAssignment(Composition.CompositionSourceDomainRoleId, element), new RoleAssignment(Composition.CompositionTargetDomainRoleId, moniker));
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.Skip(reader);
                    }
                }
                #endregion
			}
		}
		#endregion
		
		#region TryCreateInstance
		/// <summary>
		/// Creates an instance of this serializer's DomainClass from the reader if read pointer is on the corresponding Xml element.
		/// Sets up the PartPropertyDescriptors and checks DomainClass.
		/// The ID is read from the corresponding Xml element while all other properties are configured with default values. 
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader containing serialized data.</param>
		/// <param name="partition">The partition in which the new element is to live</param>
		/// <returns>Returns the element if created, otherwise returns null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (object.ReferenceEquals(serializationContext, null)) throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (object.ReferenceEquals(partition, null)) throw new global::System.ArgumentNullException("partition");
			#endregion
			
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
				// Only this class's own tag creates a ModelClass directly. Any other tag is looked
				// up among derived classes.
				if (String.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct a lookup table just once.
					if (this.derivedClasses == null)
					{
						// The table is built once per serializer and reused until Reset clears it.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// At this point lookup table must be initialized.
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					
					// Find the DomainClass derived from this one whose Xml tag matches the given one.
					DomainClassInfo derivedClass = null;
					// Tags not found in the table, or other lookup misses, return null so that
					// callers can fall back to moniker parsing or skip the element. The cast
					// assumes every derived class's serializer derives from ModelClassSerializer;
					// otherwise it yields null and the next line throws.
					if (this.derivedClasses.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
					{
						ModelClassSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ModelClassSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			return element;
		}
		
		/// <summary>
		/// Create an element.
		/// </summary>
		/// <param name="serializationContext">Serialization context for serialization.</param>
		/// <param name="reader">XmlReader containing serialized data.</param>
		/// <param name="partition">Partitition in which the new element will live.</param>
		/// <returns>New element if create, otherwise null.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			string xmlId = reader.GetAttribute("Id");
			Guid id;
			ModelElement element = null;
			try
			{
				// A missing or empty Id does not fail the read. A fresh Guid is used and a warning
				// records it, so references to the old element cannot resolve to this one.
				if (string.IsNullOrEmpty(xmlId))
				{
					id = Guid.NewGuid();
					Language4SerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// An unparsable Id is caught below and reported as an invalid value. The
					// method then returns null, so the caller treats the element as not created
					// and falls back to its other paths.
					id = new Guid(xmlId);
				}
				// The Id is fixed at construction, which is why it is parsed before the element
				// exists. The other properties keep their defaults until Read sets them.
				element = new ModelClass(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
	            #region ModelClass ModelClass CreateInstance
				#endregion
			}
			catch (ArgumentNullException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlId);
			} 
			catch (FormatException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlId);
			} 
			catch (OverflowException)
			{
				Language4SerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), xmlId);
			} 

			
			return element;
		}
		
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo currentClass = domainDataDirectory.GetDomainClass(ModelClass.DomainClassId);
			global::System.Diagnostics.Debug.Assert(currentClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Get all the derived classes.
			ReadOnlyCollection<DomainClassInfo> descendants = currentClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					// The abstract classes must not be considered here.
					Type implClass = derivedClass.ImplementationClass;
					// Abstract implementation classes are left out because no instance can be
					// created from their tag. Derived classes with no registered serializer or an
					// empty tag are also skipped.
					if (!(implClass.IsAbstract))
					{
						// Use serializationDirectory to get the XmlTagName to construct the lookup table.
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
                            string xmlTag = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								// Duplicate tags only assert in debug builds. In release builds,
								// Dictionary.Add throws ArgumentException on the second class with
								// the same tag.
								global::System.Diagnostics.Debug.Assert(!(this.derivedClasses.ContainsKey(xmlTag)));
								this.derivedClasses.Add(xmlTag, derivedClass);
							}
						}
					}
				}
			}
		}		
		#endregion

		#region TryCreateMonikerInstance
		/// <summary>
		/// Tries to create a moniker from the serialized data of this DomainClass.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader containing serialized data.</param>
		/// <param name="sourceRolePlayer">The source role player which references this moniker.</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship with which the source role player is referring a (non-existing) target, the moniker shall be created for.</param>
		/// <param name="partition">Partition in which the new element will live.</param>
		/// <returns>New moniker if created, otherwise null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (object.ReferenceEquals(serializationContext, null)) throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (object.ReferenceEquals(sourceRolePlayer, null)) throw new global::System.ArgumentNullException("sourceRolePlayer");
			
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (object.ReferenceEquals(partition, null)) throw new global::System.ArgumentNullException("partition");
			#endregion
			
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
				// The moniker tag of this class is handled directly. Moniker tags of derived
				// classes go through the lookup table below.
				if (String.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else 
				{
					// Construct a lookup table just once.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// At this point lookup table must be initialized.
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					
					// Find the DomainClass derived from this one whose XmlMonikerTag matches the given one.
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
					{
						ModelClassSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ModelClassSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return moniker;
		}
		
		/// <summary>
		/// Create a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context for serialization.</param>
		/// <param name="reader">XmlReader containing serialized data.</param>
		/// <param name="sourceRolePlayer">The source role player which references this moniker.</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship with which the source role player is referring a (non-existing) target, the moniker shall be created for.</param>
		/// <param name="partition">Partition in which the new moniker will live.</param>
		/// <returns>New moniker if create, otherwise null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            string xmlMonikerName = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty name attribute makes the reference unresolvable. It is reported,
			// and null is returned so the caller skips the element.
			if (string.IsNullOrEmpty(xmlMonikerName))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			
			// Get Serializer for relationship between source element and this element.
			// This is needed to serialize the reference in the special case on containment-relationships.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			
			// Resolution goes through the relationship's serializer because the reference text
			// depends on the relationship, for example its qualifier. The returned moniker is used
			// without a null check.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ModelClass.DomainClassId, xmlMonikerName, partition.Store);
			// Location, line and column are recorded so that a later failure to resolve this
			// moniker can point at the source text. Readers without IXmlLineInfo leave line and
			// column unset.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo currentClass = domainDataDirectory.GetDomainClass(ModelClass.DomainClassId);
			global::System.Diagnostics.Debug.Assert(currentClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			// Get all the derived classes.
			ReadOnlyCollection<DomainClassInfo> descendants = currentClass.AllDescendants;
			if (descendants != null)
			{
				// Unlike the element table, abstract classes are not filtered out here. A moniker
				// only names an existing element, so no instance of the class is created.
				foreach (DomainClassInfo derivedClass in descendants)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						string monikerTag = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTag))
						{
							global::System.Diagnostics.Debug.Assert(!(this.derivedClassMonikers.ContainsKey(monikerTag)));
							this.derivedClassMonikers.Add(monikerTag, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMoniker
		/// <summary>
		/// Writes a Moniker XML element based on the state of the serializer.
		/// Call the corresponding write methods on serializing
		/// MonikerProperties, IdRef elements and MonikerChildRole 
		/// members, if any.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element from which the moniker shall get its state.</param>
		/// <param name="writer">XmlWriter to write serialized data into.</param>
		/// <param name="sourceRolePlayer">The source role player which references this moniker.</param>
		/// <param name="relSerializer">The comprising relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (object.ReferenceEquals(serializationContext, null)) throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (object.ReferenceEquals(element, null)) throw new global::System.ArgumentNullException("element");
			
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (object.ReferenceEquals(sourceRolePlayer, null)) throw new global::System.ArgumentNullException("sourceRolePlayer");
			
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (object.ReferenceEquals(relSerializer, null)) throw new global::System.ArgumentNullException("relSerializer");
			#endregion
			

			// The reference text comes from the relationship serializer, which is the counterpart
			// of MonikerizeReference on the read side. It is written under MonikerAttributeName,
			// the same attribute CreateMonikerInstance reads.
			string reference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(reference));
			
			writer.WriteStartElement(MonikerTagName);
            Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, reference);
			writer.WriteEndElement();
		}
		#endregion

		#region Write methods
		/// <summary>
		/// Serializes this element into the the provided XmlWriter.
		/// Call the corresponding write methods on serializing 
		/// properties, MonikerProperties, IdRef elements, child elements and 
		/// MonikerChildRole members, if any.
		/// PRECONDITION: XmlWriter should position on the corresponding element before calling this method
		/// POSTCONDITION: XmlWriter will be positioned after the end element
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The model element which is to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data into.</param>
		/// <param name="rootElementSettings">Settings specific to the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{	
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (object.ReferenceEquals(serializationContext, null)) throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (object.ReferenceEquals(element, null)) throw new global::System.ArgumentNullException("element");
			
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			#endregion
			
			// The namespace and xmlns declarations are written only when root settings carry a
			// target namespace. Nested elements get no namespace of their own and inherit the
			// root's.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Write the xml tag.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Declarations -- xmlns
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Write just the Element name.
				writer.WriteStartElement(this.XmlTagName);
			}

			// Add version if it is specified from serializer.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			
			// Write Id attribute for element.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.InvariantCulture));
			
			// Write element properties as XML attributes.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Serializer extensions
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Called only for root element since the nested elements are not external. 
		        #region ModelClass WriteExtensions
				Language4SerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
				#endregion
			}
			
			// Call methods to write elements (child elements and link sub-elements).
			if (!serializationContext.Result.Failed)
			{
				// Child elements are written after all attributes because XmlWriter allows
				// attributes only before content.
				WriteElements(serializationContext, element, writer);
			}
			
			// Serializer closing root tag.
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Call base and write other properties as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The model element which is to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data into.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Serialize inherited properties.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Cast to generated domain class.
			ModelClass targetElement = element as ModelClass;
			global::System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelClass");
						
			// Write attribute Kind
			if (!serializationContext.Result.Failed)
			{
				string propValue_Kind = targetElement.Kind;
				if (!(serializationContext.Result.Failed))
				{
					// A null Kind is never written. An empty Kind is written only when optional
					// default values are requested. On read, a missing attribute leaves Kind at
					// whatever the new element already holds.
					if (propValue_Kind != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValue_Kind, String.Empty) != 0))

					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "kind", propValue_Kind);
					}
				}
			}
			
			// Write attribute IsAbstract
			if (!serializationContext.Result.Failed)
			{
				InheritanceModifier propValueIsAbstract = targetElement.IsAbstract;
				string propValueAsString_IsAbstract = SerializationUtilities.GetString(serializationContext, propValueIsAbstract);
				if (!(serializationContext.Result.Failed))
				{
					// The default "None" is omitted unless optional defaults are requested.
					// Reading relies on the property's own default when the attribute is absent,
					// so that default must stay "None" for files to round-trip.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValueAsString_IsAbstract, "None") != 0)

					{
						Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "isAbstract", propValueAsString_IsAbstract);
					}
				}
			}
						
	        #region ModelClass ModelClass WritePropertiesAsAttributes
			#endregion
		}
		
		/// <summary>
		/// Call base and write child elements and MonikerChildRoles.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The model element which is to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data into.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Serialize base Property.
			base.WriteElements(serializationContext, element, writer);
			
			// Cast to generated domain class.
			ModelClass targetElement = element as ModelClass;
			global::System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelClass!");
			
			// A failure in the base write stops the child containers from being written. The
			// caller still closes the element.
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, targetElement, writer);
		}

		private static void WriteChildElements(SerializationContext serializationContext, ModelClass element, global::System.Xml.XmlWriter writer)
		{
			// Serialize links to reference elements
			ReadOnlyCollection<UnidirectionalAssociation> unidirectionaltargetsLinks = UnidirectionalAssociation.GetLinksToUnidirectionalTargets(element);
			// A container element is written only when there is at least one link, so empty
			// collections produce no tag at all. On read, an empty container element is still
			// accepted and skipped.
			if (!serializationContext.Result.Failed && 0 < unidirectionaltargetsLinks.Count)
			{
				writer.WriteStartElement("unidirectionalTargets");
				foreach (UnidirectionalAssociation elemLink in unidirectionaltargetsLinks)
				{
					// Stopping early still reaches WriteEndElement below, so the output stays
					// well-formed XML even after a failure.
					if (serializationContext.Result.Failed)
						break;
					
					// Find the corresponding serializer for this link and write.
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
					linkSerializer.Write(serializationContext, elemLink, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<ClassHasAttributes> attributesLinks = ClassHasAttributes.GetLinksToAttributes(element);
			if (!serializationContext.Result.Failed && 0 < attributesLinks.Count)
			{
				writer.WriteStartElement("attributes");
				Type rootType = typeof(ClassHasAttributes);
				foreach (ClassHasAttributes elemLink in attributesLinks)
				{
					if (serializationContext.Result.Failed)
						break;
					// Find the corresponding serializer for this Link class type.
					if (elemLink.GetType() == rootType)
					{
						// For the Link which is of type this metamodel element (declared type), we just
						// serialize it as <linkProperty.Name roleNameRole="Element"/>
						// instead of putting the full XML element.
						ModelElement elem = elemLink.Attribute;
					
						DomainClassXmlSerializer subSerializer = serializationContext.Directory.GetSerializer(elem.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(subSerializer != null, "Cannot find serializer for " + elem.GetDomainClass().Name + "!");
			        
						subSerializer.Write(serializationContext, elem, writer);
					}
					else
					{
						// Find the corresponding serializer for this Link class type.
						DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
						linkSerializer.Write(serializationContext, elemLink, writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<ClassHasOperations> operationsLinks = ClassHasOperations.GetLinksToOperations(element);
			if (!serializationContext.Result.Failed && 0 < operationsLinks.Count)
			{
				writer.WriteStartElement("operations");
				Type rootType = typeof(ClassHasOperations);
				foreach (ClassHasOperations elemLink in operationsLinks)
				{
					if (serializationContext.Result.Failed)
						break;
					// Find the corresponding serializer for this Link class type.
					if (elemLink.GetType() == rootType)
					{
						// For the Link which is of type this metamodel element (declared type), we just
						// serialize it as <linkProperty.Name roleNameRole="Element"/>
						// instead of putting the full XML element.
						ModelElement elem = elemLink.Operation;
					
						DomainClassXmlSerializer subSerializer = serializationContext.Directory.GetSerializer(elem.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(subSerializer != null, "Cannot find serializer for " + elem.GetDomainClass().Name + "!");
			        
						subSerializer.Write(serializationContext, elem, writer);
					}
					else
					{
						// Find the corresponding serializer for this Link class type.
						DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
						linkSerializer.Write(serializationContext, elemLink, writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<Generalization> subclassesLinks = Generalization.GetLinksToSubclasses(element);
			if (!serializationContext.Result.Failed && 0 < subclassesLinks.Count)
			{
				writer.WriteStartElement("subclasses");
				foreach (Generalization elemLink in subclassesLinks)
				{
					if (serializationContext.Result.Failed)
						break;
					
					// Find the corresponding serializer for this link and write.
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
					linkSerializer.Write(serializationContext, elemLink, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<BidirectionalAssociation> bidirectionaltargetsLinks = BidirectionalAssociation.GetLinksToBidirectionalTargets(element);
			if (!serializationContext.Result.Failed && 0 < bidirectionaltargetsLinks.Count)
			{
				writer.WriteStartElement("bidirectionalTargets");
				foreach (BidirectionalAssociation elemLink in bidirectionaltargetsLinks)
				{
					if (serializationContext.Result.Failed)
						break;
					
					// Find the corresponding serializer for this link and write.
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
					linkSerializer.Write(serializationContext, elemLink, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<Aggregation> aggregationtargetsLinks = Aggregation.GetLinksToAggregationTargets(element);
			if (!serializationContext.Result.Failed && 0 < aggregationtargetsLinks.Count)
			{
				writer.WriteStartElement("aggregationTargets");
				foreach (Aggregation elemLink in aggregationtargetsLinks)
				{
					if (serializationContext.Result.Failed)
						break;
					
					// Find the corresponding serializer for this link and write.
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
					linkSerializer.Write(serializationContext, elemLink, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<Composition> compositiontargetsLinks = Composition.GetLinksToCompositionTargets(element);
			if (!serializationContext.Result.Failed && 0 < compositiontargetsLinks.Count)
			{
				writer.WriteStartElement("compositionTargets");
				foreach (Composition elemLink in compositiontargetsLinks)
				{
					if (serializationContext.Result.Failed)
						break;
					
					// Find the corresponding serializer for this link and write.
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(elemLink.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(linkSerializer != null, "Cannot find serializer for " + elemLink.GetDomainClass().Name + "!");
					linkSerializer.Write(serializationContext, elemLink, writer);
				}
				writer.WriteEndElement();
			}
		}
		#endregion
		
		#region External Serializer methods
		/// <summary>
		/// Calculates the qualified name of the given element: /name(/namespace)+/name(/namespace)?.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement whose name shall be qualified.</param>
		/// <returns>Fully qualified name as string, does not return null or empty string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (object.ReferenceEquals(element, null)) throw new global::System.ArgumentNullException("element");
			#endregion
			
			// Cast to generated domain class.
			ModelClass targetElement = element as ModelClass;
			global::System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelClass!");
			
			#region ModelClass ModelClass CalculateQualifiedName
			// Simple name segment
			string nameSegment = targetElement.Name;
			
			// Containing elements segment
			string containingElementsSegment = null;
			// The qualified name is built recursively, with each embedding element's serializer
			// supplying its parent's name. For example, Order embedded in Pkg with no further
			// parent gives "/Pkg/Order", and a top-level Order gives "/Order".
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(targetElement);
			if (embeddingElement != null)
			{
				// Find the corresponding serializer for this Link class type.
				DomainClassXmlSerializer embeddingElementSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(embeddingElementSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				
				// Calculate qualified name for embedding element.
				containingElementsSegment = embeddingElementSerializer.CalculateQualifiedName(directory, embeddingElement);
			}

			// Calculate qualified name
			if (string.IsNullOrEmpty(containingElementsSegment))
				return string.Format(CultureInfo.CurrentCulture, "/{0}", nameSegment);
			else if (SimpleMonikerResolver.IsFullyQualified(containingElementsSegment))
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", containingElementsSegment, nameSegment);
			else
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", containingElementsSegment, nameSegment);
		#endregion
		}

		/// <summary>
		/// Gets the moniker qualifier for this DomainClass.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement which embeds the current element. If null is passed the Id will be used.</param>
		/// <returns>MonikerQualifier as string, which is either fully qualified or empty string.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Parameter checks
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (object.ReferenceEquals(element, null)) throw new global::System.ArgumentNullException("element");
			#endregion
			
			// Cast to generated domain class.
			ModelClass targetElement = element as ModelClass;
			global::System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelClass!");
			
			// Only the first embedding makes the qualifier to be returned,
			// Subsequent embeddings are omitted. Calculate the qualifier for this 
			// element by doing callback with the embedding element.
			
			#region ModelClass ModelClass GetMonikerQualifier
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(targetElement);
			// The call climbs the embedding chain until an element has no embedding element. A
			// top-level ModelClass therefore returns the empty string.
			if (embeddingElement != null)
			{
				// Find the corresponding serializer for this Link class type.
				DomainClassXmlSerializer embeddingElementSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(embeddingElementSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				
				// Calculate qualified name for embedding element.
				return embeddingElementSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				return string.Empty;
			}
		#endregion
		}		
        #endregion
	}
	#endregion

}
#pragma warning restore 1591
