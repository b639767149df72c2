/*
 * Code-behind for the page of goal agreements and competences. AddZv creates a new agreement for
 * the active registration. For Auftragstyp.IrMoV04 it first lets the user pick a section (EV, BBB1
 * or BBB2). It carries over goal, task and need texts and open tasks from the last agreement,
 * stores the record under dbLock and then adds the new agreement to PageViewModel and selects it.
 * SaveData pushes the focused editor's pending value into its binding before saving. The conflict
 * handlers, the adoption of strengths and weaknesses and the F12 hotkey each work on the same
 * PageViewModel and dialog windows.
 */
namespace Priletra.life.Ziele
{
  #region using

  using System;
  using System.Collections;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Reflection;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Documents;
  using System.Windows.Input;
  using System.Windows.Markup;
  using Microsoft.Win32;
  using Microsoft.EntityFrameworkCore;
  using Priletra.life.automation.OData;
  using Priletra.life.customizations.Editors;
  using Priletra.life.data.EntityClasses;
  using Priletra.life.data.ValueTypeClasses;
  using Priletra.life.Identity;
  using Priletra.life.Infrastructure;
  using Priletra.life.Managers;
  using Priletra.life.Pages;
  using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;
  using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
  using Priletra.life.Qualifizierung.ZieleKompetenzen;
  using Priletra.life.Resources;
  using Priletra.life.Types;
  using Raldero.Types.Enums;
  using seltania.EntityFramework.Core;

  using Raldero.Components.Dialogs;
  using Raldero.Components.Editors;
  using DevExpress.Xpf.Editors;
  using DevExpress.Xpf.Editors.Settings;
  using DevExpress.Xpf.Grid;
  using Microsoft.WindowsAPICodePack.Dialogs;
  using seltania.controlsWPF;
  #endregion

  /// <summary>
  /// Interaction logic for ZieleKompetenzenPage.xaml
  /// </summary>
  public partial class ZieleKompetenzenPage : BasePage
  {
    #region public Methoden

    #region IsInManualMode

    /// <summary>
    ///   Gets or sets a value indicating whether the manul mode for assigment of Auftragstypen based on the binding auftragstyp is active.
    /// </summary>
    public bool IsInManualMode
    {
      // Backed by IsInManualModeProperty. It is set true when a type is picked in TypCombo, set
      // false when the combo is cleared, and toggled by the F12 hotkey.
      get { return (bool)GetValue(IsInManualModeProperty); }
      set { SetValue(IsInManualModeProperty, value); }
    }

    #endregion IsInManualMode

    #endregion public Methoden

    #region private Methoden

    #region Zielvereinbarung hinzufügen

