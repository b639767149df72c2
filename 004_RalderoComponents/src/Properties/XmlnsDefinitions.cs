using System.Windows.Markup;

// The URI that Priletra.life's wizard views use for these controls.
[assembly: XmlnsDefinition("http://schemas.priletra.life/winfx/xaml/components", "Raldero.Components.Windows")]
[assembly: XmlnsDefinition("http://schemas.priletra.life/winfx/xaml/components", "Raldero.Components.Wizard")]
