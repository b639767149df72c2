namespace Priletra.life.Documents
{
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Priletra.life.Infrastructure.BusinessLayer;
    using Priletra.life.Infrastructure.DataBinding;
    using Priletra.life.Infrastructure.Sql;
    using Priletra.life.Types;
    using Priletra.Navigator;
    using Ql.Adapter.MvvmSupport;
    using Raldero.Components.Calc;
    using Raldero.Components.Entities;
    using Raldero.Components.LicenseHandling;
    using Raldero.Components.Petrinet;
    using Raldero.Components.Threading;
    using Raldero.Components.UI;
    using Raldero.Components.Utilities;
    using Raldero.Tokens;
    using Raldero.Tokens.TokenModel;
    using Raldero.Types.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using String = System.String;
    using objType = System.Object;

    
    /// <summary>
    /// Token-Argument bestehend aus den bekannten Zuordnungsmöglichkeiten zum Datenkontext (WHERE id=@ID)
    /// </summary>
    public class TokenArgumentTnvEntryViewModel : TokenArgumentEntryBaseViewModel
    {
        public ZeitraumType Zeitraum { get; set; }

        public Raldero.Types.Enums.Teilnahmestatus Status { get; set; }
        public int PersonID { get; set; }
        public int? AuftragId { get; set; }

        public DateTime? Birthday { get; set; }
    }

    /// <summary>
    /// Information über die Argumente die vom Aufrufer eines Token verwendet werden if nötig.
    /// </summary>
    public class TokenArgumentViewModel : ViewModelBase
    {
        internal string _Label;
        internal Object _Value;
        /// <summary>
        /// Anzuzeigender Name vor dem Eingabefeld
        /// </summary>
        public string Label
        {
            get
            {
                // The colon is added only on read, so _Label holds the bare text and setting Label
                // again does not double it.
                return _Label + ":";
            }
            set
            {
                _Label = value;
                Changed("Label");
            }
        }
        /// <summary>
        /// Wert des Feldes
        /// </summary>
        public Object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // The notification name is lower case "value" and does not match the property name
                // Value.
                Changed("value");
            }
        }

        /// <summary>
        /// Name des Felds auf der View oder anderem Objekt.
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// Definition des Dialogs zur Eingabe des Datenwertes. (Kann mehrere sein bei Ranges)
        /// </summary>
        public EingabeToken[] InputToken { get; set; }

        /// <summary>
        /// Angeben um welchen Typ es sich bei der Eingabe handelt.
        /// </summary>
        public EingabeTokenTyp InputTokenDatenTyp { get { return InputToken.First().DatenTyp; } }

        /// <summary>
        /// Angabe wenn DatenTyp = Liste, Items für ComboBox.
        /// </summary>
        public String[] InputTokenComboItems { get { return InputToken.First().ComboItems; } }

        private TokenArgumentEntryBaseViewModel _SelectedItem;
        /// <summary>
        /// Zugeordnetes Item
        /// </summary>
        public TokenArgumentEntryBaseViewModel SelectedItem 
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                // Each new selection restarts every registered load controller with the new ID,
                // and this happens before the change notification is raised.
                StartLoadControllers();
                Changed("SelectedItem");
            }
        }

        private IEnumerable<TokenArgumentEntryBaseViewModel> _ArgumentEntries;
        /// <summary>
        /// Liste der Daten die zur Auswahl bestehen und passend von dieser View
        /// nach ReferenceType (DataContext, Person, etc) ausgelesen wurden.
        /// </summary>
        public IEnumerable<TokenArgumentEntryBaseViewModel> ArgumentEntries 
        { 
            get { return _ArgumentEntries; }
            set
            {
                _ArgumentEntries = value;
                Changed("ArgumentEntries");
            }
        }

        /// <summary>
        /// Typ der Referenz (DataContext.ID, Person, Adresse...)
        /// </summary>
        public ReferenceType ReferenceType { get; set; }

        public ContextId InputTokenContextId { get; set; }

        internal List<TokenArgumentLoadController> LoadControllers;

        /// <summary>
        /// Loadcontroller are used to load other data if the selecteditem changes
        /// </summary>
        /// <param name="Controller"></param>
        /// <param name="StartFirstLoad">starts load because items are defaults of the first </param>
        internal void AddLoadController(TokenArgumentLoadController Controller,bool StartFirstLoad= false)
        {
            if (LoadControllers == null)
                LoadControllers = new List<TokenArgumentLoadController>();
            
            LoadControllers.Add(Controller);

            // StartFirstLoad lets a controller fill its target straight away from an item that is
            // already selected; without a selection nothing is loaded.
            if (StartFirstLoad)
                StartController(Controller);
        }

        private void StartLoadControllers()
        {
            if (LoadControllers != null)
            {
                foreach (var loader in LoadControllers)
                {
                    StartController(loader);
                } 
            }
        }

        private void StartController(TokenArgumentLoadController Controller)
        {
            // With no selection the controller is not started, so its target keeps its previous
            // entries.
            if (SelectedItem != null)
                Controller.StartLoad(SelectedItem.ID);
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Hilfklasse führt eine asynchrone Abfrages einer dynamisch auzflösenden Query aus.
    /// das Ergebnis wird dazu benutzt die angegebene Referenz mit den Daten zu belegen.
    /// </summary>
    public class TokenArgumentLoadController
    {
        public IQueryable LoadQuery; 
        public TokenArgumentViewModel TargetReference;

        internal void StartLoad(long ID, IEnumerable<TokenArgumentPraktikaEntryViewModel> Entries = null)
        {
            if (Entries == null)
                MainModule.ActivateSplashScreen("Zusatzdaten werden abgerufen...", true, true, SplashScreenPosition.CenterMainWindow);

            // The state array is built as { ID, TargetReference, Entries }, so index 0 is the
            // selected ID, 1 the target argument and 2 the preloaded entries, which may be null.
            ThreadHelper.BeginAsyncThenDispatcher(Arg =>
            {
                var ArgID = Convert.ToInt64(((System.Array) Arg).GetValue(0));
                var tg = ((System.Array) Arg).GetValue(1) as TokenArgumentViewModel;
                var a2 = ((System.Array) Arg).Length > 2 ? ((System.Array) Arg).GetValue(2) : null;//Entries

                IEnumerable<TokenArgumentEntryBaseViewModel> Liste = null;
                // When entries are passed in, they are used as given and no query runs; only the
                // DataContext_TnvUndPraktika reference type takes them, any other type leaves
                // Liste null.
                if (a2 != null)
                {
                    #region 2020-09
                    if (tg.ReferenceType == ReferenceType.DataContext_TnvUndPraktika)
                    {
                        Liste = (IEnumerable<TokenArgumentEntryBaseViewModel>) a2;
                    }
                    #endregion
                }
                else
                {
                    #region 2019-11
                    if (tg.ReferenceType == ReferenceType.DataContext_TnvUndPraktika)
                    {
                        // The query runs in the background delegate and ToArray forces it there,
                        // so the dispatcher callback only receives finished objects and never
                        // touches the database.
                        Liste = LoadQuery.OfType<Praktika>().Where(x => x.TeilnahmeverlaufID == ArgID).Select(x =>
                            new TokenArgumentPraktikaEntryViewModel
                            {
                                Bezeichnung = x.Bezeichnung,
                                ID = x.ID,
                                Zeitraum = x.Zeitraum,
                                TnvID = x.TeilnahmeverlaufID,
                            }).ToArray();
                    }

                    #endregion
                }
                return Liste;
            }, Result =>
            {
                // A null result, for example when the reference type is not
                // DataContext_TnvUndPraktika, leaves ArgumentEntries and SelectedItem unchanged.
                if (Result != null && Result is IEnumerable<TokenArgumentEntryBaseViewModel>)
                {
                    var Liste = (IEnumerable<TokenArgumentEntryBaseViewModel>) Result;
                    TargetReference.ArgumentEntries = Liste;

                    TokenArgumentPraktikaEntryViewModel x = null;
                    // The first choice is the entry running today, preferring the one whose Bis is
                    // latest. Entries with Bis null count as open-ended, and OrderByDescending
                    // places null last, so a dated entry that is running now wins over an open
                    // one.
                    x =
                    Liste.OfType<TokenArgumentPraktikaEntryViewModel>()
                        .Where(p => p.Zeitraum.Von <= DateTime.Now && (p.Zeitraum.Bis == null || p.Zeitraum.Bis >= DateTime.Now))
                        .OrderByDescending(p => p.Zeitraum.Bis).FirstOrDefault();
                    if (x == null)
                    {
                        // Without a current entry, the earliest one with a start date that has not
                        // yet ended is taken, typically the next upcoming one.
                        x = Liste.OfType<TokenArgumentPraktikaEntryViewModel>()
                        .Where(p => p.Zeitraum.Von != null && (p.Zeitraum.Bis == null || p.Zeitraum.Bis >= DateTime.Now))
                        .OrderBy(p => p.Zeitraum.Von).ThenByDescending(p => p.Zeitraum.Bis).FirstOrDefault();
                    }
                    if (x == null)
                    {
                        // If no entry fits either rule, the last one in the list is selected; on
                        // an empty list this is null.
                        TargetReference.SelectedItem = Liste.LastOrDefault();
                    }
                    else
                    {
                        // Setting SelectedItem starts the target's own load controllers, so the
                        // selection can cascade into further dependent lists.
                        TargetReference.SelectedItem = x;
                    }
                }

                #region 2019-11 Defaultfunktion

                // The splash screen was only shown when no entries were passed in, so it is only
                // closed in that same case to keep the two calls paired.
                if (Entries == null)
                {
                    MainModule.DeactivateSplashScreen();
                }
                #endregion
            }, new object[] { ID, TargetReference, Entries });
        }
    }



    /// <summary>
    /// Viewmodel collection enthält alle argumente (TokenArgumentViewModel)
    /// </summary>
    public class TokenArgumentReferenceViewModel
    {
        /// <summary>
        /// Erzeugt TokenArgumentReferenceViewModel
        /// </summary>
        /// <param name="Ref">TokenReferenceModel</param>
        /// <param name="Arguments">Arguments (dialog control values)</param>
        public TokenArgumentReferenceViewModel(TokenReferenceModel Ref, IEnumerable<TokenArgumentViewModel> Arguments)
        {
            Reference = Ref;
            this.Arguments = Arguments;
        }

        /// <summary>
        /// Referenztoken 
        /// </summary>
        public TokenReferenceModel Reference { get; set; }

        /// <summary>
        /// Argumente die im Dialog angegeben wurden
        /// </summary>
        public IEnumerable<TokenArgumentViewModel> Arguments { get; set; }


        /// <summary>
        /// Wendet die Einstellungen aus dem aktuellen ViewModel auf Argumentliste (TokenArgumentReferenceViewModel (werden übergeben.)!!
        /// => beinhaltet dynamisch aufgelöste Eingaben zu einem Argument (alle Controls)
        /// </summary>
        /// <remarks>
        /// verwendet der Aufrufer auch, um daraus den neuen Kontext zu ermitteln.
        /// </remarks>
        public void Apply()
        {
            // Each argument writes into the shared Reference according to its reference type;
            // types not listed, and DataContext_Tätigkeit, change nothing.
            foreach (var a in Arguments)
            {
                switch (a.ReferenceType)
                {
                    case ReferenceType.DataContext_NoReferenceIndexNr:
                        #region
                        if (a.InputToken != null && a.InputToken.Any())
                        {
                            // The context ID is taken from the reference before the argument is
                            // queued in TokenManager.EingabeListe, so the queued input knows which
                            // reference it belongs to.
                            a.InputTokenContextId = new ContextId(Reference.TokenReferenceType, Reference.ID);
                            TokenManager.EingabeListe.Add(a);
                        }
                        #endregion
                        break;
                    case ReferenceType.DataContext_Tnv:
                        {
                            #region
                            var ass = a.SelectedItem as TokenArgumentTnvEntryViewModel;
                            if (ass != null)
                            {
                                // The chosen item's name is appended to Reference.Name in
                                // parentheses, so calling Apply again appends it a second time.
                                Reference.TnvID = (int?) ass.ID;
                                Reference.TnvAuftragId = ass.AuftragId;
                                Reference.Name= Reference.Name+ " ("+ass.Bezeichnung+")";
                                Reference.TnBirthday = ass.Birthday;
                            }
                            #endregion
                        }
                        break;
                    case ReferenceType.Person_AdresseRelation:
                        #region
                        // With no selection, the address, placement and resource-assignment IDs
                        // are set to null rather than left as they were.
                        Reference.AddressID = (int?)a.SelectedItem?.ID;
                        #endregion
                        break;
                    case ReferenceType.DataContext_TnvUndPraktika: // Teilnehmerpraktika
                        #region
                        Reference.TätigkeitID = a.SelectedItem?.ID;
                        #endregion
                        break;
                    case ReferenceType.DataContext_Ressourcenzuweisung:
                        #region
                        Reference.RessourcenzuweisungID = (int?)a.SelectedItem?.ID;
                        #endregion
                        break;
                    case ReferenceType.DataContext_Tätigkeit:
                        #region
                        #endregion
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Token-Argument bestehend aus den bekannten Zuordnungsmöglichkeiten zum Datenkontext (WHERE id=@ID)
    /// </summary>
    public class TokenArgumentAdressEntryViewModel : TokenArgumentEntryBaseViewModel
    {
        public AdressenType Anschrift
        {
            get
            {
                // This throws if Address has not been set.
                return Address.Anschrift;
            }
        }

        public AdressenBase Address { get; set; }

        public int PersonID { get; set; }
    }

    /// <summary>
    /// Speicherformat eines Dokuments mit Anzeigename.
    /// </summary>
    public struct DocumentSaveFormat
    {
        /// <summary>
        /// Erzeugt ein Speicherformat.
        /// </summary>
        /// <param name="Format">Format</param>
        /// <param name="Name">Anzeigename</param>
        public DocumentSaveFormat(Object Format, string Name)
        {
            this.Format = Format;
            this.Name = Name;
        }

        /// <summary>
        /// Anzeigename des Formats
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Format
        /// </summary>
        public object Format { get; set; }
    }

    public class TokenArgumentResourceEntryViewModel : TokenArgumentEntryBaseViewModel
    {
        public ZeitraumType Zeitraum { get; set; }
        public int ResourceID { get; set; }
        public ResourceAssignmentSourceType QuelleArt { get; set; }
        public int QuelleID { get; set; }
    }

    /// <summary>
    /// Token-Argument bestehend aus den bekannten Zuordnungsmöglichkeiten zum Datenkontext (WHERE id=@ID)
    /// </summary>
    public class TokenArgumentPraktikaEntryViewModel : TokenArgumentEntryBaseViewModel
    {
        public ZeitraumType Zeitraum { get; set; }
        public int TnvID { get; set; }
    }

    /// <summary>
    /// Token-Argument bestehend aus den bekannten Zuordnungsmöglichkeiten zum Datenkontext (WHERE id=@ID)
    /// </summary>
    public abstract class TokenArgumentEntryBaseViewModel : ViewModelBase
    {
        public string Bezeichnung { get; set; }
        public Int64 ID { get; set; }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Benannte Sammlung von Token-Argumenten, abrufbar über den Feldnamen.
    /// </summary>
    public class FlatTokenArgumentViewModel
    {

        public Dictionary<string, TokenArgumentViewModel> RunTimeProperties { get; set; }  = new Dictionary<string, TokenArgumentViewModel>();

        public string Name { get; set; }

        public TokenArgumentViewModel this[string FieldName]
        {
            get
            {
                TokenArgumentViewModel f = null;
                // An unknown field name gives null instead of throwing; a null FieldName still
                // throws from the dictionary lookup.
                if (RunTimeProperties.TryGetValue(FieldName, out f))
                    return f;
                return null;
            }
        }
    }
}
