/*
 * Holds one report entry for a participation (TnvId) and copies it to and from the Berichte
 * entity. ReadValues fills the properties, and WriteValues writes back only the fields that
 * differ. Assigning Document starts a PDF/A check on a background task, which sets
 * IsInvalidPdfFormat and AutoConvertPdfA. SaveFile or SavePdfStream then stores the document in a
 * library and puts the stored entry's ID into DokumentId, so one of them must run before
 * WriteValues for that ID to reach the entity. The EMAW fields return their bound value if one is
 * set, otherwise the value in Eigenschaften, and setting them writes through to Eigenschaften.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Mvvm;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Reporting;
using Priletra.life.Reporting.Reports;
using Priletra.life.Reporting.Reports.Collection;
using Priletra.life.Reporting.Reports.Enums;
using Priletra.participant.BamfDatenaustausch.Enums;
using Ql.CommonTypes.Design;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.DevExpress;
using Raldero.Components.Extensions;
using Raldero.Components.Mvvm;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Codes;
using Raldero.Types.Entity;
using Raldero.Types.Enums;
using Raldero.Reporting.Pdf;

namespace Priletra.life.Content.Doku.Berichte
{
   public class BerichtEntryViewModel : SingleDbDataItemViewModel<data.EntityClasses.Berichte>
   {
	   /// <summary>
	   /// Report kinds for which BerichtsartVisibility hides the kind chooser, even on a new entry.
	   /// </summary>
	   public Berichtsarten[] EmawBerichtsarten = [Berichtsarten.AusbildungKooperationsvereinbarung,
		   Berichtsarten.Ausbildungsplan, Berichtsarten.Ausbildungsvertrag,
		   Berichtsarten.Arbeitsvertrag, Berichtsarten.KooperationsvertragEmployability, Berichtsarten.KooperationsbetriebVereinbarung,
		   Berichtsarten.AuslandserfolgskontrolleTraineeAusbildungsabschnitt,
		   Berichtsarten.AuslandserfolgskontrolleTraineeAbschlussbericht];

		/// <summary>
		/// Created on first use and then kept through ??=. OpenFile and SavePdfStream create an
		/// InterneDokumentenBibliothek, while SaveFile creates an OnlineDokumentenBibliothek, so
		/// whichever of them runs first decides the library.
		/// </summary>
		private OnlineDokumentenBibliothek Library;
	   /// <summary>
	   /// The library entry that the last SaveFile or SavePdfStream stored.
	   /// </summary>
	   internal OnlineDirectoryEntryFile File;

	   /// <summary>
	   /// When true, DocumentChooserVisibility hides the document chooser for a new entry.
	   /// </summary>
	   public bool CreateLater;

	    public BerichtEntryViewModel()
	    {

	    }

	    /// <summary>
	    /// ReadValues returns early on null, so a null Item leaves every property at its default.
	    /// </summary>
	    public BerichtEntryViewModel(data.EntityClasses.Berichte Item) => ReadValues(Item);

	   /// <summary>
	   /// Asks before a report that holds an assessment is deleted; true lets the deletion go on.
	   /// Silent skips the question.
	   /// </summary>
	   public Task<bool> BeforeRemoveBeurteilung(bool Silent)
		   => Task.FromResult(Silent || Msg.Show("Berichte", "Beurteilung löschen", $"Der Bericht \"{Bezeichnung}\" enthält eine Beurteilung, die mit ihm gelöscht wird. Fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes);

		/// <summary>
		/// Id 0 makes IsNew true. Datum keeps only today's date, but the validity period starts at
		/// the current time and has no end.
		/// </summary>
		public static BerichtEntryViewModel Create(Berichtsarten type, int tnvId, string title = null, bool CreateLater = false)
	   {
			return new BerichtEntryViewModel
		   {
			   Id = 0,
			   Bezeichnung = title,
			   Status = Berichtsstatus.Angelegt,
			   Art = type,
			   Datum = DateTime.Now.Date,
			   Gültigkeitszeitraum = new ZeitraumType(DateTime.Now, null),
			   TechDaten = new TechDatenType(),
			   TnvId = tnvId,
			   Eigenschaften = new BerichteEnhancedProperties(),
			   OriginalItem = new data.EntityClasses.Berichte(),
			   CreateLater = CreateLater
		   };
	   }

	   /// <summary>
	   /// The callback runs only if the file exists. Otherwise the flags keep their earlier values.
	   /// FileShare.ReadWrite lets the check read a file that another process still has open for
	   /// writing.
	   /// </summary>
	   private void TestPdfA(string Filename, Action<bool> AsyncCallback)
	   {
		   if (!string.IsNullOrWhiteSpace(Filename) && System.IO.File.Exists(Filename))
		   {
			   using var fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

			   AsyncCallback(PdfUtilities.CheckPdfA(fs));

		   }
	   }

	   private void TestPdfA(OnlineDirectoryEntryFile FileEntry, Action<bool> AsyncCallback)
	   {
		   AsyncCallback(PdfUtilities.CheckPdfA(FileEntry.ToStream(true, false, true)));
	   }


	   public bool IsInvalidPdfFormat
	   {
		   get => GetValue<bool>();
		   set => SetValue(value);
	   }

	   public bool AutoConvertPdfA
	   {
		   get => GetValue<bool>();
		   set => SetValue(value);
	   }

	   /// <summary>
	   /// Holds an OnlineDirectoryEntryFile, a FileInfo, a path string or a Stream. Every set calls
	   /// DocumentChanged.
	   /// </summary>
	   public object Document
	   {
		   get => GetValue<object>();
		   set => SetValue(value, () => DocumentChanged());
	   }

	   /// <summary>
	   /// Starts the check on the thread pool and returns at once, so the flags can change after
	   /// the user has already moved on. Bezeichnung is filled only while it is empty. For example,
	   /// the path "C:\Docs\vertrag.pdf" gives "vertrag.pdf". A Stream gets no check and no name.
	   /// </summary>
	   void DocumentChanged()
	   {
		   if (Document != null)
		   {
			   switch (Document)
			   {
				   case OnlineDirectoryEntryFile f:
					   Task.Run(() => TestPdfA(f, TestEnded));
					   if (string.IsNullOrWhiteSpace(Bezeichnung))
						   Bezeichnung = f.Bezeichnung;
					   break;
				   case FileInfo f:
					   Task.Run(() => TestPdfA(f.FullName,TestEnded));
					   if (string.IsNullOrWhiteSpace(Bezeichnung))
						   Bezeichnung = f.Name;

					   break;
				   case string f:
					   Task.Run(() => TestPdfA(f, TestEnded));
					   if (string.IsNullOrWhiteSpace(Bezeichnung)) 
					   Bezeichnung = f.Split('\\').LastOrDefault();
					   break;

			   }

		   }
	   }

	   /// <summary>
	   /// A failed check presets AutoConvertPdfA to true. The user can still switch it off, and
	   /// SaveFile then asks before storing the file unconverted.
	   /// </summary>
	   void TestEnded(bool IsValidPdfFormat)
	   {
		   IsInvalidPdfFormat = !IsValidPdfFormat;
		   AutoConvertPdfA = IsInvalidPdfFormat;
	   }

	   public Visibility BerichtsartVisibility
	   {
		   get
		   {
			   // Visible only for a new entry whose kind is not in EmawBerichtsarten.
			   if (IsNew && !EmawBerichtsarten.Contains(Art))
				   return Visibility.Visible;

			   return Visibility.Collapsed;
		   }
	   }

	   public bool IsNew => Id == 0;

	   public Visibility IsNewVisibility => IsNew.ToVisibility();

	   /// <summary>
	   /// A new entry shows the chooser unless it is flagged to get its document later.
	   /// </summary>
	   public Visibility DocumentChooserVisibility => (IsNew && !CreateLater).ToVisibility();

	   public bool IsAusbVertrag => Art == Berichtsarten.Ausbildungsvertrag;
	   public bool IsKoopBetrieb => Art == Berichtsarten.KooperationsvertragEmployability || Art == Berichtsarten.KooperationsbetriebVereinbarung;
	   public bool IsAusbVertragOrKoopBetrieb => IsAusbVertrag || IsKoopBetrieb;

	   /// <summary>
	   /// Filter text in the form "description|pattern". Every case allows only *.pdf files.
	   /// </summary>
	   public string DocumentArtText
	   {
		   get
		   {
			   return Art switch
			   {
				   Berichtsarten.Ausbildungsvertrag => "Ausbildung-/Arbeitsvertrag|*.pdf",
				   Berichtsarten.ClientFile => "Teilnahmerelevantes Dokument|*.pdf",
				   _ => "Dokument|*.pdf"
			   };
		   }
	   }

		#region Code für die Entry-Dialog-Ansicht

		/// <summary>
		/// DokumentId must point to an existing entry in the library. If no library was created
		/// yet, the internal client protocol library is used.
		/// </summary>
		public void OpenFile()
		{
			Library ??= new InterneDokumentenBibliothek(InterneBibliotheksarten.ClientProtocolLib);

			Library.GetFileByID(DokumentId, false).Open();
		}

		/// <summary>
		/// Returns false and stores nothing in three cases: no document is set, the PDF is not
		/// PDF/A with conversion off and the user answers No (No is the default), or the file no
		/// longer exists.
		/// </summary>
		internal bool SaveFile()
		{
			if (Document == null)
			{
				Msg.Show("Berichte", "Dokument nicht vorhanden", "Wählen Sie das Dokument aus, das Sie hinzufügen möchten.", MsgButtons.OK, MsgIcons.Error);

				return false;
			}

			if (IsInvalidPdfFormat && !AutoConvertPdfA)
				if (Msg.Show("Berichte", "Falsches PDF-Dokumentenformat", "Das Dokument entspricht nicht dem PDF/A-Standard und darf daher nicht über EMAW gesendet werden. Möchten Sie den Vertrag dennoch ablegen?", MsgButtons.YesNo,
						MsgIcons.Error,
						MsgResult.No) == MsgResult.No)
					return false;

			// A path is turned into a FileInfo first, so the existence check below covers paths
			// too.
			if (Document is string st)
				Document = new FileInfo(st);

			if (Document is FileInfo { Exists: false } fi)
			{
				Msg.Show("Berichte", "Dokument nicht (mehr) vorhanden", $"Das Dokument \"{fi.Name}\" ist nicht mehr vorhanden oder es kann darauf nicht zugegriffen werden.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
				return false;
			}

			MainModule.ActivateSplashScreen("Dokument wird gespeichert...", true, true, SplashScreenPosition.CenterPage);

			Library ??= new OnlineDokumentenBibliothek("Berichtelib", MainModule.DbConnectionString, "[intern] Berichte_(Berichte)",
				InterneBibliotheksarten.ClientProtocolLib);

			// A library file is reused as it is. A FileInfo is uploaded to the root folder. A
			// Stream is saved under Bezeichnung plus ".pdf". Any other type throws.
			File = Document switch
			{
				OnlineDirectoryEntryFile f => f,
				FileInfo f => (OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.AddFile(f.FullName),
				Stream f => Library.CreateFile(f, Library.DirectoryRootTreeNode, Bezeichnung.AsFilenameName() + ".pdf"),
				_ => throw new ArgumentException("Document has wrong type.")
			};

			// WriteValues later copies this ID into the entity's DokumentID.
			DokumentId = File.ID.Value;

			// Reads the stored file, converts it into a memory stream and writes the result back
			// into the same entry, so DokumentId stays valid. The producer text names the app
			// version and the Aspose assembly version.
			if (IsInvalidPdfFormat && AutoConvertPdfA)
			{
				MainModule.ActivateSplashScreen("Dokument wird konvertiert...", true, true, SplashScreenPosition.CenterPage);

				using var tmp = new MemoryStream();
				var sourceAspose = typeof(Aspose.Pdf.Document).Assembly.GetName().Version;

				PdfUtilities.ConvertToPdfA(File.ToStream(true, false, true), tmp, App.ClientDbSettings.DefaultPdfFormat,
					SupportedPdfFormat.PdfA3b, "Priletra.life - Seltania GmbH",
					$"Priletra.life Version {App.Info.Version}; Aspose {sourceAspose}");
				File.FillWithStream(tmp);
			}

			ClearBusy();
			MainModule.DeactivateSplashScreen();

			return true;
		}

		/// <summary>
		/// Stores a PDF already built in memory, with no PDF/A check. It always returns true.
		/// </summary>
		internal bool SavePdfStream(string fileName, MemoryStream pdfStream)
		{
		    if (Library == null)
                Library = new InterneDokumentenBibliothek(InterneBibliotheksarten.ClientProtocolLib);
			// A stream that was just written has its position at the end. Rewinding makes
			// CreateFile read from the first byte.
			pdfStream.Seek(0, SeekOrigin.Begin);
            File = (OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.CreateFile(pdfStream, fileName + ".pdf");
            DokumentId = File.ID.Value;

			return true;

		}

		#endregion

	   #region Properties
	   public int Id
	   {
		   get => GetValue<int>();
		   set => SetValue(value);
	   }

	   public Berichtsstatus Status
	   {
		   get => GetValue<Berichtsstatus>();
		   set => SetValue(value);
	   }

	   public Berichtsarten Art
	   {
		   get => GetValue<Berichtsarten>();
		   set => SetValue(value);
	   }

	   /// <summary>
	   /// Integer view of Art for binding. The cast accepts any int, even one that names no
	   /// Berichtsarten member.
	   /// </summary>
	   public int ArtSelection
	   {
		   get => (int)Art;
		   set => Art = (Berichtsarten)value;
	   }

	   public int DokumentId
	   {
		   get => GetValue<int>();
		   set => SetValue(value);
	   }

	   public AusbildungsvertragVonDokumentArtTyp? ArtDesDokuments
	   {
		   get 
		   {
			   // A bound value wins. Otherwise the getter parses the stored name, and Enum.Parse
			   // throws if that text is not a member name.
			   var res = GetValue<AusbildungsvertragVonDokumentArtTyp?>();
			   if (res != null)
				   return res;
			   
			   if (!string.IsNullOrEmpty(Eigenschaften?.EmawArtDesDokuments))
				   return Enum.Parse<AusbildungsvertragVonDokumentArtTyp>(Eigenschaften.EmawArtDesDokuments);

			   return null;
			   
			}
			set => SetValue(value, ArtDesDokumentsChanged);
	   }

	   /// <summary>
	   /// Eigenschaften must not be null here. Setting null stores an empty string, which the
	   /// getter then treats as not set.
	   /// </summary>
	   void ArtDesDokumentsChanged()
	   {
		   Eigenschaften.EmawArtDesDokuments = ArtDesDokuments.ToString();
	   }

	   public KooperationBetriebDokumentTyp? ArtDokumentKoopBetrieb
	   {
		   get
		   {
			   var res = GetValue<KooperationBetriebDokumentTyp?>();
			   if (res != null)
				   return res;

			   if (!string.IsNullOrEmpty(Eigenschaften?.EmawArtDokumentKoopBetrieb))
				   return Enum.Parse<KooperationBetriebDokumentTyp>(Eigenschaften.EmawArtDokumentKoopBetrieb);

			   return null;
		   }
		   set => SetValue(value, ArtDokumentKoopBetriebChanged);
	   }

	   void ArtDokumentKoopBetriebChanged()
	   {
		   Eigenschaften.EmawArtDokumentKoopBetrieb = ArtDokumentKoopBetrieb.ToString();
	   }

	   /// <summary>
	   /// Same fallback as ArtDesDokuments, but the int is kept as it is, with no text conversion.
	   /// </summary>
	   public int? EmawKoopBetriebId
	   {
		   get { 
		          var res = GetValue<int?>();
			   if (res  != null)
				   return res;

				return Eigenschaften?.EmawKoopBetriebId;
		   }
		   set => SetValue(value, EmawKoopBetriebIdChanged);
	   }

	   void EmawKoopBetriebIdChanged()
	   {
		   Eigenschaften.EmawKoopBetriebId = EmawKoopBetriebId;
	   }

	   public int? EmawKoopBetriebApId
	   {
		   get
		   { 
				var res = GetValue<int?>();
				if (res != null)
					return res;

				return Eigenschaften?.EmawKoopBetriebApId;
		   }
		   set => SetValue(value, EmawKoopBetriebApIdChanged);
	   }

	   void EmawKoopBetriebApIdChanged()
	   {
		   Eigenschaften.EmawKoopBetriebApId = EmawKoopBetriebApId;
	   }

	   /// <summary>
	   /// Same pattern for the linked training. The setter writes into Eigenschaften.AusbildungId.
	   /// </summary>
	   public int? AusbildungId
	   {
		   get 
		   { 
				var res = GetValue<int?>();
			   if (res != null)
				   return res;

				return Eigenschaften?.AusbildungId;
		   }
		   set => SetValue(value, AusbildungIdChanged);
	   }

	   /// <summary>
	   /// Runs a new query on every read. It takes the participant's trainings that are not
	   /// deleted. ToArray loads the rows before the display text is built. A missing registration
	   /// number gives, for example, "Koch (nicht eingetragen)".
	   /// </summary>
	   public KeyValuePair<int, string>[] Ausbildungen =>
		   [
			   .. (from x in ConnectionManager.NewDataContext("Ausbildungen")
				   .BerufsdatenAusbildungen
				   where x.TechDaten.Geloescht == false && TnId == x.BerufsdatenTeilnehmerID
				   select new
				   {
					   x.ID,
					   x.Ausbildungsberuf,
					   x.EintragungNr
				   }).ToArray().Select(x => new
					   KeyValuePair<int, string>(x.ID, x.Ausbildungsberuf + " (" + (x.EintragungNr ?? "nicht eingetragen") + ")"))
		   ];

		void AusbildungIdChanged()
	   {
		   Eigenschaften.AusbildungId = AusbildungId;
	   }

	   public string Bemerkungen
	   {
		   get => GetValue<string>();
		   set => SetValue(value);
	   }

	   public string Bezeichnung
	   {
		   get => GetValue<string>();
		   set => SetValue(value);
	   }

	   public DateTime Datum
	   {
		   get => GetValue<DateTime>();
		   set => SetValue(value);
	   }

	   public BerichteEnhancedProperties Eigenschaften
	   {
		   get => GetValue<BerichteEnhancedProperties>();
		   set => SetValue(value);
	   }

	   public Guid? EreignisId
	   {
		   get => GetValue<Guid?>();
		   set => SetValue(value);
	   }

	   public ZeitraumType Gültigkeitszeitraum
	   {
		   get => GetValue<ZeitraumType>();
		   set => SetValue(value);
	   }

	   public BerichtRMArt? RmArt
	   {
		   get => GetValue<BerichtRMArt?>();
		   set => SetValue(value);
	   }

	   public string RmBegruendung
	   {
		   get => GetValue<string>();
		   set => SetValue(value);
	   }

	   public Guid? RmEreignisId
	   {
		   get => GetValue<Guid?>();
		   set => SetValue(value);
	   }

	   public bool Sendesperre
	   {
		   get => GetValue<bool>();
		   set => SetValue(value);
	   }

	   public string Tags
	   {
		   get => GetValue<string>();
		   set => SetValue(value);
	   }

	   public int TnvId
	   {
		   get => GetValue<int>();
		   set => SetValue(value);
	   }

	   /// <summary>
	   /// Cache for TnId. It is filled once and is not reset when TnvId changes.
	   /// </summary>
	   private int? tnId;

	   public int TnId
	   {
		   get
		   {
			   // Single throws if no participation has this TnvId. A null TeilnehmerID gives 0,
			   // and that 0 is cached as well.
			   return tnId ??= ConnectionManager.NewDataContext("TnId")
				   .Teilnahmeverlauf
				   .Single(x => x.ID == TnvId)
				   .TeilnehmerID ?? 0;
		   }
	   }

	   public TechDatenType TechDaten
	   {
		   get => GetValue<TechDatenType>();
		   set => SetValue(value);
	   }
	   #endregion

	   #region Overrides für CRUD-Operationen

	   /// <summary>
	   /// Converts the stored integer columns back into their enums. RmArt stays null when the
	   /// column is null.
	   /// </summary>
	   public override void ReadValues(data.EntityClasses.Berichte Item)
	   {
		   if (Item == null)
			   return;

		   Id = Item.ID;
		   Status = (Berichtsstatus)Item.Status;
		   Art = (Berichtsarten)Item.Art;
		   DokumentId = Item.DokumentID;
		   Bemerkungen = Item.Bemerkungen;
		   Bezeichnung = Item.Bezeichnung;
		   Datum = Item.Datum;
		   EreignisId = Item.EreignisID;
		   Gültigkeitszeitraum = new ZeitraumType(Item.Gültigkeitszeitraum);
		   RmArt = Item.RmArt == null ? null : (BerichtRMArt)Item.RmArt;
		   RmBegruendung = Item.RmBegruendung;
		   RmEreignisId = Item.RmEreignisID;
		   Sendesperre = Item.Sendesperre;
		   Tags = Item.Tags;
		   TnvId = Item.TeilnahmeverlaufID;
		   TechDaten = Item.TechDaten;
		   Eigenschaften = Item.EnhancedProps;
	   }

	   /// <summary>
	   /// Item must not be null. Id is never written. Eigenschaften and TechDaten are written on
	   /// every call, while the other fields are written only when they differ.
	   /// </summary>
	   public override void WriteValues(data.EntityClasses.Berichte Item)
	   {
		   if (!Equals(Status, (Berichtsstatus)Item.Status))
			   Item.Status = (int)Status;

		   if (!Equals(Art, (Berichtsarten)Item.Art))
			   Item.Art = (int)Art;

		   if (!Equals(DokumentId, Item.DokumentID))
			   Item.DokumentID = DokumentId;

		   if (!Equals(Bemerkungen, Item.Bemerkungen))
			   Item.Bemerkungen = Bemerkungen;

		   if (!Equals(Bezeichnung, Item.Bezeichnung))
			   Item.Bezeichnung = Bezeichnung;

		   if (!Equals(Datum, Item.Datum))
			   Item.Datum = Datum;

		   if (!Equals(EreignisId, Item.EreignisID))
			   Item.EreignisID = EreignisId;

		   if (!Equals(Gültigkeitszeitraum, new ZeitraumType(Item.Gültigkeitszeitraum)))
			   Item.Gültigkeitszeitraum = new ZeitraumType(Gültigkeitszeitraum);

		   // Compares the nullable column as an enum, so a null on both sides counts as equal.
		   if (!Equals(RmArt, Item.RmArt==null?null:(BerichtRMArt)Item.RmArt))
			   Item.RmArt = RmArt == null ? null : (int)RmArt;
		   if (!Equals(RmBegruendung, Item.RmBegruendung))
			   Item.RmBegruendung = RmBegruendung;
		   if (!Equals(RmEreignisId, Item.RmEreignisID))
			   Item.RmEreignisID = RmEreignisId;
		   if (!Equals(Sendesperre, Item.Sendesperre))
			   Item.Sendesperre = Sendesperre;
		   if (!Equals(Tags, Item.Tags))
			   Item.Tags = Tags;
		   if (!Equals(TnvId, Item.TeilnahmeverlaufID))
			   Item.TeilnahmeverlaufID = TnvId;

		   // Writes the Eigenschaften values into Item through PropertyManager on every call, so
		   // the EMAW fields reach the entity only here.
		   PropertyManager.SetPropertyString(Item, Eigenschaften);

		   WriteTechDaten(Item.TechDaten, TechDaten);
	   }

	   #endregion

	   #region Zusätzliche überschriebene Eigenschaften
	   public override bool SupportsTechDaten => true;

	   public bool IsReadOnly
	   {
		   get => GetValue<bool>();
		   set => SetValue(value);
	   }

	   public Beurteilungen Beurteilung
	   {
		   get => GetValue<Beurteilungen>();
		   set => SetValue(value);
	   }



	   #endregion

	}
}
