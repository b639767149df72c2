/*
 * Exposes bindable dependency properties for its XAML: a change kind, an hour count, an emaw hour
 * value, a decimal count and a read-only flag. Two of them cascade. Setting StundenanzahlEmaw
 * converts it via ToDecimal into Stundenanzahl. Setting Decimals rebuilds Mask.
 */
using Priletra.emaw.Core.emaw218;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsA.Controls;

/// <summary>
/// Interaction logic for ContingentChangeControl.xaml
/// </summary>
public partial class ContingentChangeControl : UserControl
{
    public ContingentChangeControl()
    {
        InitializeComponent();
    }

    public AufstockungReduzierungTyp AufstockungReduzierung
    {
        get { return (AufstockungReduzierungTyp)GetValue(AufstockungReduzierungProperty); }
        set { SetValue(AufstockungReduzierungProperty, value); }
    }

    public static readonly DependencyProperty AufstockungReduzierungProperty =
        DependencyProperty.Register("AufstockungReduzierung", typeof(AufstockungReduzierungTyp), typeof(ContingentChangeControl), new PropertyMetadata(default(AufstockungReduzierungTyp)));

    public decimal Stundenanzahl
    {
        get { return (decimal)GetValue(StundenanzahlProperty); }
        set { SetValue(StundenanzahlProperty, value); }
    }

    /// <summary>
    /// The default must be a decimal, not the int literal 0, or registration fails because the
    /// default does not match the property type.
    /// </summary>
    public static readonly DependencyProperty StundenanzahlProperty =
        DependencyProperty.Register("Stundenanzahl", typeof(decimal), typeof(ContingentChangeControl), new PropertyMetadata(decimal.Zero));

    public VorkommaNachkommaTyp StundenanzahlEmaw
    {
        get { return (VorkommaNachkommaTyp)GetValue(StundenanzahlEmawProperty); }
        set { SetValue(StundenanzahlEmawProperty, value); }
    }

    public static readonly DependencyProperty StundenanzahlEmawProperty =
        DependencyProperty.Register("StundenanzahlEmaw", typeof(VorkommaNachkommaTyp), typeof(ContingentChangeControl), new PropertyMetadata(null, StundenzahlEmawChanged));

    /// <summary>
    /// A null new value leaves Stundenanzahl unchanged rather than resetting it.
    /// </summary>
    private static void StundenzahlEmawChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is VorkommaNachkommaTyp VNKT)
        {
            ((ContingentChangeControl)d).Stundenanzahl = VNKT.ToDecimal();
        }
    }

    public int Decimals
    {
        get { return (int)GetValue(DecimalsProperty); }
        set { SetValue(DecimalsProperty, value); }
    }

    public static readonly DependencyProperty DecimalsProperty =
        DependencyProperty.Register("Decimals", typeof(int), typeof(ContingentChangeControl), new PropertyMetadata(0, OnDecimalsChanged));

    private static void OnDecimalsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        int? newDecimals = (int?)e.NewValue;
        string decPart = string.Empty;

        // Zero or negative counts keep decPart empty. Example: Decimals 2 pads "." to length 3,
        // giving ".00", so the mask becomes "#,###,##0.00 \S\t\d\.;#,###,##0.00 \S\t\d\.". The
        // backslashes make "Std." literal text.
        if (newDecimals.HasValue && newDecimals > 0)
        {
            decPart = ".".PadRight(newDecimals.Value + 1, '0');
        }

        ((ContingentChangeControl)d).Mask = $"#,###,##0{decPart} \\S\\t\\d\\.;#,###,##0{decPart} \\S\\t\\d\\.";
    }

    public string Mask
    {
        get { return (string)GetValue(MaskProperty); }
        set { SetValue(MaskProperty, value); }
    }

    /// <summary>
    /// WPF does not run OnDecimalsChanged for the default value. This default mask is therefore
    /// written out to match what the callback builds for Decimals 0.
    /// </summary>
    public static readonly DependencyProperty MaskProperty =
        DependencyProperty.Register("Mask", typeof(string), typeof(ContingentChangeControl), new PropertyMetadata("#,###,##0 \\S\\t\\d\\.;#,###,##0 \\S\\t\\d\\."));

    public bool IsReadOnly
    {
        get { return (bool)GetValue(IsReadOnlyProperty); }
        set { SetValue(IsReadOnlyProperty, value); }
    }

    public static readonly DependencyProperty IsReadOnlyProperty =
        DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ContingentChangeControl), new PropertyMetadata(false));
}
