namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;
    using System.CodeDom.Compiler;

    public class BerichtshefteEinträgeTexteSingle : DataServiceQuerySingle<BerichtshefteEinträgeTexte>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BausteineTnAbschnitteSingle _IndividufenveRixbschnitt;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LehrpläneInhalteSingle _Lehrplanabschnitt;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BerichtshefteEinträgeSingle _Eintrag;

        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerichtshefteEinträgeTexteSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerichtshefteEinträgeTexteSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Diese Klasse erlaubt die interaktive Abfrage des Dienstes
        /// </summary>
        public BerichtshefteEinträgeTexteSingle(DataServiceQuerySingle<BerichtshefteEinträgeTexte> query) : 
                base(query)
        {
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BausteineTnAbschnitteSingle IndividufenveRixbschnitt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._IndividufenveRixbschnitt == null))
                {
                    this._IndividufenveRixbschnitt = new BausteineTnAbschnitteSingle(this.Context, this.GetPath("IndividufenveRixbschnitt"));
                }
                return this._IndividufenveRixbschnitt;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LehrpläneInhalteSingle Lehrplanabschnitt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Lehrplanabschnitt == null))
                {
                    this._Lehrplanabschnitt = new LehrpläneInhalteSingle(this.Context, this.GetPath("Lehrplanabschnitt"));
                }
                return this._Lehrplanabschnitt;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BerichtshefteEinträgeSingle Eintrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Eintrag == null))
                {
                    this._Eintrag = new BerichtshefteEinträgeSingle(this.Context, this.GetPath("Eintrag"));
                }
                return this._Eintrag;
            }
        }
    }
}
