using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.Key("ID")]
    public class Beurteilungen : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _ZielvereinbarungID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _DokumentID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Guid? _EreignisEreignisID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Guid? _AntwortEreignisEreignisID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool? _Zustimmung;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeit;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DateTimeOffset? _DatumVorgängerLuV;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool? _Ausgehändigt;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DateTimeOffset? _AusgehändigtAm;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _Anlass;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SonstigerAnlass;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Entscheidungsvorschlag;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _Status;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int? _Versandart;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ereignisse _AntwortEreignis;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ereignisse _Ereignis;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Dokumente _Dokument;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Zielvereinbarungen _Zielvereinbarung;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Beurteilungen CreateBeurteilungen(int ID, ZeitraumType gültigkeit, TechDatenType techDaten, Zielvereinbarungen zielvereinbarung)
        {
            var beurteilung = new Beurteilungen();
            beurteilung.ID = ID;
            if (gültigkeit == null)
            {
                throw new ArgumentNullException("gültigkeit");
            }
            beurteilung.Gültigkeit = gültigkeit;
            if (techDaten == null)
            {
                throw new ArgumentNullException("techDaten");
            }
            beurteilung.TechDaten = techDaten;
            if (zielvereinbarung == null)
            {
                throw new ArgumentNullException("zielvereinbarung");
            }
            beurteilung.Zielvereinbarung = zielvereinbarung;
            return beurteilung;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "ID is required.")]
        public virtual int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? ZielvereinbarungID
        {
            get { return _ZielvereinbarungID; }
            set { _ZielvereinbarungID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? DokumentID
        {
            get { return _DokumentID; }
            set { _DokumentID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Guid? EreignisEreignisID
        {
            get { return _EreignisEreignisID; }
            set { _EreignisEreignisID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Guid? AntwortEreignisEreignisID
        {
            get { return _AntwortEreignisEreignisID; }
            set { _AntwortEreignisEreignisID = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual bool? Zustimmung
        {
            get { return _Zustimmung; }
            set { _Zustimmung = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Gültigkeit is required.")]
        public virtual ZeitraumType Gültigkeit
        {
            get { return _Gültigkeit; }
            set { _Gültigkeit = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DateTimeOffset? DatumVorgängerLuV
        {
            get { return _DatumVorgängerLuV; }
            set { _DatumVorgängerLuV = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual bool? Ausgehändigt
        {
            get { return _Ausgehändigt; }
            set { _Ausgehändigt = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DateTimeOffset? AusgehändigtAm
        {
            get { return _AusgehändigtAm; }
            set { _AusgehändigtAm = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? Anlass
        {
            get { return _Anlass; }
            set { _Anlass = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SonstigerAnlass
        {
            get { return _SonstigerAnlass; }
            set { _SonstigerAnlass = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Entscheidungsvorschlag
        {
            get { return _Entscheidungsvorschlag; }
            set { _Entscheidungsvorschlag = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int? Versandart
        {
            get { return _Versandart; }
            set { _Versandart = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "TechDaten is required.")]
        public virtual TechDatenType TechDaten
        {
            get { return _TechDaten; }
            set { _TechDaten = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften
        {
            get { return _Eigenschaften; }
            set { _Eigenschaften = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Ereignisse AntwortEreignis
        {
            get { return _AntwortEreignis; }
            set { _AntwortEreignis = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Ereignisse Ereignis
        {
            get { return _Ereignis; }
            set { _Ereignis = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Dokumente Dokument
        {
            get { return _Dokument; }
            set { _Dokument = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Zielvereinbarung is required.")]
        public virtual Zielvereinbarungen Zielvereinbarung
        {
            get { return _Zielvereinbarung; }
            set { _Zielvereinbarung = value; }
        }

        public Beurteilungen()
        {
        }
    }
}
