/*
 * Wraps one record that links a person to a company address, for display and editing in a list.
 * ReadValues copies the record into bindable properties, building a fallback display name and a
 * multi-line address text, then resets the change tracker. WriteValues copies only the editable
 * fields back and resets the tracker again. ActionCommand receives an action name from the view
 * and passes it to the owning collection model, always behind a permission check that uses that
 * model's own parent as context.
 */
using Raldero.Components.Commands;
using Raldero.Infrastructure.Controls;
using Raldero.Infrastructure.Interfaces;
using Priletra.life.Content.Stammdaten.ViewModels.Editing;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using System;


namespace Priletra.life.Content.Stammdaten.ViewModels.Items
{
    public class StandortzugehoerigkeitViewModel : SingleDbDataItemViewModel<PersonenFirmenadressenReg>
    {
        /// <summary>
        /// Owning collection model: it carries out set, delete, edit and add, and its ParentVm is
        /// the context for every permission check.
        /// </summary>
        StandortZugehoerigkeitenViewModel ParentVm;

        /// <summary>
        /// The command is created before ReadValues runs, and OriginalItem holds the record passed
        /// in.
        /// </summary>
        public StandortzugehoerigkeitViewModel(PersonenFirmenadressenReg dbItem, StandortZugehoerigkeitenViewModel parentVm)
        {
            ParentVm = parentVm;
            this.ActionCommand = new RelayCommand<string>(this.ActionCommandExecuted);
            OriginalItem = dbItem;
            ReadValues(dbItem);
        }

        public Int32 ID { get => (Int32)GetValue(nameof(ID)); set => SetValue(value); }
        public Int32 FirmenadresseID { get => (Int32)GetValue(nameof(FirmenadresseID)); set => SetValue(value); }
        public String Bemerkungen { get => (string)GetValue(nameof(Bemerkungen)); set => SetValue(value); }
        public String Firmenname { get => (string)GetValue(nameof(Firmenname)); set => SetValue(value); }
        public String AnschriftDisplayText { get => (string)GetValue(nameof(AnschriftDisplayText)); set => SetValue(value); }
        public String Bezeichnung { get => (string)GetValue(nameof(Bezeichnung)); set => SetValue(value); }
        public Boolean IstKorrespondenzanschrift { get => (bool)GetValue(nameof(IstKorrespondenzanschrift)); set => SetValue(value); }
        public FirmenAdressen Firmenadresse { get => (FirmenAdressen)GetValue(nameof(Firmenadresse)); set => SetValue(value); }
        public TechDatenType TechDaten { get => (TechDatenType)GetValue(nameof(TechDaten)); set => SetValue(value); }

        public RelayCommand<string> ActionCommand { get => (RelayCommand<string>)GetValue(nameof(ActionCommand)); set => SetValue(value); }


        public override bool SupportsTechDaten => true;

        /// <summary>
        /// item.Firmenadresse and its Firmenname, Name and Anschrift are dereferenced without null
        /// checks, so they must be present.
        /// </summary>
        public override void ReadValues(PersonenFirmenadressenReg item)
        {
            this.ID = item.ID;
            this.FirmenadresseID = item.FirmenadresseID;

            var fadr = item.Firmenadresse;

            // The first non-blank name wins: the address's company name, then its person name as
            // NachnameVorname, then the same two from Firma. Example: a blank company name and
            // blank person name, with Firma's company name "Muster GmbH", give "Muster GmbH".
            string fname = fadr.Firmenname.ToString(" ");
            if (String.IsNullOrWhiteSpace(fname))
            {
                fname = fadr.Name.ToString(NameType.NameFormat.NachnameVorname);
                if (String.IsNullOrWhiteSpace(fname))
                {
                    // Firma's person name is tried only when Firma and its Firmenname exist;
                    // otherwise fname stays blank.
                    if (fadr.Firma?.Firmenname != null)
                    {
                        fname = fadr.Firma.Firmenname.ToString(" ");
                        if (String.IsNullOrWhiteSpace(fname))
                        {
                            fname = fadr.Firma.Name.ToString(NameType.NameFormat.NachnameVorname);
                        }
                    }
                }
            }
            Firmenname = fname;

            AdressenType a = item.Firmenadresse.Anschrift;
            string anschrift = String.Empty;
            // Each non-empty part gets its own line.
            if (!string.IsNullOrEmpty(a.Strasse)) anschrift += a.Strasse + Environment.NewLine;
            if (!string.IsNullOrEmpty(a.Zustellzusatz)) anschrift += a.Zustellzusatz + Environment.NewLine;
            if (!string.IsNullOrEmpty(a.Postfach)) anschrift += a.Postfach + Environment.NewLine;
            // Postal code and city share one line; Trim drops the space when one is empty.
            if (!string.IsNullOrEmpty(a.Plz) || !string.IsNullOrEmpty(a.Ort)) anschrift += (a.Plz + " " + a.Ort).Trim() + Environment.NewLine;
            // Trimming newline characters removes the trailing break. Example: street "Hauptstr.
            // 1" and postal code "12345" with no city give "Hauptstr. 1", a line break, then
            // "12345".
            this.AnschriftDisplayText = anschrift.Trim(Environment.NewLine.ToCharArray());

            this.IstKorrespondenzanschrift = item.IstKorrespondenzanschrift;
            this.Bezeichnung = item.Firmenadresse.Anzeigename;
            this.Firmenadresse = item.Firmenadresse;
            this.Bemerkungen = item.Bemerkungen;
            // A new TechDatenType is filled from the record's data instead of reusing the record's
            // instance.
            this.TechDaten = new TechDatenType();
            WriteTechDaten(this.TechDaten, item.TechDaten);
        
            // Called after every property is set, so the tracker starts from the loaded values.
            ResetChangeTracker();
        }

        /// <summary>
        /// ID, the display texts and the Firmenadresse object are not written back; only the
        /// address id, the correspondence flag, remarks and tech data reach the record.
        /// </summary>
        public override void WriteValues(PersonenFirmenadressenReg item)
        {
            item.FirmenadresseID = this.FirmenadresseID;
            item.IstKorrespondenzanschrift = this.IstKorrespondenzanschrift;
            item.Bemerkungen = this.Bemerkungen;
            WriteTechDaten(item.TechDaten, this.TechDaten);
            ResetChangeTracker();
        }

        /// <summary>
        /// Names are matched exactly; any other name does nothing. "SetKa" uses a command check
        /// with its own key, the others a page check requiring write access under one shared key.
        /// "Add" calls AddItem without this item.
        /// </summary>
        void ActionCommandExecuted(string actionName)
        {
            switch (actionName)
            {
                case "SetKa":
                    PermissionManager.ProtectCommand("0AEE9B28-2782-45C5-A4B1-DFE756CEDA0C", ParentVm.ParentVm, () => ParentVm.SetKaStandort(this));
                    break;
                case "Delete":
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "7C5734FA-B7EC-4C3D-8435-D33FFFBC189A", ParentVm.ParentVm, () => ParentVm.DeleteItem(this));
                    break;
                case "Edit":
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "7C5734FA-B7EC-4C3D-8435-D33FFFBC189A", ParentVm.ParentVm, () => ParentVm.EditItem(this));
                    break;
                case "Add":
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "7C5734FA-B7EC-4C3D-8435-D33FFFBC189A", ParentVm.ParentVm, ParentVm.AddItem);
                    break;
            }

        }
    }

}
