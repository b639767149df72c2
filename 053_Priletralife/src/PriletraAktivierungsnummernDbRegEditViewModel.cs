/*
 * Edits one database registration of an activation number, storing its properties through the base
 * view model's GetValue and SetValue with change tracking on. When the bound choice text box
 * reports a new value, the handler reads a customer number from the box text. It then fills
 * Bezeichnung and Anzeigename from the contract database chosen by DatenbankID.
 */
using DevExpress.Mvvm.UI;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Priletra.life
{
    public class PriletraAktivierungsnummernDbRegEditViewModel : ViewModelBase
    {
        public PriletraAktivierungsnummernDbRegEditViewModel()
        {
            // The handler's task is started and discarded, so the command returns before the
            // database lookup completes.
            SelectedValueChangedCommand = new Raldero.Components.Commands.RelayCommand<object>((obj) => { _ = OnSelectedValueChangedAsync(obj); });
        }

        private async Task OnSelectedValueChangedAsync(object obj)
        {
            if (obj is EventToCommand event_to_command)
            {
                if (event_to_command.AssociatedObject is TextboxWithChoosing k)
                {
                    await using (var db = ConnectionManager.NewDataContext())
                    {
                        // Takes the first run of three or more digits, e.g. "Kunde 10452 Nord"
                        // gives 10452; with no such run, or one too large for int, s stays 0 and
                        // KundenNr keeps its old value.
                        var match = Regex.Match(k.Text, @"\d{3,}");
                        int s = 0;

                        if (match.Success && int.TryParse(match.Value, out s))
                            KundenNr = s;

                        var Datenbank = db.PriletraVerträgeDatenbanken.Where(x => x.ID == DatenbankID).SingleOrDefault();
                        if (Datenbank != null)
                        {
                            // Loads the contract explicitly so that its KundeID can be read in the
                            // next line.
                            db.LoadProperty(Datenbank, nameof(Datenbank.Vertrag));
                            var Info = db.Kontakte.Where(x => x.ID == Datenbank.Vertrag.KundeID).SingleOrDefault();
                            if (Info != null)
                            {
                                Bezeichnung = Info.Anzeigename;
                                // Joins the database description and the parsed number, e.g. "Main
                                // - 10452"; if no number was parsed the text ends in "- 0".
                                Anzeigename = $"{(string.IsNullOrEmpty(Datenbank?.Bezeichnung) ? string.Empty : Datenbank?.Bezeichnung)} - {s}";
                            }
                        }
                    }
                }
            }
        }

        public int KundenNr
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Bezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Anzeigename
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int DatenbankID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public ICommand SelectedValueChangedCommand { get; }

        protected override bool ChangeTrackingEnabled => true;


        public int AktivierungsnummerID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
    }
}
