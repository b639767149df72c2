/*
 * Wraps one Textbausteinfilter record as an editable category. ReadValues copies ID, name, color,
 * parent link and TechDaten from the entity into properties. WriteValues copies them back,
 * assigning each entity field only when its value differs. The color is stored on the entity as a
 * string and converted through ColorHelper. DisplayColor exposes it as a brush for bindings. The
 * DbEntry constructor keeps the entity as OriginalItem and reads it at once.
 */
using System.Windows.Media;
using Raldero.Components.Media;
using Raldero.Infrastructure.Collections;
using Raldero.Components.UI;
using Raldero.connect.core.Clients;

namespace Priletra.life.Content.Orga {
    public class TextbausteinCategoryViewModel : SingleEntityViewModel<Textbausteinfilter> {
        public TextbausteinCategoryViewModel() {
        }

        public TextbausteinCategoryViewModel(Textbausteinfilter DbEntry) : this() {
            OriginalItem = DbEntry;
            ReadValues(OriginalItem);
        }

        public int ID {
            get { return GetValue<int>(); }
            set { SetValue<int>(value); }
        }

        public string Name {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public Color Color {
            get { return GetValue<Color>(); }
            set {
                SetValue<Color>(value);
                // DisplayColor depends on Color, so its change is raised here for bindings to
                // re-read the brush.
                RaisePropertyChanged(nameof(DisplayColor));
            }
        }

        public Brush DisplayColor {
            get {
                // A new brush is created on every read; nothing is cached.
                return new SolidColorBrush(Color);
            }
        }

        public int? ParentID {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public TechDatenType TechDaten {
            get { return GetValue<TechDatenType>(); }
            set { SetValue<TechDatenType>(value); }
        }

        public override bool SupportsTechDaten {
            get { return true; }
        }

        public override void ReadValues(Textbausteinfilter Item) {
            // A null entity leaves all current values unchanged.
            if (Item == null)
                return;

            ID = Item.ID;
            Name = Item.Bezeichnung;
            Color = ColorHelper.ConvertFromString(Item.Farbe);
            ParentID = Item.ParentID;
            TechDaten = Item.TechDaten;
        }

        #region EditValueModel
        /// <summary>
        /// Constant true; it has no setter and is not read from or written to the entity.
        /// </summary>
        public bool IsExpanded => true;

        public override void WriteValues(Textbausteinfilter Item) {
            if (!Equals(Item.ID, ID)) { Item.ID = ID; }
            if (!Equals(Item.Bezeichnung, Name)) { Item.Bezeichnung = Name; }
            // The stored string is converted before comparing, so a spelling that converts to the
            // current Color is not rewritten; a changed color is saved as Color.ToString(), the
            // #AARRGGBB form.
            if (!Equals(ColorHelper.ConvertFromString(Item.Farbe), Color)) { Item.Farbe = Color.ToString(); }
            if (!Equals(Item.ParentID, ParentID)) { Item.ParentID = ParentID; }
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        public void WriteTechDaten(TechDatenType TargetItem, TechDatenType SourceItem) {
            // SupportsTechDaten returns true in this class, so this only throws in a subclass that
            // overrides it to false.
            if (!SupportsTechDaten)
                throw new System.InvalidOperationException("This object doesn't support TechDaten.");

            // Ten audit fields are copied: user and date for created, archived, deleted and
            // changed, plus the archived and deleted flags, each only when it differs.
            if (!Equals(TargetItem.ErstelltUser, SourceItem.ErstelltUser)) { TargetItem.ErstelltUser = SourceItem.ErstelltUser; }
            if (!Equals(TargetItem.ErstelltDatum, SourceItem.ErstelltDatum)) { TargetItem.ErstelltDatum = SourceItem.ErstelltDatum; }
            if (!Equals(TargetItem.Archiviert, SourceItem.Archiviert)) { TargetItem.Archiviert = SourceItem.Archiviert; }
            if (!Equals(TargetItem.ArchiviertUser, SourceItem.ArchiviertUser)) { TargetItem.ArchiviertUser = SourceItem.ArchiviertUser; }
            if (!Equals(TargetItem.ArchiviertDatum, SourceItem.ArchiviertDatum)) { TargetItem.ArchiviertDatum = SourceItem.ArchiviertDatum; }
            if (!Equals(TargetItem.Geloescht, SourceItem.Geloescht)) { TargetItem.Geloescht = SourceItem.Geloescht; }
            if (!Equals(TargetItem.GeloeschtUser, SourceItem.GeloeschtUser)) { TargetItem.GeloeschtUser = SourceItem.GeloeschtUser; }
            if (!Equals(TargetItem.GeloeschtDatum, SourceItem.GeloeschtDatum)) { TargetItem.GeloeschtDatum = SourceItem.GeloeschtDatum; }
            if (!Equals(TargetItem.GeaendertUser, SourceItem.GeaendertUser)) { TargetItem.GeaendertUser = SourceItem.GeaendertUser; }
            if (!Equals(TargetItem.GeaendertDatum, SourceItem.GeaendertDatum)) { TargetItem.GeaendertDatum = SourceItem.GeaendertDatum; }
        }
        #endregion
    }
}
