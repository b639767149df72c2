namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;
    using System.CodeDom.Compiler;

    
    /// <summary>
    /// &lt;p&gt;Typische berufsbezogene Details zur Person: Familienstand, Berufswünsche, Führerschein. Individuelle Werdegang-Daten zu den beruflichen Zielorten: Die Dokumente (Anhänge) zur beruflichen Qualifizierung (Zeugnisse, AZAV-Teilnehmerbescheinigung&lt;/p&gt;
    /// </summary>
    public class BerufsdatenSingle : DataServiceQuerySingle<Berufsdaten>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<BerufsdatenAusbildungen> _Ausbildungen;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<BerufsdatenPraktika> _Praktika;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<BerufsdatenQualifikationen> _Qualifikationen;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<BerufsdatenWerdegang> _Werdegang;

        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerufsdatenSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerufsdatenSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerufsdatenSingle(DataServiceQuerySingle<Berufsdaten> query) : 
                base(query)
        {
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<BerufsdatenAusbildungen> Ausbildungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ausbildungen == null))
                {
                    this._Ausbildungen = this.Context.CreateQuery<BerufsdatenAusbildungen>(this.GetPath("Ausbildungen"));
                }
                return this._Ausbildungen;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<BerufsdatenPraktika> Praktika
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Praktika == null))
                {
                    this._Praktika = this.Context.CreateQuery<BerufsdatenPraktika>(this.GetPath("Praktika"));
                }
                return this._Praktika;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<BerufsdatenQualifikationen> Qualifikationen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Qualifikationen == null))
                {
                    this._Qualifikationen = this.Context.CreateQuery<BerufsdatenQualifikationen>(this.GetPath("Qualifikationen"));
                }
                return this._Qualifikationen;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<BerufsdatenWerdegang> Werdegang
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Werdegang == null))
                {
                    this._Werdegang = this.Context.CreateQuery<BerufsdatenWerdegang>(this.GetPath("Werdegang"));
                }
                return this._Werdegang;
            }
        }
    }
}
