using System;
using System.Drawing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace Raldero.Components.Helpers;

/// <summary>
/// Argument für die Konvertierung auf ein RichEdit-Dokument
/// </summary>
public class RichEditThemeConvertArgs
{
   ///<summary>
   ///Für die Verwendung bei Dunkelmodus
   ///</summary>
   public static RichEditThemeConvertArgs DarkMode = new() { IsThemeChange = true, IsDarkMode = true };

   ///<summary>
   ///Für die Verwendung bei normalem Modus/Hellmodus
   ///</summary>
   public static RichEditThemeConvertArgs LightMode = new() { IsThemeChange = true };

   ///<summary>
   ///Für die Verwendung bei Export-Funktionen
   ///</summary>
   public static RichEditThemeConvertArgs Export = new() { IsExport = true };

   ///<summary>
   ///Determiniert ob die Konvertierung auf die Export-Funktion beruht
   ///</summary>
   public bool IsExport { get; private set; }

   ///<summary>
   ///Determiniert ob die Konvertierung auf einen Theme-Wechsel basiert
   ///</summary>
   public bool IsThemeChange { get; private set; }

   ///<summary>
   ///Determiniert ob die Konvertierung im Dunkelmodus stattfinden soll, oder auf den hellen Modus umgeändert werden soll
   ///</summary>
   public bool IsDarkMode { get; private set; }
}

/// <summary>
/// Liefert Funktionen, um für alternative Themes das RE-Control(s) anzupassen
/// </summary>
public class RichEditThemeHelper : ControlThemeHelperBase<Raldero.Components.RichEdit.RichEditControl>
{
   /// <summary>
   /// Initialisiert eine neue Instanz der <see cref="RichEditThemeHelper"/>-Klasse für das angegebene RichEdit-Control.
   /// </summary>
   /// <param name="control">Das RichEdit-Control, für das der Helper initialisiert wird.</param>
   public RichEditThemeHelper(Raldero.Components.RichEdit.RichEditControl control) : base(control)
   {
   }

   /// <summary>
   /// Konvertiert alle DocumentText-Elemente auf Dunkelmodus-Farben
   /// </summary>
   public void ConvertDocumentToDarkMode()
   {
      ConvertDocument(this.Control.Document, RichEditThemeConvertArgs.DarkMode);
   }

   /// <summary>
   /// Konvertiert alle DocumentText-Elemente auf Hellmodus-Farben
   /// </summary>
   public void ConvertDocumentToLightMode()
   {
      ConvertDocument(this.Control.Document, RichEditThemeConvertArgs.LightMode);
   }

   /// <summary>
   /// Konvertiert das Dokument in den korrekten Modus basierend auf <see cref="ThemeHelperBase.IsDarkMode"/>.
   /// </summary>
   /// <remarks>
   /// Wenn <see cref="ThemeHelperBase.IsDarkMode"/> <c>true</c> ist, wird ins Dunkelmodus konvertiert, ansonsten ins Hellmodus.
   /// </remarks>
   public void ConvertDocumentToCorrectMode()
   {
      if (this.IsDarkMode)
      {
         ConvertDocumentToDarkMode();
         return;
      }

      ConvertDocumentToLightMode();
   }

   /// <summary>
   /// Liefert den Export als HTML, mit Theme-Textfarben in Schwarz
   /// </summary>
   public string GetExportHtml() => this.ConvertToExport(DocumentFormat.Html);

   /// <summary>
   /// Liefert den Export als RTF, mit Theme-Textfarben in Schwarz
   /// </summary>
   public string GetExportRtf() => this.ConvertToExport(DocumentFormat.Rtf);

   /// <summary>
   /// Liefert den Export als WordML, mit Theme-Textfarben in Schwarz
   /// </summary>
   public string GetExportMLText() => this.ConvertToExport(DocumentFormat.WordML);

   /// <summary>
   /// Liefert den Export als reinen Text
   /// </summary>
   public string GetExportPlainText() => this.ConvertToExport(DocumentFormat.PlainText);

   private string ConvertToExport(DocumentFormat format)
   {
      // The export works on a copy loaded from the control's RTF, so recolouring for output never
      // changes the colours shown in the control. The server is disposed only after the requested
      // text has been read.
      using var srv = new RichEditDocumentServer { RtfText = this.Control.RtfText };

      var doc = srv.Document;

      this.ConvertDocument(doc, RichEditThemeConvertArgs.Export);

      if (format == DocumentFormat.Rtf) { return doc.RtfText; }

      if (format == DocumentFormat.Html) { return doc.HtmlText; }

      if (format == DocumentFormat.PlainText) { return doc.Text; }

      if (format == DocumentFormat.WordML) { return doc.WordMLText; }

      // Only RTF, HTML, plain text and WordML are handled; any other format throws after the copy
      // has already been converted.
      throw new ArgumentOutOfRangeException(nameof(format), "Für das von Ihnen gewählte Format wird der Export nicht unterstützt.");
   }

   private void ConvertDocument(Document document, RichEditThemeConvertArgs args)
   {
      // form before the TM implementation, use this instead of the initvalue of the control
      var mode = args.IsDarkMode;

      // The Export args leave IsDarkMode false, so an export sets the default colour to
      // LightForeGround.
      var newMainColor = mode ? this.DarkForeGround : this.LightForeGround;

      // Batches all colour changes into one update; the finally ensures EndUpdate runs even if
      // recolouring throws.
      document.BeginUpdate();
      try
      {
         // evtl. hier aufpassen, das hier mit Hinblick auf den Export keine Probleme mit schwarzen Texten kommen!
         document.DefaultCharacterProperties.ForeColor = newMainColor;

         this.RecolorTexts(document, args);
      }
      finally { document.EndUpdate(); }
   }

   private void RecolorTexts(Document document, RichEditThemeConvertArgs args)
   {
      // form before the TM implementation, use this instead of the initvalue of the control
      var mode = args.IsDarkMode;

      foreach (var textBox in this.GetDocumentElements<DocumentText>(document))
      {
         // Each range covers exactly one element, from its Position over its Length.
         var range = document.CreateRange(textBox.Position, textBox.Length);

         CharacterProperties props = document.BeginUpdateCharacters(range);
         //bestimmte Texte müssen für den Export auf black gerückt werden....
         if (args.IsExport)
         {
            // Only text whose colour exactly equals one of the two theme foregrounds becomes
            // black; every other explicit colour is exported unchanged.
            if (props.ForeColor == this.DarkForeGround || props.ForeColor == this.LightForeGround)
            {
               props.ForeColor = Color.Black;
            }
         }
         else
         {
            // Args with neither flag set leave the text colours untouched, and only the default
            // colour changes.
            if (args.IsThemeChange)
            {
               // These checks run in sequence on the same props, so a colour set by an earlier
               // check is seen by the later ones. For example, in dark mode black becomes
               // DarkForeGround and then stays there.
               if (props.ForeColor is Color fc && fc.ToArgb() == Color.Black.ToArgb())
               {
                  props.ForeColor = mode ? this.DarkForeGround : this.LightForeGround;
               }

               if (props.ForeColor == this.DarkForeGround && !args.IsDarkMode)
               {
                  props.ForeColor = this.LightForeGround;
               }

               if (props.ForeColor == this.LightForeGround && args.IsDarkMode)
               {
                  props.ForeColor = this.DarkForeGround;
               }
            }
         }

         // clean up
         document.EndUpdateCharacters(props);
      }
   }
}
