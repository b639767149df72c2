/*
 * Presents a stored goal agreement as a documentation item. ReadValues copies the entity's columns
 * into observable properties and derives Name from the agreement settings, and WriteValues copies
 * edited values back. The overview grid shows it through a ParentTemplate row. Members of the
 * documentation item contract that involve editing, need-for-action data, visibility or labels
 * throw NotSupportedException, so callers must not bind them for this type.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.Dialogs.Models;
using Ql.Dialogs;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Raldero.Types.Ist;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Markierungen;
using Priletra.life.Content.Doku.Markierungen.Controls;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Content.Ziele;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Ziele;
using System;
using System.Collections.Generic;

namespace Priletra.life.Content.Doku.Overview.ViewModels
{
    public class ZielvereinbarungViewModel : SingleDbDataItemViewModel<Zielvereinbarungen>, IDokuDataItem, ISupportTechDaten, IZuordnungableItem, ISupportsTeilnahmeverlaufId
    {
        #region Constructors
        public ZielvereinbarungViewModel(Zielvereinbarungen originalItem) : base(originalItem)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// These are fixed classification values; DataType, ItemType and DokuMode do not depend on
        /// the wrapped entity.
        /// </summary>
        public DokuDataType DataType => DokuDataType.Zielvereinbarung;
        public override bool SupportsTechDaten => true;
        public int TeilnahmeverlaufId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? LuVTyp
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public ZeitraumType Zeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }
        public string LuvAnlass
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string LuvEntscheidungsvorschlag
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public ZeitraumType Gültigkeitszeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }
        public bool? LuvEinwilligungTn
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }
        public ZvSettings LuvSettings
        {
            get => GetValue<ZvSettings>();
            set => SetValue(value);
        }

        public int? LuvVorgängerId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }
        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        public long Id
        {
            get => GetValue<long>();
            set => SetValue(value);
        }
        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        /// <summary>
        /// Goal agreements carry no need-for-action data, so any get or set throws. The Controller
        /// property and the three dialog commands below throw as well, so code that walks generic
        /// documentation items has to skip these members for this type.
        /// </summary>
        public HandlungsbedarfType Handlungsbedarf
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public IDataControllerBase<IDokuDataItem> Controller
        {
            get => throw new NotSupportedException("Die direkte Bearbeitung ist nicht möglich.");
            set => throw new NotSupportedException();
        }
        public ContentUiCommand HandlungsbedarfDialogCommand => throw new NotSupportedException();
        public ContentUiCommand SichtbarkeitDialogCommand => throw new NotSupportedException();
        public ContentUiCommand MarkierungenDialogCommand => throw new NotSupportedException();
        public EntryType ItemType => EntryType.Zielvereinbarung;
        public DokuModus DokuMode => DokuModus.Ziele;
        /// <summary>
        /// The shown text is the agreement name taken from the settings in ReadValues, so it
        /// follows whatever ReadValues last set.
        /// </summary>
        public string DisplayText => Name;
        public string DetailsText => "Hier könnte Ihre Werbung stehen!";
        public string ParentItemsDisplayText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public EntryLinkDataViewModel[] DisplayItems
        {
            get => GetValue<EntryLinkDataViewModel[]>();
            set => SetValue(value);
        }
        public (long, EntryType)[] EditedParents
        {
            get => GetValue<(long, EntryType)[]>();
            set => SetValue(value);
        }
        public (long, EntryType)[] PreselectedParents
        {
            get => GetValue<(long, EntryType)[]>();
            set => SetValue(value);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Copies every stored column into the matching property. LuvSettings wraps the entity's
        /// raw settings together with its ID, and Name is taken from those settings, so LuvSettings
        /// must be set before Name.
        /// </summary>
        public override void ReadValues(Zielvereinbarungen item)
        {
            this.Id = item.ID;
            this.TeilnahmeverlaufId = item.TeilnahmeverlaufID;
            this.LuVTyp = item.LuVTyp;
            this.Zeitraum = item.Zeitraum;
            this.LuvAnlass = item.LuvAnlass;
            this.LuvEntscheidungsvorschlag = item.LuvEntscheidungsvorschlag;
            this.Gültigkeitszeitraum = item.Gültigkeitszeitraum;
            this.LuvEinwilligungTn = item.LuvEinwilligungTn;
            this.LuvVorgängerId = item.LuvVorgängerID;
            this.LuvSettings = new ZvSettings(item.ID, item.LuvSettings);
            this.Name = LuvSettings.Settings.Bezeichnung;
            // A fresh TechDaten is created on each read and passed first, with the entity's
            // TechDaten second; WriteValues passes the two the other way round.
            TechDaten = new();
            WriteTechDaten(TechDaten, item.TechDaten);
        }
        /// <summary>
        /// Writes back only properties that differ, compared with the static object.Equals, which
        /// treats two nulls as equal and otherwise uses the value's own Equals. For example, LuVTyp
        /// 2 against a stored 2 leaves the entity untouched, while null against 2 assigns null. Id,
        /// Name and LuvSettings are never written back.
        /// </summary>
        public override void WriteValues(Zielvereinbarungen item)
        {
            if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID))
                item.TeilnahmeverlaufID = TeilnahmeverlaufId;
            if (!Equals(LuVTyp, item.LuVTyp))
                item.LuVTyp = LuVTyp;
            if (!Equals(Zeitraum, item.Zeitraum))
                item.Zeitraum = Zeitraum;
            if (!Equals(LuvAnlass, item.LuvAnlass))
                item.LuvAnlass = LuvAnlass;
            if (!Equals(LuvEntscheidungsvorschlag, item.LuvEntscheidungsvorschlag))
                item.LuvEntscheidungsvorschlag = LuvEntscheidungsvorschlag;
            if (!Equals(Gültigkeitszeitraum, item.Gültigkeitszeitraum))
                item.Gültigkeitszeitraum = Gültigkeitszeitraum;
            if (!Equals(LuvEinwilligungTn, item.LuvEinwilligungTn))
                item.LuvEinwilligungTn = LuvEinwilligungTn;
            if (!Equals(LuvVorgängerId, item.LuvVorgängerID))
                item.LuvVorgängerID = LuvVorgängerId;
            // TechDaten is handed over on every call without a difference check, with the argument
            // order reversed from ReadValues.
            WriteTechDaten(item.TechDaten, TechDaten);
        }
        /// <summary>
        /// This method is part of the documentation item contract; goal agreements offer no dialog
        /// commands, so calling it always throws.
        /// </summary>
        public IEnumerable<ContentUiCommand> GetDialogCommands()
        {
            throw new NotSupportedException();
        }
        #endregion
    }

}
