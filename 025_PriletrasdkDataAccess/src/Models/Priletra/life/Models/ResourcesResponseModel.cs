/*
 * Result of a resource request: a processing state plus an optional server note.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class ResourcesResponseModel
    {
        /// <summary>
        /// Plain backing fields with no logic; ResultState starts as ResourcesServerStates.None (0)
        /// and ServerNote as null until set.
        /// </summary>
        private ResourcesServerStates _ResultState;
        private string _ServerNote;

        /// <summary>
        /// Bearbeitungsstatus der Ressource
        /// </summary>
        public ResourcesServerStates ResultState
        {
            get { return _ResultState; }
            set { _ResultState = value; }
        }

        /// <summary>
        /// Ggf. geloggter Delay in Provider
        /// </summary>
        public string ServerNote
        {
            get { return _ServerNote; }
            set { _ServerNote = value; }
        }
    }
}
