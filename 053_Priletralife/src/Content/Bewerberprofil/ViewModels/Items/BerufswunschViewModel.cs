using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Bewerberprofil.ViewModels.Items
{
    /// <summary>
    /// DataItem des gewünschten Berufs im Bewerberprofil
    /// </summary>
    public class BerufswunschViewModel : SingleDbDataItemViewModel<TeilnehmerprofilBerufswuensche>
    {
        /// <summary>
        /// std-ctor
        /// </summary>
        public BerufswunschViewModel() { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dbItem">db-entity <see cref="TeilnehmerprofilBerufswuensche"/></param>
        public BerufswunschViewModel(TeilnehmerprofilBerufswuensche dbItem) => ReadValues(dbItem);

        /// <inheritdoc/>
        public override bool SupportsTechDaten { get { return false; }  }

        /// <summary>
        /// Gewünschte Bezeichnung des Berufes
        /// </summary>
        public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// ID des Listenitems
        /// </summary>
        public int ID { get => GetValue<int>(); set => SetValue(value); }

        /// <inheritdoc/>
        public override void ReadValues(TeilnehmerprofilBerufswuensche Item)
        {
            // Copies the entity's fields and then resets change tracking, so a freshly loaded item
            // is not reported as modified.
            Bezeichnung = Item.Bezeichnung;
            ID = Item.ID;
            ResetChangeTracker();
        }

        /// <inheritdoc/>
        public override void WriteValues(TeilnehmerprofilBerufswuensche Item)
        {
            // Assigns only when the value differs, so an unchanged entity keeps its unmodified
            // state in the EF Core change tracker. ID is never written back because the database
            // owns it.
            if (!Equals(Item.Bezeichnung, Bezeichnung)) Item.Bezeichnung = Bezeichnung;
            ResetChangeTracker();
        }
    }
}
