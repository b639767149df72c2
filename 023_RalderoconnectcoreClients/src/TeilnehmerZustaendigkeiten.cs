namespace Raldero.connect.core.Clients {
    [Microsoft.OData.Client.Key("ID")]
    public class TeilnehmerZustaendigkeiten : ZustaendigkeitenBase {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        /// <summary>
        /// Create a new TeilnehmerZustaendigkeiten object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="zeitraum">Initial value of the Zeitraum property.</param>
        /// <param name="techDaten">Initial value of the TechDaten property.</param>
        /// <param name="zustaendigkeit">Initial value of the Zustaendigkeit property.</param>
        /// <param name="teilnahmeverlaufID">Initial value of the TeilnahmeverlaufID property.</param>
        /// <param name="teilnahmeverlauf">Initial value of the Teilnahmeverlauf property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static TeilnehmerZustaendigkeiten CreateTeilnehmerZustaendigkeiten(int ID, ZeitraumType zeitraum, TechDatenType techDaten, Zustaendigkeiten zustaendigkeit, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf) {
            TeilnehmerZustaendigkeiten teilnehmerZustaendigkeiten = new TeilnehmerZustaendigkeiten();
            teilnehmerZustaendigkeiten.ID = ID;
            if ((zeitraum == null)) {
                throw new System.ArgumentNullException("zeitraum");
            }
            teilnehmerZustaendigkeiten.Zeitraum = zeitraum;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            teilnehmerZustaendigkeiten.TechDaten = techDaten;
            if ((zustaendigkeit == null)) {
                throw new System.ArgumentNullException("zustaendigkeit");
            }
            teilnehmerZustaendigkeiten.Zustaendigkeit = zustaendigkeit;
            teilnehmerZustaendigkeiten.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null)) {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            teilnehmerZustaendigkeiten.Teilnahmeverlauf = teilnahmeverlauf;
            return teilnehmerZustaendigkeiten;
        }
        
        /// <summary>
        /// There are no comments for TeilnahmeverlaufID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID {
            get {
                return this._TeilnahmeverlaufID;
            }
            set {
                this._TeilnahmeverlaufID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf {
            get {
                return this._Teilnahmeverlauf;
            }
            set {
                this._Teilnahmeverlauf = value;
            }
        }
    }
}
