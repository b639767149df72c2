// Stand-in for the Bing Maps WPF control (Microsoft.Maps.MapControl.WPF, not served): compile-only, like the
// DevExpress stand-ins. The map draws nothing; the credentials provider hands back the key it was given.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF
{
    public class Credentials
    {
        public string ApplicationId { get; set; }
    }

    [TypeConverter(typeof(ApplicationIdCredentialsProviderConverter))]
    public abstract class CredentialsProvider
    {
        public abstract void GetCredentials(Action<Credentials> callback);
    }

    public class ApplicationIdCredentialsProvider : CredentialsProvider
    {
        public ApplicationIdCredentialsProvider() { }

        public ApplicationIdCredentialsProvider(string applicationId) { ApplicationId = applicationId; }

        public string ApplicationId { get; set; }

        public override void GetCredentials(Action<Credentials> callback) => callback(new Credentials { ApplicationId = ApplicationId });
    }

    public class ApplicationIdCredentialsProviderConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => new ApplicationIdCredentialsProvider(value as string);
    }

    /// <summary>
    /// This Map has only the credentials property, with no center, zoom, mode or children, unlike
    /// the Bing Maps control.
    /// </summary>
    public class Map : Control
    {
        public static readonly DependencyProperty CredentialsProviderProperty =
            DependencyProperty.Register(nameof(CredentialsProvider), typeof(CredentialsProvider), typeof(Map));

        public CredentialsProvider CredentialsProvider
        {
            get => (CredentialsProvider)GetValue(CredentialsProviderProperty);
            set => SetValue(CredentialsProviderProperty, value);
        }
    }
}
