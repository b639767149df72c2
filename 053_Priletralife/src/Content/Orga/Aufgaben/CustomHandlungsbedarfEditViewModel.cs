/*
 * Wraps a CustomHandlungsbedarfViewModel for editing, together with a collection of
 * responsibilities. The constructor casts the wrapped model's Instance to an Aufgaben entity, and
 * Beschreibung reads and writes that entity directly. Handlungsbedarf is read from the entity, and
 * EnsureValues copies it back onto the wrapped view model.
 */
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Orga.Aufgaben
{
    public class CustomHandlungsbedarfEditViewModel
    {
        public CustomHandlungsbedarfViewModel EntryVM;
        public Priletra.life.data.EntityClasses.Aufgaben Entry;
        public IEnumerable<object> ResponsibilitiesCollection { get; set; }

        public string Beschreibung
        {
            get => Entry.Beschreibung;
            set => Entry.Beschreibung = value;
        }

        public HandlungsbedarfType Handlungsbedarf => Entry.Handlungsbedarf;

        public CustomHandlungsbedarfEditViewModel(CustomHandlungsbedarfViewModel EntryVM, IEnumerable<object> Responsibilities)
        {
            this.EntryVM = EntryVM;
            Entry = (Priletra.life.data.EntityClasses.Aufgaben)EntryVM.Instance;
            ResponsibilitiesCollection = Responsibilities;
        }

        internal void EnsureValues()
        {
            EntryVM.Handlungsbedarf = Handlungsbedarf;
        }
    }
}
