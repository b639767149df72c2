/*
 * Runs registered actions whenever a named property raises PropertyChanged, so derived view models
 * can recompute dependent properties. AddPropertyDependency fills a dictionary from property name
 * to actions, and the handler hooked in the constructor reads it. Between
 * StartQueuingDependencyUpdates and StopQueuingDependencyUpdates the handler only records names;
 * the stop call then runs each action registered for any recorded name once.
 */
using Raldero.Components.UI;
using System.ComponentModel;

namespace Priletra.life.Content.ViewModels.Items
{
    /// <summary>
	/// Ergänzt SingleDbDataItemViewModel um Abhängigkeiten zwischen Properties: Ändert sich eine Property, werden die dafür registrierten Aktualisierungen ausgeführt.
	/// Die Aktualisierungen können gesammelt und beim Beenden des Sammelns einmalig ausgeführt werden.
	/// </summary>
 	public abstract class BeziehungViewModelBase<T> : SingleDbDataItemViewModel<T> where T : Priletra.life.data.EntityClasses.CommonEntityBase
    {
        public BeziehungViewModelBase()
        {
            PropertyChanged += CheckPropertyDependenciesOnChange;
        }

        private readonly Dictionary<string, List<Action>> _propertyDependencies = new Dictionary<string, List<Action>>();

        private void CheckPropertyDependenciesOnChange(object sender, PropertyChangedEventArgs e)
        {
            var propInfo = e.PropertyName;

            if (!_propertyDependencies.ContainsKey(propInfo))
            {
                return;
            }

            // While queuing, the name is only recorded; repeated names do no harm because the stop
            // call drops duplicate actions.
            if (QueueDependencyUpdates)
            {
                UpdatedPropertiesQueue.Add(propInfo);
                return;
            }

            foreach (var item in _propertyDependencies[propInfo])
            {
                item.Invoke();
            }
        }

        protected void AddPropertyDependency(string propertyName, Action updateDependentPropertyFunc)
        {
            if (!_propertyDependencies.ContainsKey(propertyName))
            {
                _propertyDependencies[propertyName] = new List<Action>();
            }

            // Delegates compare by target and method, so the same method is added only once per
            // property.
            if (!_propertyDependencies[propertyName].Contains(updateDependentPropertyFunc))
            {
                _propertyDependencies[propertyName].Add(updateDependentPropertyFunc);
            }
        }

        #region ~~~~~~~~~~ dependency update queue ~~~~~~~~~~

        private bool QueueDependencyUpdates = false;
        private List<string> UpdatedPropertiesQueue;

        public void StartQueuingDependencyUpdates()
        {
            if (UpdatedPropertiesQueue == null)
            {
                UpdatedPropertiesQueue = new List<string>();
            }
            QueueDependencyUpdates = true;
        }

        public void StopQueuingDependencyUpdates()
        {
            // Needs a prior start call, since the queue list is null otherwise. Queuing is
            // switched off before the actions run, so changes they make fire their own
            // dependencies at once.
            var notify = _propertyDependencies.Where(x => UpdatedPropertiesQueue.Contains(x.Key)).SelectMany(x => x.Value).Distinct();
            QueueDependencyUpdates = false;

            foreach (var item in notify)
            {
                item.Invoke();
            }

            UpdatedPropertiesQueue = null;
        }

        #endregion
    }
}
