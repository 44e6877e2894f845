/*
 * Dictionary that XmlSerializer can write and read. Each entry is stored as an item element
 * holding a key element and a value element, each serialized with the default XmlSerializer for
 * its type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace lanleRa
{
	[XmlRoot("dictionary")]
	public  class SerializableDictionary<TKey, TValue>
		: Dictionary<TKey, TValue>, IXmlSerializable
	{
        #region IXmlSerializable Members
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();
			// An empty wrapper element has no end tag to consume, so return after stepping past
			// it.
			if (wasEmpty) return;
			reader.MoveToContent();

			while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
			{

				reader.ReadStartElement("item");

				reader.ReadStartElement("key");
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();

				reader.ReadStartElement("value");
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();

				// Add throws on a key that repeats within the XML or already exists in the
				// dictionary.
				this.Add(key, value);

				reader.ReadEndElement();
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			// Writes only the items; the enclosing element is written by the serializer that calls
			// WriteXml.
			foreach (TKey key in this.Keys)
			{
				writer.WriteStartElement("item");

				writer.WriteStartElement("key");
				keySerializer.Serialize(writer, key);
				writer.WriteEndElement();

				writer.WriteStartElement("value");
				TValue value = this[key];
				valueSerializer.Serialize(writer, value);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}
        #endregion
	}

}
