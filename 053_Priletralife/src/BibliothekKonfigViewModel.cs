/*
 * Wraps a document category database entry for editing in the UI. Each property reads from and
 * writes to the wrapped entry directly, then calls Changed with its own property name, so the
 * entry holds all the state. Global scope has no field of its own: it is derived from whether the
 * entry's client id is empty.
 */
using DevExpress.Mvvm.Native;
using Priletra.life.Identity;
using Raldero.Components.UI;
using System;

namespace Priletra.life
{
    public class BibliothekKonfigViewModel : ViewModelBase
    {
        /// <summary>
        /// Edits are written straight into this entry. The view model keeps no separate copy of its
        /// values.
        /// </summary>
        public data.EntityClasses.Dokumentkategorien DbEntry;

        public BibliothekKonfigViewModel(data.EntityClasses.Dokumentkategorien DbEntry)
        {
            this.DbEntry = DbEntry;
        }


        public int Reihenfolge
        {
            get
            {
                return DbEntry.Reihenfolge;
            }
            set
            {
                DbEntry.Reihenfolge = value;
                Changed("Reihenfolge");
            }
        }

        public String Bezeichnung
        {
            get
            {
                return DbEntry.Bezeichnung;
            }
            set
            {
                DbEntry.Bezeichnung = value;
                Changed("Bezeichnung");
            }
        }

        public String Beschreibung
        {
            get
            {
                return DbEntry.Beschreibung;
            }
            set
            {
                DbEntry.Beschreibung = value;
                Changed("Beschreibung");
            }
        }

        public bool RibbonAnzeige
        {
            get
            {
                return DbEntry.RibbonAnzeige;
            }
            set
            {
                DbEntry.RibbonAnzeige = value;
                Changed("RibbonAnzeige");
            }
        }

        /// <summary>
        /// A library counts as global when MandantenId is null. Setting true clears it. Setting
        /// false assigns IdentityManager.ClientId as read at the moment of the set, which binds the
        /// library to that client.
        /// </summary>
        public bool IsGlobalLib
        {
            get
            {
                return (!DbEntry.MandantenId.HasValue);
            }
            set
            {
                if (value)
                {
                    DbEntry.MandantenId = null;
                }
                else
                {
                    DbEntry.MandantenId = IdentityManager.ClientId;
                }
                Changed("IsGlobalLib");
            }
        }

        public bool IsGlobalAdmin => IdentityManager.User.IsGlobalAdmin;

        public life.data.ValueTypeClasses.TechDatenType TechDaten => DbEntry.TechDaten;

        protected override bool ChangeTrackingEnabled => false;
    }
}
