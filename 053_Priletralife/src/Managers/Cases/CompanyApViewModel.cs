/*
 * Contact-person view model for a KontakteAnsprechpartner that adds the owning company's name, id
 * and view model to the shared person handling, reading and writing the company id alongside the
 * base fields.
 */
using System;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers.Cases
{
    public class CompanyApViewModel : PersonViewModelBase<KontakteAnsprechpartner>
    {
        public CompanyApViewModel(KontakteAnsprechpartner item)
            : base(item)
        {
        }

        public CompanyApViewModel()
        {
        }

        public override string DisplayName
        {
            // With a company name X, the display is X, a line break, then the base name; without a
            // company name it is just the base name.
            get => string.IsNullOrEmpty(CompanyName) ? base.DisplayName : CompanyName + Environment.NewLine + base.DisplayName;
            set => base.DisplayName = value;
        }
        public string CompanyName
        {
            get => GetValue<string>();
            // Changing the company name also notifies DisplayName, which is derived from it.
            set => SetValue(value, () => RaisePropertyChanged(nameof(DisplayName)));
        }

        public int CompanyId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public CompanyViewModel Company
        {
            get => GetValue<CompanyViewModel>();
            set => SetValue(value);
        }

        public override void ReadValues(KontakteAnsprechpartner item)
        {
            base.ReadValues(item);
            CompanyId = item.KontakteId;
        }

        public override void WriteValues(KontakteAnsprechpartner item)
        {
            base.WriteValues(item);
            // KontakteId is assigned only when it differs from the company id held here.
            if (!Equals(CompanyId, item.KontakteId))
            {
                item.KontakteId = CompanyId;
            }
        }
    }
}
