/*
 * Wires the v2.15 schema and the AnwesenheitMonatTypCommentWriter into the helpers of EmawXmlBase.
 * The serialize and save methods pass GetAwWriter as a writer factory, so monthly attendance
 * output gets a comment before each day. The validate methods lock a sync object, then load and
 * check XML against a cached XmlDocument. That document carries the schema and is rebuilt after a
 * set number of uses.
 */
using Priletra.emaw.Core.emawquit100;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw215
{
    public class emawXML : EmawXmlBase
    {
        public override (string EmawVersion, string QuittungVersion) Info => (
            global::Priletra.emaw.Core.emaw215.Info.EmawVersion.ToString(),
            global::Priletra.emaw.Core.emaw215.Info.QuittungVersion.ToString());

        public static System.IO.MemoryStream getXMLStreamFromEmaw<T>(T emaw)
        {
            // Passing GetAwWriter as the factory is what adds the per-day attendance comments to
            // the stream.
            return getXMLStreamFromEmaw(emaw, s => GetAwWriter(s));
        }

        public static T getEmawFromXMLStream<T>(System.IO.Stream stream)
        {
            XmlSerializer mySerializer = Helper.GetXmlSerializer<T>();
            return (T)mySerializer.Deserialize(stream);
        }

        public void validateEmawStream(System.IO.MemoryStream stream)
        {
            // The xmlEmawDocument getter locks the same object again; C# locks are reentrant, so
            // this nested lock on one thread does not deadlock.
            lock (_xmlEmawDocument_sync)
            {
                validateStream(xmlEmawDocument, stream);
            }
        }

        public static void validateEmawQuittungStream(System.IO.MemoryStream stream)
        {
            // Receipts use their own lock, so receipt validation does not wait on emaw validation.
            lock (_xmlEmawQuittungDocument_sync)
            {
                validateStream(xmlEmawQuittungDocument, stream);
            }
        }

        public void validateEmawAnmeldungStream(System.IO.MemoryStream stream)
        {
            lock (_xmlEmawDocument_sync)
            {
                validateStream(xmlEmawDocument, stream);
            }
        }

        public string GetXMLString(EmawTyp emaw)
        {
            return GetXMLString<EmawTyp>(emaw, s => GetAwWriter(s));
        }

        public string GetXMLString(EmawQuittungTyp emaw)
        {
            return GetXMLString<EmawQuittungTyp>(emaw, s => GetAwWriter(s));
        }

        public void SaveXMLFile(EmawTyp emaw, string Filename)
        {
            SaveXMLFile(emaw, Filename, s => GetAwWriter(s));
        }

        public void SaveXMLFile(EmawQuittungTyp emaw, string Filename)
        {
            SaveXMLFile(emaw, Filename, s => GetAwWriter(s));
        }

        private static XmlTextWriter GetAwWriter(System.IO.Stream s)
        {
            return new AnwesenheitMonatTypCommentWriter(s, System.Text.Encoding.UTF8);
        }

        public void ValidateEmawTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                var doc = xmlEmawDocument;
                // LoadXml replaces the content of the shared document, so the load and the
                // Validate call must both stay inside one lock.
                doc.LoadXml(emawXMLText); // not thread save
                doc.Validate(new ValidationEventHandler(ValidationEvent)); // thread save
            }
        }

        public void ValidateEmawAnmeldungTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                var doc = xmlEmawDocument;
                doc.LoadXml(emawXMLText); // not thread save
                doc.Validate(new ValidationEventHandler(ValidationEvent)); // thread save
            }
        }

        public void ValidateEmawQuittungTypXML(string emawXMLText)
        {
            lock (_xmlEmawQuittungDocument_sync)
            {
                var doc = xmlEmawQuittungDocument;
                doc.LoadXml(emawXMLText); // not thread save
                doc.Validate(new ValidationEventHandler(ValidationEvent)); // thread save
            }
        }

        private System.IO.MemoryStream _SchemaStream;

        public override System.IO.MemoryStream SchemaStream
        {
            get
            {
                // Built once from the embedded resource bytes and then reused, so each reader must
                // rewind Position afterwards.
                return _SchemaStream ?? (_SchemaStream = new System.IO.MemoryStream(global::Priletra.emaw.Core.My.Resources.Resources.emaw_v2_15));
            }
        }

        public override System.Xml.XmlDocument xmlEmawDocument
        {
            get
            {
                lock (_xmlEmawDocument_sync)
                {
                    // The counter is 0 after a rebuild and goes up by one on each later get. After
                    // 50 reuses it reads 50, and the next get builds a fresh document.
                    if (_xmlEmawDocument == null | xmlEmawDocumentUsed >= 50)
                    {
                        _xmlEmawDocument = new XmlDocument();
                        _xmlEmawDocument.Schemas.Add(NameSpaceUri, XmlReader.Create(SchemaStream));
                        _xmlEmawDocument.PreserveWhitespace = false;
                        // Rewinds the shared schema stream so the next rebuild reads it from the
                        // start.
                        SchemaStream.Position = 0L;
                        xmlEmawDocumentUsed = 0;
                    }
                    else
                        xmlEmawDocumentUsed = xmlEmawDocumentUsed + 1;
                    return _xmlEmawDocument;
                }
            }
        }
    }
}
