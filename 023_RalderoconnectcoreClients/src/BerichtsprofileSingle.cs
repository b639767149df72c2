namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;
    using System.CodeDom.Compiler;

    
    /// <summary>
    /// Formatdefinitionen für Berichtshefte (Kopfzeile, Timelog, Fußzeile), ggf. differenziert nach verschiedenen Maßnahmetypen bzw. berichtenden Personengruppen (TN, Azubi, ...)
    /// </summary>
    public class BerichtsprofileSingle : DataServiceQuerySingle<Berichtsprofile>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypenSingle _Massnahmetyp;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerichtsprofileSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerichtsprofileSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerichtsprofileSingle(DataServiceQuerySingle<Berichtsprofile> query) : 
                base(query)
        {
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypenSingle Massnahmetyp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Massnahmetyp == null))
                {
                    this._Massnahmetyp = new AuftraegeTypenSingle(this.Context, this.GetPath("Massnahmetyp"));
                }
                return this._Massnahmetyp;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
    }
}
