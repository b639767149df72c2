/*
 * Edits one database record that belongs to a customer contract and keeps it in step with the
 * entity it was loaded from. ReadValues copies the entity's columns into observable properties,
 * and WriteValues copies back only the values that differ, then rebuilds the stored connection
 * string from server, name, credentials, timeout and pooling. The customer name, debtor number and
 * contract end date come either from the third constructor or from database queries. Setting
 * VertragVersion runs a contract lookup that fills an empty description, database name and user
 * name. UI commands pass a string argument, and each handler branches on that text.
 */
using Priletra.life.Components.Passwordview;
using DevExpress.Mvvm.Native;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Ql.Controls;
using Raldero.Reporting.Base.ViewModel;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using System;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public class DatabaseEntryViewModel: SingleDbDataItemViewModel<PriletraVerträgeDatenbanken>
    {

        public override bool SupportsTechDaten => true;
        /// <summary>
        /// Kept as a plain field instead of in the GetValue store, so ReadValues can load the
        /// version without going through the property setter and its contract query. It defaults to
        /// 1 for records that never had a version read.
        /// </summary>
        private int _VertragVersion = 1;

        /// <summary>
        /// Customer ID taken from the contract. It is set by the third constructor or by
        /// ReadAdditionalValues, and ReadAdditionalValues uses it to find the debtor reference
        /// number.
        /// </summary>
        internal int KontaktID;

        public DatabaseEntryViewModel()
        {
            PriletraStartCommand = new RelayCommand(PriletraStartCommandExecuted, PriletraStartCommandCanExecute);
            CopyCommand = new RelayCommand(CopyCommandExecuted, CopyCommandCanExecute);
            GeneratePassCommand = new RelayCommand(GeneratePassCommandExecuted, GeneratePassCommandCanExecute);
            UnlockDbNameCommand = new RelayCommand(UnlockDbNameCommandExecuted, UnlockDbNameCommandCanExecute);
            CreateCommand = new RelayCommand(CreateCommandExecuted, CreateCommandCanExecute);
            // The database name starts locked; UnlockDbNameCommand flips this flag on each
            // execution.
            DbNameIsReadyOnly = true;
        }

        /// <summary>
        /// OriginalItem is kept as the reference entity, then its values are copied in. A null Item
        /// leaves every property at its default because ReadValues returns early.
        /// </summary>
        public DatabaseEntryViewModel(PriletraVerträgeDatenbanken Item) : this()
        {
            OriginalItem = Item;
            ReadValues(Item);
        }

        /// <summary>
        /// The caller supplies the customer data here, so no contract query is needed. Vertrag is
        /// dereferenced directly and must not be null.
        /// </summary>
        public DatabaseEntryViewModel(PriletraVerträgeDatenbanken Item, Verträge Vertrag, string KundeAnzeigename, string KundenNr) : this(Item)
        {
            KontaktID = Vertrag.KundeID;
            Kunde = KundeAnzeigename;
            KdNr = KundenNr;
            VertragGültigBis = Vertrag.Vertragszeitraum.Bis;
        }

        #region "RelayCommands"
        public RelayCommand PriletraStartCommand { get; private set; } 


        /// <summary>
        /// The argument's prefix picks the process mode: "RELEASE…" starts without the debug flag
        /// and "DEBUG…" starts with it. Any other text does nothing, and a null argument throws on
        /// ToString.
        /// </summary>
        private void PriletraStartCommandExecuted(object Arg)
        {
            if (Arg.ToString().StartsWith("RELEASE"))
            {
                DatabaseManager.Instance().StartQlProcess(false, ID);
            }
            else if (Arg.ToString().StartsWith("DEBUG"))
            {
                DatabaseManager.Instance().StartQlProcess(true, ID);
            }
        }

        private bool PriletraStartCommandCanExecute(object Arg)
        {
            return true;
        }

        public RelayCommand CopyCommand { get; private set; }

        /// <summary>
        /// The argument names which credential to copy. An unrecognised argument leaves the empty
        /// string, so the clipboard is set to empty text.
        /// </summary>
        private void CopyCommandExecuted(object Arg)
        {
            string clipboardContent = string.Empty;
            switch (Arg.ToString())
            {
                case "ADMINUSER":
                    clipboardContent = AdminBenutzername;
                    break;
                case "ADMINPASS":
                    clipboardContent = AdminPasswort;
                    break;
                case "SUPPORTUSER":
                    clipboardContent = SupportBenutzername;
                    break;
                case "SUPPORTPASS":
                    clipboardContent = SupportPasswort;
                    break;
            }
            try
            {
                // Any exception SetText raises is shown in an error dialog with the exception
                // attached and is not rethrown.
                System.Windows.Clipboard.SetText(clipboardContent);
            }
            catch (Exception ex)
            {
                Msg.Show(Strings.TopError , "Fehler beim speichern in der Zwischenablage", "Der Fehler trat bei SetText des Clipboards auf. Versuchen Sie es erneut.", MsgButtons.Ok, MsgIcons.ErrorRed, MsgResult.Ok, ex);
            }
        }


        private bool CopyCommandCanExecute(object Arg)
        {
            return true;
        }

        public RelayCommand GeneratePassCommand { get; private set; }


        private bool GeneratePassCommandCanExecute(object Arg)
        {
            return true;
        }

        /// <summary>
        /// The argument selects which password is regenerated. Confirmation is asked only when that
        /// password already has a value. For example, an empty AdminPasswort sets ChangePass to
        /// true and skips the dialog. An unrecognised argument leaves ChangePass false, so the
        /// dialog still appears, but neither switch assigns anything.
        /// </summary>
        private async void GeneratePassCommandExecuted(object Arg)
        {
            string pass;

            bool ChangePass = false;
            switch (Arg.ToString())
            {
                case "NORMAL":
                    ChangePass = string.IsNullOrEmpty(Passwort);
                    break;
                case "ADMIN":
                    ChangePass = string.IsNullOrEmpty(AdminPasswort);
                    break;
                case "SUPPORT":
                    ChangePass = string.IsNullOrEmpty(SupportPasswort);
                    break;
            }
            // Short-circuit evaluation means the question dialog is only shown when the selected
            // password is non-empty.
            if (ChangePass || Msg.Show("Passwort generieren", "Passwort ändern", "Wollen Sie das Passwort wirklich ändern?", MsgButtons.YesNo, MsgIcons.QuestionBlue, MsgResult.Yes) == MsgResult.Yes)
            {
                switch (Arg.ToString())
                {
                    case "NORMAL":
                        // The normal login password uses all character strategies at length 20.
                        // The admin and support passwords below use the generator's defaults.
                        pass = await PasswordController.GenerateAsync(PasswordGenerationStrategies.All, 20);
                        Passwort = pass;
                        break;
                    case "ADMIN":
                        pass = await PasswordController.GenerateAsync();
                        AdminPasswort = pass;
                        break;
                    case "SUPPORT":
                        pass = await PasswordController.GenerateAsync();
                        SupportPasswort = pass;
                        break;
                }
            }
        }

        public RelayCommand UnlockDbNameCommand { get; private set; }
        public RelayCommand CreateCommand { get; private set; }

        private bool UnlockDbNameCommandCanExecute(object Arg)
        {
            return true;
        }

        private void UnlockDbNameCommandExecuted(object Arg)
        {
            DbNameIsReadyOnly = ! DbNameIsReadyOnly;
        }

        private bool CreateCommandCanExecute(object Arg)
        {
            return true;
        }

        /// <summary>
        /// Unlike the start command, these arguments must match exactly. Full creation is awaited
        /// before ClearBusy runs, so an exception from CreateDatabaseAsync skips ClearBusy. The
        /// standard-report check runs synchronously.
        /// </summary>
        private async void CreateCommandExecuted(object Arg)
        {
            if (Arg.ToString() == "FULLCREATEDB")
            {
                await DatabaseManager.Instance().CreateDatabaseAsync(this);
                ClearBusy();
            }
            else if (Arg.ToString() == "STDREPORTS")
            {
                DatabaseManager.Instance().CheckStdResportDefinitions(this);
            }
        }
        #endregion


        #region Implementation of Abstract Class
        /// <summary>
        /// The stored integer state is cast to the enum. The version goes into the backing field,
        /// which avoids OnVertragNrChanged and its database lookup during loading. Customer name,
        /// debtor number and contract end date are not read here.
        /// </summary>
        public override void ReadValues(PriletraVerträgeDatenbanken Item)
        {
            if (Item == null) return;
            Bezeichnung = Item.Bezeichnung;
            Status = Item.Status;
            IstQL5 = Item.IstQL5;
            IstQL6 = Item.IstQL6;
            Server = Item.Server;
            Bemerkungen = Item.Bemerkungen;
            Einrichtungszustand = (PriletraDbEinrichtungszustände) Item.Einrichtungszustand;
            Benutzername = Item.Benutzername;
            Passwort = Item.Passwort;
            AdminBenutzername = Item.AdminBenutzername;
            AdminPasswort = Item.AdminPasswort;
            SupportBenutzername = Item.SupportBenutzername;
            SupportPasswort = Item.SupportPasswort;
            SetProperty(() => VNr, Item.VertragsNr);
            _VertragVersion = Item.VertragVersion;
            DbName = Item.DbName;
            ID = Item.ID;
            Timeout = Item.Timeout;
            UseConnectionPooling = Item.UseConnectionPooling;
            TechDaten = Item.TechDaten;
        }

        /// <summary>
        /// Runs only for a non-zero contract number. The contract is matched on number and version
        /// with Single, which throws when no row or more than one row matches. KdNr becomes the
        /// first non-deleted debtor-type reference number of the customer, or null if none exists.
        /// </summary>
        public void ReadAdditionalValues(PriletraVerträgeDatenbanken Item)
        {
            if (VNr != 0)
            {
                using (var context = ConnectionManager.NewDataContext("ReadAdditionalValues"))
                {
                    var contract = context.Verträge.Include(x => x.Kunde).Single(d => d.VertragsNr == VNr && d.Version == VertragVersion);

                    KontaktID = contract.KundeID;
                    Kunde = contract.Kunde.Anzeigename;
                    KdNr = context.Referenznummern.Where(r => r.FirmaID == KontaktID && r.Art.EnumID == (int)RefNrArten.DebitorNr && r.TechDaten.Geloescht == false).Select(r => r.Wert).FirstOrDefault();
                    VertragGültigBis = contract.Vertragszeitraum.Bis;
                }
            }
        }

        /// <summary>
        /// Each column is assigned only when its value differs from the view model. The setup state
        /// is compared and stored as its integer value.
        /// </summary>
        public override void WriteValues(PriletraVerträgeDatenbanken Item)
        {
            if (!Equals(Item.ID, ID)) Item.ID = ID;
            if (!Equals(Item.Bezeichnung, Bezeichnung)) Item.Bezeichnung = Bezeichnung;
            if (!Equals(Item.Status, Status)) Item.Status = Status;
            if (!Equals(Item.IstQL5, IstQL5)) Item.IstQL5 = IstQL5;
            if (!Equals(Item.IstQL6, IstQL6)) Item.IstQL6 = IstQL6;
            if (!Equals(Item.Server, Server)) Item.Server = Server;
            if (!Equals(Item.Bemerkungen, Bemerkungen)) Item.Bemerkungen = Bemerkungen;
            if (!Equals(Item.Einrichtungszustand, (int)Einrichtungszustand)) Item.Einrichtungszustand = (int)Einrichtungszustand;
            if (!Equals(Item.Benutzername, Benutzername)) Item.Benutzername = Benutzername;
            if (!Equals(Item.Passwort, Passwort)) Item.Passwort = Passwort;
            if (!Equals(Item.AdminBenutzername, AdminBenutzername)) Item.AdminBenutzername = AdminBenutzername;
            if (!Equals(Item.AdminPasswort, AdminPasswort)) Item.AdminPasswort = AdminPasswort;
            if (!Equals(Item.SupportBenutzername, SupportBenutzername)) Item.SupportBenutzername = SupportBenutzername;
            if (!Equals(Item.SupportPasswort, SupportPasswort)) Item.SupportPasswort = SupportPasswort;
            if (!Equals(Item.VertragsNr, VNr)) Item.VertragsNr = VNr;
            if (!Equals(Item.VertragVersion, VertragVersion)) Item.VertragVersion = VertragVersion;
            if (!Equals(Item.DbName, DbName)) Item.DbName = DbName;
            if (!Equals(Item.Timeout, Timeout)) Item.Timeout = Timeout;
            if (!Equals(Item.UseConnectionPooling, UseConnectionPooling)) Item.UseConnectionPooling = UseConnectionPooling;


            // Recomputed from the current server, name, user, password, timeout and pooling values
            // on every write. A change to any of these therefore yields a new stored connection
            // string.
            var conStr = GenerateConnectionString();
            if (!Equals(Item.ConnectionString, conStr)) Item.ConnectionString = conStr;
            WriteTechDaten(Item.TechDaten , TechDaten);
        }

        /// <summary>
        /// Null text fields become empty strings. A null Timeout becomes 15 seconds and a null
        /// pooling flag becomes true. For example, Timeout null and UseConnectionPooling null
        /// produce a string with a connect timeout of 15 and pooling enabled.
        /// </summary>
        private string GenerateConnectionString()
        {
            var builder = new SqlConnectionStringBuilder()
            {
                DataSource = Server ?? string.Empty,
                InitialCatalog = DbName ?? string.Empty,
                UserID = Benutzername ?? string.Empty,
                Password = Passwort ?? string.Empty,
                ConnectTimeout = Timeout ?? 15,
                Pooling = UseConnectionPooling ?? true
            };
            return builder.ConnectionString;
        }


        /// <summary>
        /// Adds nothing; it only delegates to the base implementation.
        /// </summary>
        public override void RestoreOriginalValues()
        {
            base.RestoreOriginalValues();
        }
        #endregion


        public bool DbNameIsReadyOnly
        {
            get => GetValue<bool>(); set => SetValue(value);
        }

        public int ID
        {
            get => GetValue<int>(); set => SetValue( value);
        }

        public string Bezeichnung
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string KdNr
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public int VNr
        {
            get => GetValue<int>(); set => SetValue( value);
        }

        /// <summary>
        /// Called from the VertragVersion setter, not when VNr changes. It fills only fields that
        /// are still empty, so values the user entered are kept.
        /// </summary>
        private void OnVertragNrChanged()
        {
            if (VNr != 0)
            {
                using (var context = ConnectionManager.NewDataContext("LoadData OnVertragNrChanged()"))
                {
                    int DebitorArt = (int)RefNrArten.DebitorNr;


                    // Single throws if no contract matches the number and version.
                    var _contract = context.Verträge.Where(v => v.VertragsNr == VNr && v.Version == VertragVersion)
                        .Select(v => new {v.VertragsNr
                        ,v.KundeID
                        , v.Produkt.ProduktNr
                        }).Single();
                    // SingleOrDefault throws if the customer has more than one non-deleted debtor
                    // reference and gives null if there is none.
                    string _DebitorNr = context.Referenznummern.Where(r => r.Art.EnumID == DebitorArt && r.FirmaID == _contract.KundeID && r.TechDaten.Geloescht == false).Select(r => r.Wert).SingleOrDefault();
                    string _KundeName = context.FirmenBase.Where(k => k.ID == _contract.KundeID).Select(k => k.Anzeigename).Single();

                    if (_contract != null)
                    {
                        if (string.IsNullOrEmpty(Bezeichnung))
                        {
                            Bezeichnung = _KundeName;
                        }

                        if (string.IsNullOrEmpty(DbName))
                        {
                            // For example, debtor number "4711" gives "KD4711-LIFE" here and
                            // "kd4711" for the user name. A null debtor number gives "KD-LIFE" and
                            // "kd".
                            DbName = "KD" + _DebitorNr + "-LIFE";
                        }

                        if (string.IsNullOrEmpty(Benutzername))
                        {
                            Benutzername = "kd" + _DebitorNr;
                        }
                    }
                }
            }
        }

        public int VertragVersion
        {
            // The lookup runs on every assignment, even with an unchanged value, as long as VNr is
            // non-zero.
            get => _VertragVersion; set { _VertragVersion = value; RaisePropertyChanged(); OnVertragNrChanged(); }
        }

        public string Benutzername
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string Passwort
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string AdminBenutzername
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string AdminPasswort
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string SupportBenutzername
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string SupportPasswort
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public bool IstQL5
        {
            get => GetValue<bool>(); set => SetValue( value);
        }

        public bool IstQL6
        {
            get => GetValue<bool>(); set => SetValue(value);
        }

        public string Server
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string DbName
        {
            get => GetValue<string>(); set => SetValue( value);
        }


        public string Kunde
        {
            get => GetValue<string>(); set => SetValue( value);
        }

        public string KundeProxy
        {
            get => GetValue<string>(); set => SetValue(value);
        }

        /// <summary>
        /// The text is stored as given. Non-empty text is parsed into KundeUmzugBool, where
        /// unparseable text such as "ja" yields false. Null or empty text leaves KundeUmzugBool
        /// unchanged.
        /// </summary>
        public string KundeUmzug
        {
            get => GetValue<string>(); set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    bool.TryParse(value, out bool umzug);
                    KundeUmzugBool = umzug;
                }
                SetValue(value);
            }
        }

        public bool KundeUmzugBool
        {
            get => GetValue<bool>(); set => SetValue(value);
        }


        public string KundeUmzugBemerkung
        {
            get => GetValue<string>(); set => SetValue(value);
        }


        public int Status
        {
            // StatusEnum is derived from Status, so its change is raised here too for bindings on
            // the enum.
            get => GetValue<int>(); set { SetValue(value); RaisePropertyChanged(() => StatusEnum); }
        }

        /// <summary>
        /// A view of Status as PriletraDbStatus; setting it writes the integer through Status,
        /// which raises both notifications.
        /// </summary>
        public PriletraDbStatus StatusEnum
        {
            get => (PriletraDbStatus)Status; set => Status = (int)value;
        }

        /// <summary>
        /// Null is allowed and turns into 15 when the connection string is built.
        /// </summary>
        public int? Timeout
        {
            get => GetValue<int?>(); set => SetValue(value);
        }

        /// <summary>
        /// Null is allowed and turns into pooling enabled when the connection string is built.
        /// </summary>
        public bool? UseConnectionPooling
        {
            get => GetValue<bool?>(); set => SetValue(value);
        }

        public PriletraDbEinrichtungszustände Einrichtungszustand
        {
            get => GetValue<PriletraDbEinrichtungszustände>(); set => SetValue(value);
        }


        public bool AddSBHADMIN
        {
            get => GetValue<bool>(); set => SetValue(value);
        }

        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>(); set => SetValue(value);
        }

        /// <summary>
        /// A plain auto-property with no change notification, so VertragStatus is not re-announced
        /// when this is set.
        /// </summary>
        public DateTime? VertragGültigBis { get; set; }

        /// <summary>
        /// The status is Ended only when an end date exists and lies before the current local time.
        /// For example, an end date of yesterday gives Ended. An end date later today or no end
        /// date gives Active.
        /// </summary>
        public DbVertragStatus VertragStatus => VertragGültigBis.HasValue ? VertragGültigBis.Value < DateTime.Now ? DbVertragStatus.Ended : DbVertragStatus.Active : DbVertragStatus.Active;

        public string Bemerkungen
        {
            get => GetValue<string>(); set => SetValue( value);
        }
    }
}
