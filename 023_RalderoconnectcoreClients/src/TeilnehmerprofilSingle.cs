#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    using System;
    using Microsoft.OData.Client;
    using Microsoft.OData.Edm;
    
    /// <summary>
    /// Class allowing single navigation from the OData service.
    /// </summary>
    public class TeilnehmerprofilSingle : Microsoft.OData.Client.DataServiceQuerySingle<Teilnehmerprofil>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilBerufsorte> _Berufsorte;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilBerufswuensche> _Berufswuensche;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilEigenschaften> _Softskills;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilKenntnisse> _Hardskills;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteSingle _Dokument;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        
        /// <summary>
        /// Initialize a new TeilnehmerprofilSingle object.
        /// </summary>
        public TeilnehmerprofilSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new TeilnehmerprofilSingle object.
        /// </summary>
        public TeilnehmerprofilSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new TeilnehmerprofilSingle object.
        /// </summary>
        public TeilnehmerprofilSingle(Microsoft.OData.Client.DataServiceQuerySingle<Teilnehmerprofil> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilBerufsorte> Berufsorte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berufsorte == null))
                {
                    this._Berufsorte = this.Context.CreateQuery<TeilnehmerprofilBerufsorte>(GetPath("Berufsorte"));
                }
                return this._Berufsorte;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilBerufswuensche> Berufswuensche
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berufswuensche == null))
                {
                    this._Berufswuensche = this.Context.CreateQuery<TeilnehmerprofilBerufswuensche>(GetPath("Berufswuensche"));
                }
                return this._Berufswuensche;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilEigenschaften> Softskills
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Softskills == null))
                {
                    this._Softskills = this.Context.CreateQuery<TeilnehmerprofilEigenschaften>(GetPath("Softskills"));
                }
                return this._Softskills;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerprofilKenntnisse> Hardskills
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Hardskills == null))
                {
                    this._Hardskills = this.Context.CreateQuery<TeilnehmerprofilKenntnisse>(GetPath("Hardskills"));
                }
                return this._Hardskills;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumenteSingle Dokument
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokument == null))
                {
                    this._Dokument = new DokumenteSingle(this.Context, GetPath("Dokument"));
                }
                return this._Dokument;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
    }
}
