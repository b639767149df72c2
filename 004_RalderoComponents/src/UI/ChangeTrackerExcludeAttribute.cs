/*
 * Marks a property whose changes ViewModelBase's change tracking ignores.
 */
using System;

namespace Raldero.Components.UI {
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
  public class ChangeTrackerExcludeAttribute : Attribute {
  }
}
