/*
 * Loads an event's attachments and XML document, then renders the XML to HTML with an XSLT
 * stylesheet taken from embedded resources. LoadXmlAsync hands the event to a
 * DelayedDispatcherTask built with LoadXml as the work and XmlLoaded as the completion handler,
 * which receives the event or the exception. The compiled transform is one static instance, built
 * lazily under SyncLockObject and shared by all calls. InjectCssInHtmlString turns the stylesheet
 * import in the generated HTML into an inline style block.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using System;
using System.IO;
using System.Text;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Xsl;
using Priletra.life.My;

namespace Priletra.life
{
    public static class EmawMessageLocalLoader
    {
        #region

        internal static OnlineDokumentenBibliothek Library;

        private static readonly DelayedDispatcherTask<EmawEreignis, EmawEreignis> LoadXMLLater =
            new DelayedDispatcherTask<EmawEreignis, EmawEreignis>(LoadXml, XmlLoaded, 100, int.MaxValue, DispatcherPriority.Normal, false);

        /// <summary>
        /// Used as the Html when the event has no XML stream.
        /// </summary>
        private const string KeinXMLDokument =
            @"<html><p>Kein XML-Dokument vorhanden.</p><p>Wahrscheinlich wurde der Teilnehmer in diesem Ereignis pseudonymisiert.</p></html>";

        private static readonly object SyncLockObject = new object();

        #endregion

        internal static void LoadXmlAsync(EmawEreignis Ereignis)
        {
            LoadXMLLater.StartWith(Ereignis);
        }

        public static EmawEreignis LoadXml(EmawEreignis Ereignis)
        {
            if (Ereignis != null)
            {
                // Locking on the event keeps two loads of the same event from both filling Anlagen
                // or XmlStream, since each check and its assignment happen inside the lock.
                lock (Ereignis)
                {
                    // Attachments are fetched at most once per event, and only when the data says
                    // the event has any. The using declaration disposes the context at the end of
                    // this block.
                    if (Ereignis.Data.HatAnlagen && Ereignis.Anlagen == null)
                    {
                        using var db = ConnectionManager.NewDataContext();
                        Ereignis.Anlagen = EmawAnlagen.LoadSafe(db, Ereignis.Data.EreignisID);
                    }

                    // The copy stays on the event so later calls reuse it. The source Capacity
                    // only sets the initial buffer size, and CopyTo still copies every byte. The
                    // copy leaves the position at the end, which GenerateHtmlCode undoes.
                    if (Ereignis.XmlStream == null && Ereignis.XMLFile != null
                       )
                    {
                        using (var rstream = Ereignis.XMLFile.ToStream(false, true, true))
                        {
                            Ereignis.XmlStream = new MemoryStream(rstream.Capacity);
                            rstream.CopyTo(Ereignis.XmlStream);
                            rstream.Close();
                        }
                    }
                    // The HTML is regenerated on every call, even when XmlStream was already
                    // cached.
                    Ereignis._Html = Ereignis.XmlStream == null 
                        ? KeinXMLDokument 
                        : GenerateHtmlCode(Ereignis.XmlStream);
                }
            }
            return Ereignis;
        }

        private static void XmlLoaded(EmawEreignis Ereignis, Exception Exception)
        {
            // With Ignore, the cursor is reset and the method returns; with Retry, the event is
            // queued again; with Abort, control falls through to the cursor reset below, so every
            // path clears the cursor.
            if (Exception != null)
            {
                var R =
                    Msg.Show("EMAW-Verlauf", "Nachricht fehlerhaft",
                        "Die Nachricht konnte nicht geladen werden, genauere Informationen entnehmen sie der Fehleranalyse.",
                        MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception);
                if (R == MsgResult.Ignore)
                {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    return;
                }
                if (R == MsgResult.Retry)
                    LoadXmlAsync(Ereignis);
            }
            else if (Ereignis != null)
            {
                // Raised for both properties that LoadXml may just have filled.
                Ereignis.Changed(nameof(EmawEreignis.Html));
                Ereignis.Changed(nameof(EmawEreignis.Anlagen));
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        private static string GenerateHtmlCode(Stream XmlStream)
        {
            if (Transformer == null)
                InitializeTransformer();

            // Rewinds the stream, because copying it in LoadXml left the position at the end.
            XmlStream.Position = 0;
            var Reader = XmlReader.Create(XmlStream);
            var TransformStream = new MemoryStream();
            var Writer = XmlWriter.Create(TransformStream, Transformer.OutputSettings);
            int count = 0;
            // On each failure it calls InitializeTransformer and creates a new writer over the
            // same output stream. Failures one to three loop again, and the fourth throws with the
            // last exception as the inner exception.
            do
            {
                try
                {
                    Transformer.Transform(Reader, Writer);
                    break;
                }
                catch (Exception e)
                {
                    InitializeTransformer();
                    Writer = XmlWriter.Create(TransformStream, Transformer.OutputSettings);
                    count++;
                    if (count == 4)
                        throw new Exception("Fehler beim Transformieren der XML-Daten (3 Versuche fehlgeschlagen).", e);
                }
            } while (count < 4);

            // Rewinds the output so it can be read from the start.
            TransformStream.Position = 0;
            var sr = new StreamReader(TransformStream);
            var HtmlCode = sr.ReadToEnd();
            sr.Close();
            TransformStream.Close();
            Reader.Close();
            return HtmlCode;
        }

        private static void InitializeTransformer()
        {
            // GenerateHtmlCode tests for null without the lock; this second test under the lock
            // makes sure only one thread compiles the stylesheet.
            lock (SyncLockObject)
            {
                if (Transformer == null)
                {
                    Transformer = new XslCompiledTransform();
                    try
                    {
                        using (var Reader = XmlReader.Create(new MemoryStream(My.Resources.Resources.Emaw_Styles_xslt)))
                        {
                            Transformer.Load(Reader);
                            Reader.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        // Resetting the field to null makes the next call try the load again
                        // instead of using a half-loaded transform.
                        Transformer = null;
                        throw new Exception("Fehler beim Laden des Transformationsstylesheets.", e);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by all threads and calls once it has loaded.
        /// </summary>
        private static XslCompiledTransform Transformer;

        internal static string InjectCssInHtmlString(ref string htmlCode)
        {
            var htmlCodeBuilder = new StringBuilder(htmlCode);
            using (var reader = new StreamReader(new MemoryStream(My.Resources.Resources.Emaw_Styles_css)))
            {
                htmlCodeBuilder.Replace(
                    "<style type=\"text/css\"><!--@import  url(\"Emaw-Styles.css\");--></style>",
                    "");
                htmlCodeBuilder.Replace("</head>",
                    "<style>" + reader.ReadToEnd() + "</style></head>");
            }

            return htmlCodeBuilder.ToString();
        }
    }
}
