/*
 * Wraps one FilterfelderVorgänge row, the entry that links a Vorgang to a Filterfeld, as
 * properties held through the base class's GetValue and SetValue. ReadValues copies the entity
 * into these properties and WriteValues copies the scalar ones back onto an entity, so a caller
 * reads an entity in and later writes the values onto an entity for saving.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Raldero.Components.Extensions;
using Priletra.life.data.Extensions;
using Priletra.life.Infrastructure.ViewModels;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;


namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels
{
    internal class FilterfeldVorgängeViewModel : SingleDbDataItemViewModel<FilterfelderVorgänge>
    {
        #region Konstruktoren
        public FilterfeldVorgängeViewModel(){}
        public FilterfeldVorgängeViewModel(FilterfelderVorgänge item)
            : base(item)
        {

        }
        #endregion

        #region Felder
        /// <summary>
        /// Eintrag
        /// </summary>
        public string? Eintrag
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        /// <summary>
        /// FilterfeldId
        /// </summary>
        public int FilterfeldId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// VorgangId
        /// </summary>
        public int VorgangId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Neither ReadValues nor WriteValues touches Vorgang, so it holds only what a caller
        /// assigns.
        /// </summary>
        public Priletra.life.data.EntityClasses.Vorgänge Vorgang
        {
            get => GetValue<Priletra.life.data.EntityClasses.Vorgänge>();
            set => SetValue(value);
        }

        /// <summary>
        /// Filterfeld
        /// </summary>
        public Filterfelder Filterfeld
        {
            get => GetValue<Filterfelder>();
            set => SetValue(value);
        }
        #endregion

        #region Methoden
        public override void ReadValues(FilterfelderVorgänge Item)
        {
            Eintrag = Item.Eintrag;
            FilterfeldId = Item.FilterfeldID;
            VorgangId = Item.VorgangID;
            // Filterfeld is taken only when the navigation is loaded; a null keeps the current
            // value instead of clearing it.
            if (Item.Filterfeld != null)
            {
                Filterfeld = Item.Filterfeld;
            }
        }
        /// <summary>
        /// Only the three scalar fields are written, so the Filterfeld and Vorgang objects never
        /// reach the entity and the link goes through the IDs alone. Each one is assigned only when
        /// it differs, so unchanged values are not set again on the entity.
        /// </summary>
        public override void WriteValues(FilterfelderVorgänge Item)
        {
            if (!object.Equals(Item.Eintrag, Eintrag)) { Item.Eintrag = Eintrag; }
            if (!object.Equals(Item.FilterfeldID, FilterfeldId)) { Item.FilterfeldID = FilterfeldId; }
            if (!object.Equals(Item.VorgangID, VorgangId)) { Item.VorgangID = VorgangId; }
        }
        #endregion

        #region Eigenschaften

        public override bool SupportsTechDaten => false;
        #endregion
    }
}
