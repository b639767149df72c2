/*
 * Code-behind of a WPF user control; its only constructor builds the layout declared in the XAML
 * and adds no logic of its own.
 */
using DevExpress.Xpf.Scheduling;
using Priletra.life.Classes.Controls;
using Priletra.life.Classes.Enums;
using Priletra.life.Classes.Infos;
using Priletra.life.Datamodel;
using Priletra.life.Content.Orga.Abwesenheit.EditPages;
using Priletra.life.Datamodel.Services;
using Priletra.life.Properties;
using Priletra.life.Images;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Clients;
using Raldero.Infrastructure.Collections;

namespace Priletra.life.Content.Orga {
    public partial class ArbeitszeitEditView : System.Windows.Controls.UserControl {
        public ArbeitszeitEditView() {
            // Generated from the XAML; it must run before any named element of the markup is used.
            InitializeComponent();
        }
    }
}
