using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.Key("ID")]
    public class BetriebeAusbildungsberufe : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Berufsbezeichnung;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DKZ;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _MinSchulabschluss;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _MinAlter;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Fuehrerscheinklassen;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _BetriebID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Betriebe _Betrieb;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BetriebeAusbildungsberufe CreateBetriebeAusbildungsberufe(int ID, string berufsbezeichnung, Betriebe betrieb)
        {
            var ausbildungsberuf = new BetriebeAusbildungsberufe();
            ausbildungsberuf.ID = ID;
            ausbildungsberuf.Berufsbezeichnung = berufsbezeichnung;
            if (betrieb == null)
            {
                throw new ArgumentNullException("betrieb");
            }
            ausbildungsberuf.Betrieb = betrieb;
            return ausbildungsberuf;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "ID is required.")]
        public virtual int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Berufsbezeichnung is required.")]
        public virtual string Berufsbezeichnung
        {
            get { return _Berufsbezeichnung; }
            set { _Berufsbezeichnung = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DKZ
        {
            get { return _DKZ; }
            set { _DKZ = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? MinSchulabschluss
        {
            get { return _MinSchulabschluss; }
            set { _MinSchulabschluss = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? MinAlter
        {
            get { return _MinAlter; }
            set { _MinAlter = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Fuehrerscheinklassen
        {
            get { return _Fuehrerscheinklassen; }
            set { _Fuehrerscheinklassen = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get { return _Bemerkungen; }
            set { _Bemerkungen = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? BetriebID
        {
            get { return _BetriebID; }
            set { _BetriebID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Betrieb is required.")]
        public virtual Betriebe Betrieb
        {
            get { return _Betrieb; }
            set { _Betrieb = value; }
        }

        public BetriebeAusbildungsberufe()
        {
        }
    }
}
