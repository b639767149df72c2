using Microsoft.OData.Client;
using System;
using System.CodeDom.Compiler;
using System.Linq.Expressions;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.emaw.Data.Models.Emaw.TeilnehmerEmawDatenSingle in the schema.
    /// </summary>
    public class TeilnehmerEmawDatenSingle : DataServiceQuerySingle<TeilnehmerEmawDaten>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AnmeldungKontakt;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _RueckmeldungKontakt;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _Anmeldung;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _Eintritt;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _Austritt;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _ZusageTräger;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AbsageTräger;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _ZusageAA;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AbsageAA;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AustrittVorzeitigTräger;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AustrittVorzeitigAA;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AustrittBestätigung;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AustrittAblehnung;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _LöschungAusEmaw;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _FragebogenEsf;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _NichtantrittTräger;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _NichtantrittBestätigung;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _NichtantrittAblehnung;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _AsaPhase1Ende;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VerfahrenszweigeSingle _Verfahrenszweig;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Registrierung;
        
        public TeilnehmerEmawDatenSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public TeilnehmerEmawDatenSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public TeilnehmerEmawDatenSingle(DataServiceQuerySingle<TeilnehmerEmawDaten> query) : 
                base(query)
        {
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AnmeldungKontakt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnmeldungKontakt == null))
                {
                    this._AnmeldungKontakt = new EreignisSingle(this.Context, this.GetPath("AnmeldungKontakt"));
                }
                return this._AnmeldungKontakt;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle RueckmeldungKontakt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._RueckmeldungKontakt == null))
                {
                    this._RueckmeldungKontakt = new EreignisSingle(this.Context, this.GetPath("RueckmeldungKontakt"));
                }
                return this._RueckmeldungKontakt;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle Anmeldung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Anmeldung == null))
                {
                    this._Anmeldung = new EreignisSingle(this.Context, this.GetPath("Anmeldung"));
                }
                return this._Anmeldung;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle Eintritt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Eintritt == null))
                {
                    this._Eintritt = new EreignisSingle(this.Context, this.GetPath("Eintritt"));
                }
                return this._Eintritt;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle Austritt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Austritt == null))
                {
                    this._Austritt = new EreignisSingle(this.Context, this.GetPath("Austritt"));
                }
                return this._Austritt;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle ZusageTräger
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ZusageTräger == null))
                {
                    this._ZusageTräger = new EreignisSingle(this.Context, this.GetPath("ZusageTräger"));
                }
                return this._ZusageTräger;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AbsageTräger
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AbsageTräger == null))
                {
                    this._AbsageTräger = new EreignisSingle(this.Context, this.GetPath("AbsageTräger"));
                }
                return this._AbsageTräger;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle ZusageAA
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ZusageAA == null))
                {
                    this._ZusageAA = new EreignisSingle(this.Context, this.GetPath("ZusageAA"));
                }
                return this._ZusageAA;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AbsageAA
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AbsageAA == null))
                {
                    this._AbsageAA = new EreignisSingle(this.Context, this.GetPath("AbsageAA"));
                }
                return this._AbsageAA;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AustrittVorzeitigTräger
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AustrittVorzeitigTräger == null))
                {
                    this._AustrittVorzeitigTräger = new EreignisSingle(this.Context, this.GetPath("AustrittVorzeitigTräger"));
                }
                return this._AustrittVorzeitigTräger;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AustrittVorzeitigAA
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AustrittVorzeitigAA == null))
                {
                    this._AustrittVorzeitigAA = new EreignisSingle(this.Context, this.GetPath("AustrittVorzeitigAA"));
                }
                return this._AustrittVorzeitigAA;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AustrittBestätigung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AustrittBestätigung == null))
                {
                    this._AustrittBestätigung = new EreignisSingle(this.Context, this.GetPath("AustrittBestätigung"));
                }
                return this._AustrittBestätigung;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AustrittAblehnung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AustrittAblehnung == null))
                {
                    this._AustrittAblehnung = new EreignisSingle(this.Context, this.GetPath("AustrittAblehnung"));
                }
                return this._AustrittAblehnung;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle LöschungAusEmaw
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._LöschungAusEmaw == null))
                {
                    this._LöschungAusEmaw = new EreignisSingle(this.Context, this.GetPath("LöschungAusEmaw"));
                }
                return this._LöschungAusEmaw;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle FragebogenEsf
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FragebogenEsf == null))
                {
                    this._FragebogenEsf = new EreignisSingle(this.Context, this.GetPath("FragebogenEsf"));
                }
                return this._FragebogenEsf;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle NichtantrittTräger
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._NichtantrittTräger == null))
                {
                    this._NichtantrittTräger = new EreignisSingle(this.Context, this.GetPath("NichtantrittTräger"));
                }
                return this._NichtantrittTräger;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle NichtantrittBestätigung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._NichtantrittBestätigung == null))
                {
                    this._NichtantrittBestätigung = new EreignisSingle(this.Context, this.GetPath("NichtantrittBestätigung"));
                }
                return this._NichtantrittBestätigung;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle NichtantrittAblehnung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._NichtantrittAblehnung == null))
                {
                    this._NichtantrittAblehnung = new EreignisSingle(this.Context, this.GetPath("NichtantrittAblehnung"));
                }
                return this._NichtantrittAblehnung;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle AsaPhase1Ende
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AsaPhase1Ende == null))
                {
                    this._AsaPhase1Ende = new EreignisSingle(this.Context, this.GetPath("AsaPhase1Ende"));
                }
                return this._AsaPhase1Ende;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VerfahrenszweigeSingle Verfahrenszweig
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verfahrenszweig == null))
                {
                    this._Verfahrenszweig = new VerfahrenszweigeSingle(this.Context, this.GetPath("Verfahrenszweig"));
                }
                return this._Verfahrenszweig;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Registrierung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Registrierung == null))
                {
                    this._Registrierung = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Registrierung"));
                }
                return this._Registrierung;
            }
        }
    }
}
