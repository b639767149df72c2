/*
 * Applies a new value to one property of a wrapped entity and decides whether that change shows
 * up, and is acted on, in an indented flat list of process nodes. Run writes NewValue into
 * Property on DataObject only when IsProcessable is set, converting enums and IConvertible values
 * when the types differ, and then hands over to base.Run. Flatten returns this node followed by
 * its descendants, sets which value columns are visible, and assigns IsProcessable, which Run
 * reads later. When both values are blank or equal and nothing below is shown, Flatten drops the
 * node and sets IsProcessable to DefaultDo.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Members;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Animation;
namespace Priletra.life.emawUi
{
    public class EmawProcessEntity<TEntity> : EmawProcessEntity where TEntity : class
    {
        public EmawProcessEntity() { }
        public EmawProcessEntity(TEntity DataObject)
        {
            this.DataObject = DataObject;
        }
        /// <summary>
        /// Kept through the base class's GetValue/SetValue rather than in a field of this class.
        /// </summary>
        public TEntity DataObject
        {
            get { return GetValue<TEntity>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Returns true without touching the entity when the node is not processable; otherwise it
        /// writes the value, if any, and returns base.Run().
        /// </summary>
        public override bool Run()
        {
            if (IsProcessable)
            {
                if (DataObject != null)
                {
                    // Writes nothing when both values are null or whitespace-only strings, so an
                    // old "" and a new " " leave the property as it is.
                    if (!((OldValue == null || (OldValue is string && OldValue.ToString().Trim() == string.Empty)) &&
                        (NewValue == null || (NewValue is string && NewValue.ToString().Trim() == string.Empty))))
                    {
                        // Null, or a value the property type already accepts, is passed to
                        // reflection unchanged.
                        if (NewValue == null || Property.PropertyType.IsInstanceOfType(NewValue))
                        {
                            Property.SetValue(DataObject, NewValue, null);
                        }
                        else
                        {
                            // The cast unboxes the enum, so this branch relies on the enum's
                            // underlying type being int.
                            if (NewValue.GetType().IsEnum &&
                                (Property.PropertyType == typeof(int) ||
                                Property.PropertyType == typeof(int?)))
                            {
                                Property.SetValue(DataObject, (int)NewValue, null);
                            }
                            else if (NewValue is IConvertible)
                            {
                                // Convert.ChangeType cannot target Nullable<>, so the value is
                                // converted to the inner type; for example, the string "5" for an
                                // int? property becomes the int 5, which the property then
                                // accepts.
                                if (Property.PropertyType.IsGenericType &&
                                Property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) &&
                                Property.PropertyType.GetGenericArguments().Length == 1)
                                {
                                    Property.SetValue(DataObject, Convert.ChangeType(NewValue, Property.PropertyType.GetGenericArguments()[0]), null);
                                }
                                else
                                {
                                    Property.SetValue(DataObject, Convert.ChangeType(NewValue, Property.PropertyType), null);
                                }
                            }
                            else
                            {
                                // Any other mismatch, such as a non-convertible object for a
                                // string property, stops Run with an EmawException naming both
                                // types and the property.
                                throw new EmawException($"Falscher DatenTyp {NewValue.GetType()} erwartet: {Property.PropertyType} für {DataObject.GetType()}.{Property.Name}");
                            }
                        }
                    }
                }
                return base.Run();
            }
            return true;
        }

        /// <summary>
        /// Each level of children is indented MarginDiv further than its parent, and this node
        /// becomes the Parent of each child.
        /// </summary>
        public override IEnumerable<EmawProcess> Flatten(double MarginDiv, bool DefaultDo, double leftMargin = 0, EmawProcess ParentProcess = null)
        {
            // Read once into locals, because every test below uses them several times.
            object ov = OldValue;
            object nv = NewValue;

            // A leaf whose values are both blank, or equal, is left out of the list entirely.
            if ((Children == null || Children.Count == 0) &&
                ((ov == null || (ov is string && ov.ToString().Trim() == string.Empty)) &&
                (nv == null || (nv is string && nv.ToString().Trim() == string.Empty)) ||
                (ov != null && nv != null && ov.Equals(nv))))
            {

                IsProcessable = DefaultDo;
                return Array.Empty<EmawProcess>();
            }
            Parent = ParentProcess;
            if (nv == null && ov == null)
            {
                OldValueVisibility = Visibility.Collapsed;
                NewValueVisibility = Visibility.Collapsed;
            }
            else if (ov == null || ov.ToString() == null)
            {
                // A value that is a CommonEntityBase is never shown in its column, here or in the
                // branches below.
                OldValueVisibility = Visibility.Collapsed;
                NewValueVisibility = !(nv is Priletra.life.data.EntityClasses.CommonEntityBase) ?
                    Visibility.Visible :
                    Visibility.Collapsed;
            }
            else if (nv == null || nv.ToString() == null)
            {
                NewValueVisibility = Visibility.Collapsed;
                OldValueVisibility = !(ov is Priletra.life.data.EntityClasses.CommonEntityBase) ?
                    Visibility.Visible :
                    Visibility.Collapsed;
            }
            else
            {
                // With DefaultDo false, the node is processable if the lengths differ by more than
                // min(1, shorter/4) or if ComputeDbl times the longer length /100 exceeds the
                // length gap + 2. Because of integer division, for "abc" and "abcd" the threshold
                // is min(1, 0) = 0, so a gap of 1 already counts. For "müller" and "mueller" the
                // threshold is 1, so the gap of 1 does not count, and the Levenshtein test
                // decides.
                if (!DefaultDo)
                {
                    string nv_ = nv.ToString().ToLower();
                    string ov_ = ov.ToString().ToLower();
                    IsProcessable =
                        Math.Abs(ov_.Length - nv_.Length) >
                            Math.Min(1, Math.Min(ov_.Length, nv_.Length) / 4) ||
                        Levenshtein.ComputeDbl(ov_, nv_) * Math.Max(ov_.Length, nv_.Length) / 100 >
                            Math.Abs(ov_.Length - nv_.Length) + 2;
                }
                NewValueVisibility = !(nv is Priletra.life.data.EntityClasses.CommonEntityBase) ?
                    Visibility.Visible :
                    Visibility.Collapsed;
                OldValueVisibility = !(ov is Priletra.life.data.EntityClasses.CommonEntityBase) ?
                    Visibility.Visible :
                    Visibility.Collapsed;
            }
            // The indentation is applied as a left margin only.
            Margin = new Thickness(leftMargin, 0, 0, 0);
            var res = new List<EmawProcess>() { this };
            bool hasProcessableChild = false;
            // A child's IsProcessable is read after its own Flatten has set it, so one processable
            // descendant makes this node processable too.
            if (Children != null)
                foreach (EmawProcess p in Children)
                {
                    res.AddRange(p.Flatten(MarginDiv, DefaultDo, leftMargin + MarginDiv, this));
                    if (p.IsProcessable)
                    {
                        hasProcessableChild = true;
                        IsProcessable = true;
                    }
                }
            // With no processable child and no entity to write to, the node cannot be processed.
            if (!(hasProcessableChild || DataObject != null))
                IsProcessable = false;
            // The node is dropped when no child was added and either there is no entity or its
            // values are blank or equal; this also covers a node whose children all flattened to
            // nothing.
            if (res.Count == 1 && (DataObject == null ||
                ((ov == null || (ov is string && ov.ToString().Trim() == string.Empty)) &&
                (nv == null || (nv is string && nv.ToString().Trim() == string.Empty)) ||
                (ov != null && nv != null && ov.Equals(nv)))))
            {
                IsProcessable = DefaultDo;
                return Array.Empty<EmawProcess>();
            }
            return res;
        }

    }
}