    /// <summary>
    /// Does nothing without an active registration or on a read-only page. For types other than
    /// IrMoV04, ZvZeitraumID stays null and the agreement gets an empty ZeitraumType as its period.
    /// </summary>
    private void AddZv(LuvTypen Typ, bool OhneStatusKopieren)
    {
      if (ActiveRegistration != null && !IsReadOnly)
      {
        int? ZvZeitraumID = null;
        ZeitraumType ZvZeitraum = new ZeitraumType();
        // For IrMoV04, the phase of the last agreement decides which sections may be offered for
        // the new one.
        if (ActMT == Auftragstyp.IrMoV04)
        {
          PageViewModel.InitTeilnahmeverlauf(TnData.ActiveRegistration);
          Zielvereinbarung zv = PageViewModel.LastZv;
          IrMoV04Type<VerlaufLuv> typ = zv?.Mn as IrMoV04Type<VerlaufLuv>;
          // When there is no previous agreement, or its Mn is not an IrMoV04Type<VerlaufLuv>, all
          // three flags stay false.
          bool verlaufEV = typ?.IsEV ?? false;
          bool verlaufBBB1 = typ?.IsBBB1 ?? false;
          bool verlaufBBB2 = typ?.IsBBB2 ?? false;

          // A non-deleted section with this abbreviation is preferred and a deleted one is the
          // fallback. The result is null only when neither exists.
          AbschnittModel Schulung = PageViewModel.AssociatedAbschnitte.FirstOrDefault(x => x.Kürzel == "EV" && x.TechDaten.Geloescht == false) ?? PageViewModel.AssociatedAbschnitte.FirstOrDefault(x => x.Kürzel == "EV" && x.TechDaten.Geloescht == true);
          AbschnittModel Schulung1 = PageViewModel.AssociatedAbschnitte.FirstOrDefault(x => x.Kürzel == "BBB1" && x.TechDaten.Geloescht == false) ?? PageViewModel.AssociatedAbschnitte.FirstOrDefault(x => x.Kürzel == "BBB1" && x.TechDaten.Geloescht == true);
          AbschnittModel Schulung2 = PageViewModel.AssociatedAbschnitte.FirstOrDefault(x => x.Kürzel == "BBB2" && x.TechDaten.Geloescht == false) ?? PageViewModel.AssociatedAbschnitte.FirstOrDefault(x => x.Kürzel == "BBB2" && x.TechDaten.Geloescht == true);

          List<AbschnittModel> listAbschnitt = new List<AbschnittModel>();

          // After EV only BBB1 is offered. After BBB1, BBB1 plus BBB2 are offered if BBB2 exists,
          // otherwise only BBB1. After BBB2 only BBB2 is offered. Without a phase, the first
          // existing of EV, BBB1 and BBB2 is used. Example: last agreement in BBB1 with both
          // sections present gives [BBB1, BBB2] and the choice dialog.
          if (verlaufEV)
          {
            if (Schulung1 != null) listAbschnitt.Add(Schulung1);
          }
          else if (verlaufBBB1)
          {
            if (Schulung2 != null)
            {
              // Schulung1 is added only when it exists, so the list holds no null entry.
              if (Schulung1 != null) listAbschnitt.Add(Schulung1);
              listAbschnitt.Add(Schulung2);
            }
            else
            {
              if (Schulung1 != null) listAbschnitt.Add(Schulung1);
            }
          }
          else if (verlaufBBB2)
          {
            if (Schulung2 != null) listAbschnitt.Add(Schulung2);
          }
          else if (Schulung != null)
          {
            listAbschnitt.Add(Schulung);
          }
          else if (Schulung1 != null)
          {
            listAbschnitt.Add(Schulung1);
          }
          else if (Schulung2 != null)
          {
            listAbschnitt.Add(Schulung2);
          }
          else
          {
            // Reached only when no phase flag is set and none of the three sections exists. When a
            // flag is set but its section is missing, the list stays empty instead.
            throw new InvalidOperationException("Kein gültiger Abschnitt verfügbar. Es muss mindestens ein Abschnitt (EV, BBB1 oder BBB2) vorhanden sein.");
          }

          // The list is empty when the phase that may follow the last agreement does not exist.
          if (listAbschnitt.Count == 0)
          {
            var HinweisText = $"Es kann keine weitere Zielvereinbarung hinzugefügt werden, da derzeit kein weiterer Abschnitt beim Tn verfügbar ist." +
              $"<br/><br/>Führen Sie einen Abschnittswechsel beim Tn durch und wiederholen Sie den Vorgang." +
              $"<br/><br/>Der Vorgang wird jetzt abgebrochen.";
            Msg.Show("Ziele und Kompetenzen", "Vorgehensweise nicht möglich", HinweisText, MsgButtons.OK, MsgIcons.Stop, MsgResult.None);

            return;
          }
          else if (listAbschnitt.Count == 1)
          {
            // Single cannot fail here because the count is exactly one.
            var abschnitt = listAbschnitt.Single();
            // Confirmation is asked only when a previous agreement exists and was not in EV. With
            // no previous agreement, or after EV, the single section is taken silently.
            if (zv != null && !verlaufEV)
            {
              var HinweisText = $"Zur Zielvereinbarung kann ausschließlich Bezug auf den Abschnitt \"{abschnitt.DisplayText}\" genommen werden." +
                $"<br/><br/>Ein Bezug auf einen anderen Abschnitt ist nicht möglich, da derzeit kein weiterer Abschnitt verfügbar ist." +
                $"<br/><br/>Soll stattdessen ein anderer Abschnitt verwendet werden, brechen Sie den Vorgang ab und führen Sie einen Abschnittswechsel beim Tn durch." +
                $"<br/><br/>Wollen Sie fortfahren?";
              if (Msg.Show("Ziele und Kompetenzen", "Vorgehensweise bestätigen", HinweisText, MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) != MsgResult.Yes)
              {
                return;
              }
            }
            // The section's period is copied into a new ZeitraumType, and its ID is kept for the
            // new view model object.
            ZvZeitraum = new ZeitraumType(abschnitt.Zeitraum);
            ZvZeitraumID = abschnitt.ID;
          }
          else
          {
            // Only the BBB1 branch adds two entries, so the list has exactly two here. Button 1
            // and Button 2 map to index 0 and index 1, and the third button cancels.
            MsgCustomButtons ButtonContent = new MsgCustomButtons()
            {
              MsgButtons = MsgButtons.CustomDialog,
              Button1Content = listAbschnitt[0].Kürzel,
              Button2Content = listAbschnitt[1].Kürzel,
              Button3Content = $"Abbrechen"
            };
            var HinweisText = $"Wählen Sie den Abschnitt aus, dem die Zielvereinbarung zugeordnet werden soll. Die Auswahl legt die Struktur der Zielvereinbarung sowie der zugehörigen LuV fest." +
              $"<br/><br/>Ist der benötigte Abschnitt nicht verfügbar, muss vorab ein Abschnittswechsel beim Tn erfolgen.";
            MsgResult Result = Msg.Show("Ziele und Kompetenzen", "Abschnittsauswahl", HinweisText, ButtonContent, MsgIcons.Question, MsgResult.None);

            if (Result == MsgResult.Custom1)
            {
              ZvZeitraum = new ZeitraumType(listAbschnitt[0].Zeitraum);
              ZvZeitraumID = listAbschnitt[0].ID;
            }
            else if (Result == MsgResult.Custom2)
            {
              ZvZeitraum = new ZeitraumType(listAbschnitt[1].Zeitraum);
              ZvZeitraumID = listAbschnitt[1].ID;
            }
            else
            {
              // Any result other than the two section buttons ends the method before anything is
              // saved.
              return;
            }
          }
        }

        Zielvereinbarungen ze = new Zielvereinbarungen()
        {
          TeilnahmeverlaufID = ActiveRegistration.ID,
        };

        bool ContentCopied = true;
        List<ZielvereinbarungenAufgaben> NewTasks = new List<ZielvereinbarungenAufgaben>();
        // These Art codes are compared as ints against the rows' Art. The same values are written
        // as Art on the new content rows, so copied text keeps its kind.
        int Zielart = 2;
        int FBedarfart = 3;
        string Zieltext = null;
        string Aufgabentext = null;
        string Fbedarftext = null;
        if (PageViewModel.ZvCount > 0)
        {
          // Goal text is the first non-null value with this Art, searched across
          // ZielvereinbarungFields followed by AfterZielvereinbarungFields. The result is null
          // when none matches.
          Zieltext = PageViewModel.LastZv.ZielvereinbarungFields.Concat<ZvRowBase>(PageViewModel.LastZv.AfterZielvereinbarungFields)
               .OfType<ZvInhaltRow>()
               .Where(i => (int)i.Art == Zielart && i.Value != null)
               .Select(i => i.Value)
               .FirstOrDefault();

          Aufgabentext = PageViewModel.LastZv.ZielvereinbarungFields.Concat<ZvRowBase>(PageViewModel.LastZv.AfterZielvereinbarungFields)
               .OfType<ZvInhaltRow>()
               .Where(i => i.Art == LuvInhaltTypen.AufgabenExtern && i.Value != null)
               .Select(i => i.Value)
               .FirstOrDefault();

          Fbedarftext = PageViewModel.LastZv.ZielvereinbarungFields.Concat<ZvRowBase>(PageViewModel.LastZv.AfterZielvereinbarungFields)
               .OfType<ZvInhaltRow>()
               .Where(i => (int)i.Art == FBedarfart && i.Value != null)
               .Select(i => i.Value)
               .FirstOrDefault();
        }
        // Only a blank goal or need text is filled from the first non-deleted Massnahmeziele entry
        // of the registration. A text already found in the last agreement is kept. The task text
        // has no such fallback.
        if (string.IsNullOrWhiteSpace(Zieltext) || string.IsNullOrWhiteSpace(Fbedarftext))
        {
          // The using block keeps dbLock held until the query has finished.
          using (dbLock.EnterScope())
          {
            var foundFB = db.Massnahmeziele
              .Where(ZustItem => ZustItem.TeilnahmeverlaufID == ActiveRegistration.ID & ZustItem.TechDaten.Geloescht == false)
              .Select(ZustItem => new { ZustItem.Ziel, ZustItem.Foerderbedarf }).FirstOrDefault();

            if (foundFB != null)
            {
              if (string.IsNullOrWhiteSpace(Zieltext)) { Zieltext = foundFB.Ziel; }
              if (string.IsNullOrWhiteSpace(Fbedarftext)) { Fbedarftext = foundFB.Foerderbedarf; }
            }
          }
        }
        if (!string.IsNullOrWhiteSpace(Zieltext))
        {
          ze.Inhalte.Add(new ZielvereinbarungenInhalte() { Art = Zielart, Wert = Zieltext });
        }

        if (!string.IsNullOrWhiteSpace(Aufgabentext))
        {
          ze.Inhalte.Add(new ZielvereinbarungenInhalte() { Art = (int)LuvInhaltTypen.AufgabenExtern, Wert = Aufgabentext });
        }

        // The need text is not stored for LuvTypen.Einsehen agreements, even when one was found.
        if (!string.IsNullOrWhiteSpace(Fbedarftext) && Typ != LuvTypen.Einsehen)
        {
          ze.Inhalte.Add(new ZielvereinbarungenInhalte() { Art = FBedarfart, Wert = Fbedarftext });
        }

        ze.LuVTyp = (int)Typ;

        ze.Zeitraum = ZvZeitraum;

        // Tasks are carried over only into agreements of type Aufgabe.
        if (Typ == LuvTypen.Aufgabe)
        {
          Zielvereinbarung lastZv = PageViewModel.LastZv;
          List<ZvAufgabenTableRow> SourceItemRows = new List<ZvAufgabenTableRow>();
          if (lastZv != null)
          {
            // For Undek the task tables come from ZielvereinbarungFields. Otherwise they come from
            // the Aufgaben of each ZvDoubleRow in KompetenzenFields, and rows without Aufgaben are
            // skipped.
            if (ActMT == Auftragstyp.Undek)
            {
              SourceItemRows = lastZv.ZielvereinbarungFields.OfType<ZvAufgabenTableRow>().ToList();
            }
            else
            {
              SourceItemRows = lastZv.KompetenzenFields.OfType<ZvDoubleRow>().Where(x => x.Aufgaben != null).SelectMany(x => x.Aufgaben).ToList();
            }
          }

          foreach (ZvAufgabenTableRow SourceItemRow in SourceItemRows)
          {
            foreach (ZvAufgabenRow SourceItem in SourceItemRow.SubItems)
            {
              // A task is copied when its text is not blank and its status is 2 or 3. Status 0
              // also qualifies when OhneStatusKopieren is true. Every copy starts again with
              // Status 0 and new TechDaten.
              if (!string.IsNullOrWhiteSpace(SourceItem.Aufgabe) &&
                (SourceItem.Status == 2 | SourceItem.Status == 3 | (OhneStatusKopieren & SourceItem.Status == 0)))
              {
                ZielvereinbarungenAufgaben zvA = new ZielvereinbarungenAufgaben()
                {
                  BasiskompetenzID = SourceItem.BasiskompetenzID,
                  AlternativeID = SourceItem.AlternativeID,
                  Aufgabe = SourceItem.Aufgabe,
                  Ausfuehrender = (int)SourceItem.Ausfuehrender,
                  Status = 0,
                  TechDaten = new TechDatenType(),
                };
                ze.Aufgaben.Add(zvA);
                // Each copy goes into ze.Aufgaben to be stored and into NewTasks. LoadAufgaben is
                // built from NewTasks after SaveChanges, so it sees ID and ZielvereinbarungID as
                // they stand after the save.
                NewTasks.Add(zvA);
              }
            }
          }
        }

        // The new record and its contents and tasks are added and saved inside one dbLock scope.
        using (dbLock.EnterScope())
        {
          db.Zielvereinbarungen.Add(ze);
          db.SaveChanges();
        }

        // ContentCopied stays true in this method. ZvCount is read before PageViewModel.Add, so
        // this block runs when at least one earlier agreement exists.
        if (ContentCopied && PageViewModel.ZvCount > 0)
        {
          // The last agreement is synced only when get_Maßnahme does not return Unknown.
          // set_Maßnahme then receives true as its first argument when it is the only earlier
          // agreement, and true as its third argument when the new one is not of type Aufgabe.
          if (PageViewModel.LastZv.get_Maßnahme(true, true, true) != Auftragstyp.Unknown)
          {
            PageViewModel.LastZv.SaveSync();
          }
          PageViewModel.LastZv.set_Maßnahme(PageViewModel.ZvCount == 1, false, ze.LuVTyp.Value != (int)LuvTypen.Aufgabe, ActMT);
        }

        // ze.ID is read after SaveChanges. The empty task array passed to the constructor is
        // replaced by LoadAufgaben in the initializer, which holds the copied tasks.
        Zielvereinbarung NeueZv = new Zielvereinbarung(
            this,
            PageViewModel,
            ze.ID,
            ze.TeilnahmeverlaufID,
            ActiveRegistration.AuftragID.GetValueOrDefault(),
            ze.LuVTyp,
            false,
            Kompetenzen,
            Array.Empty<AufgabenLoadObject>(),
            "",
            ZvZeitraumID)
        {
          IsNew = true,
          LoadAufgaben = NewTasks.Select(x => new AufgabenLoadObject()
            {
              ID = x.ID,
              AlternativeID = x.AlternativeID,
              Aufgabe = x.Aufgabe,
              Ausfuehrender = x.Ausfuehrender,
              BasiskompetenzID = x.BasiskompetenzID,
              Ergebnis = x.Ergebnis,
              Status = x.Status,
              ZielvereinbarungID = x.ZielvereinbarungID
            }).ToArray()
        };
        PageViewModel.Add(NeueZv);

        // The new agreement is made visible and selected only after it has been added to
        // PageViewModel.
        NeueZv.IsVisible = true;
        PageViewModel.SelectedZv = NeueZv;
      }
    }


