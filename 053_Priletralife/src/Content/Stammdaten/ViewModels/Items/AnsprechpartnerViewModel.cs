/*
 * Wraps a KontakteAnsprechpartner for editing, adding PositionID and OrgZeichen, which maps to the
 * entity's Abteilung, to the person fields of PersonenBaseViewModel. ReadValues copies values in
 * and WriteValues copies them back, each calling the base version first.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;

namespace Priletra.life.Content.Stammdaten.ViewModels.Items
{
    public class AnsprechpartnerViewModel : PersonenBaseViewModel
    {
        public AnsprechpartnerViewModel(KontakteAnsprechpartner item, CheckPermissionDelegate checkPermission) : base(item, checkPermission)
        {
            // Reads the entity after the base constructor, then resets change tracking so loaded
            // values do not count as edits.
            ReadValues(item);

            ResetChangeTracker();
        }

        public int? PositionID
        {
            get => GetValue<int?>(nameof(PositionID));
            set => SetValue(value, nameof(PositionID));
        }

        public string OrgZeichen
        {
            get => GetValue<string>(nameof(OrgZeichen));
            set => SetValue(value, nameof(OrgZeichen));
        }

        public void ReadValues(KontakteAnsprechpartner item)
        {
            base.ReadValues(item);

            PositionID = item.PositionID;
            OrgZeichen = item.Abteilung;
        }

        public void WriteValues(KontakteAnsprechpartner item)
        {
            base.WriteValues(item);

            // object.Equals handles null on either side; a property is assigned only when it
            // differs, leaving unchanged entity fields untouched.
            if (!object.Equals(PositionID, item.PositionID))
                item.PositionID = PositionID;
            if (!object.Equals(OrgZeichen, item.Abteilung))
                item.Abteilung = OrgZeichen;
        }
    }
}
