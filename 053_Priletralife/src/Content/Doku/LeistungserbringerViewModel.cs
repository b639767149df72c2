/*
 * Edits one LeistungserbringerModel. The constructor keeps the model and a callback, then
 * ReadValues copies source id, source kind and role into bindable properties, and
 * WriteCurrentValues copies back only those that differ. Quelle drives the derived ContentMode,
 * and a non-empty Role set after loading runs the callback.
 */
using static Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using Raldero.Infrastructure.Interfaces;
using Raldero.Model.Content;
using Raldero.Model.Content.QbKalkulation;
using Raldero.Model.Content.Services;
using Raldero.Model.ViewModels;
using Raldero.Types.Enums;
using Priletra.life.Controls;
using Priletra.life.Managers;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Data;
using Priletra.life.Tools;
using Priletra.life.Tools.Watcher;
using Priletra.life.Types;
using Priletra.life.WpfContracting;
using System;
using System.Windows;

namespace Priletra.life.Content.Doku
{
    public class LeistungserbringerViewModel : DevExpress.Mvvm.ViewModelBase, Raldero.Infrastructure.Interfaces.IReadWriteData<LeistungserbringerModel>
    {
        internal LeistungserbringerModel OriginalItem;
        /// <summary>
        /// Run by OnRoleChanged on each change to a non-empty Role; it is invoked directly, so it
        /// must be non-null by then.
        /// </summary>
        internal Action EvaluateDefaultLeistungserbringerVisibility;


        public LeistungserbringerViewModel(LeistungserbringerModel OriginalItem, Action EvaluateDefaultLeistungserbringerVisibility)
        {
            this.OriginalItem = OriginalItem;
            this.EvaluateDefaultLeistungserbringerVisibility = EvaluateDefaultLeistungserbringerVisibility;
            ReadValues(OriginalItem);
        }

        public int QuelleId { get => GetValue<int>(); set => SetValue(value); }

        public EintragGespächspartnerArt Quelle
        {
            // The callback overload runs OnQuelleChanged only when the new value differs from the
            // stored one.
            get => GetValue<EintragGespächspartnerArt>(); set => SetValue(value, OnQuelleChanged);
        }

        private void OnQuelleChanged()
        {
            // ContentMode has no storage of its own, so bindings learn of its change only from
            // this call.
            RaisePropertyChanged(nameof(ContentMode));
        }

        public TextboxWithChoosing.ContentModes ContentMode
        {
            get
            {
                // Quelle Kontakt yields Kontakt mode and KontaktAnsprechpartner yields the mode
                // without parent; any other value throws ArgumentException from the getter.
                switch (Quelle)
                {
                    case EintragGespächspartnerArt.Mitarbeiter:
                        return TextboxWithChoosing.ContentModes.Mitarbeiter;
                    case EintragGespächspartnerArt.Kontakt:
                        return TextboxWithChoosing.ContentModes.Kontakt;
                    case EintragGespächspartnerArt.KontaktAnsprechpartner:
                        return TextboxWithChoosing.ContentModes.KontakteAnsprechpartnerWithoutParent;
                    default:
                        throw new ArgumentException("Source is not supported");
                }
            }
        }


        public string Role { get => GetValue<string>(); set => SetValue(value, OnRoleChanged); }


        private void OnRoleChanged()
        {
            // Clearing Role to null or empty skips the callback.
            if (!string.IsNullOrEmpty(Role))
            {
                EvaluateDefaultLeistungserbringerVisibility();
            }
        }

        public void ReadValues(LeistungserbringerModel Item)
        {
            QuelleId = Item.QuelleId;
            Quelle = Item.Quelle;
            // The name-based SetValue overload stores and announces Role without OnRoleChanged, so
            // loading a model never runs the callback.
            SetValue(Item.Role, nameof(Role));
        }

        public void WriteCurrentValues(LeistungserbringerModel Item)
        {
            if (!object.Equals(Item.QuelleId, QuelleId)) Item.QuelleId = QuelleId;
            if (!object.Equals(Item.Quelle, Quelle)) Item.Quelle = Quelle;
            if (!object.Equals(Item.Role, Role)) Item.Role = Role;
        }
    }
}
