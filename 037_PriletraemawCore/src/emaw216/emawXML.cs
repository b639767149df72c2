/*
 * Ties the shared emaw XML base to the 2.16 schema, which it reads from an embedded resource.
 * Writing goes through a writer that puts a date comment before each day of a monthly attendance
 * element. Validation loads text or a stream into one cached XmlDocument that is rebuilt from time
 * to time. That document and its use counter are shared and guarded by _xmlEmawDocument_sync.
 * Receipt validation uses a separate document and lock.
 */
namespace Priletra.emaw.Core.emaw216 {
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using Priletra.emaw.Core.emawquit100_216;
    using Priletra.emaw.Core.My.Resources;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Schema;
    using System;

    public class emawXML: EmawXmlBase {

        #region "Properties"

        /// <summary>
        /// Created on first access and kept. Each rebuild of the document reads it through, so its
        /// position must be reset afterwards.
        /// </summary>
        private MemoryStream _SchemaStream;

        public override (string EmawVersion, string QuittungVersion) Info { get => (global::Priletra.emaw.Core.emaw216.Info.EmawVersion.ToString(), global::Priletra.emaw.Core.emaw216.Info.QuittungVersion.ToString()); }

        public override MemoryStream SchemaStream => _SchemaStream ??= new (Resources.emaw_v2_16);

        public override XmlDocument xmlEmawDocument {
            get {
                lock (_xmlEmawDocument_sync) {
                    // Rebuilds when no document exists or after 50 reuses. The first access builds
                    // it with the counter at 0, the next 50 accesses count up to 50, and the 52nd
                    // access builds a new one, so one instance serves 51 accesses.
                    if (_xmlEmawDocument == null | xmlEmawDocumentUsed >= 50) {
                        _xmlEmawDocument = new();
                        _xmlEmawDocument.Schemas.Add(NameSpaceUri, XmlReader.Create(SchemaStream));
                        _xmlEmawDocument.PreserveWhitespace = false;
                        // Without this rewind, the next rebuild's XmlReader would start at the end
                        // of the stream and load no schema.
                        SchemaStream.Position = 0;
                        xmlEmawDocumentUsed = 0;
                    } else {
                        xmlEmawDocumentUsed += 1;
                    }
                    return _xmlEmawDocument;
                }
            }
        }
        #endregion

        /// <summary>
        /// Serializes through the same writer as the instance methods, so saved XML carries the
        /// per-day date comments.
        /// </summary>
        public static MemoryStream getXMLStreamFromEmaw<T>(T emaw) => getXMLStreamFromEmaw<T>(emaw, GetAwWriter);

        /// <summary>
        /// Gibt einen xml-emaw-Stream als intanzierten Typ wieder
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static T getEmawFromXMLStream<T>(Stream stream) {
            System.Xml.Serialization.XmlSerializer serializer = Helper.GetXmlSerializer<T>();
            // Date comments added on writing play no part in the result.
            return (T)serializer.Deserialize(stream);
        }

        
        /// <summary>
        /// Validert die emaw-Xml
        /// </summary>
        /// <param name="stream"></param>
        /// <remarks>Die Xml-Validierung ist nicht thread-safe </remarks>
        public void validateEmawStream(MemoryStream stream) {
            // The lock is needed because validation loads into the shared document. Since C# locks
            // are reentrant, the property getter can take the same lock again inside it.
            lock (_xmlEmawDocument_sync) {
                validateStream(xmlEmawDocument, stream);
            }
        }  
        
        public static void validateEmawQuittungStream(MemoryStream stream) {
            lock (_xmlEmawQuittungDocument_sync) {
                validateStream(xmlEmawQuittungDocument, stream);
            }
        } 

        /// <summary>
        /// Uses the same document and schema as validateEmawStream, so it behaves identically.
        /// </summary>
        public void validateEmawAnmeldungStream(MemoryStream stream) {
            lock (_xmlEmawDocument_sync) {
                validateStream(xmlEmawDocument, stream);
            }
        }

        /// <summary>
        /// Erstellt den Netzwerk-String zur XML-Übertragung
        /// </summary>
        /// <remarks></remarks>
        public string GetXMLString(EmawTyp emaw) => GetXMLString<EmawTyp>(emaw, GetAwWriter);
        public string GetXMLString(Priletra.emaw.Core.emawquit100.EmawQuittungTyp emaw) => GetXMLString<Priletra.emaw.Core.emawquit100.EmawQuittungTyp>(emaw, GetAwWriter);


        /// <summary>
        /// Erstell die xml-emaw-Datei
        /// </summary>
        /// <param name="emaw"></param>
        /// <param name="Filename"></param>
        /// <remarks></remarks>
        public void SaveXMLFile(EmawTyp emaw, string Filename) => SaveXMLFile<EmawTyp>(emaw, Filename, GetAwWriter);
        public void SaveXMLFile(Priletra.emaw.Core.emawquit100.EmawQuittungTyp emaw, string Filename) => SaveXMLFile<Priletra.emaw.Core.emawquit100.EmawQuittungTyp>(emaw, Filename, GetAwWriter);
        /// <summary>
        /// Each write path uses this factory, so output is always UTF-8 with the attendance
        /// comments.
        /// </summary>
        private static XmlTextWriter GetAwWriter(Stream s) => new AnwesenheitMonatTypCommentWriter(s, System.Text.Encoding.UTF8);

         /// <summary>
         /// Übertragungs-String ins Schema Validieren
         /// </summary>
         /// <param name="emawXMLText"></param>
         /// <remarks></remarks>
        public void ValidateEmawTypXML(string emawXMLText) {
            lock (_xmlEmawDocument_sync) {
                // Reading the property may rebuild the document or count one more use.
                XmlDocument document = xmlEmawDocument;
                // LoadXml replaces whatever the shared document held before, so it must stay
                // inside the lock.
                document.LoadXml(emawXMLText);
                // Schema errors are reported to EmawXmlBase.ValidationEvent, not thrown here.
                document.Validate(EmawXmlBase.ValidationEvent);
            }
        }

        /// <summary>
        /// Übertragungs-String ins Schema Validieren
        /// </summary>
        /// <param name="emawXMLText"></param>
        /// <remarks></remarks>
        public void ValidateEmawAnmeldungTypXML(string emawXMLText) {
            lock (_xmlEmawDocument_sync) {
                XmlDocument document = xmlEmawDocument;
                document.LoadXml(emawXMLText);
                document.Validate(EmawXmlBase.ValidationEvent);
            }
        }
        
        public void ValidateEmawQuittungTypXML(string emawXMLText) {
            // This locks on the quittung document's sync object, so it excludes callers of
            // validateEmawQuittungStream.
            lock (_xmlEmawQuittungDocument_sync) {
                // Uses the receipt document, not the emaw 2.16 document.
                XmlDocument document = xmlEmawQuittungDocument;
                document.LoadXml(emawXMLText);
                document.Validate(EmawXmlBase.ValidationEvent);
            }
        }
    }
}
