/*
 * Holds one billing profile in a list owned by BillingProfilControlViewModel. A profile has filter
 * criteria on bookings (RessourcenZuweisung), template texts, account data and an ordered list of
 * price entries, and together these turn a matching booking into an invoice line. Match tests a
 * booking against the recurrence, period and regular-expression filters. CreatePosten then builds
 * a Rechnungspositionen by filling template tokens and summing what each
 * BillingProfilPreisViewModel in Preise charges for the booking's period. Filter changes are
 * handed to the parent through Parent.CheckLast, while the price list keeps a blank trailing entry
 * through this class's own CheckLast. SetParent must run before Header, the validators or
 * CreatePosten are used, because they dereference Parent without a null check.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using seltania.controlsWPF;

namespace Priletra.life
{
   public class BillingProfilViewModel : ViewModelBase, ISupportsProductSelection
   {
      /// <summary>
      /// Built once when the type initializes: the descriptions of every RessourcenZuweisungStatus
      /// value, in enum order, joined with ", ".
      /// </summary>
      public static readonly String StatusNullText = String.Join(", ", typeof(RessourcenZuweisungStatus).GetEnumValues()
                                                                                                         .OfType<RessourcenZuweisungStatus>().Select(x => x.GetEnumDescription(true)).ToArray());


      /// <summary>
      /// The number of RessourcenZuweisungStatus values. CheckIfLast treats a Status selection of
      /// exactly this size like no selection at all.
      /// </summary>
      private static readonly int MaxStatusCount = typeof(RessourcenZuweisungStatus).GetEnumValues().Length;

      private BillingProfilControlViewModel _Parent;
      /// <summary>
      /// Null means the Header getter derives the default text.
      /// </summary>
      private String _Header;

      /// <summary>
      /// Compiled form of _BezeichnungRegEx, created lazily by Match or CreatePosten. The
      /// BezeichnungRegEx setter resets it to null so that a changed pattern is compiled again.
      /// </summary>
      private Regex BezeichnungsRegEx;
      private String _BezeichnungRegEx;

      /// <summary>
      /// Compiled form of _BemerkungenRegEx, with the same lazy creation and reset as
      /// BezeichnungsRegEx.
      /// </summary>
      private Regex BemerkungensRegEx;
      private String _BemerkungenRegEx;

      /// <summary>
      /// Null means no recurrence filter. True or false requires the booking to have, or not have,
      /// a non-blank WiederholungsInfo in Match.
      /// </summary>
      private Boolean? _Abo;
      /// <summary>
      /// Selected status values. CheckIfLast counts null, empty or every value as unrestricted, and
      /// Match does not test this list.
      /// </summary>
      private List<Object> _Status;
      /// <summary>
      /// These four nullable flags stay null until the user toggles a section. While null, the
      /// section follows !HasData, so an empty profile opens expanded.
      /// </summary>
      private Boolean? _IsMainExpanded;
      private Boolean? _IsFilterExpanded;
      private Boolean? _IsPostenExpanded;
      private Boolean? _IsPreisExpanded;
      private Boolean _FullZeitraum;
      private String _Bezeichnung;
      private String _Bemerkungen;
      private String _Einheit;
      private Double _Rabatt;
      private Int32? _Konto;
      private String _KontoInputValue;
      private String _Kostenstelle;
      private String _KostenstelleInputValue;
      private Int32? _ProduktID;
      private Int32? _Buchungsschlüssel;
      private Int32? _SteuerartID;

      public BillingProfilControlViewModel Parent
      {
         get { return _Parent; }
      }

      public ObservableCollection<BillingProfilPreisViewModel> Preise { get; }

      /// <summary>
      /// Chains to the parameterless constructor so that Preise and both commands exist before
      /// SetParent adds the first price entry.
      /// </summary>
      public BillingProfilViewModel(BillingProfilControlViewModel Parent) : this()
      {
         this.SetParent(Parent);
      }

      public BillingProfilViewModel()
      {
         this.Preise    = new ObservableCollection<BillingProfilPreisViewModel>();
         this.ZeitraumFilter = new ZeitraumType();
         // Moving up is enabled only when a parent is set and this profile is neither first nor
         // last, so the last profile is never swapped upwards.
         MoveUpCommand = new ConditionCommand(_ => { this.Parent.MoveUp(this); }).AddCondition(new BooleanCondition<BillingProfilViewModel>(this, (x, p) => x.Parent                     != null &&
                                                                                                                                                                x.Parent.BillingProfiles.LastOrDefault() != this &&
                                                                                                                                                                x.Parent.BillingProfiles.FirstOrDefault() != this) {ForceCheck = true});
         // Moving down is disabled for the last and the second-to-last profile, so no profile is
         // moved into the last position. The Count < 2 test keeps the index Count - 2 from going
         // negative.
         MoveDownCommand = new ConditionCommand(_ => { this.Parent.MoveDown(this); }).AddCondition(new BooleanCondition<BillingProfilViewModel>(this, (x, p) => x.Parent                           != null                     &&
                                                                                                                                                                           x.Parent.BillingProfiles.LastOrDefault() != this &&
                                                                                                                                                                           (x.Parent.BillingProfiles.Count < 2 || x.Parent.BillingProfiles[x.Parent.BillingProfiles.Count - 2] != this)) {ForceCheck = true});
      }

      /// <summary>
      /// Links every existing price entry back to this profile and guarantees at least one entry.
      /// That entry makes Preise.Last() in CheckLast always valid.
      /// </summary>
      public void SetParent(BillingProfilControlViewModel Parent)
      {
         _Parent = Parent;
         foreach (var p in this.Preise)
         {
            p.SetParent(this);
         }

         if (!this.Preise.Any())
         {
            this.Preise.Add(new BillingProfilPreisViewModel(this));
            this.Preise.Last().PositionChanged();
         }

         this.Changed(nameof(Parent));
      }

      /// <summary>
      /// Hides the base Header. Without a custom text, the last profile of two or more reads
      /// "Berechnungsposten für die restlichen Buchungen" and every other profile reads
      /// "Berechnungsposten". Assigning null or "Berechnungsposten" returns to this derived text.
      /// </summary>
      public new String Header
      {
         get { return _Header ?? (Parent.BillingProfiles.Count > 1 && Parent.BillingProfiles.LastOrDefault() == this ? "Berechnungsposten für die restlichen Buchungen" : "Berechnungsposten"); }
         set
         {
            if (value == null || value == "Berechnungsposten")
            {
               _Header = null;
            }
            else
            {
               _Header = value;
            }

            this.Changed(nameof(Header));
         }
      }

      /// <summary>
      /// The filter setters (both patterns, Abo, Status, FullZeitraum and ZeitraumFilter) each call
      /// Parent?.CheckLast(this), because a change can make this profile restricted or unrestricted
      /// in the sense of CheckIfLast.
      /// </summary>
      public String BezeichnungRegEx
      {
         get { return _BezeichnungRegEx; }
         set
         {
            _BezeichnungRegEx = value;
            // Dropping the compiled regex makes the next Match or CreatePosten compile the new
            // pattern.
            BezeichnungsRegEx = null;
            Parent?.CheckLast(this);
            this.Changed(nameof(BezeichnungRegEx));
         }
      }

      public String BemerkungenRegEx
      {
         get { return _BemerkungenRegEx; }
         set
         {
            _BemerkungenRegEx = value;
            BemerkungensRegEx = null;
            Parent?.CheckLast(this);
            this.Changed(nameof(BemerkungenRegEx));
         }
      }

      public Boolean? Abo
      {
         get { return _Abo; }
         set
         {
            _Abo = value;
            Parent?.CheckLast(this);
            this.Changed(nameof(Abo));
         }
      }

      public List<Object> Status
      {
         get { return _Status; }
         set
         {
            _Status = value;
            Parent?.CheckLast(this);
            this.Changed(nameof(Status));
         }
      }

      /// <summary>
      /// Swaps Preis with its predecessor, so Preis must have one. After RemoveAt and Insert, the
      /// former predecessor sits at IndexOf. CheckLast then runs on that entry, which is now the
      /// last one when Preis was last.
      /// </summary>
      internal void MoveUp(BillingProfilPreisViewModel Preis)
      {
         var IndexOf = this.Preise.IndexOf(Preis);
         this.Preise.RemoveAt(IndexOf);
         this.Preise.Insert(IndexOf - 1, Preis);
         this.Preise[IndexOf].PositionChanged();
         Preis.PositionChanged();
         this.CheckLast(this.Preise[IndexOf]);
      }

      /// <summary>
      /// Swaps Preis with its successor, so Preis must not be the last entry. The former successor
      /// ends up at IndexOf, and CheckLast runs on Preis because it may now be the last entry.
      /// </summary>
      internal void MoveDown(BillingProfilPreisViewModel Preis)
      {
         var IndexOf = this.Preise.IndexOf(Preis);
         this.Preise.RemoveAt(IndexOf);
         this.Preise.Insert(IndexOf + 1, Preis);
         this.Preise[IndexOf].PositionChanged();
         Preis.PositionChanged();
         CheckLast(Preis);
      }

      public ICommand MoveUpCommand { get; }
      public ICommand MoveDownCommand { get; }

      /// <summary>
      /// Runs when this profile's place in the parent list changes. It re-evaluates both move
      /// commands and Header, whose default text depends on being last.
      /// </summary>
      public void PositionChanged()
      {
         ((ConditionCommand) this.MoveUpCommand).CanExecuteHasChanged();
         ((ConditionCommand) this.MoveDownCommand).CanExecuteHasChanged();
         this.Changed(nameof(Header));
      }

      public Boolean IsMainExpanded
      {
         get { return _IsMainExpanded ?? !HasData; }
         set
         {
            _IsMainExpanded = value;
            this.Changed(nameof(IsMainExpanded));
         }
      }

      public Boolean IsFilterExpanded
      {
         get { return _IsFilterExpanded ?? !HasData; }
         set
         {
            _IsFilterExpanded = value;
            this.Changed(nameof(IsFilterExpanded));
         }
      }

      public Boolean IsPostenExpanded
      {
         get { return _IsPostenExpanded ?? !HasData; }
         set
         {
            _IsPostenExpanded = value;
            this.Changed(nameof(IsPostenExpanded));
         }
      }

      public Boolean IsPreisExpanded
      {
         get { return _IsPreisExpanded ?? !HasData; }
         set
         {
            _IsPreisExpanded = value;
            this.Changed(nameof(IsPreisExpanded));
         }
      }


      /// <summary>
      /// Kept in the base class's GetValue/SetValue store. ZeitraumChanged is passed as the change
      /// callback, so replacing the whole ZeitraumType notifies the parent like the other filter
      /// setters do.
      /// </summary>
      public ZeitraumType ZeitraumFilter
      {
         get { return this.GetValue<ZeitraumType>(); }
         set
         {
            this.SetValue<ZeitraumType>(value, ZeitraumChanged);
         }
      }

      private void ZeitraumChanged()
      {
         Parent?.CheckLast(this);
      }

      /// <summary>
      /// True requires the booking period to lie fully inside ZeitraumFilter in Match, and false
      /// only requires an overlap. CheckIfLast ignores this flag.
      /// </summary>
      public Boolean FullZeitraum
      {
         get { return _FullZeitraum; }
         set
         {
            _FullZeitraum = value;
            Parent?.CheckLast(this);
            this.Changed(nameof(FullZeitraum));
         }
      }

      /// <summary>
      /// Bezeichnung, Bemerkungen and Einheit are template texts. CreatePosten resolves their
      /// tokens through the Tokenizer before writing them into the invoice line.
      /// </summary>
      public String Bezeichnung
      {
         get { return _Bezeichnung; }
         set
         {
            _Bezeichnung = value;
            this.Changed(nameof(Bezeichnung));
         }
      }

      public String Bemerkungen
      {
         get { return _Bemerkungen; }
         set
         {
            _Bemerkungen = value;
            this.Changed(nameof(Bemerkungen));
         }
      }

      public String Einheit
      {
         get { return _Einheit; }
         set
         {
            _Einheit = value;
            this.Changed(nameof(Einheit));
         }
      }

      /// <summary>
      /// Copied unchanged into the invoice line. A value above 0 counts as data in HasData.
      /// </summary>
      public Double Rabatt
      {
         get { return _Rabatt; }
         set
         {
            _Rabatt = value;
            this.Changed(nameof(Rabatt));
         }
      }

      /// <summary>
      /// Also raises KontoInputValue so that the bound text re-reads the cached or rebuilt string.
      /// </summary>
      public Int32? Konto
      {
         get { return _Konto; }
         set
         {
            _Konto = value;
            this.Changed(nameof(Konto));
            this.Changed(nameof(KontoInputValue));
         }
      }

      /// <summary>
      /// Because of XmlIgnore, XML serialization writes Konto but not this text. The getter
      /// rebuilds the text from Konto whenever the cache is empty.
      /// </summary>
      [XmlIgnore]
      public String KontoInputValue
      {
         get
         {
            if (String.IsNullOrEmpty(_KontoInputValue))
            {
               if (Konto.HasValue)
               {
                  _KontoInputValue = Konto.Value.ToString();
               }
            }

            return _KontoInputValue;
         }
         // A non-empty input is validated, possibly with dialogs, and the cache is then rewritten
         // to the accepted number: "0042" becomes "42". A rejected input leaves both Konto and the
         // text null.
         set
         {
            _KontoInputValue = value;
            if (!String.IsNullOrEmpty(_KontoInputValue))
            {
               this.Konto = this.ValidateKonto(_KontoInputValue);
               _KontoInputValue = this.Konto?.ToString();
            }
            else
            {
               this.Konto = null;
            }

            this.Changed(nameof(KontoInputValue));
         }
      }

      /// <summary>
      /// Accepts a number only when it parses as Int32. With a fiscal year on the parent, the
      /// number must be a configured account, or it must lie in the standard chart and the user
      /// must confirm keeping it. A null result means rejected.
      /// </summary>
      private Int32? ValidateKonto(String KontoInput)
      {
         Int32 CurrentKonto;
         if (Int32.TryParse(KontoInput, out CurrentKonto))
         {
            // Without a fiscal year there is nothing to check against, so the parsed number is
            // accepted as it is.
            if (this.Parent.WirtschaftsjahrID != null)
            {
               WritableTuple<Int32, String> Konto;
               using (var dc = ConnectionManager.NewDataContext(nameof(ValidateKonto)))
               {
                  // Looks for a non-deleted configured account with this number in the parent's
                  // fiscal year. Only whether one is found is used afterwards.
                  Konto = dc.Konten.Where(k => k.WirtschaftsjahrID == this.Parent.WirtschaftsjahrID.Value && k.Konto == CurrentKonto && k.TechDaten.Geloescht == false)
                                .OrderBy(k => k.Konto).Take(1).Select(k => new WritableTuple<Int32, String>
                                                                      {
                                                                         Item1 = k.ID,
                                                                         Item2 = k.Beschriftung
                                                                      }).SingleOrDefault();
               }

               if (Konto == null)
               {
                  Int32 KoRaID;
                  using (var dc = ConnectionManager.NewDataContext(nameof(ValidateKonto)))
                  {
                     // The chart of accounts assigned to the fiscal year. SingleOrDefault yields 0
                     // when the year row is missing.
                     KoRaID = dc.Wirtschaftsjahre.Where(d => d.ID == this.Parent.WirtschaftsjahrID.Value).Select(d => d.KontenrahmenID).SingleOrDefault();

                     // Standard-chart ranges that contain the number. For example, a range
                     // KontoVon 8000 to KontoBis 8999 contains 8400.
                     var kr = dc.StandardkontenrahmenKonten.Where(k => k.KontoVon <= CurrentKonto && k.KontoBis >= CurrentKonto && k.KontorahmenID == KoRaID);

                     var Res = kr.Select(k => new
                                         {
                                            k.Beschriftung,
                                            k.Kontenzweck,
                                            k.HFTyp,
                                            k.FE,
                                            k.Funktion,
                                            k.Zusatzfunktion
                                         }).FirstOrDefault();

                     // A number outside every standard range is rejected after a warning, and the
                     // user gets no choice.
                     if (Res == null)
                     {
                        Msg.Show("Ungültiges Konto", "Konto ist ungültig", "Das von ihnen gewählte Konto ist im Standardkontorahmen nicht aufgeführt und somit ungültig.", MsgButtons.OK, MsgIcons.Warning, MsgResult.Cancel, null);
                        return null;
                     }

                     // A number that is in the standard chart but not configured is kept only if
                     // the user answers Yes. The dialog defaults to No.
                     if (Msg.Show("Position bearbeiten", "Konto nicht vorhanden", "Das gewählte Konto ist nicht unter den konfigurierten Konten zu finden. Soll das Konto dennoch beibehalten werden?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, null) ==
                         MsgResult.Yes)
                     {
                        return CurrentKonto;
                     }
                  }

                  return null;
               }

               return CurrentKonto;
            }

            return CurrentKonto;
         }

         return null;
      }

      /// <summary>
      /// Also raises KostenstelleInputValue so that the bound text refreshes.
      /// </summary>
      public String Kostenstelle
      {
         get { return _Kostenstelle; }
         set
         {
            _Kostenstelle = value;
            this.Changed(nameof(Kostenstelle));
            this.Changed(nameof(KostenstelleInputValue));
         }
      }

      /// <summary>
      /// Like KontoInputValue: the XML-ignored text is rebuilt from Kostenstelle when blank, and
      /// the setter replaces it with the validated value, which is null after rejection.
      /// </summary>
      [XmlIgnore]
      public String KostenstelleInputValue
      {
         get
         {
            if (String.IsNullOrWhiteSpace(_KostenstelleInputValue) && !String.IsNullOrWhiteSpace(this.Kostenstelle))
            {
               _KostenstelleInputValue = this.Kostenstelle;
            }

            return _KostenstelleInputValue;
         }
         set
         {
            _KostenstelleInputValue = value;
            if (!String.IsNullOrEmpty(_KostenstelleInputValue))
            {
               this.Kostenstelle       = this.ValidateKostenstelle(_KostenstelleInputValue);
               _KostenstelleInputValue = this.Kostenstelle;
            }
            else
            {
               this.Kostenstelle = null;
            }

            this.Changed(nameof(KostenstelleInputValue));
         }
      }

      /// <summary>
      /// Without a fiscal year the input is returned unchanged. Otherwise an unknown KostNr among
      /// the year's non-deleted cost centres is kept only after a Yes in the dialog, and is null
      /// otherwise.
      /// </summary>
      private String ValidateKostenstelle(String Kost)
      {
         if (this.Parent.WirtschaftsjahrID.HasValue)
         {
            var CurrentKostNr = Kost;
            using (var dc = ConnectionManager.NewDataContext(nameof(ValidateKostenstelle)))
            {
               var c = dc.Kostenstellen.Where(k => k.WirtschaftsjahrID == this.Parent.WirtschaftsjahrID && CurrentKostNr == k.KostNr && k.TechDaten.Geloescht == false).Any();
               if (!c)
               {
                  if (Msg.Show("Position bearbeiten", "Kostenstelle nicht vorhanden", "Die gewählte Kostenstelle ist nicht unter den konfigurierten Kostenstellen zu finden. Soll die Kostenstelle dennoch beibehalten werden?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, null) == MsgResult.Yes)
                  {
                     return CurrentKostNr;
                  }

                  return null;
               }

               return CurrentKostNr;
            }
         }

         return Kost;
      }

      /// <summary>
      /// Setting a product looks it up as valid today and copies its cost centre, revenue account,
      /// posting key and tax type wherever the product defines them. Fields the product leaves
      /// empty keep their current values, and setting null changes nothing else.
      /// </summary>
      public Int32? ProduktID
      {
         get { return _ProduktID; }
         set
         {
            _ProduktID = value;
            if (_ProduktID.HasValue)
            {
               var Stichtag = DateTime.Now.Date;

               var Product = Managers.Produkte.ProdukteManager.GetValidProduct(_ProduktID, Stichtag);

               if (Product != null)
               {
                  if (!String.IsNullOrWhiteSpace(Product.Kostenstelle))
                  {
                     // Clearing the cached text lets KostenstelleInputValue rebuild from the
                     // product's value. Assigning Kostenstelle directly skips ValidateKostenstelle
                     // and its dialog, and Konto below is handled the same way.
                     _KostenstelleInputValue = null;
                     this.Kostenstelle       = Product.Kostenstelle;
                  }

                  if (Product.Erlöskonto.HasValue)
                  {
                     _KontoInputValue = null;
                     this.Konto       = Product.Erlöskonto;
                  }

                  if (Product.Buchungsschlüssel.HasValue)
                  {
                     this.Buchungsschlüssel = Product.Buchungsschlüssel;
                  }

                  if (Product.SteuerartID.HasValue)
                  {
                     this.SteuerartID = Product.SteuerartID;
                  }
               }
            }

            this.Changed(nameof(ProduktID));
         }
      }

      public Int32? Buchungsschlüssel
      {
         get { return _Buchungsschlüssel; }
         set
         {
            _Buchungsschlüssel = value;
            this.Changed(nameof(Buchungsschlüssel));
         }
      }

      public Int32? SteuerartID
      {
         get { return _SteuerartID; }
         set
         {
            _SteuerartID = value;
            this.Changed(nameof(SteuerartID));
         }
      }

      /// <summary>
      /// A set SteuerartID alone counts as data. Otherwise the profile is empty only when product,
      /// Bezeichnung, Bemerkungen, Konto and Kostenstelle are all blank, Rabatt is not above 0 and
      /// no price entry has data. Einheit, Buchungsschlüssel and the filters are not considered.
      /// </summary>
      public Boolean HasData
      {
         get
         {
            if (!this.SteuerartID.HasValue)
            {
               if (!this.ProduktID.HasValue && String.IsNullOrWhiteSpace(this.Bezeichnung)       && String.IsNullOrWhiteSpace(this.Bemerkungen) && this.Rabatt <= 0 &&
                   !this.Konto.HasValue     && String.IsNullOrWhiteSpace(this.Kostenstelle) && !this.Preise.Any(x => x.HasData()))
               {
                  return false;
               }
            }

            return true;
         }
      }

      /// <summary>
      /// True when none of the checked filters restricts anything: both patterns, Abo, the period
      /// bounds and Status. FullZeitraum is not checked.
      /// </summary>
      public Boolean CheckIfLast()
      {
         // A pattern counts as unrestricted when it is blank, or when it is not anchored with both
         // ^ and $ and still matches the empty string. For example, ".*" passes, while "^.*$" and
         // "Raum" count as restrictions.
         if (String.IsNullOrWhiteSpace(this.BezeichnungRegEx) || ((this.BezeichnungRegEx.StartsWith("^") && this.BezeichnungRegEx.EndsWith("$")) == false && new Regex(this.BezeichnungRegEx).IsMatch("")))
         {
            if (String.IsNullOrWhiteSpace(this.BemerkungenRegEx) ||
                ((this.BemerkungenRegEx.StartsWith("^") && this.BemerkungenRegEx.EndsWith("$")) == false && new Regex(this.BemerkungenRegEx).IsMatch("")))
            {
               if (this.Abo == null)
               {
                  if (this.ZeitraumFilter.Von == null)
                  {
                     if (this.ZeitraumFilter.Bis == null)
                     {
                        if (this.Status == null || this.Status.Any() == false || this.Status.Count == MaxStatusCount)
                        {
                           return true;
                        }
                     }
                  }
               }
            }
         }

         return false;
      }

      /// <summary>
      /// Keeps one blank entry at the end of Preise. When the last entry gains a PreisArt, a new
      /// blank entry is appended. When the second-to-last entry loses its PreisArt and the last
      /// entry holds no data, that trailing entry is removed.
      /// </summary>
      internal void CheckLast(BillingProfilPreisViewModel Preis)
      {
         if (Preis.PreisArt.HasValue)
         {
            if (this.Preise.Last() == Preis)
            {
               this.Preise.Add(new BillingProfilPreisViewModel(this));
               this.Preise.Last().PositionChanged();
               Preis.PositionChanged();
               // Example: [A, B] and B gains a PreisArt, giving [A, B, C]. The new C, then B, then
               // A at index Count - 3 each get PositionChanged.
               if (this.Preise.Count > 2)
               {
                  this.Preise[this.Preise.Count - 3].PositionChanged();
               }
            }
         }
         else
         {
            // Example: [A, B, C] with C empty and B losing its PreisArt gives [A, B]. B and then A
            // at index Count - 2 refresh.
            if (this.Preise.Last() != Preis && this.Preise.Last().HasData() == false && this.Preise[this.Preise.Count - 2] == Preis)
            {
               this.Preise.Remove(this.Preise.Last());
               Preis.PositionChanged();
               if (this.Preise.Count > 1)
               {
                  this.Preise[this.Preise.Count - 2].PositionChanged();
               }
            }
         }
      }

      /// <summary>
      /// The filters are checked in order: recurrence, period, Bemerkungen pattern, Bezeichnung
      /// pattern. The first that fails returns false, and a filter left unset lets the booking
      /// through.
      /// </summary>
      internal Boolean Match(RessourcenZuweisung buchung)
      {
         if (this.Abo != null)
         {
            // With Abo = true, only bookings with a non-blank WiederholungsInfo pass. With false,
            // only bookings without one pass.
            if (this.Abo != (!String.IsNullOrWhiteSpace(buchung.WiederholungsInfo)))
            {
               return false;
            }
         }

         if (this.FullZeitraum)
         {
            // Containment test. Bis is widened to the next midnight, so with Bis = 31.01 a booking
            // that ends at 01.02 00:00 still fits. Von is compared by its date only.
            if ((this.ZeitraumFilter.Von != null && this.ZeitraumFilter.Von.Value.Date > buchung.ZeitraumReal.Von)
            || (this.ZeitraumFilter.Bis != null && this.ZeitraumFilter.Bis.Value.Date.AddDays(1d) < buchung.ZeitraumReal.Bis))
            {
               return false;
            }
         }
         else
         {
            // Overlap test with the same widened Bis. A booking that ends exactly at Von's
            // midnight, or starts exactly at the widened Bis, does not overlap.
            if ((this.ZeitraumFilter.Von != null && this.ZeitraumFilter.Von.Value.Date >= buchung.ZeitraumReal.Bis)
            || (this.ZeitraumFilter.Bis != null && this.ZeitraumFilter.Bis.Value.Date.AddDays(1d) <= buchung.ZeitraumReal.Von))
            {
               return false;
            }
         }

         if (!String.IsNullOrWhiteSpace(this.BemerkungenRegEx))
         {
            if (this.BemerkungensRegEx == null)
            {
               this.BemerkungensRegEx = new Regex(this.BemerkungenRegEx);
            }

            // A null Bemerkungen is matched as an empty string, so a pattern that accepts "" also
            // accepts a missing text.
            if (!this.BemerkungensRegEx.IsMatch(buchung.Bemerkungen ?? ""))
            {
               return false;
            }
         }

         if (!String.IsNullOrWhiteSpace(this.BezeichnungRegEx))
         {
            if (this.BezeichnungsRegEx == null)
            {
               this.BezeichnungsRegEx = new Regex(this.BezeichnungRegEx);
            }

            // The Bezeichnung pattern is tested last, so its result decides the match.
            return this.BezeichnungsRegEx.IsMatch(buchung.Bezeichnung ?? "");
         }

         return true;
      }

      /// <summary>
      /// Builds one invoice line for a booking that passed Match. It fills a token dictionary and
      /// prices the booking period through Preise. It then resolves the three templates with the
      /// Tokenizer, adds account fallbacks from App.ClientDbSettings, and returns a single item
      /// whose unit price equals the total.
      /// </summary>
      internal Rechnungspositionen CreatePosten(RessourcenZuweisung buchung, Tokenizer platzhalter, Rechnungen Rechnung)
      {
         // The keys ignore case, so the templates may write the token names in any case.
         var Variables = new Dictionary<String, TokenBase>(StringComparer.CurrentCultureIgnoreCase)
                         {
                            {"Posten", new TextToken(this.Header)},
                            {"Leistungszeitraum", new ZeitraumToken(Rechnung.Leistungszeitraum, "d")}
                         };
         if (!String.IsNullOrWhiteSpace(this.BezeichnungRegEx) && !String.IsNullOrEmpty(buchung.Bezeichnung))
         {
            if (this.BezeichnungsRegEx == null)
            {
               this.BezeichnungsRegEx = new Regex(this.BezeichnungRegEx);
            }

            var Match = this.BezeichnungsRegEx.Match(buchung.Bezeichnung);
            // Exposes each capture group by name and by number. For example, the pattern
            // "(?<nr>\d+)" on "Raum 12" gives Bezeichnung.0, Bezeichnung.nr and Bezeichnung.1 all
            // as "12". Groups that did not match give empty text, and AddIfNotExist keeps the
            // first value for a key.
            foreach (var GroupName in BezeichnungsRegEx.GetGroupNames())
            {
               Variables.AddIfNotExist($"Bezeichnung.{GroupName}", () => new TextToken(Match.Groups[GroupName].Success && Match.Groups[GroupName] != null ? Match.Groups[GroupName].Value : ""));
            }

            foreach (var GroupNr in BezeichnungsRegEx.GetGroupNumbers())
            {
               Variables.AddIfNotExist($"Bezeichnung.{GroupNr}", () => new TextToken(Match.Groups[GroupNr].Success ? Match.Groups[GroupNr].Value : ""));
            }

            Variables.Add("Bezeichnung", new TextToken(buchung.Bezeichnung));
         }
         else
         {
            Variables.Add("Bezeichnung", new TextToken(buchung.Bezeichnung));
         }

         if (!String.IsNullOrWhiteSpace(this.BemerkungenRegEx) && !String.IsNullOrEmpty(buchung.Bemerkungen))
         {
            if (this.BemerkungensRegEx == null)
            {
               this.BemerkungensRegEx = new Regex(this.BemerkungenRegEx);
            }

            var Match = this.BemerkungensRegEx.Match(buchung.Bemerkungen);

            foreach (var GroupName in BemerkungensRegEx.GetGroupNames().OrderByDescending(x => x.Length).ToArray())
            {
               Variables.AddIfNotExist($"Bemerkungen.{GroupName}", () => new TextToken(Match.Groups[GroupName].Success && Match.Groups[GroupName] != null ? Match.Groups[GroupName].Value : ""));
            }

            // Numeric group names already added by the name loop are kept, so this loop only fills
            // numbers that are still missing.
            foreach (var GroupNr in BemerkungensRegEx.GetGroupNumbers().OrderByDescending(x => x).ToArray())
            {
               Variables.AddIfNotExist($"Bemerkungen.{GroupNr}", new TextToken(Match.Groups[GroupNr].Success ? Match.Groups[GroupNr].Value : ""));
            }

            Variables.Add("Bemerkungen", new TextToken(buchung.Bemerkungen));
         }
         else
         {
            Variables.Add("Bemerkungen", new TextToken(buchung.Bemerkungen));
         }

         Variables.Add("Buchungszeitraum", new ZeitraumToken(buchung.ZeitraumReal, "d"));
         Variables.Add("Abo.JaNein", new BoolToken(!String.IsNullOrWhiteSpace(buchung.WiederholungsInfo)));
         Variables.Add("Abo.Lang", new TextToken(String.IsNullOrWhiteSpace(buchung.WiederholungsInfo) ? "Einzelbuchung" : "Abo-Buchung"));
         Variables.Add("Abo", new TextToken(String.IsNullOrWhiteSpace(buchung.WiederholungsInfo) ? "" : "Abo"));
         Variables.Add("Status", new EnumToken<RessourcenZuweisungStatus>(buchung.Status));

         // z starts as the booking's real period and is handed by ref to each price entry in
         // order. The loop stops once z is empty, and d accumulates the amounts the entries
         // return.
         var PList = new List<BillingProfilPreisViewModel.CalcType>();
         IEnumerable<ZeitraumType> z = new[] {buchung.ZeitraumReal};
         var d = 0m;
         foreach (var p in this.Preise)
         {
            d += p.TryCalcPreis(ref z, PList);
            if (z.Any() == false)
            {
               break;
            }
         }

         // Groups the calculated units by price and unit and sums the quantities per group,
         // writing one line each. For example, (2, h, 10) and (3, h, 10) become "5 h à 10,00 €"
         // when formatted as currency in the current culture.
         Variables.Add("Berechnungsgrundlage",
                       new TextToken(PList.GroupBy(p => new
                                                        {
                                                           Preis   = p.Preis,
                                                           Einheit = p.Einheit
                                                        }, p => p.Anzahl).Select(Group => new
                                                                                          {
                                                                                             Anzahl  = Group.Sum(),
                                                                                             Einheit = Group.Key.Einheit,
                                                                                             Preis   = Group.Key.Preis
                                                                                          }).Aggregate(new StringBuilder(), (sb, s) =>
                                                                                                                            {
                                                                                                                               sb.AppendFormat("{0} {1} à {2:c}" + Environment.NewLine,
                                                                                                                                               s.Anzahl, s.Einheit, s.Preis);
                                                                                                                               return sb;
                                                                                                                            }, sb => sb.ToString()).Trim()));
         Variables.Add("Preis", new ZahlToken<Decimal>(d));

         String tBezeichnung = null;
         String tBemerkung   = null;
         String tEinheit     = null;
         // The three templates are registered with callbacks that store the resolved texts into
         // the locals.
         platzhalter.BeginCollection();
         platzhalter.Collect(this.Bezeichnung, Result => tBezeichnung = Result);
         platzhalter.Collect(this.Bemerkungen, Result => tBemerkung   = Result);
         platzhalter.Collect(this.Einheit,     Result => tEinheit     = Result);
         // Runs the async resolution on the thread pool and blocks until it completes, so the
         // three strings are filled before the invoice line is built.
         Task.Run(async () => await platzhalter.ExecuteCollection(Variables)).Wait();

         var P = new Rechnungspositionen
                 {
                    Art          = 0,
                    Bezeichnung  = tBezeichnung.Trim(),
                    Positionstext = tBemerkung.Trim(),
                    Kostenstelle = this.Kostenstelle ?? (!App.ClientDbSettings.CashRechnungKontoZwang ? App.ClientDbSettings.CashRechnungKostStandard : null),
                    Konto        = this.Konto ?? (App.ClientDbSettings.CashRechnungKontoZwang ? default(Int32?) : App.ClientDbSettings.CashRechnungSammelkontoDebitoren),
                    Buchungsschlüssel = this.Buchungsschlüssel,
                    ProduktID         = this.ProduktID,
                    Rabatt            = Rabatt,
                    Preis             = d,
                    SteuerartID       = SteuerartID,
                    Anzahl            = 1,
                    Einheit           = tEinheit.Trim(),
                    Einzelpreis       = d,
                    MwSt              = this.SteuerartID != null ? this.Parent.Steuerarten.Where(x => x.ID == this.SteuerartID.Value).Select(x => x.Satz).FirstOrDefault() : default(Double?)
                 };
         return P;
      }

      /// <summary>
      /// The period filter's start date, otherwise its end date, otherwise null.
      /// </summary>
      public DateTime? PredefinedReferenceDate => this.ZeitraumFilter?.Von ?? this.ZeitraumFilter?.Bis;

      protected override bool ChangeTrackingEnabled => false;
   }
}
