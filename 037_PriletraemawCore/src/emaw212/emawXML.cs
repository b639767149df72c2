/*
 * Binds the shared eMAW XML base to the 2.12 schema. The schema is loaded lazily from an embedded
 * resource into a cached stream, and a schema-bound XmlDocument is handed out and periodically
 * rebuilt. Serialization, string output and file saving go through base helpers with a factory
 * producing AnwesenheitMonatTypCommentWriter in UTF-8. Payload validation locks
 * _xmlEmawDocument_sync around the shared document, while receipt (Quittung) validation uses the
 * base's separate document and lock.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw212 
{
    public class emawXML : EmawXmlBase
    {
        private MemoryStream _SchemaStream;

        public override (string, string) Info => ( "2.12", "1.00" );

        public override System.IO.MemoryStream SchemaStream
        {
            get
            {
                // Created on first access and cached, so every rebuild reads the same stream; this
                // is why its Position is rewound after each load.
                return _SchemaStream ?? (_SchemaStream = new System.IO.MemoryStream(Priletra.emaw.Core.My.Resources.Resources.emaw_v2_12));
            }
        }

        public override XmlDocument xmlEmawDocument
        {
            get
            {
                // The validate methods already hold this lock when they reach this getter; Monitor
                // locks are reentrant, so the nested acquire on the same thread does not block.
                lock (_xmlEmawDocument_sync)
                {
                    // Trace: the first call builds the document and sets the counter to 0, and
                    // later calls count 1 to 50. The call after that sees 50 and rebuilds, so each
                    // document is returned 51 times.
                    if (_xmlEmawDocument == null 
                        | xmlEmawDocumentUsed >= 50)
                    {
                        _xmlEmawDocument = new XmlDocument();
                        _xmlEmawDocument.Schemas.Add(NameSpaceUri, XmlReader.Create(SchemaStream));
                        _xmlEmawDocument.PreserveWhitespace = false;
                        // XmlReader.Create has read the stream to its end; without rewinding, the
                        // next rebuild would read an empty schema.
                        SchemaStream.Position = 0;
                        xmlEmawDocumentUsed = 0;
                    }
                    else
                    {
                        xmlEmawDocumentUsed += 1;
                    }
                    return _xmlEmawDocument;
                }
            }
        }

        public static MemoryStream getXMLStreamFromEmaw<T>(T emaw)
        {
            return EmawXmlBase.getXMLStreamFromEmaw(emaw, GetAwWriter);
        }

        public static T getEmawFromXMLStream<T>(Stream stream)
        {
            // Deserializes straight from the stream with no schema check; callers wanting
            // validation call a validate method first.
            XmlSerializer serializer = Helper.GetXmlSerializer<T>();
            return (T)serializer.Deserialize(stream);
        }

        public void validateEmawStream(MemoryStream stream)
        {
            lock (_xmlEmawDocument_sync)  
                validateStream(this.xmlEmawDocument, stream);
        }
        public static void validateEmawQuittungStream(MemoryStream stream)
        {
            lock (EmawXmlBase._xmlEmawQuittungDocument_sync)
                validateStream(EmawXmlBase.xmlEmawQuittungDocument, stream);
        }
       
        public void validateEmawAnmeldungStream(MemoryStream stream)
        {
            lock (_xmlEmawDocument_sync)
                validateStream(this.xmlEmawDocument, stream);
        }

        public string GetXMLString(EmawTyp emaw)
        {
            return this.GetXMLString(emaw, GetAwWriter);
        }

        public string GetXMLString(emawquit100.EmawQuittungTyp emaw)
        {
            return this.GetXMLString(emaw, GetAwWriter);
        }

        public void SaveXMLFile(EmawTyp emaw, string Filename)
        {
            this.SaveXMLFile(emaw, Filename, GetAwWriter);
        }

        public void SaveXMLFile(emawquit100.EmawQuittungTyp emaw, string Filename)
        {
            this.SaveXMLFile(emaw, Filename, GetAwWriter);
        }
        static XmlTextWriter GetAwWriter(Stream s)
        {
            return new AnwesenheitMonatTypCommentWriter(s, System.Text.Encoding.UTF8);
        }

        public void ValidateEmawTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                XmlDocument doc = xmlEmawDocument;
                // LoadXml replaces the shared document's content while its schema set stays
                // attached. Validate then reports problems through the base's ValidationEvent
                // handler.
                doc.LoadXml(emawXMLText);
                doc.Validate(EmawXmlBase.ValidationEvent);
            }
        }

        public void ValidateEmawAnmeldungTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                XmlDocument doc = xmlEmawDocument;
                doc.LoadXml(emawXMLText);
                doc.Validate(EmawXmlBase.ValidationEvent);
            }
        }

        public void ValidateEmawQuittungTypXML(string emawXMLText)
        {
            lock (EmawXmlBase._xmlEmawQuittungDocument_sync)
            {
                XmlDocument doc = EmawXmlBase.xmlEmawQuittungDocument;
                doc.LoadXml(emawXMLText);
                doc.Validate(EmawXmlBase.ValidationEvent);
            }
        }
    }
}
