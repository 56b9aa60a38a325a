namespace Microsoft.VisualStudio.Modeling
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using System.Xml;

	#region Monikers

	/// <summary>
	/// The name by which a serialized reference finds its element, and the classes it may be of.
	/// </summary>
	public class MonikerKey
	{
		public MonikerKey(string monikerName, Guid relationshipDomainClassId, Guid domainClassId, Store store)
		{
			this.MonikerName = monikerName;
			this.RelationshipDomainClassId = relationshipDomainClassId;
			this.DomainClassId = domainClassId;
		}

		public string MonikerName { get; private set; }
		public Guid RelationshipDomainClassId { get; private set; }
		public Guid DomainClassId { get; private set; }
	}

	/// <summary>
	/// A reference read from a file, resolved to its element once the whole file is read.
	/// </summary>
	public class Moniker
	{
		private Action<ModelElement> resolve;

		public Moniker(MonikerKey key, Store store)
		{
			this.Key = key;
			this.Store = store;
		}

		public MonikerKey Key { get; private set; }
		public Store Store { get; private set; }
		public string Location { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public ModelElement ModelElement { get; private set; }

		/// <summary>
		/// The element that waits for the moniker's element (a link, or a shape for its ends).
		/// </summary>
		internal ModelElement Owner { get; private set; }

		/// <summary>
		/// Registers the moniker for resolution; the action receives the element it names.
		/// </summary>
		internal void Await(ModelElement owner, Action<ModelElement> onResolved)
		{
			this.Owner = owner;
			this.resolve = onResolved;
			this.Store.pendingMonikers.Add(this);
			this.Store.Record(() => this.Store.pendingMonikers.Remove(this));
		}

		internal void Resolve(ModelElement element)
		{
			this.ModelElement = element;
			this.resolve(element);
		}

		public override string ToString()
		{
			return this.Key.MonikerName;
		}
	}

	public interface IMonikerResolver
	{
		ModelElement ResolveMoniker(Moniker moniker);
	}

	/// <summary>
	/// Finds elements by the qualified names their serializers give them.
	/// </summary>
	public class SimpleMonikerResolver : IMonikerResolver
	{
		private readonly Store store;
		private readonly DomainXmlSerializerDirectory directory;
		private readonly Dictionary<string, ModelElement> table = new Dictionary<string, ModelElement>(StringComparer.Ordinal);
		private bool loaded;

		public SimpleMonikerResolver(Store store, DomainXmlSerializerDirectory directory)
		{
			this.store = store;
			this.directory = directory;
		}

		public static bool IsFullyQualified(string monikerString)
		{
			return !string.IsNullOrEmpty(monikerString) && monikerString[0] == '/';
		}

		/// <summary>
		/// Adds the element under its qualified name; throws when another element has that name.
		/// </summary>
		public virtual void ProcessAddedElement(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			ElementLink link = element as ElementLink;
			if (link != null && (link.GetPlayer(0) == null || link.GetPlayer(1) == null)) return;
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(element.GetDomainClass().Id);
			if (serializer == null) return;
			string name = serializer.CalculateQualifiedName(this.directory, element);
			if (string.IsNullOrEmpty(name)) return;
			ModelElement other;
			if (this.table.TryGetValue(name, out other) && other != element)
			{
				throw new AmbiguousMonikerException(name, other);
			}
			this.table[name] = element;
		}

		public virtual void Reset()
		{
			this.table.Clear();
			this.loaded = false;
		}

		public virtual ModelElement ResolveMoniker(Moniker moniker)
		{
			if (moniker == null) throw new ArgumentNullException("moniker");
			if (!this.loaded)
			{
				foreach (ModelElement element in this.store.ElementDirectory.AllElements)
				{
					try
					{
						this.ProcessAddedElement(element);
					}
					catch (AmbiguousMonikerException)
					{
						// The first element keeps the name; validation reports the ambiguity.
					}
				}
				this.loaded = true;
			}
			ModelElement found;
			if (this.table.TryGetValue(moniker.Key.MonikerName, out found) && !found.IsDeleted && found.GetDomainClass().IsDerivedFrom(moniker.Key.DomainClassId))
			{
				return found;
			}
			return null;
		}

		/// <summary>
		/// Resolves the store's pending monikers; each one naming no element is an error, and its link is removed.
		/// </summary>
		public void ResolveMonikers(SerializationResult result)
		{
			List<Moniker> pending = this.store.pendingMonikers.ToList();
			this.store.pendingMonikers.Clear();
			// Links are named by their role players: what a pass resolves can name more links for the next one.
			for (bool progress = true; progress && pending.Count > 0; )
			{
				this.Reset();
				progress = false;
				foreach (Moniker moniker in pending.ToList())
				{
					ModelElement element = this.ResolveMoniker(moniker);
					if (element != null)
					{
						moniker.Resolve(element);
						pending.Remove(moniker);
						progress = true;
					}
				}
			}
			foreach (Moniker moniker in pending)
			{
				result.AddMessage(new SerializationMessage(SerializationMessageKind.Error,
					string.Format(CultureInfo.CurrentCulture, "The moniker '{0}' does not name an element of the model.", moniker.Key.MonikerName),
					moniker.Location, moniker.Line, moniker.Column));
				if (!moniker.Owner.IsDeleted)
				{
					moniker.Owner.Delete();
				}
			}
			this.Reset();
		}
	}

	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element)
			: base(string.Format(CultureInfo.CurrentCulture, "The moniker '{0}' names more than one element.", moniker))
		{
			this.Moniker = moniker;
			this.Element = element;
		}

		public string Moniker { get; private set; }
		public ModelElement Element { get; private set; }
	}

	#endregion

	#region Serialization context, results and messages

	public interface ISchemaResolver
	{
	}

	public class SerializationContext
	{
		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult result)
		{
			this.Directory = directory;
			this.Location = location;
			this.Result = result;
		}

		public DomainXmlSerializerDirectory Directory { get; private set; }
		public string Location { get; private set; }
		public SerializationResult Result { get; private set; }
		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
	}

	public enum SerializationMessageKind { Info, Warning, Error }

	public class SerializationMessage
	{
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
		{
			this.Kind = kind;
			this.Message = message;
			this.Location = location;
			this.Line = line;
			this.Column = column;
		}

		public SerializationMessageKind Kind { get; private set; }
		public string Message { get; private set; }
		public string Location { get; private set; }
		public int Line { get; private set; }
		public int Column { get; private set; }

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}): {3}: {4}", this.Location, this.Line, this.Column, this.Kind, this.Message);
		}
	}

	/// <summary>
	/// The messages of a load or save; an error message makes it fail.
	/// </summary>
	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();

		public bool Failed { get; set; }
		public Encoding Encoding { get; set; }

		public void AddMessage(SerializationMessage message)
		{
			this.messages.Add(message);
			if (message.Kind == SerializationMessageKind.Error)
			{
				this.Failed = true;
			}
		}

		public IEnumerator<SerializationMessage> GetEnumerator()
		{
			return this.messages.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class SerializationException : Exception
	{
		public SerializationException(SerializationResult serializationResult)
			: base(string.Join(Environment.NewLine, serializationResult.Select(m => m.ToString()).ToArray()))
		{
			this.SerializationResult = serializationResult;
		}

		public SerializationResult SerializationResult { get; private set; }
	}

	/// <summary>
	/// Reader positioning and value conversion shared by the serializers.
	/// </summary>
	public static class SerializationUtilities
	{
		/// <summary>
		/// Moves past the current element (or end tag) to the next element or end tag.
		/// </summary>
		public static void Skip(XmlReader reader)
		{
			if (reader.NodeType == XmlNodeType.Element)
			{
				reader.Skip();
			}
			else if (!reader.EOF)
			{
				reader.Read();
			}
			MoveToNextTag(reader);
		}

		/// <summary>
		/// Moves from an element's start tag to its first child element (or its end tag).
		/// </summary>
		public static void SkipToFirstChild(XmlReader reader)
		{
			reader.Read();
			MoveToNextTag(reader);
		}

		private static void MoveToNextTag(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
			{
				reader.Read();
			}
		}

		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
		}

		public static bool TryGetValue<T>(SerializationContext serializationContext, string value, out T result)
		{
			result = default(T);
			try
			{
				object converted = TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
				if (typeof(T).IsEnum && !Enum.IsDefined(typeof(T), converted))
				{
					return false;
				}
				result = (T)converted;
				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex is InvalidCastException)
			{
				return false;
			}
		}

		/// <summary>
		/// Declares the namespaces of the directory's domain models other than the root element's.
		/// </summary>
		public static void WriteDomainModelNamespaces(DomainXmlSerializerDirectory directory, XmlWriter writer, string rootElementNamespace)
		{
			int index = 0;
			foreach (string ns in directory.Namespaces.Where(n => n != rootElementNamespace).Distinct())
			{
				writer.WriteAttributeString("xmlns", "dm" + index++, null, ns);
			}
		}

		public static string GetElementName(ModelElement element)
		{
			DomainPropertyInfo name = element.GetDomainClass().NameDomainProperty;
			string value = name != null ? name.GetValue(element) as string : null;
			return string.IsNullOrEmpty(value) ? element.Id.ToString("D", CultureInfo.CurrentCulture) : value;
		}
	}

	#endregion

	#region Serializer directory and bases

	public struct DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
			: this()
		{
			this.DomainClassId = domainClassId;
			this.SerializerType = serializerType;
		}

		public Guid DomainClassId { get; private set; }
		public Type SerializerType { get; private set; }
	}

	public struct DomainXmlSerializerNamespaceEntry
	{
		public DomainXmlSerializerNamespaceEntry(string xmlNamespace, Type domainModelType)
			: this()
		{
			this.XmlNamespace = xmlNamespace;
			this.DomainModelType = domainModelType;
		}

		public string XmlNamespace { get; private set; }
		public Type DomainModelType { get; private set; }
	}

	/// <summary>
	/// The serializers and XML namespaces of one domain model.
	/// </summary>
	public abstract class DomainXmlSerializationBehavior
	{
		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
		public abstract ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces { get; }
	}

	/// <summary>
	/// The serializer of each domain class, made from the behaviours added to it.
	/// </summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, DomainClassXmlSerializer> serializers = new Dictionary<Guid, DomainClassXmlSerializer>();
		private readonly List<string> namespaces = new List<string>();

		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			foreach (DomainXmlSerializerDirectoryEntry entry in behavior.AllSerializers)
			{
				this.serializers[entry.DomainClassId] = (DomainClassXmlSerializer)Activator.CreateInstance(entry.SerializerType);
			}
			foreach (DomainXmlSerializerNamespaceEntry entry in behavior.AllNamespaces)
			{
				this.namespaces.Add(entry.XmlNamespace);
			}
		}

		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			return this.serializers.TryGetValue(domainClassId, out serializer) ? serializer : null;
		}

		internal IEnumerable<string> Namespaces { get { return this.namespaces; } }

		internal IEnumerable<DomainClassXmlSerializer> Serializers { get { return this.serializers.Values; } }
	}

	public class RootElementSettings
	{
		public string SchemaTargetNamespace { get; set; }
		public Version Version { get; set; }
	}

	/// <summary>
	/// Reads and writes the elements of one domain class; generated serializers override what they write.
	/// </summary>
	public abstract class DomainClassXmlSerializer
	{
		public virtual string XmlTagName { get { return string.Empty; } }
		public virtual string MonikerTagName { get { return string.Empty; } }
		public virtual string MonikerAttributeName { get { return string.Empty; } }

		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (!serializationContext.Result.Failed && reader.NodeType == XmlNodeType.Element && reader.LocalName == this.XmlTagName)
			{
				return this.CreateInstance(serializationContext, reader, partition);
			}
			return null;
		}

		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (!serializationContext.Result.Failed && reader.NodeType == XmlNodeType.Element && reader.LocalName == this.MonikerTagName)
			{
				return this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
			}
			return null;
		}

		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
		}

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			writer.WriteStartElement(this.XmlTagName);
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			this.WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			this.Write(serializationContext, element, writer, null);
		}

		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		public virtual void Reset()
		{
		}
	}

	/// <summary>
	/// Serializer of a domain relationship: besides its links, it turns references into monikers and back.
	/// </summary>
	public abstract class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		public virtual ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return this.TryCreateInstance(serializationContext, reader, partition) as ElementLink;
		}

		public virtual bool SerializesId { get { return true; } }
		public virtual bool UsesFullForm { get { return false; } }

		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			return targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
		}

		public abstract Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store);
	}

	#endregion
}

namespace Microsoft.VisualStudio.Modeling
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition.Hosting;

	/// <summary>
	/// Finds serializers contributed by extensions (none here).
	/// </summary>
	public interface ISerializerLocator
	{
	}

	/// <summary>
	/// Finds domain models that extend a domain model.
	/// </summary>
	public interface IExtensionLocator
	{
		IEnumerable<Type> GetExtendingDomainModels(Type domainModelType);
	}

	public class StandardSerializerLocator : ISerializerLocator
	{
		public StandardSerializerLocator(ExportProvider exportProvider)
		{
		}
	}

	/// <summary>
	/// Extension domain models exported to the composition container as Type exports named "DomainModel:" + the extended model's full name.
	/// </summary>
	public class StandardExtensionLocator : IExtensionLocator
	{
		private readonly ExportProvider exportProvider;

		public StandardExtensionLocator(ExportProvider exportProvider)
		{
			this.exportProvider = exportProvider;
		}

		public IEnumerable<Type> GetExtendingDomainModels(Type domainModelType)
		{
			return this.exportProvider.GetExportedValues<Type>("DomainModel:" + domainModelType.FullName);
		}
	}
}
