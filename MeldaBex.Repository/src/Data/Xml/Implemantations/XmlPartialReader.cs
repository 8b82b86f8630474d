/*
 * Keeps an object of type T as one element inside a larger XML file and leaves the rest of the
 * file as it is. Reading finds the first element with the configured name, rewraps its content as
 * a standalone document and hands it to XmlSerializer. Writing serializes the object without a
 * declaration or namespaces, then streams the old file into a new one node by node, putting that
 * text where the element was. Errors while reading the file become None, while errors while
 * transforming it are rolled back and rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MeldaBex.Repository.Common;
using MeldaBex.Repository.Data.Xml.Interfaces;

namespace MeldaBex.Repository.Data.Xml.Implemantations
{
    public class XmlPartialReader<T> : IXmlReaderWithMaybe<T> where T : class
    {
        private string _elementName;

        public XmlPartialReader(string elementName)
        {
            this._elementName = elementName;
        }

        public List<T> DeserializeItems(IEnumerable<string> fullPaths)
        {
            var configurations = new List<T>();

            foreach (var path in fullPaths)
            {
                // Files that cannot be read or deserialized add nothing, so the list can be
                // shorter than the list of paths.
                this.DeserializeItem(path).Do(c => configurations.Add(c));
            }

            return configurations;
        }

        public Maybe<T> DeserializeItem(string fullPath)
        {
            StringBuilder xmlText = new StringBuilder();

            try
            {
                xmlText = ReadXml(fullPath, _elementName);
            }
            catch (Exception)
            {
                // Any error from ReadXml, including a missing element, yields None.
                return Maybe<T>.None();
            }

            // A failed deserialization returns null, which Some turns into None.
            return Maybe<T>.Some(this.Deserialize(xmlText.ToString()));
        }

        /// <summary>
        /// The original file is first moved to a free name, the new file is written from it, and
        /// the moved copy is removed; on any failure the partial output is deleted and the copy
        /// moved back, so the original survives, and the error is rethrown.
        /// </summary>
        public void SerializeItem(T item, string fullPath)
        {
            // The free name is picked before serializing: fullPath with .xml appended as often as
            // needed.
            string tempFullPath = GetNonExistingFile(fullPath);

            // If serialization fails, Do runs nothing and the file is left untouched.
            Serialize(item).Do(s =>
            {
                // The file must already exist: File.Move throws otherwise, and because this call
                // is outside the try, nothing is rolled back.
                System.IO.File.Move(fullPath, tempFullPath);
                try
                {
                    TransformXml(tempFullPath, fullPath, _elementName, s);
                    System.IO.File.Delete(tempFullPath);
                }
                catch
                {
                    if (File.Exists(fullPath))
                        File.Delete(fullPath);
                    File.Move(tempFullPath, fullPath);
                    throw;
                }
            });
        }

        private string GetStarting()
        {
            return "<?xml version=\"1.0\" ?>";
        }

        private string GetStartingNode(string elementName)
        {
            return string.Format("<{0} >", elementName);
        }

        private string GetEndingNode(string elementName)
        {
            return string.Format("</{0} >", elementName);
        }

        /// <summary>
        /// Builds a standalone document from the content of the first element whose local name
        /// matches. For
        /// &lt;Root&gt;&lt;Settings&gt;&lt;A&gt;1&lt;/A&gt;&lt;/Settings&gt;&lt;/Root&gt; and
        /// Settings, it gives &lt;?xml version="1.0" ?&gt;&lt;Settings
        /// &gt;&lt;A&gt;1&lt;/A&gt;&lt;/Settings &gt;. Only the inner XML is copied, so attributes
        /// on the matched element are dropped.
        /// </summary>
        public StringBuilder ReadXml(string fullPath, string elementName)
        {
            var xmlText = new StringBuilder();
            xmlText.Append(GetStarting());
            xmlText.Append(GetStartingNode(elementName));

            using (Stream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
            {
                using (XmlReader reader = XmlReader.Create(fs))
                {
                    // The reader starts on no node, so this reads forward until a node's local
                    // name matches, whatever its prefix.
                    while (reader.LocalName != elementName)
                    {
                        if (!reader.Read())
                        {
                            // Reaching the end of the file without a match ends the search with
                            // this exception, which DeserializeItem turns into None.
                            throw new XmlException("Element not found.");
                        }
                    }

                    xmlText.Append(reader.ReadInnerXml());
                    xmlText.Append(GetEndingNode(elementName));
                }
            }

            return xmlText;
        }

        public T Deserialize(string xmlText)
        {
            T configuration = default(T);
            var xmlSerializer = new XmlSerializer(typeof(T));

            using (System.IO.StringReader reader = new System.IO.StringReader(xmlText))
            {
                try
                {
                    // A payload that does not deserialize, or is not a T, leaves configuration
                    // null instead of throwing.
                    configuration = xmlSerializer.Deserialize(reader) as T;
                }
                catch (Exception)
                {
                }
            }

            return configuration;
        }

        public Maybe<string> Serialize(T item)
        {
            StringBuilder text = new StringBuilder();
            var xmlSerializer = new XmlSerializer(typeof(T));
            var settings = new XmlWriterSettings();
            // No declaration and an empty namespace mapping keep the text fit for placing inside
            // another document without added xmlns attributes.
            settings.OmitXmlDeclaration = true;
            var xmlns = new XmlSerializerNamespaces();
            xmlns.Add("", "");

            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                try
                {
                    xmlSerializer.Serialize(writer, item, xmlns);
                }
                catch
                {
                    // Serializer errors become None, which makes SerializeItem skip writing.
                    return Maybe<string>.None();
                }
            }

            return Maybe<string>.Some(text.ToString());
        }

        /// <summary>
        /// Copies every node from one file to the other, substituting the given text for the
        /// content of the first element with the given name.
        /// </summary>
        private void TransformXml(string from, string to, string elementNameToSwap, string swapValue)
        {
            var settings = new XmlWriterSettings();
            // Auto conformance lets the writer accept whatever sequence of nodes the source holds,
            // whether a whole document or a fragment.
            settings.ConformanceLevel = ConformanceLevel.Auto;

            using (Stream fs = new FileStream(from, FileMode.Open))
            using (XmlReader reader = XmlReader.Create(fs))
            using (Stream fsw = File.Create(to))
            using (XmlWriter writer = XmlWriter.Create(fsw, settings))
            {
                bool swapped = false;
                while (reader.Read())
                {
                    // This matches on Name, which includes any prefix, unlike the LocalName test
                    // in ReadXml; only the first match is replaced.
                    if (!swapped && reader.Name == elementNameToSwap)
                    {
                        // ReadInnerXml consumes the whole element through its end tag, so neither
                        // tag is copied. The raw text stands in for the element, and WriteNode
                        // below writes the node the reader now rests on.
                        reader.ReadInnerXml();
                        writer.WriteRaw(swapValue);
                        swapped = true;
                    }

                    WriteNode(reader, writer);
                }
            }
        }

        /// <summary>
        /// Appends .xml until no file has the name: if a.xml and a.xml.xml exist, the result is
        /// a.xml.xml.xml.
        /// </summary>
        public string GetNonExistingFile(string fullPath)
        {
            var path = new StringBuilder(fullPath);

            while (System.IO.File.Exists(path.ToString()))
            {
                path.Append(".xml");
            }

            return path.ToString();
        }

        /// <summary>
        /// Copies the node under the reader to the writer; node types without a case, such as
        /// EndEntity, are dropped.
        /// </summary>
        static void WriteNode(XmlReader reader, XmlWriter writer)
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element: // The node is an element.
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    // The true argument also writes attributes that come only from DTD defaults.
                    writer.WriteAttributes(reader, true);
                    // An element written as <x/> has no EndElement node, so it is closed here.
                    if (reader.IsEmptyElement)
                    {
                        writer.WriteEndElement(); // Render the end tag.
                    }
                    break;
                case XmlNodeType.Text: //Write the text content of a node.
                    writer.WriteString(reader.Value);
                    break;

                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    writer.WriteWhitespace(reader.Value);
                    break;

                case XmlNodeType.CDATA:
                    writer.WriteCData(reader.Value);
                    break;

                case XmlNodeType.EntityReference:
                    writer.WriteEntityRef(reader.Name);
                    break;
                case XmlNodeType.XmlDeclaration:
                case XmlNodeType.ProcessingInstruction:
                    writer.WriteProcessingInstruction(reader.Name, reader.Value);
                    break;

                case XmlNodeType.DocumentType:
                    writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
                    break;

                case XmlNodeType.Comment:
                    writer.WriteComment(reader.Value);
                    break;

                case XmlNodeType.EndElement: //Write the end tag of the element.
                    // This always writes a full end tag, so <x></x> in the source keeps that form.
                    writer.WriteFullEndElement();
                    break;
            }
        }
    }
}
