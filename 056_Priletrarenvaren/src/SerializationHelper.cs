/*
 * Writes a record object as XML into a stream the caller supplies, and checks a named XML file
 * against the embedded schema that its name selects. Serialize keeps one XmlSerializer per runtime
 * type in a static dictionary, so repeated calls for the same record type reuse it. Validate loads
 * the stream into an XmlDocument and validates it. Any schema message stops it with an exception.
 * On success it leaves the stream at position 0. CSV names pass without checks and other
 * extensions are rejected.
 */
using Priletra.renvaren.core.Properties;
using Priletra.renvaren.Data.Export.Stammdaten;
using Priletra.renvaren.Data.Subadmin;
using Priletra.renvaren.Data.SubadminTn;
using Priletra.renvaren.Data.Termin;
using Priletra.renvaren.Data.Teilnehmer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using PisaXMLTypes = Priletra.renvaren.Models;

namespace Priletra.renvaren
{
    public class SerializationHelper
    {
        /// <summary>
        /// Keyed by the object's runtime type, so each record class gets its own serializer.
        /// </summary>
        static Dictionary<Type, XmlSerializer> SerializerDict = new Dictionary<Type, XmlSerializer>();
        static public void Serialize(MemoryStream MemStream, object PISA_Element)
        {
            var s = PISA_Element.GetType();
            if (!SerializerDict.ContainsKey(s)) { SerializerDict.Add(s, new XmlSerializer(s)); }
            var serializer = SerializerDict[s];
            // UTF8Encoding(false) writes no byte order mark. The writer is flushed but not closed,
            // so the caller's stream stays usable, positioned just after the written XML.
            XmlTextWriter textWriter = new XmlTextWriter(MemStream, new UTF8Encoding(false));
            serializer.Serialize(textWriter, PISA_Element);
            textWriter.Flush();
        }

        static public void Validate(string filename, MemoryStream MemStream)
        {
            if (filename.EndsWith(".xml"))
            {
                var m_Documents = new XmlDocument();
                // Example: "renvarenstammdaten_20180118_1_0.xml" splits to "renvarenstammdaten", and
                // Substring(8) drops "renvaren" to leave "stammdaten". A first segment shorter than
                // 8 characters throws ArgumentOutOfRangeException.
                switch (filename.Split('_')[0].ToLower().Substring(8))
                {
                    case "stammdaten":
                        m_Documents.Schemas.Add("", XmlReader.Create(new MemoryStream(Resources.renvarenstammdaten)));
                        break;
                    case "subadmin":
                        m_Documents.Schemas.Add("", XmlReader.Create(new MemoryStream(Resources.renvarensubadmin)));
                        break;
                    case "subadmintn":
                        m_Documents.Schemas.Add("", XmlReader.Create(new MemoryStream(Resources.renvarensubadmintn)));
                        break;
                    case "projekt":
                        m_Documents.Schemas.Add("", XmlReader.Create(new MemoryStream(Resources.renvarenprojekt)));
                        break;
                    case "teilnehmer":
                        m_Documents.Schemas.Add("", XmlReader.Create(new MemoryStream(Resources.renvarenteilnehmer)));
                        break;
                    default:
                        // An .xml name whose prefix matches none of the five schema names fails
                        // here, before anything is read from the stream.
                        throw new Exception("Unbekannter RenvaRen Typ:" + filename);
                }
                Console.WriteLine("\nValidiere:");
                Console.WriteLine(new StreamReader(MemStream).ReadToEnd());
                // Printing reads the stream forward, so the position is reset before Load reads
                // the document.
                MemStream.Position = 0;
                m_Documents.PreserveWhitespace = false;
                m_Documents.Load(MemStream);
                // Every schema error or warning is passed to ValidationEvent, which throws on the
                // first, so "IS VALID!" is printed only when none occurred.
                m_Documents.Validate(ValidationEvent);
                // Rewinds again so the caller can read or send the same bytes from the start.
                MemStream.Position = 0;
                Console.WriteLine("IS VALID!\n");
            }
            else if (filename.EndsWith(".csv")) { }
            else
            {
                throw new Exception("Unbekannter RenvaRen Typ:" + filename);
            }
        }

        private static void ValidationEvent(object sender, ValidationEventArgs e)
        {
            // Throws for warnings as well as errors, keeping the schema exception as the inner
            // exception.
            throw new Exception("Fehler beim Validieren der Datei: \n" + e.Message, e.Exception);
        }
    }
}
