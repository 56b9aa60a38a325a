#pragma warning disable 1591

namespace Company.Language4
{

	/// <summary>
	/// Utility class to provide serialization messages for Language4.
	/// Each message text is read from the domain model's resources and added to the result of the serialization context.
	/// </summary>
	public static class Language4SerializationBehaviorSerializationMessages
	{
		#region Messages

		/// <summary>
		/// Warning: the element being read has no Id; a new Id is generated and reading goes on.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the element without Id.</param>
		/// <param name="newId">The Id generated for the element.</param>
		public static void MissingId(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::System.Guid newId)
		{
			#region Check Parameters
			// Debug.Assert is compiled out of release builds, so there the explicit check is what
			// guards; in debug builds the assert fires first. A null reader is rejected because
			// reader.Name is read below.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// reader.Name is read at call time, so the reader must still be on the element without
			// Id. The resource text gets the element name as {0} and the new Id as {1}. If the
			// resource key is missing, GetString returns null and string.Format throws
			// ArgumentNullException.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Warning,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("MissingId"),
							reader.Name,
							newId));
		}

		/// <summary>
		/// Error: a property value read from the file is not valid for the property's type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the element holding the value.</param>
		/// <param name="propertyName">Name of the property (or attribute) being read.</param>
		/// <param name="propertyType">Type of the property.</param>
		/// <param name="value">The value that is not valid.</param>
		public static void InvalidPropertyValue(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, string propertyName, global::System.Type propertyType, string value)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// Argument order fixes the placeholders: {0} is the property name, {1} the type name,
			// {2} the value. A null propertyType becomes an empty name instead of a
			// NullReferenceException. A null propertyName or value formats as empty text.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("InvalidPropertyValue"),
							propertyName,
							(propertyType != null ? propertyType.Name : string.Empty),
							value));
		}

		/// <summary>
		/// Warning: a property value read from the file cannot be used for the property's type; the value is ignored.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the element holding the value.</param>
		/// <param name="propertyName">Name of the property (or attribute) being read.</param>
		/// <param name="propertyType">Type of the property.</param>
		/// <param name="value">The value that is ignored.</param>
		public static void IgnoredPropertyValue(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, string propertyName, global::System.Type propertyType, string value)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// This uses the same placeholder order as InvalidPropertyValue, but it is reported as
			// a Warning because the value is ignored rather than rejected.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Warning,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("IgnoredPropertyValue"),
							propertyName,
							(propertyType != null ? propertyType.Name : string.Empty),
							value));
		}

		/// <summary>
		/// Error: a moniker element has no moniker attribute.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the moniker element.</param>
		/// <param name="monikerAttributeName">Name of the missing moniker attribute.</param>
		public static void MissingMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, string monikerAttributeName)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// {0} is the element name and {1} the attribute name. monikerAttributeName is not
			// checked, so a null formats as empty text.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("MissingMoniker"),
							reader.Name,
							monikerAttributeName));
		}

		/// <summary>
		/// Warning: an XML element that is not expected at this place is skipped.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the unexpected element.</param>
		public static void UnexpectedXmlElement(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// Only the element name goes into the text. The position comes from the reader's line
			// info in AddMessage, so call this before moving past the element.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Warning,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("UnexpectedXmlElement"),
							reader.Name));
		}

		/// <summary>
		/// Error: an element of an abstract class is asked for a moniker, which it cannot give.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="elementName">Name of the domain class that cannot be monikerized.</param>
		public static void CannotMonikerizeElement(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, string elementName)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			#endregion

			// There is no reader at this point, so null is passed on purpose. The message then
			// carries the file location with line and column 0.
			AddMessage(serializationContext, null, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("CannotMonikerizeElement"),
							elementName));
		}

		/// <summary>
		/// Warning: a relationship is written in short form where the full form is expected.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the relationship element.</param>
		/// <param name="relationshipType">Type of the relationship.</param>
		public static void ExpectingFullFormRelationship(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::System.Type relationshipType)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// {0} is the element name and {1} the relationship type name, which is empty when
			// relationshipType is null.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Warning,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("ExpectingFullFormRelationship"),
							reader.Name,
							(relationshipType != null ? relationshipType.Name : string.Empty)));
		}

		/// <summary>
		/// Warning: a relationship is written in full form where the short form is expected.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned on the relationship element.</param>
		/// <param name="relationshipType">Type of the relationship.</param>
		public static void ExpectingShortFormRelationship(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::System.Type relationshipType)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Warning,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("ExpectingShortFormRelationship"),
							reader.Name,
							(relationshipType != null ? relationshipType.Name : string.Empty)));
		}

		/// <summary>
		/// Error: a relationship instance was read without the moniker of its other role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned at the end of the relationship element.</param>
		/// <param name="relationshipName">Name of the relationship.</param>
		public static void DanglingRelationship(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, string relationshipName)
		{
			#region Check Parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion

			// The reader sits at the end of the relationship element, so the reported line and
			// column point there rather than at its start. Only relationshipName fills the text;
			// reader.Name is not used.
			AddMessage(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error,
				string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
							global::Company.Language4.Language4DomainModel.SingletonResourceManager.GetString("DanglingRelationship"),
							relationshipName));
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Adds a message to the result of the serialization context, with the file location and
		/// the reader's line and column (0 when the reader has no line information).
		/// </summary>
		private static void AddMessage(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.SerializationMessageKind kind, string message)
		{
			int line = 0;
			int column = 0;
			global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
			// HasLineInfo is false when the reader does not track lines, so its numbers are not
			// used and the defaults of 0 are kept.
			if (lineInfo != null && lineInfo.HasLineInfo())
			{
				line = lineInfo.LineNumber;
				column = lineInfo.LinePosition;
			}
			// Messages are only collected in the result. Nothing here stops reading, even for an
			// Error, so the caller decides what to do. The file path comes from the context, not
			// from the reader.
			serializationContext.Result.AddMessage(new global::Microsoft.VisualStudio.Modeling.SerializationMessage(kind, message, serializationContext.Location, line, column));
		}
		#endregion
	}
}
#pragma warning restore 1591
