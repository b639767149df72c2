/*
 * Abstract base for display styles of the date range editor. Subclasses supply the mask, widths,
 * selection modes and display text, and may coerce the start and end values. Applying a style
 * writes its mask to the editor.
 */
using Raldero.Infrastructure;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.ExpressionEditor;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
    public abstract class DateRangeEditStyleSettingsBase : PopupBaseEditStyleSettings
    {
        #region Abstraxt-Methods /Properties

        public abstract string EditorMask { get; }

        public abstract double DefaultWidth { get; }

        public abstract string CreateDisplayText(DateRangeEdit Editor);
        #endregion

        /// <summary>
        /// Defaults for subclasses that do not override them: editor width 63, date selection on,
        /// time selection off.
        /// </summary>
        public virtual double EditorWidth
        {
            get { return 63; }
        }

        public virtual bool UseTimeSelection
        {
            get { return false; }
        }
        public virtual bool UseDateSelection
        {
            get { return true; }
        }


        public override void ApplyToEdit(BaseEdit editor)
        {
            base.ApplyToEdit(editor);
            var dreEdit = editor as DateRangeEdit;
            // Any other editor type throws, after the base settings have already been applied to
            // it.
            if (dreEdit == null)
                throw new Exception("DateRangeEditDefaultStyle is only for DateRangeEdit control.");
            dreEdit.SetValue(DateRangeEdit.MaskProperty, this.EditorMask);
        }

        /// <summary>
        /// Both coercions return the value unchanged by default. The month/year style overrides
        /// both.
        /// </summary>
        public virtual DateTime? CoerceStartValue(DateTime? OriginValue)
        {
            return OriginValue;

        }

        public virtual DateTime? CoerceEndValue(DateTime? OriginValue)
        {
            return OriginValue;
        }

    }
}
