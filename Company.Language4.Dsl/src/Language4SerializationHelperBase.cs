using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Company.Language4
{
	/// <summary>
	/// Helper class for serializing and deserializing Language4 models and diagrams.
	/// </summary>
	public abstract class Language4SerializationHelperBase
	{
		#region Constructor

		/// <summary>
		/// Language4SerializationHelperBase constructor.
		/// </summary>
		protected Language4SerializationHelperBase() { }

		#endregion

		#region Attributes and extensions

		/// <summary>
		/// Reads an attribute of the current element; null when the element does not have it.
		/// </summary>
		public virtual string ReadAttribute(SerializationContext serializationContext, ModelElement element, XmlReader reader, string attributeName)
		{
			return reader.GetAttribute(attributeName);
		}

		/// <summary>
		/// Writes an attribute of the current element.
		/// </summary>
		public virtual void WriteAttributeString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string attributeName, string attributeValue)
		{
			writer.WriteAttributeString(attributeName, attributeValue);
		}

		/// <summary>
		/// Reads the extension data of an element. Language4 has no extensions: nothing is read.
		/// </summary>
		public virtual void ReadExtensions(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Writes the extension data of an element. Language4 has no extensions: nothing is written.
		/// </summary>
		public virtual void WriteExtensions(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		#endregion

		#region Directory and moniker resolvers

		private const string DirectoryKey = "Company.Language4.Language4SerializationHelper.Directory";

		/// <summary>
		/// Prepares the store for serialization: it gets its serializer directory.
		/// </summary>
		public virtual void InitializeSerialization(Store store)
		{
			// The directory is created once per store and then reused by load, save and the
			// moniker resolvers; a null store is ignored here.
			if (store != null && !store.PropertyBag.ContainsKey(DirectoryKey))
			{
				store.PropertyBag[DirectoryKey] = CreateDirectory();
			}
		}

		private static DomainXmlSerializerDirectory CreateDirectory()
		{
			DomainXmlSerializerDirectory directory = new DomainXmlSerializerDirectory();
			// The core design-surface behavior supplies serializers for diagram classes, the
			// Language4 behavior those for its domain classes; both are needed to read the diagram
			// and model files.
			directory.AddBehavior(CoreDesignSurfaceSerializationBehavior.Instance);
			directory.AddBehavior(Language4SerializationBehavior.Instance);
			return directory;
		}

		/// <summary>
		/// The serializer directory of the store.
		/// </summary>
		protected DomainXmlSerializerDirectory GetDirectory(Store store)
		{
			// Creates the directory on first use, so callers need not call InitializeSerialization
			// first; calling the virtual method keeps an override in effect.
			this.InitializeSerialization(store);
			return (DomainXmlSerializerDirectory)store.PropertyBag[DirectoryKey];
		}

		/// <summary>
		/// Returns new moniker resolvers for the store, by domain model id.
		/// </summary>
		public virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			Dictionary<Guid, IMonikerResolver> result = new Dictionary<Guid, IMonikerResolver>();
			// A new resolver is made on each call; it shares the store's single serializer
			// directory.
			result.Add(Language4DomainModel.DomainModelId, new Language4SerializationBehaviorMonikerResolver(store, this.GetDirectory(store)));
			return result;
		}

		#endregion

		#region Load

		/// <summary>
		/// Loads a Language4 model from the file into the default partition of the store.
		/// </summary>
		public virtual ModelRoot LoadModel(SerializationResult serializationResult, Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) throw new ArgumentNullException("store");
			return this.LoadModel(serializationResult, store.DefaultPartition, fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Loads a Language4 model from the file into the partition. Returns null when the load fails.
		/// </summary>
		public virtual ModelRoot LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			// Passing no diagram partition makes Load read only the model; no diagram is read or
			// created.
			return this.Load(serializationResult, partition, fileName, null, null, validationController);
		}

		/// <summary>
		/// Loads a Language4 model and its diagram into the default partition of the store.
		/// </summary>
		public virtual ModelRoot LoadModelAndDiagram(SerializationResult serializationResult, Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) throw new ArgumentNullException("store");
			return this.LoadModelAndDiagram(serializationResult, store.DefaultPartition, modelFileName, store.DefaultPartition, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Loads a Language4 model into the model partition and its diagram into the diagram partition; a missing
		/// diagram file gives a new diagram. The diagram is linked to the model root. Returns null when the load fails.
		/// </summary>
		public virtual ModelRoot LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (diagramPartition == null) throw new ArgumentNullException("diagramPartition");
			if (diagramFileName == null) throw new ArgumentNullException("diagramFileName");
			return this.Load(serializationResult, modelPartition, modelFileName, diagramPartition, diagramFileName, validationController);
		}

		private ModelRoot Load(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ValidationController validationController)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelPartition == null) throw new ArgumentNullException("modelPartition");
			if (modelFileName == null) throw new ArgumentNullException("modelFileName");
			Store store = modelPartition.Store;
			DomainXmlSerializerDirectory directory = this.GetDirectory(store);
			// Everything is read in one serializing transaction; leaving the using block without
			// Commit, as the early return below does, rolls it back, so a failed load leaves
			// nothing in the partitions.
			using (Transaction transaction = store.TransactionManager.BeginTransaction("Load", true))
			{
				ModelRoot modelRoot = this.ReadRootElement(serializationResult, modelPartition, modelFileName, directory, ModelRoot.DomainClassId) as ModelRoot;
				Language4Diagram diagram = null;
				// The diagram is read only when the model loaded without failure and the file
				// exists; a missing diagram file is not an error and yields a new diagram below.
				if (modelRoot != null && diagramPartition != null && !serializationResult.Failed && File.Exists(diagramFileName))
				{
					diagram = this.ReadRootElement(serializationResult, diagramPartition, diagramFileName, directory, Language4Diagram.DomainClassId) as Language4Diagram;
				}
				if (modelRoot != null && !serializationResult.Failed)
				{
					// Monikers are resolved only after both files are read, so references between
					// model and diagram elements can find their targets.
					new Language4SerializationBehaviorMonikerResolver(store, directory).ResolveMonikers(serializationResult);
				}
				// Failure is checked again after resolution, before any diagram is created or
				// validation runs.
				if (modelRoot == null || serializationResult.Failed)
				{
					return null;
				}
				if (diagramPartition != null)
				{
					if (diagram == null)
					{
						diagram = new Language4Diagram(diagramPartition);
					}
					// A new diagram, or a read one without a subject, is attached to the loaded
					// root before PostDeserialization runs.
					if (diagram.ModelElement == null)
					{
						diagram.ModelElement = modelRoot;
					}
					diagram.PostDeserialization(true);
				}
				if (validationController != null)
				{
					// The result of validation is not checked, so Open-category errors are
					// reported through the controller but do not stop the commit.
					validationController.Validate(modelPartition.ElementDirectory.AllElements, ValidationCategories.Open);
				}
				transaction.Commit();
				return modelRoot;
			}
		}

		/// <summary>
		/// Reads the root element of a file, of the given class or a class derived from it.
		/// </summary>
		private ModelElement ReadRootElement(SerializationResult serializationResult, Partition partition, string fileName, DomainXmlSerializerDirectory directory, Guid rootClassId)
		{
			SerializationContext serializationContext = new SerializationContext(directory, fileName, serializationResult);
			try
			{
				using (StreamReader streamReader = new StreamReader(fileName, true))
				{
					// Peek forces the first read, which is when the byte-order mark is detected;
					// before it, CurrentEncoding still reports the constructor's default rather
					// than the file's encoding.
					streamReader.Peek();
					// Only the first file read sets the encoding, so a diagram read after the
					// model does not overwrite the model file's encoding.
					if (serializationResult.Encoding == null)
					{
						serializationResult.Encoding = streamReader.CurrentEncoding;
					}
					// Whitespace and comments are dropped so the serializers' loops, which stop at
					// any node that is not an element, see only elements and end tags.
					using (XmlReader reader = XmlReader.Create(streamReader, new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true }))
					{
						// Skips the XML declaration so the reader stands on the root element's
						// start tag.
						reader.MoveToContent();
						DomainClassXmlSerializer rootSerializer = directory.GetSerializer(rootClassId);
						Debug.Assert(rootSerializer != null, "Cannot find serializer for the root element!");
						// Null when the reader is not on a start tag this serializer can create an
						// instance for.
						ModelElement rootElement = rootSerializer.TryCreateInstance(serializationContext, reader, partition);
						if (rootElement == null)
						{
							// Reported only once: if the failure already produced a message, none
							// is added.
							if (!serializationResult.Failed)
							{
								Language4SerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
								serializationResult.Failed = true;
							}
							return null;
						}
						// The serializer of the created element's own class reads it, which may be
						// a class derived from rootClassId.
						directory.GetSerializer(rootElement.GetDomainClass().Id).Read(serializationContext, rootElement, reader);
						return rootElement;
					}
				}
			}
			catch (XmlException ex)
			{
				// XML errors keep their line and position; IO errors carry none. Any other
				// exception propagates out of Load, and the transaction is rolled back.
				serializationResult.AddMessage(new SerializationMessage(SerializationMessageKind.Error, ex.Message, fileName, ex.LineNumber, ex.LinePosition));
			}
			catch (IOException ex)
			{
				serializationResult.AddMessage(new SerializationMessage(SerializationMessageKind.Error, ex.Message, fileName, 0, 0));
			}
			return null;
		}

		#endregion

		#region Save

		/// <summary>
		/// Saves the model to the file.
		/// </summary>
		public virtual void SaveModel(SerializationResult serializationResult, ModelRoot modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			this.WriteFile(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Saves the model and its diagram to their files; neither file is written when either fails.
		/// </summary>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, ModelRoot modelRoot, string modelFileName, Language4Diagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			if (diagram == null) throw new ArgumentNullException("diagram");
			// Both files are serialized into memory first and written only if neither
			// serialization failed, so a failure leaves both existing files untouched.
			byte[] modelContent = this.Serialize(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue);
			byte[] diagramContent = this.Serialize(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue);
			if (!serializationResult.Failed)
			{
				File.WriteAllBytes(modelFileName, modelContent);
				File.WriteAllBytes(diagramFileName, diagramContent);
			}
		}

		/// <summary>
		/// Saves the diagram to the file.
		/// </summary>
		public virtual void SaveDiagram(SerializationResult serializationResult, Language4Diagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (diagram == null) throw new ArgumentNullException("diagram");
			this.WriteFile(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Returns the model as the text its file would hold.
		/// </summary>
		public virtual string GetSerializedModelString(ModelRoot modelRoot, Encoding encoding)
		{
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			// A null encoding means UTF-8 without a byte-order mark.
			encoding = encoding ?? new UTF8Encoding(false);
			SerializationResult serializationResult = new SerializationResult();
			byte[] content = this.Serialize(serializationResult, modelRoot, string.Empty, encoding, false);
			// Encodings that emit a preamble put U+FEFF at the start of the decoded text; it is
			// trimmed so the string starts with the XML declaration. On failure the result is an
			// empty string, not an exception.
			return serializationResult.Failed ? string.Empty : encoding.GetString(content).TrimStart('\uFEFF');
		}

		private void WriteFile(SerializationResult serializationResult, ModelElement rootElement, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (fileName == null) throw new ArgumentNullException("fileName");
			byte[] content = this.Serialize(serializationResult, rootElement, fileName, encoding, writeOptionalPropertiesWithDefaultValue);
			if (!serializationResult.Failed)
			{
				File.WriteAllBytes(fileName, content);
			}
		}

		private byte[] Serialize(SerializationResult serializationResult, ModelElement rootElement, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			DomainXmlSerializerDirectory directory = this.GetDirectory(rootElement.Store);
			SerializationContext serializationContext = new SerializationContext(directory, fileName, serializationResult);
			serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			RootElementSettings rootElementSettings = new RootElementSettings();
			rootElementSettings.SchemaTargetNamespace = Language4SerializationBehaviorBase.DomainModelXmlNamespace;
			rootElementSettings.Version = new Version("1.0.0.0");
			using (MemoryStream stream = new MemoryStream())
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.Encoding = encoding ?? new UTF8Encoding(false);
				// The writer is disposed before ToArray so its buffered output, closing tags
				// included, is flushed into the stream; reading the stream inside this block would
				// return truncated XML.
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					directory.GetSerializer(rootElement.GetDomainClass().Id).Write(serializationContext, rootElement, writer, rootElementSettings);
				}
				return stream.ToArray();
			}
		}

		#endregion
	}

	/// <summary>
	/// Moniker resolver of the Language4 serialization behavior: finds elements by their qualified names.
	/// </summary>
	public class Language4SerializationBehaviorMonikerResolver : SimpleMonikerResolver
	{
		/// <summary>
		/// Language4SerializationBehaviorMonikerResolver constructor.
		/// </summary>
		public Language4SerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory)
			: base(store, directory)
		{
		}
	}
}
