/*
 * Serves as an abstract base for view models that report no ID. It exposes an isProcessing flag
 * that raises change notification through CheckPropertyChanged, and holds a CancellationToken
 * field for subclasses.
 */
using System.Threading;
using Priletra.text.common.Models;

namespace Priletra.text.ViewModels
{
    public abstract class DefaultViewModel : BaseModel
    {
        public override int? ID => null;

        private bool _isProcessing;
        public bool isProcessing
        {
            get
            {
                return _isProcessing;
            }
            set
            {
                // setzt den wert und teilt mit dass dieser geändert wurde       
                CheckPropertyChanged(nameof(this.isProcessing), ref this._isProcessing, value);
            }
        }
        protected CancellationToken cancelToken = new CancellationToken();
    }

}
