/*
 * Code-behind for an employee editor control named MitarbeiterTypBig. Its constructor is its only
 * member and loads the XAML layout through InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Editors;
using NLog;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Types;
using Priletra.life.Infrastructure.Model;
using Priletra.Resources;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Microsoft.OData.Client;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für MitarbeiterType_Small.xaml
    /// </summary>
    public partial class MitarbeiterTypBig : UserControl
    {
        public MitarbeiterTypBig() => InitializeComponent();
    }
}
