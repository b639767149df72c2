namespace Raldero.Components.Editors {
    using DevExpress.Xpf.Editors;

    /// <summary>
    /// Stellt Styleeinstellungen für CheckEdits bereit.
    /// </summary>
    public class CheckEditStyleSettings : BaseEditStyleSettings {
        #region Overrides of BaseEditStyleSettings

        /// <summary>
        /// Wendet die aktuellen Stileinstellungen im gegebenen Editor an.
        /// </summary>
        /// <param name="editor">
        /// Der EDitor, dem die Stileinstellungen zugewiesen werden sollen.
        /// </param>
        public override void ApplyToEdit(BaseEdit editor) {
            // CheckEdit.CreateStyleSettings returns this type. Applying it does exactly what the
            // base settings do.
            base.ApplyToEdit(editor);
            }

        #endregion
        }
    }
