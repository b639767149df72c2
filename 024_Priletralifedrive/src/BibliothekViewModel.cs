/*
 * Wraps one entry held by a MandantViewModel, exposing an ID, its Bezeichnung and flags read from
 * the owner's MandantBibliotheken list. SetID assigns an ID at most once, copying the Bezeichnung
 * from the owner's LeftBibliothek and telling the owner that LeftBibliothek changed. IsReadOnly,
 * IsGlobal and the Bezeichnung getter all look the current ID up in MandantBibliotheken. Negative
 * IDs mark internal kinds, read by Bibliotheksart and SpecialLibType. Every change is reported
 * through PropertyChanged via the two Changed overloads.
 */
using DevExpress.Mvvm;
using Microsoft.VisualBasic.CompilerServices;
using seltania.controlsWPF;
using Priletra.life.Types;
using Priletra.Security;
using static Priletra.life.drive.QLDbInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Priletra.life.drive
{
    public class BibliothekViewModel : INotifyPropertyChanged
    {
        private ConditionCommand _RemoveLibCommand;
        public ConditionCommand RemoveLibCommand
        {
            get
            {
                return _RemoveLibCommand;
            }

            set
            {
                _RemoveLibCommand = value;
            }
        }

        private MandantViewModel _Mandant;
        internal string _Bezeichnung;
        private int? __ID;

        public event PropertyChangedEventHandler PropertyChanged;

        public BibliothekViewModel(MandantViewModel Mandant)
        {
            // Running the command removes this item from the owner's NewBibliotheken and raises a
            // LeftBibliothek change. It is enabled only while Mandant and MandantBibliotheken are
            // set, ID has a value and an entry with that ID exists.
            RemoveLibCommand = new ConditionCommand((object Parameter) =>
          {
              this.Mandant.NewBibliotheken.Remove(this);
              this.Mandant.Changed(x => x.LeftBibliothek);

              return;
          })
                              .AddCondition(new BooleanCondition<BibliothekViewModel>(this, (vm, parameter) => vm.Mandant != null && vm.Mandant.MandantBibliotheken != null && vm.ID.HasValue && vm.Mandant.MandantBibliotheken.Any(x => x.ID == vm.ID.Value)));

            _Bezeichnung = null;
            // Mandant is set last through its setter; no handler can be attached yet, so its
            // notification reaches nobody.
            this.Mandant = Mandant;
        }

        internal QLEnumerations.InterneBibliotheksarten Bibliotheksart
        {
            get
            {
                QLEnumerations.InterneBibliotheksarten result;
                // No ID or a non-negative ID gives None; -1 gives Aufträge and every other
                // negative ID, e.g. -2, gives Teilnehmer.
                if (!this.ID.HasValue || this.ID >= 0)
                {
                    result = QLEnumerations.InterneBibliotheksarten.None;
                }
                else
                {
                    if (this.ID == -1)
                    {
                        result = QLEnumerations.InterneBibliotheksarten.Aufträge;
                    }
                    else
                    {
                        result = QLEnumerations.InterneBibliotheksarten.Teilnehmer;
                    }
                }

                return result;
            }
        }

        internal QLSpecialLibEntry.LibType SpecialLibType
        {
            get
            {
                QLSpecialLibEntry.LibType result;
                if (!this.ID.HasValue || this.ID >= 0)
                {
                    result = QLSpecialLibEntry.LibType.None;
                }
                else
                {
                    // A negative ID is cast straight to the enum, so the enum's numeric values
                    // must match those IDs.
                    result = (QLSpecialLibEntry.LibType)this.ID.Value;
                }

                return result;
            }
        }

        public MandantViewModel Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
                this.Changed(nameof(Mandant));
            }
        }

        public string Bezeichnung
        {
            get
            {
                // Yields null while MandantBibliotheken has no entry with this ID; the stored text
                // stays in _Bezeichnung.
                if (!Mandant.MandantBibliotheken.Any(x => x.ID == ID.Value))
                    return null;
                else
                    return _Bezeichnung;
            }

            set
            {
                this._Bezeichnung = value;
                this.Changed("Bezeichnung");
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // True only when some entry with this ID is OnlyRead and none with it is writable;
                // two entries with ID 5, one OnlyRead and one not, give false.
                return Mandant.MandantBibliotheken.Any(x => x.ID == ID.Value && x.OnlyRead) && !Mandant.MandantBibliotheken.Any(x => x.ID == ID.Value && !x.OnlyRead);
            }
        }




        /// <summary>
        /// Sets the backing field without notifications; ID below raises them.
        /// </summary>
        public int? _ID
        {
            get
            {
                return __ID;
            }
            set
            {
                __ID = value;
            }
        }

        public int? ID
        {
            get
            {
                return _ID;
            }
            set
            {
                this._ID = value;

                // SetID and IsGlobal are derived from ID, so their bindings are refreshed too.
                this.Changed("ID");
                Changed("SetID");
                Changed(nameof(IsGlobal));
            }
        }

        public bool? IsGlobal 
        { 
            get 
            {
                // Null when ID is unset or no entry matches; otherwise the first matching entry's
                // IsGlobal.
                return ID.HasValue ? Mandant.MandantBibliotheken.FirstOrDefault(x=>x.ID==ID.Value)?.IsGlobal : null;
            }
        }

        public int? SetID
        {
            get
            {
                return ID;
            }
            set
            {
                // The local ID shadows the property; a null value, or any value once an ID exists,
                // is ignored.
                int? ID = value;
                if (ID.HasValue && !this._ID.HasValue)
                {
                    // Bezeichnung comes from the matching LeftBibliothek entry, or null if none
                    // matches, and is set before ID.
                    this.Bezeichnung = this.Mandant.LeftBibliothek.Where((QLDbInterface.DbUserMandantLib x) => x.ID == ID.Value).Select((QLDbInterface.DbUserMandantLib x) => x.Bezeichnung).FirstOrDefault<string>();
                    this.ID = ID;
                    this.Mandant.Changed((MandantViewModel x) => x.LeftBibliothek);
                }
            }
        }

        public void Changed(string Propname = null)
        {
            // Calling Changed() with no argument lands here and throws.
            if (Propname == null)
                throw new InvalidOperationException("Changed benötigt einen Property namen oder eine einfache Funktion mit Object.Property");

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propname));
        }

        public void Changed(Expression<Func<BibliothekViewModel, object>> Expression)
        {
            // Only a conversion node around x.Property passes; the compiler emits one when a
            // value-type property such as ID is boxed to object. For a reference-type property
            // like Bezeichnung the body is a plain member access, unary is null and the method
            // throws.
            UnaryExpression unary = Expression.Body as UnaryExpression;
            MemberExpression member = unary?.Operand as MemberExpression;
            if (member != null && member.Expression is ParameterExpression && member.Member is PropertyInfo)
            {
                string item = member.Member.Name;

                this.Changed(item);
                return;
            }
            throw new InvalidOperationException("Changed benötigt einen Property namen, eine einfache Funktion mit Object.Property oder muss aus der gewünschten Property aus aufgerufen werden");
        }
    }
}
