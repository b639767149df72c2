/*
 * Provides a bar split-button that holds a reference: its type, ID, date and an optional period,
 * all of which can be bound two-way. Changing ReferenceType recalculates the matching content
 * mode, the label text and the button caption. The caption shows only ReferenceDate, and changing
 * the date refreshes it. The list of offered reference types comes from the whole ReferenceType
 * enum, narrowed by InitializeWithReferenceTypes when that list is not empty. The list is built
 * when the filter is assigned, or else when the item loads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Bars;

namespace Priletra.life.Content.Allgemein.TokenizerControls
{
  /// <summary>
  /// Interaktionslogik für BarTokenizerReferenceItem.xaml
  /// </summary>
  public partial class BarTokenizerReferenceItem : BarSplitButtonItem
  {
    /// <summary>
    /// Derives the dependent values from the defaults. ReferenceType starts as Teilnahme, which
    /// gives the Teilnehmer content mode, the label "Teilnahme:" and a caption formatted from the
    /// default date.
    /// </summary>
    public BarTokenizerReferenceItem()
    {
      InitializeComponent();
      SetReferenceContentMode();
      SetReferenceLabelText();
      SetReferenceMenuText();
    }

    /// <summary>
    /// Builds the type list only if no earlier filter assignment has already built it.
    /// </summary>
    protected override void OnLoaded(object sender, RoutedEventArgs e)
    {
      base.OnLoaded(sender, e);
      if (ReferenceTypes == null)
        InitializeReferenceTypes();
    }

    #region InitializeWithReferenceTypes
    /// <summary>
    /// The default empty list is a single object that every instance shares. Only assigning a new
    /// list runs the callback; adding items to the existing list does not rebuild the types.
    /// </summary>
    public static readonly DependencyProperty InitializeWithReferenceTypesProperty = DependencyProperty.Register("InitializeWithReferenceTypes", typeof(List<Raldero.Tokens.ReferenceType>), typeof(BarTokenizerReferenceItem), new PropertyMetadata(new List<Raldero.Tokens.ReferenceType>(), OnInitializeWithReferenceTypesChanged));
    public List<Raldero.Tokens.ReferenceType> InitializeWithReferenceTypes { get => (List<Raldero.Tokens.ReferenceType>)GetValue(InitializeWithReferenceTypesProperty); set => SetValue(InitializeWithReferenceTypesProperty, value); }
    static void OnInitializeWithReferenceTypesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((BarTokenizerReferenceItem)d).InitializeReferenceTypes();
    #endregion InitializeWithReferenceTypes


    #region ReferenceTypes
    /// <summary>
    /// Stays null until InitializeReferenceTypes runs, which is the condition OnLoaded checks.
    /// </summary>
    public static readonly DependencyProperty ReferenceTypesProperty = DependencyProperty.Register("ReferenceTypes", typeof(IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>), typeof(BarTokenizerReferenceItem), new PropertyMetadata());
    public IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>? ReferenceTypes { get => (IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>?)GetValue(ReferenceTypesProperty); set => SetValue(ReferenceTypesProperty, value); }
    /// <summary>
    /// Reads every enum member through EnumItemsSource with its default sort. If the filter has
    /// entries, it keeps only members whose Id, cast to ReferenceType, is in the filter. For
    /// example, a filter of [Vertrag, Person] gives two entries, in the enum source's order rather
    /// than the filter's order.
    /// </summary>
    void InitializeReferenceTypes()
    {
      var value = new Raldero.Components.Miscellaneous.EnumItemsSource() { EnumType = typeof(Raldero.Tokens.ReferenceType), SortMode = Raldero.Components.Miscellaneous.EnumItemsSortModes.Default }.ProvideValue(null) as IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>;
      // An empty filter means no restriction, so every member stays.
      if (InitializeWithReferenceTypes.Any())
        value = [.. value.Where((x) => InitializeWithReferenceTypes.Contains((Raldero.Tokens.ReferenceType)x.Id))];

      ReferenceTypes = value;
    }
    #endregion ReferenceTypes

    #region ReferenceDate
    /// <summary>
    /// The default date comes from DateTime.Now, evaluated once when the static field is
    /// initialised, so every instance starts with that same timestamp. A change only updates the
    /// caption.
    /// </summary>
    public static readonly DependencyProperty ReferenceDateProperty = DependencyProperty.Register("ReferenceDate", typeof(System.DateTime), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(System.DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnReferenceDateChanged));
    public System.DateTime ReferenceDate { get => (System.DateTime)GetValue(ReferenceDateProperty); set => SetValue(ReferenceDateProperty, value); }
    static void OnReferenceDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((BarTokenizerReferenceItem)d).SetReferenceMenuText();
    #endregion ReferenceDate

    #region ReferencePeriodBegin
    /// <summary>
    /// Has no change callback, so the period bounds do not affect the caption, label or mode.
    /// </summary>
    public static readonly DependencyProperty ReferencePeriodBeginProperty = DependencyProperty.Register("ReferencePeriodBegin", typeof(System.DateTime?), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public System.DateTime? ReferencePeriodBegin { get => (System.DateTime?)GetValue(ReferencePeriodBeginProperty); set => SetValue(ReferencePeriodBeginProperty, value); }
    #endregion ReferencePeriodBegin

    #region ReferencePeriodEnd
    public static readonly DependencyProperty ReferencePeriodEndProperty = DependencyProperty.Register("ReferencePeriodEnd", typeof(System.DateTime?), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public System.DateTime? ReferencePeriodEnd { get => (System.DateTime?)GetValue(ReferencePeriodEndProperty); set => SetValue(ReferencePeriodEndProperty, value); }
    #endregion ReferencePeriodEnd

    #region ReferenceContentMode
    /// <summary>
    /// The registered default of Person is overwritten in the constructor by the mode derived from
    /// ReferenceType.
    /// </summary>
    public static readonly DependencyProperty ReferenceContentModeProperty = DependencyProperty.Register("ReferenceContentMode", typeof(TextboxWithChoosing.ContentModes), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(TextboxWithChoosing.ContentModes.Person, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public TextboxWithChoosing.ContentModes ReferenceContentMode { get => (TextboxWithChoosing.ContentModes)GetValue(ReferenceContentModeProperty); set => SetValue(ReferenceContentModeProperty, value); }
    #endregion ReferenceContentMode

    #region ReferenceType
    public static readonly DependencyProperty ReferenceTypeProperty = DependencyProperty.Register("ReferenceType", typeof(Raldero.Tokens.ReferenceType), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(Raldero.Tokens.ReferenceType.Teilnahme, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnReferenceTypeChanged));
    public Raldero.Tokens.ReferenceType ReferenceType { get => (Raldero.Tokens.ReferenceType)GetValue(ReferenceTypeProperty); set => SetValue(ReferenceTypeProperty, value); }

    /// <summary>
    /// The three dependent values are recalculated in the same order as in the constructor, and the
    /// caption does not depend on the type.
    /// </summary>
    static void OnReferenceTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = ((BarTokenizerReferenceItem)d);
      control.SetReferenceContentMode();
      control.SetReferenceLabelText();
      control.SetReferenceMenuText();
    }
    #endregion ReferenceType

    #region ReferenceId
    /// <summary>
    /// Untyped and null by default, so any kind of key can be bound here.
    /// </summary>
    public static readonly DependencyProperty ReferenceIdProperty = DependencyProperty.Register("ReferenceId", typeof(object), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public object ReferenceId { get => GetValue(ReferenceIdProperty); set => SetValue(ReferenceIdProperty, value); }
    #endregion ReferenceId

    #region ReferenceLabelText
    public static readonly DependencyProperty ReferenceLabelTextProperty = DependencyProperty.Register("ReferenceLabelText", typeof(object), typeof(BarTokenizerReferenceItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public object ReferenceLabelText { get => GetValue(ReferenceLabelTextProperty); set => SetValue(ReferenceLabelTextProperty, value); }
    #endregion ReferenceLabelText

    /// <summary>
    /// Most types map to the content mode of the same name, but Auftrag maps to Massnahme,
    /// Praktikum to Tätigkeit and Adresse to KontakteAdressen. Any value not listed gives Unknown.
    /// </summary>
    public void SetReferenceContentMode()
    {
      ReferenceContentMode = ReferenceType switch
      {
        Raldero.Tokens.ReferenceType.Person => TextboxWithChoosing.ContentModes.Person,
        Raldero.Tokens.ReferenceType.Teilnahme => TextboxWithChoosing.ContentModes.Teilnehmer,
        Raldero.Tokens.ReferenceType.Mitgliedschaft => TextboxWithChoosing.ContentModes.Mitgliedschaft,
        Raldero.Tokens.ReferenceType.Kontakt => TextboxWithChoosing.ContentModes.Kontakt,
        Raldero.Tokens.ReferenceType.Auftrag => TextboxWithChoosing.ContentModes.Massnahme,
        Raldero.Tokens.ReferenceType.Adresse => TextboxWithChoosing.ContentModes.KontakteAdressen,
        Raldero.Tokens.ReferenceType.Benutzer => TextboxWithChoosing.ContentModes.Benutzer,
        Raldero.Tokens.ReferenceType.Praktikum => TextboxWithChoosing.ContentModes.Tätigkeit,
        Raldero.Tokens.ReferenceType.Ressource => TextboxWithChoosing.ContentModes.Ressourcen,
        Raldero.Tokens.ReferenceType.Vertrag => TextboxWithChoosing.ContentModes.Verträge,
        Raldero.Tokens.ReferenceType.AghAbrechnung => TextboxWithChoosing.ContentModes.AghAbrechnung,
        Raldero.Tokens.ReferenceType.Leistung => TextboxWithChoosing.ContentModes.Leistungen,
        Raldero.Tokens.ReferenceType.Seite => TextboxWithChoosing.ContentModes.Seite,
        _ => TextboxWithChoosing.ContentModes.Unknown,
      };
    }

    /// <summary>
    /// Praktikum is labelled "Tätigkeit:" and Seite "Eigene Seite:", and any unlisted type falls
    /// back to "Bezug:".
    /// </summary>
    public void SetReferenceLabelText()
    {
      ReferenceLabelText = this.ReferenceType switch
      {
        Raldero.Tokens.ReferenceType.Person => "Person:",
        Raldero.Tokens.ReferenceType.Teilnahme => "Teilnahme:",
        Raldero.Tokens.ReferenceType.Mitgliedschaft => "Mitgliedschaft:",
        Raldero.Tokens.ReferenceType.Kontakt => "Kontakt",
        Raldero.Tokens.ReferenceType.Auftrag => "Auftrag:",
        Raldero.Tokens.ReferenceType.Adresse => "Adresse:",
        Raldero.Tokens.ReferenceType.Benutzer => "Benutzer:",
        Raldero.Tokens.ReferenceType.Praktikum => "Tätigkeit:",
        Raldero.Tokens.ReferenceType.Ressource => "Ressource:",
        Raldero.Tokens.ReferenceType.Vertrag => "Vertrag:",
        Raldero.Tokens.ReferenceType.AghAbrechnung => "AGH-Abrechnung:",
        Raldero.Tokens.ReferenceType.Leistung => "Leistung:",
        Raldero.Tokens.ReferenceType.Seite => "Eigene Seite:",
        _ => "Bezug:",
      };
    }

    /// <summary>
    /// Uses the "d" short-date pattern, so the caption text depends on the current culture.
    /// </summary>
    public void SetReferenceMenuText()
    {
      Content = $"{ReferenceDate:d}";
    }
  }
}
