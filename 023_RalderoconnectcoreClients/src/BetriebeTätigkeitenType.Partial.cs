using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.Key("ID")]
    public class BetriebeTätigkeiten : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _BetriebID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Tätigkeit;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _MinAlter;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DKZ;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Führerscheinklassen;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _MinSchulabschluss;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Betriebe _Betrieb;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BetriebeTätigkeiten CreateBetriebeTätigkeiten(int ID, string tätigkeit, Betriebe betrieb)
        {
            var betriebTätigkeit = new BetriebeTätigkeiten();
            betriebTätigkeit.ID = ID;
            betriebTätigkeit.Tätigkeit = tätigkeit;
            if (betrieb == null)
            {
                throw new ArgumentNullException("betrieb");
            }
            betriebTätigkeit.Betrieb = betrieb;
            return betriebTätigkeit;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "ID is required.")]
        public virtual int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? BetriebID
        {
            get { return _BetriebID; }
            set { _BetriebID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Tätigkeit is required.")]
        public virtual string Tätigkeit
        {
            get { return _Tätigkeit; }
            set { _Tätigkeit = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get { return _Bemerkungen; }
            set { _Bemerkungen = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? MinAlter
        {
            get { return _MinAlter; }
            set { _MinAlter = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DKZ
        {
            get { return _DKZ; }
            set { _DKZ = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Führerscheinklassen
        {
            get { return _Führerscheinklassen; }
            set { _Führerscheinklassen = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? MinSchulabschluss
        {
            get { return _MinSchulabschluss; }
            set { _MinSchulabschluss = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
        {
            get { return _TechDaten; }
            set { _TechDaten = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Betrieb is required.")]
        public virtual Betriebe Betrieb
        {
            get { return _Betrieb; }
            set { _Betrieb = value; }
        }

        public BetriebeTätigkeiten()
        {
        }
    }
}
