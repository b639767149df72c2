using Microsoft.OData.Client;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients
{
    public class DokumenteSingle : Microsoft.OData.Client.DataServiceQuerySingle<Dokumente>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Transaktionen> _Transaktionen;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Transaktionen> _TransaktionenAnwort;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ereignisse> _Ereignis;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EreignisseAnlagen> _EreignisseAnlagen;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Teilnehmerprofil> _Teilnehmerprofil;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<DokumenteMeta> _Metadaten;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumententypenSingle _Dokumententyp;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumentPfadeSingle _Pfad;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BankverbindungenUmsätze> _BankverbindungenUmsätze;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Buchungen> _Buchungen;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Export> _Export;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Berichte> _Berichte;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Beurteilungen> _Beurteilung;

        /// <summary>
        /// Initializes a new DokumenteSingle object.
        /// </summary>
        public DokumenteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initializes a new DokumenteSingle object.
        /// </summary>
        public DokumenteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initializes a new DokumenteSingle object.
        /// </summary>
        public DokumenteSingle(Microsoft.OData.Client.DataServiceQuerySingle<Dokumente> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Entity.Dokumente.Transaktionen in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Transaktionen> Transaktionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Transaktionen == null))
                {
                    this._Transaktionen = this.Context.CreateQuery<Transaktionen>(this.GetPath("Transaktionen"));
                }
                return this._Transaktionen;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.TransaktionenAnwort in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Transaktionen> TransaktionenAnwort
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TransaktionenAnwort == null))
                {
                    this._TransaktionenAnwort = this.Context.CreateQuery<Transaktionen>(this.GetPath("TransaktionenAnwort"));
                }
                return this._TransaktionenAnwort;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.Ereignis in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ereignisse> Ereignis
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ereignis == null))
                {
                    this._Ereignis = this.Context.CreateQuery<Ereignisse>(this.GetPath("Ereignis"));
                }
                return this._Ereignis;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.EreignisseAnlagen in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EreignisseAnlagen> EreignisseAnlagen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._EreignisseAnlagen == null))
                {
                    this._EreignisseAnlagen = this.Context.CreateQuery<EreignisseAnlagen>(this.GetPath("EreignisseAnlagen"));
                }
                return this._EreignisseAnlagen;
            }
        }
        /// <summary>
        /// There are no comments for Entity.Dokumente.Teilnehmerprofil in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Teilnehmerprofil> Teilnehmerprofil
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnehmerprofil == null))
                {
                    this._Teilnehmerprofil = this.Context.CreateQuery<Teilnehmerprofil>(this.GetPath("Teilnehmerprofil"));
                }
                return this._Teilnehmerprofil;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.Metadaten in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<DokumenteMeta> Metadaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Metadaten == null))
                {
                    this._Metadaten = this.Context.CreateQuery<DokumenteMeta>(this.GetPath("Metadaten"));
                }
                return this._Metadaten;
            }
        }
        /// <summary>
        /// There are no comments for Entity.Dokumente.Dokumententyp in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumententypenSingle Dokumententyp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumententyp == null))
                {
                    this._Dokumententyp = new DokumententypenSingle(this.Context, this.GetPath("Dokumententyp"));
                }
                return this._Dokumententyp;
            }
        }
        /// <summary>
        /// There are no comments for Entity.Dokumente.Pfad in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumentPfadeSingle Pfad
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Pfad == null))
                {
                    this._Pfad = new DokumentPfadeSingle(this.Context, this.GetPath("Pfad"));
                }
                return this._Pfad;
            }
        }
        /// <summary>
        /// There are no comments for Entity.Dokumente.BankverbindungenUmsätze in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BankverbindungenUmsätze> BankverbindungenUmsätze
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BankverbindungenUmsätze == null))
                {
                    this._BankverbindungenUmsätze = this.Context.CreateQuery<BankverbindungenUmsätze>(this.GetPath("BankverbindungenUmsätze"));
                }
                return this._BankverbindungenUmsätze;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.Buchungen in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Buchungen> Buchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null))
                {
                    this._Buchungen = this.Context.CreateQuery<Buchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.Export in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Export> Export
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Export == null))
                {
                    this._Export = this.Context.CreateQuery<Export>(this.GetPath("Export"));
                }
                return this._Export;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.Berichte in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Berichte> Berichte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berichte == null))
                {
                    this._Berichte = this.Context.CreateQuery<Berichte>(this.GetPath("Berichte"));
                }
                return this._Berichte;
            }
        }

        /// <summary>
        /// There are no comments for Entity.Dokumente.Beurteilung in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Beurteilungen> Beurteilung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Beurteilung == null))
                {
                    this._Beurteilung = this.Context.CreateQuery<Beurteilungen>(this.GetPath("Beurteilung"));
                }
                return this._Beurteilung;
            }
        }
    }
}
