/*
 * Shared XML plumbing for emaw documents. Derived classes supply the schema stream and a
 * validating XmlDocument, while this base serializes objects through Helper's cached XmlSerializer
 * instances into strings, files or memory streams. Each serializer is locked while it serializes
 * because callers share the same instance. The receipt (Quittung) document is a static object that
 * is rebuilt after a fixed number of uses. Schema errors surface as exceptions thrown from
 * ValidationEvent.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Priletra.emaw.Core.emawquit100;
using Priletra.emaw.Core.emaw218;
using Priletra.emaw.Core.My.Resources;

namespace Priletra.emaw.Core
{
	public abstract class EmawXmlBase
	{
		protected const string NameSpaceUri = "http://ba.emaw.types";
		protected const string NameSpaceUriQuit = "http://ba.emawquit.types";
		protected const string NameSpaceUriXMLW3C = "http://www.w3.org/2001/XMLSchema-instance";
		/// <summary>
		/// Counts hand-outs of the cached receipt document since its last rebuild.
		/// </summary>
		private static int xmlEmawQuittungDocumentUsed;
		private static readonly MemoryStream SchemaQuittungStream = new MemoryStream(Resources.emawquit_v1_00);
		internal XmlDocument _xmlEmawDocument;
		internal int xmlEmawDocumentUsed;
		private static XmlDocument _xmlEmawQuittungDocument;
		protected static readonly object _xmlEmawDocument_sync = new object();
		protected readonly static object _xmlEmawQuittungDocument_sync = new object();

		public abstract (string EmawVersion, string QuittungVersion) Info { get; }

		public abstract MemoryStream SchemaStream { get; }

		public abstract XmlDocument xmlEmawDocument { get; }

		public static XmlDocument xmlEmawQuittungDocument
		{
			get
			{
				lock (_xmlEmawQuittungDocument_sync)
				{
					// Worked example: the creating call leaves the counter at 0 and the next 50
					// calls raise it to 50. The 52nd call rebuilds, so each instance serves 51
					// callers.
					if (_xmlEmawQuittungDocument is null | xmlEmawQuittungDocumentUsed >= 50)
					{
						_xmlEmawQuittungDocument = new XmlDocument();
						_xmlEmawQuittungDocument.Schemas.Add(NameSpaceUriQuit, XmlReader.Create(SchemaQuittungStream));
						_xmlEmawQuittungDocument.PreserveWhitespace = false;
						// XmlReader.Create has consumed the shared schema stream, and rewinding it
						// lets the next rebuild read the schema again.
						SchemaQuittungStream.Position = 0L;
						xmlEmawQuittungDocumentUsed = 0;
					}
					else
					{
						xmlEmawQuittungDocumentUsed += 1;
					}

					return _xmlEmawQuittungDocument;
				}
			}
		}

		public string GetXMLString<T>(T emaw, Func<Stream, XmlTextWriter> GetAwWriter) where T : class
		{
			var xs = Helper.GetXmlSerializer(typeof(T));
			using (Stream ms = new MemoryStream())
			{
				using var xtw = GetAwWriter(ms);
				lock (xs)
				{
					xs.Serialize(xtw, emaw);
					xtw.Flush();
				}

				ms.Seek(0L, SeekOrigin.Begin);
				// The stream is read back from the start as UTF-8 to build the returned string.
				var sr = new StreamReader(ms, Encoding.UTF8);
				try
				{
					var gSB = new StringBuilder(sr.ReadToEnd());
					return gSB.ToString();
				}
				finally
				{
					sr?.Dispose();
				}
			}
		}

		public void SaveXMLFile<T>(T emaw, string Filename, Func<Stream, XmlTextWriter> GetAwWriter) where T : class
		{
			var xs = Helper.GetXmlSerializer<T>();
			using (Stream strm = new FileStream(Filename, FileMode.Create))
			{
				using var xtw = GetAwWriter(strm);
				lock (xs)
				{
					xs.Serialize(xtw, emaw);
					xtw.Flush();
				}

				strm.Close();
			}
		}

		internal static MemoryStream getXMLStreamFromEmaw<T>(T EmawObject, Func<Stream, XmlTextWriter> GetAwWriter)
		{
			var ms = new MemoryStream();
			var xs = Helper.GetXmlSerializer<T>();
			var ns = new XmlSerializerNamespaces();
			// A receipt type gets the receipt namespace as its default, and every other type gets
			// the emaw namespace. The xsi prefix is added in both cases.
			if (typeof(EmawQuittungTyp) == typeof(T))
			{
				ns.Add("", NameSpaceUriQuit);
			}
			else
			{
				ns.Add("", NameSpaceUri);
			}

			ns.Add("xsi", NameSpaceUriXMLW3C);
			lock (xs)
			{
				xs.Serialize(GetAwWriter(ms), EmawObject, ns);
			}

			// The stream is rewound so the caller reads the whole document. It is not disposed
			// here.
			ms.Seek(0L, SeekOrigin.Begin);
			return ms;
		}

		public static void validateStream(XmlDocument xmlDoc, Stream stream)
		{
			// Replaces the document's content with the stream, then validates it against the
			// schemas already added to xmlDoc.
			xmlDoc.Load(stream);
			xmlDoc.Validate(ValidationEvent);
		}

		internal static void ValidationEvent(object sender, ValidationEventArgs e)
		{
			// Warnings are ignored. Errors throw, and the message carries the sender's inner XML
			// when the sender is a document or element.
			if (e.Severity == XmlSeverityType.Error)
			{
				string FehlerLog = string.Empty;
				if (sender is XmlDocument objDoc)
				{
					FehlerLog = objDoc.InnerXml;
				}
				else if (sender is XmlElement Element)
				{
					FehlerLog = Element.InnerXml;
				}

				throw new Exception(e.Message + (!string.IsNullOrEmpty(FehlerLog) ? "\n\n" + FehlerLog : string.Empty), e.Exception);
			}
		}
	}
}
