/*
 * Wraps one attendance record, which may be null, as a selectable choice under an AwCheck parent.
 * Its display strings and brushes read either the planned keys or the actual attendance keys,
 * depending on the parent's IsInPlanningMode. Selecting the option stores it as the parent's
 * Solution. Solve then reconciles the record and its texts with a QlDataContext against the stored
 * row, so that the context sees the intended differences. Remove takes the record out of the
 * context again. The subclass at the end keeps the display members but turns Solve into a no-op.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Priletra.life.Types;
using Raldero.Components.Media;

namespace Priletra.life.Aw
{
   /// <summary>
   /// One choice in a conflict check. Parent decides the mode and which option is the solution;
   /// this class only reads and tracks its own record.
   /// </summary>
   public class AwCheckOption : INotifyPropertyChanged
   {
      /// <summary>
      /// May be null. Every member then returns null, white, black or false instead of reading it.
      /// </summary>
      private readonly AnwesenheitTn Anwesenheit;
      /// <summary>
      /// Supplies IsInPlanningMode for every getter and holds the shared Solution that IsChecked
      /// compares against.
      /// </summary>
      private readonly AwCheck Parent;
      public AwCheckOption(AwCheck parent, AnwesenheitTn Anwesenheit, string Bezeichnung)
      {
         this.Parent = parent;
         this.Anwesenheit = Anwesenheit;
         this.Bezeichnung = Bezeichnung;
      }
      /// <summary>
      /// Formats minutes as hours:minutes; e.g. 135 gives Math.Floor(2.25)=2 and 135%60=15, so
      /// "02:15". The "00" format is a minimum width, so 6000 minutes gives "100:00". Null in
      /// planning mode, without an attendance key, or for null or zero minutes.
      /// </summary>
      public string AwTime
      {
         get => Anwesenheit != null && !Parent.IsInPlanningMode && Anwesenheit.Anwesenheitsschluessel != null && Anwesenheit.AwMinuten != null && Anwesenheit.AwMinuten != 0 ? $"{Math.Floor(Anwesenheit.AwMinuten.Value / 60.0):00}:{(Anwesenheit.AwMinuten.Value % 60):00}" : null;
      }
      /// <summary>
      /// Same formatting for the missing minutes, with the same conditions as AwTime.
      /// </summary>
      public string FehlTime
      {
         get => Anwesenheit != null && !Parent.IsInPlanningMode && Anwesenheit.Anwesenheitsschluessel != null && Anwesenheit.FehlMinuten != null && Anwesenheit.FehlMinuten != 0 ? $"{Math.Floor(Anwesenheit.FehlMinuten.Value / 60.0):00}:{(Anwesenheit.FehlMinuten.Value % 60):00}" : null;
      }
      /// <summary>
      /// Mirror of AwTime for planning mode. It requires the planning key rather than the
      /// attendance key.
      /// </summary>
      public string PlanTime
      {
         get => Anwesenheit != null && Parent.IsInPlanningMode && Anwesenheit.Planungsschluessel != null && Anwesenheit.PlanAwMinuten != null && Anwesenheit.PlanAwMinuten != 0 ? $"{Math.Floor(Anwesenheit.PlanAwMinuten.Value / 60.0):00}:{(Anwesenheit.PlanAwMinuten.Value % 60):00}" : null;
      }
      /// <summary>
      /// Symbol of the primary key from the side the mode selects; null when that key is not set.
      /// </summary>
      public string Key
      {
         get => Anwesenheit == null ? null : (Parent.IsInPlanningMode ? Anwesenheit.Planungsschluessel?.Symbol : Anwesenheit.Anwesenheitsschluessel?.Symbol);
      }
      public string Key2
      {
         get => Anwesenheit == null ? null : (Parent.IsInPlanningMode ? Anwesenheit.PlanungsschluesselSekundär?.Symbol : Anwesenheit.AnwesenheitsschluesselSekundär?.Symbol);
      }
      /// <summary>
      /// Key ID in parentheses, e.g. ID 7 gives "(7)", taken from the same side as Key.
      /// </summary>
      public string KeyID
      {
         get => Anwesenheit == null ? null : (Parent.IsInPlanningMode ? (Anwesenheit.Planungsschluessel != null ? $"({Anwesenheit.Planungsschluessel.ID})" : null) : (Anwesenheit.Anwesenheitsschluessel != null ? $"({Anwesenheit.Anwesenheitsschluessel.ID})" : null));
      }
      public string Key2ID
      {
         get => Anwesenheit == null ? null : (Parent.IsInPlanningMode ? (Anwesenheit.PlanungsschluesselSekundär != null ? $"({Anwesenheit.PlanungsschluesselSekundär.ID})" : null) : (Anwesenheit.AnwesenheitsschluesselSekundär != null ? $"({Anwesenheit.AnwesenheitsschluesselSekundär.ID})" : null));
      }
      public string Bezeichnung { get; set; }
      /// <summary>
      /// Compared by reference, so exactly the option object stored in Parent.Solution reads as
      /// checked.
      /// </summary>
      public bool IsChecked
      {
         get => Parent.Solution == this;
         // Any assignment, true or false, makes this option the solution. UpdateOptions then lets
         // the parent refresh its options; the setter raises no PropertyChanged itself.
         set
         {
            Parent.Solution = this;
            Parent.UpdateOptions();
         }
      }
      /// <summary>
      /// Primary key colour, defaulting to white when the key is missing or its colour string is
      /// blank. A secondary colour exists only when a secondary key is set.
      /// </summary>
      public Brush Background
      {
         get
         {
            Color color;
            Color? color2;
            if (Parent.IsInPlanningMode)
            {
               color = Anwesenheit != null && Anwesenheit.Planungsschluessel != null ? (string.IsNullOrWhiteSpace(Anwesenheit.Planungsschluessel.FarbeHintergrund) ? Colors.White : ColorHelper.ConvertFromString(Anwesenheit.Planungsschluessel.FarbeHintergrund)) : Colors.White;
               color2 = Anwesenheit != null && Anwesenheit.PlanungsschluesselSekundär != null ? (string.IsNullOrWhiteSpace(Anwesenheit.PlanungsschluesselSekundär.FarbeHintergrund) ? Colors.White : ColorHelper.ConvertFromString(Anwesenheit.PlanungsschluesselSekundär.FarbeHintergrund)) : null;
            }
            else
            {
               color = Anwesenheit != null && Anwesenheit.Anwesenheitsschluessel != null ? (string.IsNullOrWhiteSpace(Anwesenheit.Anwesenheitsschluessel.FarbeHintergrund) ? Colors.White : ColorHelper.ConvertFromString(Anwesenheit.Anwesenheitsschluessel.FarbeHintergrund)) : Colors.White;
               color2 = Anwesenheit != null && Anwesenheit.AnwesenheitsschluesselSekundär != null ? (string.IsNullOrWhiteSpace(Anwesenheit.AnwesenheitsschluesselSekundär.FarbeHintergrund) ? Colors.White : ColorHelper.ConvertFromString(Anwesenheit.AnwesenheitsschluesselSekundär.FarbeHintergrund)) : null;
            }
            // With a secondary key, the diagonal runs from (0.41,0.25) to (0.59,0.75). Hard stops
            // give color up to 0.497, a thin black divider to 0.503, then color2, splitting the
            // cell in two. The constructor already places color at 0 and color2 at 1, so the four
            // added stops lie between them.
            return color2.HasValue ? new LinearGradientBrush(color, color2.Value, new System.Windows.Point(0.41, 0.25), new System.Windows.Point(0.59, 0.75))
            {
               GradientStops =
               {
                  new GradientStop {Color = color, Offset = 0.497},
                  new GradientStop {Color = Colors.Black, Offset = 0.497},
                  new GradientStop {Color = Colors.Black, Offset = 0.503},
                  new GradientStop {Color = color2.Value, Offset = 0.503},
               }
            } : new SolidColorBrush(color);
         }
      }
      /// <summary>
      /// True exactly when Background returns the split gradient for the current mode.
      /// </summary>
      public bool HatSekundär => Anwesenheit != null ? (!Parent.IsInPlanningMode ? Anwesenheit.AnwesenheitsschluesselSekundär != null : Anwesenheit.PlanungsschluesselSekundär != null) : false;
      /// <summary>
      /// Text colour for the primary key, defaulting to black when the key is missing or its colour
      /// string is blank.
      /// </summary>
      public Brush Foreground1
      {
         get
         {
            Color color;
            if (Parent.IsInPlanningMode)
            {
               color = Anwesenheit != null && Anwesenheit.Planungsschluessel != null ? (string.IsNullOrWhiteSpace(Anwesenheit.Planungsschluessel.FarbeVordergrund) ? Colors.Black : ColorHelper.ConvertFromString(Anwesenheit.Planungsschluessel.FarbeVordergrund)) : Colors.Black;
            }
            else
            {
               color = Anwesenheit != null && Anwesenheit.Anwesenheitsschluessel != null ? (string.IsNullOrWhiteSpace(Anwesenheit.Anwesenheitsschluessel.FarbeVordergrund) ? Colors.Black : ColorHelper.ConvertFromString(Anwesenheit.Anwesenheitsschluessel.FarbeVordergrund)) : Colors.Black;
            }
            return new SolidColorBrush(color);
         }
      }
      /// <summary>
      /// Text colour for the secondary key, with the same black default as Foreground1.
      /// </summary>
      public Brush Foreground2
      {
         get
         {
            Color color;
            if (Parent.IsInPlanningMode)
            {
               color = Anwesenheit != null && Anwesenheit.PlanungsschluesselSekundär != null ? (string.IsNullOrWhiteSpace(Anwesenheit.PlanungsschluesselSekundär.FarbeVordergrund) ? Colors.Black : ColorHelper.ConvertFromString(Anwesenheit.PlanungsschluesselSekundär.FarbeVordergrund)) : Colors.Black;
            }
            else
            {
               color = Anwesenheit != null && Anwesenheit.AnwesenheitsschluesselSekundär != null ? (string.IsNullOrWhiteSpace(Anwesenheit.AnwesenheitsschluesselSekundär.FarbeVordergrund) ? Colors.Black : ColorHelper.ConvertFromString(Anwesenheit.AnwesenheitsschluesselSekundär.FarbeVordergrund)) : Colors.Black;
            }
            return new SolidColorBrush(color);
         }
      }
      /// <summary>
      /// Combines the remark text and the hearing text under headings; whitespace-only texts count
      /// as absent and both absent gives null.
      /// </summary>
      public string Texte
      {
         get
         {
            if (Anwesenheit == null) return null;
            // Deleted texts are skipped. ID 0 sorts as int.MaxValue, so saved rows win over
            // unsaved ones: IDs 0, 5, 3 order as 3, 5, 0 and 3 is taken.
            var a1typ1 = Anwesenheit.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Bemerkung).OrderBy(x => x.ID == 0 ? int.MaxValue : x.ID).Select(x => x.Text).FirstOrDefault();
            var a1typ2 = Anwesenheit.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Anhörung).OrderBy(x => x.ID == 0 ? int.MaxValue : x.ID).Select(x => x.Text).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(a1typ1))
            {
               if (string.IsNullOrWhiteSpace(a1typ2))
               {
                  return null;
               }
               else
               {
                  return "Sachverhaltsaufklärung nach §20 SGB X:" + Environment.NewLine + a1typ2;
               }
            }
            else
            {
               if (string.IsNullOrWhiteSpace(a1typ2))
               {
                  return "Bemerkungen:" + Environment.NewLine + a1typ1;
               }
               else
               {
                  return "Bemerkungen:" + Environment.NewLine + $"{a1typ1}{Environment.NewLine}{Environment.NewLine}Sachverhaltsaufklärung nach §20 SGB X:{Environment.NewLine}{a1typ2}";
               }
            }
         }
      }
      /// <summary>
      /// The hearing text chosen exactly as in Texte, but without a heading.
      /// </summary>
      public string Anhörung
      {
         get => Anwesenheit == null ? null : Anwesenheit.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Anhörung).OrderBy(x => x.ID == 0 ? int.MaxValue : x.ID).Select(x => x.Text).FirstOrDefault();
      }
      /// <summary>
      /// dbaw is the stored row or null. AwEqual with a stored row keeps the record's tracking and
      /// only adjusts values. Returns the record's entry for saving only when AwEqual is false, and
      /// null without a record.
      /// </summary>
      public virtual EntityEntry Solve(QlDataContext db, AnwesenheitTn dbaw, bool AwEqual)
      {
         if (Anwesenheit != null)
         {
            // Snapshot, because the loop body removes and adds items in Anwesenheit.Texte, which
            // would break live enumeration.
            foreach (var AWText in Anwesenheit.Texte.ToArray())
            {
               // This branch runs only while the record itself is untracked.
               if (!db.IsInContext(Anwesenheit))
               {
                  var Tracking = db.Entry(AWText);

                  // An untracked text is added, so the context will insert it.
                  if (Tracking.State == EntityState.Detached)
                  {
                     db.AnwesenheitTnTexte.Add(AWText);
                  }
                  else if (AWText != Tracking.Entity)
                  {
                     var dbAWText = Tracking.Entity;
                     // Copies only when text or deletion flag differ. Originals come from AWText
                     // first; the stored row may overwrite them below.
                     if (AWText.Text != Tracking.Entity.Text || AWText.TechDaten.Geloescht != Tracking.Entity.TechDaten.Geloescht)
                     {
                        Tracking.OriginalValues.SetValues(AWText);

                        dbAWText.Text = AWText.Text;
                        dbAWText.TechDaten = AWText.TechDaten;

                        // Puts the tracked instance into the record's collection, so that the
                        // record later attaches with the object the context already knows.
                        if (!AwEqual || dbaw == null)
                        {
                           Anwesenheit.Texte.Remove(AWText);
                           Anwesenheit.Texte.Add(dbAWText);
                        }
                     }
                     // Without a stored row there is no stored text to compare with.
                     var dbATTexte = dbaw?.Texte.FirstOrDefault(x => x.ID == AWText.ID);

                     if (dbATTexte != null)
                     {
                        // Originals now match the database, so the save compares against stored
                        // values. The continue skips the second comparison below.
                        Tracking.OriginalValues.SetValues(dbATTexte);
                     }
                     continue;
                  }
               }

               // For texts already tracked, originals are reset to the stored row only when they
               // differ, which marks the text modified.
               if (dbaw != null && db.IsInContext(AWText))
               {
                  var dbATTexte = dbaw.Texte.FirstOrDefault(x => x.ID == AWText.ID);

                  if (dbATTexte != null)
                  {
                     if (AWText.Text != dbATTexte.Text || AWText.TechDaten.Geloescht != dbATTexte.TechDaten.Geloescht)
                     {
                        db.Entry(AWText).OriginalValues.SetValues(dbATTexte);
                     }
                  }
               }
            }
            // Rebuilds tracking for the record unless AwEqual holds and a stored row exists.
            if (!AwEqual || dbaw == null)
            {
               // Key IDs are saved and the navigation references cleared. Attach would otherwise
               // take the referenced key entities into the graph; the IDs are restored afterwards.
               var Anwesenheitsschluessel = Anwesenheit.Anwesenheitsschluessel?.ID;
               var AnwesenheitsschluesselSekundär = Anwesenheit.AnwesenheitsschluesselSekundär?.ID;
               var Planungsschluessel = Anwesenheit.Planungsschluessel?.ID;
               var PlanungsschluesselSekundär = Anwesenheit.PlanungsschluesselSekundär?.ID;
               Anwesenheit.Anwesenheitsschluessel = null;
               Anwesenheit.AnwesenheitsschluesselSekundär = null;
               Anwesenheit.Planungsschluessel = null;
               Anwesenheit.PlanungsschluesselSekundär = null;
               // Before attaching an untracked record, this detaches tracked texts of the same
               // day, course and origin that belong to another record instance. Only detached
               // entries are left out of the scan.
               if (!db.IsInContext(Anwesenheit))
               {
                  foreach (var TechChange in db.ChangeTracker.Entries().Where(x => x.State == EntityState.Added || x.State == EntityState.Modified || x.State == EntityState.Deleted || x.State == EntityState.Unchanged).ToArray())
                  {
                     if (TechChange.Entity is AnwesenheitTnTexte wert && wert.TagDatum == Anwesenheit.Datum && wert.TagTeilnahmeverlaufID == Anwesenheit.TeilnahmeverlaufID && wert.TagHerkunft == Anwesenheit.Herkunft && wert.Tag != Anwesenheit)
                     {
                        db.Detach(wert);
                     }
                  }
                  db.AnwesenheitTn.Attach(Anwesenheit);
               }
               else
               {
                  // A tracked record is detached and attached again, resetting its state before
                  // new original values are applied.
                  db.Detach(Anwesenheit);
                  db.AnwesenheitTn.Attach(Anwesenheit);
               }
               if (dbaw != null)
               {
                  // Same origin: the stored row's values become the originals, so only columns
                  // that differ are marked modified.
                  if (Anwesenheit.Herkunft == dbaw.Herkunft)
                     db.Entry(Anwesenheit).OriginalValues.SetValues(dbaw);
                  else
                  {
                     // Different origin: the current values come from a fresh object that keeps
                     // this record's identity fields but carries the stored row's keys, minutes
                     // and last-change data. SetValues also copies unlisted properties at their
                     // new-object defaults.
                     db.Entry(Anwesenheit).CurrentValues.SetValues(new AnwesenheitTn
                     {
                        Datum = Anwesenheit.Datum,
                        Herkunft = Anwesenheit.Herkunft,
                        HerkunftID = Anwesenheit.HerkunftID,
                        TeilnahmeverlaufID = Anwesenheit.TeilnahmeverlaufID,
                        AnwesenheitsschluesselID = dbaw.AnwesenheitsschluesselID,
                        AnwesenheitsschluesselSekundärID = dbaw.AnwesenheitsschluesselSekundärID,
                        AwMinuten = dbaw.AwMinuten,
                        AwMinutenSekundär = dbaw.AwMinutenSekundär,
                        FehlMinuten = dbaw.FehlMinuten,
                        FehlMinutenSekundär = dbaw.FehlMinutenSekundär,
                        PlanungsschluesselID = dbaw.PlanungsschluesselID,
                        PlanungsschluesselSekundärID = dbaw.PlanungsschluesselSekundärID,
                        PlanAwMinuten = dbaw.PlanAwMinuten,
                        PlanAwMinutenSekundär = dbaw.PlanAwMinutenSekundär,
                        LetzteAenderungUser = dbaw.LetzteAenderungUser,
                        LetzteAenderung = dbaw.LetzteAenderung
                     });
                  }
               }
               // Foreign keys are restored after attaching, so the keys are referenced by ID only.
               Anwesenheit.AnwesenheitsschluesselID = Anwesenheitsschluessel;
               Anwesenheit.AnwesenheitsschluesselSekundärID = AnwesenheitsschluesselSekundär;
               Anwesenheit.PlanungsschluesselID = Planungsschluessel;
               Anwesenheit.PlanungsschluesselSekundärID = PlanungsschluesselSekundär;
            }
            else if (Anwesenheit.Herkunft == dbaw.Herkunft)
               db.Entry(Anwesenheit).OriginalValues.SetValues(dbaw);
            else
            {
               // AwEqual with a stored row of another origin: the same value replacement, but
               // without reattaching the record.
               db.Entry(Anwesenheit).CurrentValues.SetValues(new AnwesenheitTn
               {
                  Datum = Anwesenheit.Datum,
                  Herkunft = Anwesenheit.Herkunft,
                  HerkunftID = Anwesenheit.HerkunftID,
                  TeilnahmeverlaufID = Anwesenheit.TeilnahmeverlaufID,
                  AnwesenheitsschluesselID = dbaw.AnwesenheitsschluesselID,
                  AnwesenheitsschluesselSekundärID = dbaw.AnwesenheitsschluesselSekundärID,
                  AwMinuten = dbaw.AwMinuten,
                  AwMinutenSekundär = dbaw.AwMinutenSekundär,
                  FehlMinuten = dbaw.FehlMinuten,
                  FehlMinutenSekundär = dbaw.FehlMinutenSekundär,
                  PlanungsschluesselID = dbaw.PlanungsschluesselID,
                  PlanungsschluesselSekundärID = dbaw.PlanungsschluesselSekundärID,
                  PlanAwMinuten = dbaw.PlanAwMinuten,
                  PlanAwMinutenSekundär = dbaw.PlanAwMinutenSekundär,
                  LetzteAenderungUser = dbaw.LetzteAenderungUser,
                  LetzteAenderung = dbaw.LetzteAenderung
               });
            }
            // With AwEqual the caller gets no entry, even though values may have been adjusted
            // above.
            return AwEqual ? null : db.Entry(Anwesenheit);
         }
         return null;
      }
      /// <summary>
      /// Takes the record out of the context while keeping its key IDs. With AwEqual and a tracked
      /// record nothing changes.
      /// </summary>
      public void Remove(QlDataContext db, bool AwEqual)
      {
         if (Anwesenheit != null)
         {
            if (!AwEqual || !db.IsInContext(Anwesenheit))
            {
               // Same capture, clear and restore of key IDs as in Solve, so the detached object
               // still holds its foreign keys.
               var Anwesenheitsschluessel = Anwesenheit.Anwesenheitsschluessel?.ID;
               var AnwesenheitsschluesselSekundär = Anwesenheit.AnwesenheitsschluesselSekundär?.ID;
               var Planungsschluessel = Anwesenheit.Planungsschluessel?.ID;
               var PlanungsschluesselSekundär = Anwesenheit.PlanungsschluesselSekundär?.ID;
               Anwesenheit.Anwesenheitsschluessel = null;
               Anwesenheit.AnwesenheitsschluesselSekundär = null;
               Anwesenheit.Planungsschluessel = null;
               Anwesenheit.PlanungsschluesselSekundär = null;
               if (db.IsInContext(Anwesenheit))
               {
                  db.Entry(Anwesenheit).State = EntityState.Detached;
               }
               Anwesenheit.AnwesenheitsschluesselID = Anwesenheitsschluessel;
               Anwesenheit.AnwesenheitsschluesselSekundärID = AnwesenheitsschluesselSekundär;
               Anwesenheit.PlanungsschluesselID = Planungsschluessel;
               Anwesenheit.PlanungsschluesselSekundärID = PlanungsschluesselSekundär;
            }
         }
      }
      /// <summary>
      /// Raises the change for IsChecked only; whoever changes Parent.Solution must call it for
      /// each option that gained or lost the check.
      /// </summary>
      public void IsCheckedChanged() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
      public event PropertyChangedEventHandler PropertyChanged;
   }
   /// <summary>
   /// Option whose Solve touches nothing and returns null; Remove is inherited unchanged.
   /// </summary>
   public class AwCheckOptionWithoutChange : AwCheckOption
   {
      public AwCheckOptionWithoutChange(AwCheck parent, AnwesenheitTn Anwesenheit, string Bezeichnung) : base(parent, Anwesenheit, Bezeichnung)
      {
      }

      public override EntityEntry Solve(QlDataContext db, AnwesenheitTn dbaw, bool AwEqual)
      {
         return null;
      }
   }
}
