using Microsoft.OData.Client;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.emaw.Data.Models.Emaw.Teilnehmer in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class Teilnehmer : PersonenBase
    {
        /// <summary>
        /// Create a new Teilnehmer object.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Teilnehmer CreateTeilnehmer(int ID, int mandantenID, Mandanten mandant, TeilnehmerInfos zusatzinfos)
        {
            Teilnehmer teilnehmer = new Teilnehmer();
            teilnehmer.ID = ID;
            teilnehmer.MandantenID = mandantenID;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            teilnehmer.Mandant = mandant;
            if ((zusatzinfos == null))
            {
                throw new System.ArgumentNullException("zusatzinfos");
            }
            teilnehmer.Zusatzinfos = zusatzinfos;
            return teilnehmer;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _MandantenID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _Geschreddert;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _GeschreddertDatum;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GeschreddertUser;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnehmerInfos _Zusatzinfos;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "MandantenID is required.")]
        public virtual int MandantenID
        {
            get
            {
                return _MandantenID;
            }
            set
            {
                _MandantenID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> Geschreddert
        {
            get
            {
                return _Geschreddert;
            }
            set
            {
                _Geschreddert = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> GeschreddertDatum
        {
            get
            {
                return _GeschreddertDatum;
            }
            set
            {
                _GeschreddertDatum = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GeschreddertUser
        {
            get
            {
                return _GeschreddertUser;
            }
            set
            {
                _GeschreddertUser = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return _Mandant;
            }
            set
            {
                _Mandant = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage = "Zusatzinfos is required.")]
        public virtual TeilnehmerInfos Zusatzinfos
        {
            get
            {
                return _Zusatzinfos;
            }
            set
            {
                _Zusatzinfos = value;
            }
        }
    }
}
