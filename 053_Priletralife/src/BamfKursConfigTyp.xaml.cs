using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für BamfKursConfigTyp.xaml
    /// </summary>
    public partial class BamfKursConfigTyp : UserControl
    {
        /// <summary>
        ///  Erzeugt ein neues <see cref="BamfKursConfigTyp"/>-Objekt.
        /// </summary>
        public BamfKursConfigTyp()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Dependency Property für die Construktor-Methode zum Ändern der konfiguration
        /// </summary>
        public static readonly DependencyProperty KursartChangedActionProperty = DependencyProperty.Register("KursartChangedAction", typeof(Action<int>), typeof(BamfKursConfigTyp), new PropertyMetadata());
        /// <summary>
        /// Dependency Property für den ValidationDate (geht von <see cref="DateTime.Today"/> aus)
        /// </summary>
        public static readonly DependencyProperty ValidationDateProperty = DependencyProperty.Register("ValidationDate", typeof(DateTime?), typeof(BamfKursConfigTyp), new PropertyMetadata());
        /// <summary>
        /// Dependency Property für den ReferenceDate, der geändert werden kann, um das <see cref="UserControl"/> an andere Stellen kopieren zu können (d.h. Der Auftragsbeginn muss nicht zwangsläufig <see cref="DateTime.Today"/> sein)
        /// </summary>
        public static readonly DependencyProperty ReferenceDateProperty = DependencyProperty.Register("ReferenceDate", typeof(DateTime?), typeof(BamfKursConfigTyp), new PropertyMetadata());
        /// <summary>
        /// Dependency Property ob InGe schreibgeschützt ist, oder nicht
        /// </summary>
        public static readonly DependencyProperty InGeIsReadOnlyProperty = DependencyProperty.Register("InGeIsReadOnly", typeof(bool), typeof(BamfKursConfigTyp), new PropertyMetadata(false));

        /// <summary>
        /// Ruft <see cref="KursartChangedActionProperty"/> ab oder legt diese fest
        /// </summary>
        public Action<int> KursartChangedAction
        {
            get { return (Action<int>)GetValue(KursartChangedActionProperty); }
            set { SetValue(KursartChangedActionProperty, value); }
        }
        /// <summary>
        ///  Ruft <see cref="ValidationDateProperty"/> ab oder legt diese fest
        /// </summary>
        public DateTime? ValidationDate
        {
            get { return (DateTime?)GetValue(ValidationDateProperty); }
            set { SetValue(ValidationDateProperty, value); }
        }
        /// <summary>
        ///  Ruft <see cref="ReferenceDateProperty"/> ab oder legt diese fest
        /// </summary>
        public DateTime? ReferenceDate
        {
            get { return (DateTime?)GetValue(ReferenceDateProperty); }
            set { SetValue(ReferenceDateProperty, value); }
        }
        /// <summary>
        ///  Ruft <see cref="InGeIsReadOnlyProperty"/> ab oder legt diese fest
        /// </summary>
        public bool InGeIsReadOnly
        {
            get { return (bool)GetValue(InGeIsReadOnlyProperty); }
            set { SetValue(InGeIsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Wird ausgelöst, wenn sich der Wert des <see cref="KursartEditor"/> geändert hat. Leitet die Änderung des Wertes an <see cref="KursartChangedAction"/> weiter. 
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void KursartEditor_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // A cleared selection is not forwarded; the cast assumes the editor value is an int.
            if (e.NewValue != null)
            {
                KursartChangedAction?.Invoke((int)e.NewValue);
            }
        }
    }
}