    #endregion Zielvereinbarung hinzufügen

    #region Speichern

    /// <summary>
    /// The loop runs again only after an error. Ignore reports success, Cancel reports failure, and
    /// any other answer retries. With Cancel set, nothing is flushed and the result is true.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
      while (true)
      {
        try
        {
          if (!Cancel)
          {
            IInputElement Focused = FocusManager.GetFocusedElement(ContentListBox);
            // Focus may still sit in an editor whose typed value has not yet reached its source.
            // That value is written to the binding, and a ZvRowBase row is saved synchronously,
            // before the save counts as done.
            if (Focused is TextBox TB)
            {
              if (TB.DataContext is BaseEdit BE)
              {
                UpdateSourceOnElement(BE);
              }
              if (TB.DataContext is FrameworkElement DataElement)
              {
                if (DataElement.DataContext is ZvRowBase ZVRow)
                {
                  ZVRow.SaveSync();
                }
              }
            }
            else if (Focused is Raldero.Components.Editors.ComboBoxEdit CComboBoxEdit)
            {
              UpdateSourceOnElement(CComboBoxEdit);
            }
          }
          return true;
        }
        catch (Exception exc)
        {
          switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.YesNoCancel, MsgIcons.Error, MsgResult.Cancel, exc))
          {
            case MsgResult.Ignore:
              return true;
            case MsgResult.Cancel:
              return false;
          }
        }
      }
    }

    #endregion Speichern

    #region Methoden und Funktionen

    /// <summary>
    /// Forces EditValue into the bound property. Without a binding on EditValue the call does
    /// nothing.
    /// </summary>
    private static void UpdateSourceOnElement(BaseEdit BaseElement)
    {
      BindingExpression BindingExpression = BaseElement.GetBindingExpression(BaseEdit.EditValueProperty);

      if (BindingExpression != null)
        BindingExpression.UpdateSource();
    }

    /// <summary>
    /// Setzt einen direkten Feldwert im Druckobjekt
    /// </summary>
    /// <param name="PropertyName"></param>
    /// <param name="Value"></param>
    private void SetFieldValue(string PropertyName, string Value, object PrintObject)
    {
      // An unknown property name gives null, and then nothing is set. PrintObject has to be a
      // LuvPrintModel, and the property has to accept a string.
      PropertyInfo pi = typeof(LuvPrintModel).GetProperty(PropertyName);
      pi?.SetValue(PrintObject, Value, null);
    }

    #endregion Methoden und Funktionen

    #endregion private Methoden

    #region Maßnahme Typ geändert

    /// <summary>
    /// Pending input is saved first, so it is not lost when the columns and data are rebuilt for
    /// another type.
    /// </summary>
    private void MassnahmeTyp_Changed(object sender, EditValueChangedEventArgs e)
    {
      SaveData(false);

      // Choosing a different type switches to manual mode. Choosing the current type again changes
      // no state, but the columns and data are still refreshed.
      if (TypCombo.EditValue != null && ActMT != (Auftragstyp)TypCombo.EditValue)
      {
        ActMT = (Auftragstyp)TypCombo.EditValue;
        IsInManualMode = true;
      }
      else if (TypCombo.EditValue == null)
      {
        // Clearing the combo returns to the type derived from the registration's order and drops
        // the manual override.
        ActMT = GetAuftragTyp(TnData.ActiveRegistration.Auftrag.Typ);
        PageViewModel.ClearManualOverride();
        IsInManualMode = false;
      }

      PageViewModel.SetZVColumnType(ActMT);
      RefreshData(ActMT);
    }

    #endregion Maßnahme Typ geändert

    #region Konflikte lösen

    /// <summary>
    /// Returns false (no conflict) for period entries that need no decision. Otherwise it queues
    /// the conflict window on the dispatcher and returns true before the window appears. When none
    /// of the three objects is a ZeitraumType, the checks are skipped and the result is true.
    /// </summary>
    public bool HasConflict(ConflictItem conflictItem)
    {
      ZeitraumType NewEntry = conflictItem.NewEntryObject as ZeitraumType;
      ZeitraumType OldEntry = conflictItem.OldEntryObject as ZeitraumType;
      ZeitraumType OwnEntry = conflictItem.OwnEntryObject as ZeitraumType;
      if (NewEntry != null || OldEntry != null || OwnEntry != null)
      {
        // A missing new period, or one with neither Von nor Bis, is never treated as a conflict.
        if (NewEntry == null || (NewEntry.Von == null && NewEntry.Bis == null))
        {
          return false;
        }
        if (OwnEntry != null)
        {
          // This holds when at least one Von is null and both Bis are set and equal. Example: new
          // (null, X) against own (Y, X) gives false.
          if (!(NewEntry.Von != null && OwnEntry.Von != null)
            && !(NewEntry.Bis == null && OwnEntry.Bis == null)
            && NewEntry.Bis == OwnEntry.Bis)
          {
            return false;
          }
          // This is the mirror case: at least one Bis is null and both Von are set and equal.
          if (!(NewEntry.Bis != null && OwnEntry.Bis != null)
            && !(NewEntry.Von == null && OwnEntry.Von == null)
            && NewEntry.Von == OwnEntry.Von)
          {
            return false;
          }
          // Both Von and Bis are set and equal in both periods, so the periods are identical.
          if (!(NewEntry.Bis == null && OwnEntry.Bis == null)
            && !(NewEntry.Von == null && OwnEntry.Von == null)
            && NewEntry.Von == OwnEntry.Von
            && NewEntry.Bis == OwnEntry.Bis)
          {
            return false;
          }
        }
      }

      Dispatcher.BeginInvoke(() =>
      {
        ConflictWindow.DataContext = conflictItem;
        ConflictWindow.Show(EditDialogWindow.EditModes.View);
        return;
      });

      return true;
    }

    private void ConflictOk()
    {
      ConflictItem ci = (ConflictItem)ConflictWindow.DataContext;
      ZvRowBase row = (ZvRowBase)ci.Source;
      // A value type object is copied property by property into a new instance of its runtime
      // type, and a list is copied into a new List<object>. The row therefore does not share the
      // instance held by the conflict item. Any other selection is assigned as is.
      if (ci.SelectedObject is CommonValueTypeBase CVTBNC)
      {
        object reValue = ci.SelectedObject;
        object newValue = Activator.CreateInstance(reValue.GetType());
        foreach (PropertyInfo p in reValue.GetType().GetProperties())
        {
          p.SetValue(newValue, p.GetValue(reValue, null), null);
        }
        row.InternValue = newValue;
      }
      else if (ci.SelectedObject is IEnumerable<object> IEObject)
      {
        row.InternValue = new List<object>(IEObject);
      }
      else
      {
        row.InternValue = ci.SelectedObject;
      }

      ConflictWindow.Close();

      // The window closes before the row is saved asynchronously.
      row.SaveAsync();
    }

    /// <summary>
    /// Cancel does not close the window. It shows it again in View mode, and in this file only
    /// ConflictOk closes it.
    /// </summary>
    private void ConflictCancel()
    {
      ConflictWindow.Show(EditDialogWindow.EditModes.View);
    }

    #endregion Konflikte lösen

    #region Erfassungshilfe

    private void StärkenSchwächenÜbernahmeWindowOk()
    {
      ZieleKompetenzenPageStärkenSchwächenÜbernahmeViewModel page = (ZieleKompetenzenPageStärkenSchwächenÜbernahmeViewModel)StärkenSchwächenÜbernahmeWindow.DataContext;
      if (page.SelectedAnalyse == null)
      {
        Msg.Show("Gesamteinschätzung übernehmen", "Analyseprofil nicht ausgewählt", "Wählen Sie ein Analyseprofil aus oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.No);
        return;
      }

      // An overwrite warning is needed when a double row already has text on one side and the
      // chosen result brings text for that side. Einschätzung goes to the left side and
      // Förderbedarf to the right. Because && binds tighter than ||, each side is tested as its
      // own pair of conditions.
      bool existsTextinNonEmptyEditor = false;
      foreach (ZielePageMappingFieldViewModel EditorMapping in page.FieldMapping)
      {
        if (EditorMapping.ZVField is ZvDoubleRow)
        {
          if (((ZvDoubleRow)EditorMapping.ZVField).LeftSide?.Value != null && EditorMapping.SelectedErgebnis != null && !string.IsNullOrEmpty(EditorMapping.SelectedErgebnis.Einschätzung)
            || ((ZvDoubleRow)EditorMapping.ZVField).RightSide?.Value != null && EditorMapping.SelectedErgebnis != null && !string.IsNullOrEmpty(EditorMapping.SelectedErgebnis.Förderbedarf))
          {
            existsTextinNonEmptyEditor = true;
            break;
          }
        }
      }


      // If the user answers anything but Yes, the window stays open and nothing is taken over.
      if (existsTextinNonEmptyEditor && Msg.Show("Gesamteinschätzung übernehmen", "Inhalte werden ersetzt",
        "Einige der ausgewählten Felder enthalten in Einschätzung und/oder Förderbedarf bereits Text. Dieser wird durch übernommene Texte ersetzt. Möchten Sie wirklich fortfahren?",
        MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) != MsgResult.Yes)
      {
        return;
      }

      Priletra.life.Log.Info($"Ziele und Kompetenzen - Übernahme der Gesamteinschätzung '{page.SelectedAnalyse.Bezeichnung}'");
      // Every mapping accepts its values, not only the ones that triggered the warning.
      foreach (ZielePageMappingFieldViewModel EditorMapping in page.FieldMapping)
      {
        EditorMapping.AcceptValues();
      }

      StärkenSchwächenÜbernahmeWindow.Close();
    }

    private void StärkenSchwächenÜbernahmeWindowCancel()
    {
      StärkenSchwächenÜbernahmeWindow.Close();
    }

    #endregion Erfassungshilfe

    #region Hotkeys

    private void ZieleKompetenzenPage_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Only client admins or support users can toggle manual mode this way. For everyone else the
      // key combination has no effect.
      if (KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
      {
        if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
        {
          IsInManualMode = !IsInManualMode;
        }
      }
    }

    #endregion Hotkeys
  }
}
