using Priletra.life.data.EntityClasses;


namespace Priletra.life.Classes.Dokumente.Models {
    #region Hilfsklassen
    /// <summary>
    /// Diese Klasse wird zur Porzession der nested set-Daten für die Verankerung in neuen Dokumenten benutzt.
    /// </summary>
    class DokumentPathModel {
        /// <summary>
        /// L and R are the left and right bounds in the nested set, so a node's descendants lie
        /// strictly between them.
        /// </summary>
        internal int Id, L, R;
        internal string Bezeichnung;
        internal long? LinkId;
    }

    #endregion Hilfsklassen
}
