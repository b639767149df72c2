/*
 * Serializes, deserializes and validates eMAW 2.11 documents on top of EmawXmlBase. Every write
 * path hands the base class GetAwWriter, so output goes through the emaw211 comment writer as
 * UTF-8. Validation uses a shared XmlDocument loaded with the embedded 2.11 schema, which is
 * rebuilt after a fixed number of uses. Each load-and-validate holds the matching sync lock so
 * threads cannot swap the document's content mid-check.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Priletra.emaw.Core.emaw211
{
    public class emawXML : EmawXmlBase
    {

        MemoryStream _SchemaStream;
        public override (string EmawVersion, string QuittungVersion) Info => ("2.11", "1.00");
        /// <summary>
        /// Lazily wraps the embedded schema resource once and reuses that same stream for every
        /// rebuild.
        /// </summary>
        public override MemoryStream SchemaStream { get => _SchemaStream ?? (_SchemaStream = new MemoryStream(Priletra.emaw.Core.My.Resources.Resources.emaw_v2_11)); }
        public override XmlDocument xmlEmawDocument
        {
            get
            {
                lock (_xmlEmawDocument_sync)
                {
                    // Trace: a fresh document has count 0, the next 50 gets raise it to 50, and
                    // the 52nd get rebuilds, so one instance serves 51 gets.
                    if (_xmlEmawDocument == null | xmlEmawDocumentUsed >= 50)
                    {
                        _xmlEmawDocument = new XmlDocument();
                        _xmlEmawDocument.Schemas.Add(NameSpaceUri, XmlReader.Create(SchemaStream));
                        _xmlEmawDocument.PreserveWhitespace = false;
                        // Schemas.Add has consumed the stream, so it is rewound for the next
                        // rebuild.
                        SchemaStream.Position = 0;
                        xmlEmawDocumentUsed = 0;
                    }
                    else
                    {
                        xmlEmawDocumentUsed++;
                    }

                    return _xmlEmawDocument;
                }
            }
        }

        #region Write XML to File or String

        public static MemoryStream getXMLStreamFromEmaw<T>(T emaw)
        {
            return EmawXmlBase.getXMLStreamFromEmaw(emaw, GetAwWriter);
        }
        /// <summary>
        /// Reads from the stream's current position, so a stream that was just written must be
        /// rewound first.
        /// </summary>
        public static T getEmawFromXMLStream<T>(Stream stream)
        {
            var xmlSerializer = Helper.GetXmlSerializer<T>();
            return (T)xmlSerializer.Deserialize(stream);
        }

        public void validateEmawStream(MemoryStream stream)
        {
            // C# locks are re-entrant, so taking the lock here and again inside the
            // xmlEmawDocument getter does not deadlock; holding it keeps the document stable
            // during validation.
            lock (_xmlEmawDocument_sync)
                validateStream(xmlEmawDocument, stream);
        }
        public static void validateEmawQuittungStream(MemoryStream stream)
        {
            lock (_xmlEmawQuittungDocument_sync)
                validateStream(xmlEmawQuittungDocument, stream);
        }
        public void validateEmawAnmeldungStream(MemoryStream stream)
        {
            lock (_xmlEmawDocument_sync)
                validateStream(xmlEmawDocument, stream);
        }


        public string GetXMLString(emaw211.EmawTyp emaw)
        {
            return base.GetXMLString(emaw, GetAwWriter);
        }
        public string GetXMLString(emawquit100.EmawQuittungTyp emaw)
        {
            return base.GetXMLString(emaw, GetAwWriter);
        }
        public void SaveXMLFile(emaw211.EmawTyp emaw, String Filename)
        {
            base.SaveXMLFile(emaw, Filename, GetAwWriter);
        }
        public void SaveXMLFile(emawquit100.EmawQuittungTyp emaw, String Filename)
        {
            base.SaveXMLFile(emaw, Filename, GetAwWriter);
        }

        /// <summary>
        /// Writer factory passed to each serializing call above, so their output carries the
        /// per-day date comments.
        /// </summary>
        private static XmlTextWriter GetAwWriter(Stream s)
        {
            return new AnwesenheitMonatTypCommentWriter(s, System.Text.Encoding.UTF8);
        }



        #endregion

        #region Validation

        public void ValidateEmawTypXML(string emawXMLText)
        {
            // This lock is the same _xmlEmawDocument_sync that guards rebuilding the document.
            lock (_xmlEmawDocument_sync)
            {
                // Reading the property may rebuild the document, so it is fetched once and that
                // instance is used for both load and validate.
                var doc = xmlEmawDocument;
                doc.LoadXml(emawXMLText);
                doc.Validate(ValidationEvent);
            }
        }
        public void ValidateEmawAnmeldungTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                var doc = xmlEmawDocument;
                doc.LoadXml(emawXMLText);
                doc.Validate(ValidationEvent);
            }
        }
        public void ValidateEmawQuittungTypXML(string emawXMLText)
        {
            lock (_xmlEmawQuittungDocument_sync)
            {
                var doc = xmlEmawQuittungDocument;
                doc.LoadXml(emawXMLText);
                doc.Validate(ValidationEvent);
            }
        }

        #endregion

    }
}
