using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.Language4
{
	/// <summary>
	/// Serializer for NamedElement domain class.
	/// </summary>
	[CLSCompliant(false)]
	public class NamedElementSerializer : DomainClassXmlSerializer
	{
		/// <summary>
		/// Lazily built lookup from a derived class's XML tag name to its DomainClassInfo. It is
		/// null until the first TryCreateInstance call, and Reset clears it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same as derivedClasses, but keyed by moniker tag name and built independently.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, domain class override
		/// <summary>
		/// Serializer for NamedElement domain class.
		/// </summary>
		public NamedElementSerializer()
		{
		}

		/// <summary>
		/// <see cref="DomainClassXmlSerializer.Reset"/>
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables forces a rebuild on the next read, against whatever serializer
			// directory that read's context supplies.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion
		#region DomainXmlSerializer Members
		/// <summary>
		/// This is an abstract domain class that cannot be serialized.  Instead, return an empty string.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// This is an abstract domain class that cannot be serialized.  Instead, return an empty string.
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
		/// This is an abstract domain class that cannot be serialized.  Instead, return an empty string.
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
		/// <see cref="DomainClassXmlSerializer.Read"/>
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Direct reads are never supported here. Instances are created only through
			// TryCreateInstance, which delegates to a concrete derived serializer.
			throw new NotSupportedException();
		}

		/// <summary>
		/// <see cref="DomainClassXmlSerializer.ReadPropertiesFromAttributes"/>
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			NamedElement modelElementInstance = element as NamedElement;
			System.Diagnostics.Debug.Assert(modelElementInstance != null, "Expecting an instance of NamedElement");
			// If the base attributes already failed, the name is not read.
			if (serializationContext.Result.Failed)
			{
				return;
			}
			
			#region Serialize property with Xml implementation Kind "Attribute"
			string propertyValueAsString = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
			// A missing "name" attribute leaves Name unchanged.
			if (propertyValueAsString != null)
			{
				string valueBeforeConversion;
				if (SerializationUtilities.TryGetValue<string>(serializationContext, propertyValueAsString, out valueBeforeConversion))
				{
					modelElementInstance.Name = valueBeforeConversion;
				}
				else
				{
					// A value that cannot be converted is reported and ignored, and reading
					// continues.
					Language4SerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), propertyValueAsString);
				}
			}
			#endregion
		}
		#endregion

		#region DomainClassXmlSerializer member overrides
		/// <summary>
		/// <see cref="DomainClassXmlSerializer.TryCreateInstance"/>
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// special case serialization code for abstract base class.
			// select the domain class to serialize based on the xml element's tag name.
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			ModelElement element = null;
			// If the context has already failed or the reader is at EOF, nothing is read and null
			// is returned.
			if (!serializationContext.Result.Failed && !reader.EOF)
			{
				// the element we're reading should be serialized using a non-abstract derived class.
				// get the name of the element
				if (reader.NodeType == XmlNodeType.Element)
				{
					string elementName = reader.LocalName;
					if (this.derivedClasses == null)
					{
						// Built once per serializer instance and reused until Reset is called.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClasses != null);

					// see if one of the derived domain classes matches the element name.
					DomainClassInfo domainClass = null;
					// An element name with no matching derived class yields null. No error is
					// reported here, and the caller decides what to do.
					if (this.derivedClasses.TryGetValue(elementName, out domainClass) &&
						domainClass != null)
					{
						// found a matching derived domain class, get the serializer for it.
						NamedElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as NamedElementSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for "+domainClass.Name+"!");
						// delegate to the derived class and ask it to create the model element for us.
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// <see cref="DomainClassXmlSerializer.CreateInstance"/>
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Element Monikerization
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Case-sensitive, culture-aware comparison, so element names must match the tag names
			// exactly in case.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(NamedElement.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if(allDerivedClasses != null)
			{
				foreach(DomainClassInfo derivedClass in allDerivedClasses)
				{
					Type implClass = derivedClass.ImplementationClass;
					// Abstract descendants are skipped because they cannot be instantiated. The
					// moniker table does not apply this filter.
					if(!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if(serializer != null)
						{
							string tagName = serializer.XmlTagName;
						    // Abstract serializers such as this one return an empty tag, so they
						    // never enter the table and TryCreateInstance cannot dispatch back to
						    // itself.
						    if(!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								// Dictionary.Add throws on a duplicate tag in release builds. The
								// assert above only fires in debug builds.
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// <see cref="DomainClassXmlSerializer.TryCreateMonikerInstance"/>
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// special case serialization code for abstract base class.
			// select the domain class to serialize based on the xml element's tag name.
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF)
			{
				// the element we're reading should be serialized using a non-abstract derived class.
				// get the name of the element
				if (reader.NodeType == XmlNodeType.Element)
				{
					string elementName = reader.LocalName;
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClassMonikers != null);

					// see if one of the derived domain classes matches the element name.
					DomainClassInfo domainClass = null;
					// Unmatched moniker tags yield null without a message, the same as in
					// TryCreateInstance.
					if (this.derivedClassMonikers.TryGetValue(elementName, out domainClass) &&
						domainClass != null)
					{
						// found a matching derived domain class, get the serializer for it.
						NamedElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as NamedElementSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for "+domainClass.Name+"!");
						// delegate to the derived class and ask it to create the moniker for us.
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// <see cref="DomainClassXmlSerializer.CreateMonikerInstance"/>
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// MonikerAttributeName is virtual. The derived serializer that this call was delegated
			// to supplies the real attribute name, while this class returns an empty one.
			string monikerValue = Language4SerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// An absent or empty moniker attribute is reported and produces no moniker.
			if (string.IsNullOrEmpty(monikerValue))
			{
				Language4SerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			// specialized monikers are considered ModelElement subclasses, so use the NamedElement.DomainClassId
			DomainRelationshipXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			System.Diagnostics.Debug.Assert(roleSerializer != null, "Cannot find serializer for DomainRelationship with Id "+relDomainClassId+"!");

			Moniker moniker = roleSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, NamedElement.DomainClassId, monikerValue, partition.Store);
			// Location, line and column are recorded so that a later resolution failure can point
			// to the source position. Line and column are set only when the reader implements
			// IXmlLineInfo.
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
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(NamedElement.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if(allDerivedClasses != null)
			{
				foreach(DomainClassInfo derivedClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if(serializer != null)
					{
						string monikerTag = serializer.MonikerTagName;
						if(!string.IsNullOrEmpty(monikerTag))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTag));
							this.derivedClassMonikers.Add(monikerTag, derivedClass);
						}
					}
				}
			}
		}
    
		/// <summary>
		/// <see cref="DomainXmlSerializer.WriteMoniker"/>
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// NOTE: This class is not instantiatable, and therefore an instance will not be available from
			// a serializer directory.  However, it can be serialized by a more specialized serializer, in which case
			// it will use different logic for monikerization that supports polymorphism.
			Language4SerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "NamedElement");
		}
		#endregion

		#region Element Serialization
		/// <summary>
		/// <see cref="DomainClassXmlSerializer.Write"/>
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			NamedElement modelElementInstance = element as NamedElement;
			System.Diagnostics.Debug.Assert(modelElementInstance != null, "Expecting an instance of NamedElement");
			// Once the base write has failed, the name attribute is not written.
			if (serializationContext.Result.Failed)
			{
				return;
			}
			
			#region Serialize property with Xml implementation Kind "Attribute"
			string propertyValue = modelElementInstance.Name;
			if (!serializationContext.Result.Failed)
			{
				Language4SerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name",
					propertyValue);
			}
			#endregion
		}
		#endregion

		#region Monikerization
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null) throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element!= null);
			if(element== null) throw new ArgumentNullException("element");
			NamedElement modelElement = element as NamedElement;
			Debug.Assert(modelElement != null, "Expecting an instance of NamedElement!");
			string name = modelElement.Name;
			string embeddingParentName = null;			
			ModelElement owner = DomainClassInfo.FindEmbeddingElement(modelElement);
			if (owner != null)
			{
				// Looked up by the owner's runtime domain class, not NamedElement, so a derived
				// owner uses its own serializer.
				DomainClassXmlSerializer serializer = directory.GetSerializer(owner.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for "+owner.GetDomainClass().Name+"!");
				// Recurses up the embedding chain through each owner's own serializer, so each
				// level applies its own naming rules. The recursion stops at an element with no
				// embedding owner.
				embeddingParentName = serializer.CalculateQualifiedName(directory, owner);
			}
		    if (string.IsNullOrEmpty(embeddingParentName))
			{
				// Name "A" with no embedding parent name (null or empty) becomes "/A".
				return String.Format(CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if(SimpleMonikerResolver.IsFullyQualified(embeddingParentName))
			{
				// A parent name that SimpleMonikerResolver.IsFullyQualified accepts is used as is,
				// so parent "P" and name "A" give "P/A" with no extra leading slash.
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", embeddingParentName, name);
			}
			else
			{
				// Otherwise a leading slash is added: parent "P" and name "A" give "/P/A".
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", embeddingParentName, name);
			}
		}
    
		/// <summary>
		/// <see cref="DomainXmlSerializer.GetMonikerQualifier"/>
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null) throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element!= null);
			if(element== null) throw new ArgumentNullException("element");
			NamedElement modelElement = element as NamedElement;
			System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of NamedElement!");
			ModelElement owner = DomainClassInfo.FindEmbeddingElement(modelElement);
			if (owner != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(owner.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for "+owner.GetDomainClass().Name+"!");
				// The qualifier is always taken from the topmost embedding ancestor.
				return serializer.GetMonikerQualifier(directory, owner);
			}
			// An element with no embedding owner has an empty qualifier.
			return String.Empty;
		}
		#endregion
	}
}
