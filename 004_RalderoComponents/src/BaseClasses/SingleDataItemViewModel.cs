using System;
using System.Xml.Serialization;
using Raldero.Components.UI;

namespace Raldero.Components.BaseClasses
{
  /// <summary>
  /// Abstraktes ViewModel für ein einzelnes Datenelement.
  /// </summary>
  /// <typeparam name="T">Der Datentyp des zugrunde liegenden Elements.</typeparam>
  public abstract class SingleDataItemViewModel<T> : ViewModelBase
  {
    /// <summary>
    /// Methode zum Einlesen der Werte aus einem T in das ViewModel
    /// </summary>
    /// <param name="Item">Element dessen Werte eingelesen werden sollen</param>
    public abstract void ReadValues(T Item);

    /// <summary>
    /// Methode zum Rückschreiben der Werte aus dem ViewModel in ein T
    /// </summary>
    /// <param name="Item">Element in das die Werte geschrieben werden sollen</param>
    public abstract void WriteValues(T Item);

    /// <summary>
    /// Edit view models turn change tracking on; DialogViewModelBase turns it off.
    /// </summary>
    protected override bool ChangeTrackingEnabled => true;

    /// <summary>
    /// Original Element, wird immer bei der Initialisierung gefüllt.
    /// Ist das Element für dieses ViewModel nur während der Edit-Periode gültig
    /// </summary>
    [XmlIgnore]
    public T OriginalItem { get; set; }

    /// <summary>
    /// Default Konstruktor
    /// </summary>
    protected SingleDataItemViewModel() : base() { }

    /// <summary>
    /// Konstruktor für dieses ViewModel
    /// </summary>
    /// <param name="Item">Element dieses Viewmodels während der Edit-Periode</param>
    protected SingleDataItemViewModel(T Item) : this()
    {
      // ReadValues runs inside the base constructor, before the derived constructor body, so it
      // must not depend on state that constructor sets.
      InitializeOriginalItem(Item);
    }

    /// <summary>
    /// Initialisiert diese ViewModel für die Bearbeitung des Items
    /// </summary>
    /// <param name="Item">Item das bearbeitet werden soll</param>
    protected void InitializeOriginalItem(T Item)
    {
      // OriginalItem is set before ReadValues so an override can already read it.
      OriginalItem = Item;
      ReadValues(Item);
    }

    /// <summary>
    /// Setzt die Änderungen zurück, wie vor dem Ansatoßen des Editierens/Bearbeitens des Items
    /// </summary>
    public virtual void RestoreOriginalValues()
    {
      // Rereads the unchanged original, which drops edits not yet accepted; does nothing while no
      // item is assigned.
      if (OriginalItem != null)
        ReadValues(OriginalItem);
    }

    /// <summary>
    /// Akzeptiert die Änderungen und schreibt sie auf das Originalitem zurück
    /// </summary>
    public void AcceptValues()
    {
      if (OriginalItem != null)
        WriteValues(OriginalItem);
    }

    /// <summary>
    /// Schreibt Änderung vom SourceValue zum TargetValue
    /// </summary>
    public bool WriteValue<TValue>(TValue SourceValue, TValue TargetValue, Action<TValue> NotEqualsCallback)
    {
      // object.Equals treats two nulls as equal and one null as different, so the callback runs
      // only on an actual change.
      if (!Equals(SourceValue, TargetValue))
      {
        NotEqualsCallback(SourceValue);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Schreibt die Änderungen vom SourceValue zum TargetValue. Dafür wird das Property des Ziels mit dem gegebenen Namen verwendet.
    /// </summary>
    /// <typeparam name="TValue">Datentyp des Property</typeparam>
    /// <param name="SourceValue">Wert des ViewModels (in diesem ViewModel)</param>
    /// <param name="TargetObject">Objekt welches das Zielpropertry enthält</param>
    /// <param name="TargetPropertyName">Name des Zielpropertys</param>
    public bool WriteValue<TValue, TProp>(TValue SourceValue, TProp TargetObject, string TargetPropertyName)
    {
      // Looks up the property on the declared type TProp, not on the runtime type of TargetObject.
      var TargetProp = typeof(TProp).GetProperty(TargetPropertyName);
      if (TargetProp == null)
        throw new Exception("TargetPropertyName must be a public property in TargetObject");

      object targetValue = TargetProp.GetValue(TargetObject, null);
      return WriteValue<object>(SourceValue, targetValue, (v) =>
       {
         // The source is passed as object, so it must be assignable to the property type or
         // SetValue throws.
         TargetProp.SetValue(TargetObject, v);
       });
    }

  }
}
