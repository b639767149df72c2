/*
 * Backs the dialog for editing one file type. It splits the stored extension string into a list
 * for display and builds one selectable icon per DokumentIcons enum name. The chosen icon's index
 * and template are kept on the DateiTypViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Application = System.Windows.Application;

namespace Priletra.life.Options
{
    public class DateiTypEditViewModel : ViewModelBase
    {
        public IEnumerable<object> EmptyList = Array.Empty<object>();


        public DateiTypEditViewModel(DateiTypViewModel data)
        {
            Data = data;

            CheckCommand = new RelayCommand<DateiTypIconViewModel>(CheckCommandExecuted);

            if (data.Dateierweiterungen != null)
            {
                var list = new List<object>();
                // Entries are split on semicolons and trimmed, so "pdf; docx" becomes "pdf" and
                // "docx". A null string yields an empty list.
                list.AddRange(data.Dateierweiterungen.Split(";").Select(x => x.Trim()));
                FileExtensions = list;
            }
            else
            {
                FileExtensions = Array.Empty<object>();
            }

            GetIconTemplates();
            // Data.Icon is an index into Icons; when it is null, the first icon is checked.
            if (Data.Icon != null)
                Icons[data.Icon.Value].Checked = true;
            else
                Icons[0].Checked = true;
        }


        public DateiTypViewModel Data { get => GetValue<DateiTypViewModel>(); set => SetValue(value); }        
        public List<DateiTypIconViewModel> Icons { get => GetValue<List<DateiTypIconViewModel>>(); set => SetValue(value); }
        public IEnumerable<object> FileExtensions { get => GetValue<IEnumerable<object>>();
            set => SetValue(value); }

        public ICommand CheckCommand { get; }

        void CheckCommandExecuted(DateiTypIconViewModel obj)
        {
            // Makes the icons act like radio buttons: the clicked icon's index and template are
            // stored, and every other icon is unchecked.
            Data.Icon = Icons.IndexOf(obj);
            Data.IconTemplate = (DataTemplate)Icons[Data.Icon.Value].Template;

            foreach (var icon in Icons.Where(icon => icon != obj))
            {
                icon.Checked = false;                
            }
        }

        void GetIconTemplates()
        {            
            Icons = new List<DateiTypIconViewModel>();

            foreach (var name in Enum.GetNames(typeof(DokumentenBibliothek.DokumentIcons)))
            {
                // FindResource throws when no resource uses the enum name as its key.
                var template = Application.Current.FindResource(name);
                Icons.Add(new DateiTypIconViewModel {Template = template, Checked = false});
            }
            // The list was filled after SetValue assigned it, so the change notification is raised
            // again for bindings to pick up the entries.
            Changed(nameof(Icons));
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return true; }
        }
    }
}
