/*
 * Holds one ordered group of report modules and keeps their 1-based Reihenfolge positions
 * gap-free. Positions are updated as modules are added, inserted, moved within or between groups,
 * and removed. Children returns a copy sorted by Reihenfolge, and each change raises Children so
 * bindings read it again. A module moved in from elsewhere first leaves its old group through that
 * group's Remove, which closes the gap there. SerializeGroup and DeSerializeGroup write and read
 * the group header, its Nulltext and each module, keyed by the report's module ID.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.ComponentModel;
using System.Collections;
using System.Xml.Serialization;

namespace Priletra.life
{
    public class BerichtsmodulGruppe : INotifyPropertyChanged
    {
        public BerichtObject Report;

        private string _Bezeichnung = "Modulgruppe";
        public string Bezeichnung
        {
            get { return _Bezeichnung; }
            set { _Bezeichnung = value; Changed("Bezeichnung"); }
        }

        private string _Nulltext;
        public string Nulltext
        {
            get { return _Nulltext; }
            set { _Nulltext = value; Changed("Nulltext"); }
        }

        /// <summary>
        /// Taken from the report, so every group offers the same choices.
        /// </summary>
        public IEnumerable<BerichtObject.ModulDescriptor> GetPossibleModules { get { return Report.GetPossibleModules; } }

        public int Reihenfolge { get; set; }

        private bool _AllowPrinting = true;
        public bool AllowPrinting
        {
            get { return _AllowPrinting; }
            set { _AllowPrinting = value; Changed("AllowPrinting"); }
        }

        private readonly List<Berichtsmodul> _Children = new List<Berichtsmodul>();
        /// <summary>
        /// A sorted copy, so a change of positions shows only after a Children notification.
        /// </summary>
        public IEnumerable<Berichtsmodul> Children { get { return _Children.OrderBy(c => c.Reihenfolge).ToList(); } }

        public BerichtsmodulGruppe(BerichtObject Report)
            :base()
        {
            this.Report = Report;
        }

        public void Add(Berichtsmodul Modul)
        {
            // The module goes last: with two modules present, the new one gets position 3.
            _Children.Add(Modul);
            Modul.Reihenfolge = _Children.Count();
            Changed("Children");
        }


        public void Insert(Berichtsmodul Modul, int Position)
        {
            // Positions at or after the target move up one to free it. With positions 1, 2, 3,
            // inserting at 2 turns the old 2 and 3 into 3 and 4.
            foreach (var ch in _Children)
            {
                if (ch.Reihenfolge >= Position)
                {
                    ch.Reihenfolge += 1;
                }
            }
            Modul.Reihenfolge = Position;
            _Children.Add(Modul);
            Changed("Children");
        }

        public void Move(Berichtsmodul Modul, Berichtsmodul TargetModul)
        {
            if (Modul.Gruppe == this)
            {
                // Verschieben innerhalb desselben Berichtes
                if (Modul.Reihenfolge > TargetModul.Reihenfolge)
                {
                    int ZielPosition = TargetModul.Reihenfolge;
                    foreach (var ch in _Children)
                    {
                        if (ch.Reihenfolge >= ZielPosition && ch.Reihenfolge < Modul.Reihenfolge)
                        {
                            ch.Reihenfolge += 1;
                        }
                    }
                    Modul.Reihenfolge = ZielPosition;
                    Changed("Children");
                }
                else if (Modul.Reihenfolge < TargetModul.Reihenfolge)
                {
                    int ZielPosition = TargetModul.Reihenfolge;
                    foreach (var ch in _Children)
                    {
                        if (ch.Reihenfolge <= ZielPosition && ch.Reihenfolge > Modul.Reihenfolge)
                        {
                            ch.Reihenfolge -= 1;
                        }
                    }
                    Modul.Reihenfolge = ZielPosition;
                    Changed("Children");
                }
            }
            else
            {
                // From another group, the module is placed right after the target. It is not yet
                // in _Children, so the shift below leaves it alone. With the target at 2 it gets
                // 3, and the former 3 and later modules move to 4 and on.
                Modul.Gruppe.Remove(Modul);
                Modul.Gruppe = this;
                Modul.Reihenfolge = TargetModul.Reihenfolge + 1;
                foreach (var ch in _Children)
                {
                    if (ch.Reihenfolge >= Modul.Reihenfolge)
                    {
                        ch.Reihenfolge += 1;
                    }
                }
                _Children.Add(Modul);
                Changed("Children");
                
            }
        }

        /// <summary>
        /// Moves the module to position 1, where a module dropped onto the group itself goes.
        /// </summary>
        public void Move(Berichtsmodul Modul)
        {
            if (Modul.Gruppe != this)
            {
                Modul.Gruppe.Remove(Modul);
                Modul.Gruppe = this;
                // Every module already here moves back one, because the newcomer takes position 1.
                foreach (var ch in _Children)
                {
                        ch.Reihenfolge += 1;
                }
                Modul.Reihenfolge = 1;
                _Children.Add(Modul);
                Changed("Children");

            }
            else
            {
                // Within the group, only the modules ahead of it move back one; at position 1
                // nothing changes.
                if (Modul.Reihenfolge > 1)
                {
                    foreach (var ch in _Children)
                    {
                        if (ch.Reihenfolge < Modul.Reihenfolge)
                        {
                            ch.Reihenfolge += 1;
                        }
                    }
                    Modul.Reihenfolge = 1;
                    Changed("Children");
                }
            }
        }

        public void Remove(Berichtsmodul Modul)
        {
            // Later modules close the gap: removing position 2 of 1, 2, 3 turns 3 into 2.
            _Children.Remove(Modul);
            foreach (var ch in _Children)
            {
                if (ch.Reihenfolge > Modul.Reihenfolge)
                {
                    ch.Reihenfolge -= 1;
                }
            }
            Changed("Children");
        }

        public void Clear()
        {
            Bezeichnung = "Modulgruppe";
            Nulltext = "";
            Changed("Bezeichnung");
            Changed("Nulltext");

            // The first filter among the modules that is marked shared and has a non-blank shared
            // name is found before the modules are dropped. It is updated afterwards, so its
            // report-wide state is refreshed once the modules are gone.
            Berichtsmodulfilter gf = Children.Select(c => c.Filter.Where(f => ((Berichtsmodulfilter)f).Gemeinsammerfilter == true && !String.IsNullOrWhiteSpace(((Berichtsmodulfilter)f).GemeinsammerfilterBez)).FirstOrDefault()).FirstOrDefault(x => x != null);

            _Children.Clear();
            // Every group in the report is told to read GetPossibleModules again.
            foreach(var group in Report.Modulgruppen)
            {
                group.Changed("GetPossibleModules");
            }
            Changed("Children");

            if (gf != null)
            {
                gf.UpdateGlobalFilter();
            }
        
        }

        public void Changed(string Propertyname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(Propertyname));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Serializer

        public string SerializeGroup()
        {
            // Layout: print-flag digit and name, a record separator (0x1E), Nulltext and 0x1E.
            // Then, for each module, its ID from the report's module list, 0x1E and the module's
            // own text. A group separator (0x1D) ends the group. Each module type must match
            // exactly one descriptor, or Single throws.
            string output = (AllowPrinting ? "1" : "0") + Bezeichnung + '\x01E' + Nulltext + '\x01E';
            foreach (var m in Children.OrderBy(x => x.Reihenfolge))
            {
                output += BerichtObject._PossibleModules.Where(d => d.Modultype == m.GetType()).Select(d => d.ModuleID).Single().ToString() + '\x01E' + m.Serialize();
            }
            return output + '\x01D';
        }

        public void DeSerializeGroup(ref string value)
        {
            int pos = value.IndexOf('\x01E');
            // The header ends at the first 0x1E and the group at the first 0x1D; what follows is
            // left in value for the next group.
            int nextmodulpos = value.IndexOf('\x01D');
            if (nextmodulpos == 0) nextmodulpos = value.Length - 1;

            string gruppenkopf = value.Substring(0, pos);
            string content = value.Substring(pos + 1, nextmodulpos - pos - 1);
            value = value.Substring(nextmodulpos + 1);
            AllowPrinting = gruppenkopf.StartsWith("1");
            Bezeichnung = gruppenkopf.Substring(1);

            if (content.Length > 0)
            {
                pos = content.IndexOf('\x01E');
                string txt = content.Substring(0, pos);
                int reihenfolge;
                // The first field is Nulltext unless it reads as a whole number with no extra
                // characters. "12" is taken as a module ID, while "012", "12a" or an empty field
                // become Nulltext and are consumed.
                if (!int.TryParse(txt, out reihenfolge) || reihenfolge.ToString().Trim().Length < txt.Trim().Length)
                {
                    Nulltext = txt;
                    content = content.Substring(pos + 1);
                }
            }

            int Pos = 1;
            while (content.Length > 0)
            {
                pos = content.IndexOf('\x01E');
                string type = content.Substring(0, pos);
                content = content.Substring(pos + 1);
                // The ID must be a number. A known ID builds the module through its constructor
                // taking this group, in the same steps as adding one through AddModulCommand.
                if (BerichtObject._PossibleModules.Where(d => d.ModuleID == int.Parse(type)).Any())
                {
                    BerichtObject.ModulDescriptor moduldesc = BerichtObject._PossibleModules.Where(d => d.ModuleID == int.Parse(type)).Single();
                    Berichtsmodul modul = (Berichtsmodul)System.Activator.CreateInstance(moduldesc.Modultype, this);
                    modul.LoadNewData(Report.db);
                    modul.Reihenfolge = Pos;
                    Pos++;
                    // Added before DeSerialize, because the module's filters reach the report
                    // through its group.
                    Add(modul);
                    modul.DeSerialize(ref content);
                    Report.ModulAdd(moduldesc);
                }
                else
                {
                    Raldero.Components.Dialogs.Msg.Show("Berichtsprofil","Neuere Profilversion","Das Profil verwendet ein Berichtsmodul, das von dieser Priletra.life-Version nicht unterstützt wird. Das Modul wird ignoriert.<br/>Speichern sie keine Änderungen an dieses Profil.<br/><br/>Es wird empfohlen, Ihr Priletra.life zu aktualisieren.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Information);
                    // An unknown module is skipped over its three separator-ended fields: header,
                    // properties and filters.
                    pos = content.IndexOf('\x01E');
                    pos = content.IndexOf('\x01E', pos+1);
                    pos = content.IndexOf('\x01E', pos+1);
                    content = content.Substring(pos+1);                    
                }
            }
        }

        #endregion

    }
}
