/*
 * Wraps one entry of the disease code list (an IListItem, often an IKrankheit) for display,
 * passing its data through and turning its coded flags into WPF Visibility values. It also builds
 * the rich description as a TextBlock: ToFormatedTextBlock hands the Text tree to ToInline, which
 * recurses by node type and turns spans, tables, fragment rows and links into inlines. Link
 * targets are resolved against Liste through DetermineCode and TryFindSharedParent. Every
 * hyperlink is wired to the parent page's navigation handler and kept in Links, so Dispose can
 * detach them again. ChangeTn recomputes whether the entry fits a given birth date and sex.
 */
using System;
using Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Priletra.life.Resources;
using Priletra.life.Resources.ClaML.FormatedText;
using Priletra.life.Resources.ClaML.ICD_10_GM;
using Enumerationen = Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;
using static Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten;
using Raldero.Components.Converters;
using Raldero.Types.Enums;
using Raldero.Components.UI;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.Text.RegularExpressions;

namespace Priletra.life
{

    public class KrankheitViewModel : ViewModelBase, IDisposable
    {

        /// <summary>
        /// Must match the whole link text: either a range such as "A00-B99", whose two ends are
        /// captured as Start and Ende, or a run of I, V and X letters, in any case.
        /// </summary>
        private static readonly Regex GroupCodeRegEx = new Regex(@"^(?:(?<Start>[A-z][0-9]{2})-(?<Ende>[A-z][0-9]{2})|[IVX]+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// May be null; when it is, ToInline writes links as plain text and Dispose has nothing to
        /// detach.
        /// </summary>
        private readonly KrankheitSchlüsselPageViewModel Parent;
        /// <summary>
        /// Set once the first inclusion or exclusion fragment row has been given its label, so
        /// later rows of the same kind get none.
        /// </summary>
        private bool InklDone;
        private bool ExklDone;
        /// <summary>
        /// Every hyperlink subscribed to Parent.NavigateToCodeEventHandler, kept so Dispose can
        /// unsubscribe each one.
        /// </summary>
        private readonly List<Hyperlink> Links = new List<Hyperlink>();

        /// <summary>
        /// Yields null when the item cannot be selected, even if it is an IKrankheit, so ChangeTn
        /// then leaves IstGültigFürTn untouched.
        /// </summary>
        public IKrankheit Krankheit
        {
            get
            {
                return CanBeSelected ? Item as IKrankheit : null;
            }
        }
        public IListItem Item { get; }
        /// <summary>
        /// Stays null for entries that are not selectable diseases; otherwise holds the latest
        /// result of ChangeTn.
        /// </summary>
        public Boolean? IstGültigFürTn { get; private set; }

        #region Delegations
        public ListItemTyp Typ => Item.Typ;
        public Boolean CanBeSelected => Item.CanBeSelected;
        public String Code => Item.Code;
        public String ParentCode => Item.ParentCode;
        public Verwendungstypen? Verwendungsart => Item.Verwendungsart;
        public String KurzName => Item.KurzName;
        public String Bezeichnung => Item.Bezeichnung;
        public VerwendungDerSchlüsselnummer? NachParagraph295 => (Item as IKrankheit)?.NachParagraph295;
        public VerwendungDerSchlüsselnummer? NachParagraph301 => (Item as IKrankheit)?.NachParagraph301;

        public String MortL1Code => (Item as IKrankheit)?.MortL1Code;
        public String MortL2Code => (Item as IKrankheit)?.MortL2Code;
        public String MortL3Code => (Item as IKrankheit)?.MortL3Code;
        public String MortL4Code => (Item as IKrankheit)?.MortL4Code;

        public String MorbLCode => (Item as IKrankheit)?.MorbLCode;

        /// <summary>
        /// Shown only for a disease whose Geschlechtsbezug is set and is not Geschlecht9.
        /// </summary>
        public Visibility GeschlechtsbezugVisibility => (Item is IKrankheit) && (Geschlechtsbezug != null) && (Geschlechtsbezug != Enumerationen.Geschlechtsbezug.Geschlecht9) ? Visibility.Visible : Visibility.Collapsed;
        public Enumerationen.Geschlechtsbezug? Geschlechtsbezug => (Item as IKrankheit)?.Geschlechtsbezug;
        /// <summary>
        /// This and the sibling *FehlerVisibility pairs never show at once: the "Irrelevant"
        /// variant needs the error value to be Fehler9, and the other needs it not to be.
        /// </summary>
        public Visibility GeschlechtsbezugFehlerIrrelevantVisibility => !(Item is IKrankheit) || (Geschlechtsbezug == null) || Geschlechtsbezug == Enumerationen.Geschlechtsbezug.Geschlecht9 || (GeschlechtsbezugFehler != Enumerationen.GeschlechtsbezugFehler.Fehler9) ? Visibility.Collapsed : Visibility.Visible;
        public Visibility GeschlechtsbezugFehlerVisibility => (Item is IKrankheit) && (GeschlechtsbezugFehler != Enumerationen.GeschlechtsbezugFehler.Fehler9) ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Falls back to Fehler9 for items that are not IKrankheit, so the visibility checks above
        /// can compare against it without null handling.
        /// </summary>
        public Enumerationen.GeschlechtsbezugFehler GeschlechtsbezugFehler => (Item as IKrankheit)?.GeschlechtsbezugFehler ?? Enumerationen.GeschlechtsbezugFehler.Fehler9;
        /// <summary>
        /// An age limit counts as shown only when it is present and is not the literal string
        /// "Irrelevant".
        /// </summary>
        public Visibility UntereAltersgrenzeVisibility => (Item is IKrankheit) && (UntereAltersgrenze != null) && (UntereAltersgrenze != "Irrelevant") ? Visibility.Visible : Visibility.Collapsed;
        public String? UntereAltersgrenze => (Item as IKrankheit)?.UntereAltersgrenze;
        public Visibility ObereAltersgrenzeVisibility => (Item is IKrankheit) && (ObereAltersgrenze != null) && (ObereAltersgrenze != "Irrelevant") ? Visibility.Visible : Visibility.Collapsed;
        public String? ObereAltersgrenze => (Item as IKrankheit)?.ObereAltersgrenze;
        public Visibility UntereAltersgrenzeFehlerIrrelevantVisibility => !(Item is IKrankheit) || (UntereAltersgrenze == null) || UntereAltersgrenze == "Irrelevant" || (AltersbezugFehler != Enumerationen.AltersbezugFehler.Fehler9) ? Visibility.Collapsed : Visibility.Visible;
        public Visibility ObereAltersgrenzeFehlerIrrelevantVisibility => !(Item is IKrankheit) || (ObereAltersgrenze == null) || ObereAltersgrenze == "Irrelevant" || (AltersbezugFehler != Enumerationen.AltersbezugFehler.Fehler9) ? Visibility.Collapsed : Visibility.Visible;
        public Visibility UntereAltersgrenzeFehlerVisibility => !(Item is IKrankheit) || (UntereAltersgrenze == null) || (UntereAltersgrenze == "Irrelevant") || (AltersbezugFehler == Enumerationen.AltersbezugFehler.Fehler9) ? Visibility.Collapsed : Visibility.Visible;
        public Visibility ObereAltersgrenzeFehlerVisibility => !(Item is IKrankheit) || (ObereAltersgrenze == null) || (ObereAltersgrenze == "Irrelevant") || (AltersbezugFehler == Enumerationen.AltersbezugFehler.Fehler9) ? Visibility.Collapsed : Visibility.Visible;
        public Enumerationen.AltersbezugFehler AltersbezugFehler => (Item as IKrankheit)?.AltersbezugFehler ?? Enumerationen.AltersbezugFehler.Fehler9;
        public Boolean? Ansteckend => (Item as IKrankheit)?.Ansteckend;
        public Boolean? Exotisch => (Item as IKrankheit)?.Exotisch;
        public Boolean? LaborausschlusszifferDesEMBErlaubt => (Item as IKrankheit)?.LaborausschlusszifferDesEMBErlaubt;

        private TextBlock _Text;
        /// <summary>
        /// Built lazily on first access and cached, so the description tree is converted, and its
        /// links subscribed, only once per view model.
        /// </summary>
        public TextBlock Text => _Text ?? (_Text = ToFormatedTextBlock(Item.Beschreibung));
        #endregion

        /// <summary>
        /// ChangeTn runs last because it reads Krankheit, which depends on Item being set.
        /// </summary>
        public KrankheitViewModel(KrankheitSchlüsselPageViewModel Model, IListItem ListItem, DateTime? Geburtsdatum, Geschlecht? Geschlecht)
        {
            Item = ListItem;
            Parent = Model;
            ChangeTn(Geburtsdatum, Geschlecht);
        }

        /// <summary>
        /// Valid means inside the age range for the birth date and a matching sex rule: Geschlecht9
        /// accepts anyone, GeschlechtM rejects only Weiblich, GeschlechtW rejects only Männlich,
        /// and an unknown sex (null) passes both; any other Geschlechtsbezug value yields false.
        /// </summary>
        public void ChangeTn(DateTime? Geburtsdatum, Geschlecht? Geschlecht)
        {
            if (Krankheit != null)
                IstGültigFürTn = Krankheit.ImAltersbezug.Invoke(Geburtsdatum) && ((Krankheit.Geschlechtsbezug == Enumerationen.Geschlechtsbezug.Geschlecht9)
                                                                                        || (Krankheit.Geschlechtsbezug == Enumerationen.Geschlechtsbezug.GeschlechtM && Geschlecht != Raldero.Types.Enums.Geschlecht.Weiblich)
                                                                                        || (Krankheit.Geschlechtsbezug == Enumerationen.Geschlechtsbezug.GeschlechtW && Geschlecht != Raldero.Types.Enums.Geschlecht.Männlich)) ;
        }

        #region RepairingAlgo
        /// <summary>
        /// Walks up the ParentCode chain in Liste. The first loop gathers every ancestor of Code1
        /// and returns early if Code2 is one of them. The second loop climbs from Code2 until it
        /// meets an ancestor in that set. For "A01" and "A05" both under "A00-A09", the set from
        /// A01 holds "A00-A09" and its ancestors, and A05's first parent hits it. Returns null when
        /// a code is not in Liste or no ancestor is shared.
        /// </summary>
        private String? TryFindSharedParent(String Code1, String Code2)
        {
            if (Code1 == Code2)
                return Code1;

            var ParentCode1 = new HashSet<String>();

            // Stops at an empty ParentCode (the root) or at a code Liste does not know.
            for (; !String.IsNullOrWhiteSpace(Code1); )
            {
                var k = Liste.FirstOrDefault(K => K.Code == Code1);
                if (k == null)
                    break;
                var p = k.ParentCode;
                if (p == Code2)
                    return p;
                // Code1 itself is never put in the set; the case where Code2 is an ancestor of
                // Code1 is caught by the check just above instead.
                ParentCode1.Add(Code1 = p);
            }

            for (; !String.IsNullOrWhiteSpace(Code2); )
            {
                var k = Liste.FirstOrDefault(K => K.Code == Code2);
                if (k == null)
                    break;
                var p = k.ParentCode;
                if (ParentCode1.Contains(p))
                    return p;
                Code2 = p;
            }
            return null;
        }
        #endregion
        #region FormatedText

        protected override bool ChangeTrackingEnabled => true;

        /// <summary>
        /// Only detaches handlers; the cached TextBlock and its links are kept.
        /// </summary>
        public void Dispose()
        {
            if(Parent != null)
                foreach (var L in Links)
                    L.Click -= Parent.NavigateToCodeEventHandler;
        }

        /// <summary>
        /// Null description gives an empty wrapping TextBlock. The block itself is passed down as
        /// ParentBlock so tab stops and nested widths can refer to it.
        /// </summary>
        private TextBlock ToFormatedTextBlock(Text Scope)
        {
            var res = new TextBlock()
            {
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Top
            };
            if (Scope != null)
                res.Inlines.AddRange(ToInline(Scope.Inhalt, res));

            return res;
        }


        /// <summary>
        /// Inline spacer that grows to the next multiple of TabWidth measured from the left edge of
        /// Parent, imitating a tab stop inside flowing text.
        /// </summary>
        public class TabObject :UIElement
        {
            TextBlock Parent;
            int TabWidth;

            public TabObject(TextBlock Parent, int TabWidth)
            {
                this.Parent = Parent;
                this.TabWidth = TabWidth;
            }

            /// <summary>
            /// Example: 55 px from the left with TabWidth 40 gives ceil(55/40)*40 - 55 = 25 px,
            /// capped at the available width; at an exact multiple the width is 0. Until the
            /// element is attached to a visual tree its position cannot be read, so it reports zero
            /// size and asks for a new measure at Render priority.
            /// </summary>
            protected override Size MeasureCore(Size availableSize)
            {
                if (VisualParent != null)
                {
                    var pt = Parent.PointFromScreen(this.PointToScreen(new Point(0, 0)));
                    availableSize.Width = Math.Min(Math.Ceiling(pt.X / TabWidth) * TabWidth - pt.X, availableSize.Width);
                    availableSize.Height = 0;
                    return availableSize;
                }
                else
                {
                    Parent.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)this.InvalidateMeasure);
                    return new Size();
                }
            }
        }

        /// <summary>
        /// Builds the tooltip template in code: a grid at most 300 by 400 with a star and an auto
        /// column. Row 0 holds a grey band across both columns with the name on the left and the
        /// bold code on the right. Row 1 holds a ScrollViewer showing the Text block. The bindings
        /// resolve the property names Bezeichnung, Code and Text on the data context.
        /// </summary>
        static KrankheitViewModel()
        {
            ToolTipLayout = new DataTemplate();
            ToolTipLayout.DataType = typeof(KrankheitViewModel);
            var GridFactory = new FrameworkElementFactory(typeof(Grid));
            GridFactory.SetValue(Grid.MaxHeightProperty, 400D);
            GridFactory.SetValue(Grid.MaxWidthProperty, 300D);
            var CDF1 = new FrameworkElementFactory(typeof(ColumnDefinition));
            var CDF2 = new FrameworkElementFactory(typeof(ColumnDefinition));
            var RDF1 = new FrameworkElementFactory(typeof(RowDefinition));
            var RDF2 = new FrameworkElementFactory(typeof(RowDefinition));
            CDF1.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Star));
            CDF2.SetValue(ColumnDefinition.WidthProperty, GridLength.Auto);
            GridFactory.AppendChild(CDF1);
            GridFactory.AppendChild(CDF2);
            GridFactory.AppendChild(RDF1);
            GridFactory.AppendChild(RDF2);
            var BorderFactory = new FrameworkElementFactory(typeof(Border));
            BorderFactory.SetValue(Border.BackgroundProperty, App.GetBrush("QlGrayLight"));
            BorderFactory.SetValue(Grid.ColumnSpanProperty, 2);
            GridFactory.AppendChild(BorderFactory);
            var TextBlockFactory1 = new FrameworkElementFactory(typeof(TextBlock));
            TextBlockFactory1.SetBinding(TextBlock.TextProperty, new Binding(nameof(Krankheit.Bezeichnung)));
            TextBlockFactory1.SetValue(TextBlock.MarginProperty, new Thickness(4, 2, 4, 2));
            TextBlockFactory1.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            TextBlockFactory1.SetValue(TextBlock.SnapsToDevicePixelsProperty, true);
            GridFactory.AppendChild(TextBlockFactory1);
            var TextBlockFactory2 = new FrameworkElementFactory(typeof(TextBlock));
            TextBlockFactory2.SetValue(TextBlock.MarginProperty, new Thickness(4, 2, 4, 2));
            TextBlockFactory2.SetBinding(TextBlock.TextProperty, new Binding(nameof(Krankheit.Code)));
            TextBlockFactory2.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            TextBlockFactory2.SetValue(TextBlock.SnapsToDevicePixelsProperty, true);
            TextBlockFactory2.SetValue(Grid.ColumnProperty, 1);
            GridFactory.AppendChild(TextBlockFactory2);
            var PresenterFactory = new FrameworkElementFactory(typeof(ContentPresenter));
            PresenterFactory.SetValue(ContentPresenter.VerticalAlignmentProperty, VerticalAlignment.Top);
            PresenterFactory.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Text)));
            PresenterFactory.SetValue(ContentPresenter.MarginProperty, new Thickness(4, 2, 4, 2));
            PresenterFactory.SetValue(ContentPresenter.SnapsToDevicePixelsProperty, true);
            var ScrollViewerFactory = new FrameworkElementFactory(typeof(ScrollViewer));
            ScrollViewerFactory.SetValue(ScrollViewer.SnapsToDevicePixelsProperty, true);
            ScrollViewerFactory.SetValue(Grid.ColumnSpanProperty, 2);
            ScrollViewerFactory.SetValue(Grid.RowProperty, 1);
            ScrollViewerFactory.AppendChild(PresenterFactory);
            GridFactory.AppendChild(ScrollViewerFactory);
            ToolTipLayout.VisualTree = GridFactory;
        }

        /// <summary>
        /// Assigned only by the static constructor and shared by every link tooltip.
        /// </summary>
        private static readonly DataTemplate ToolTipLayout;

        /// <summary>
        /// Recursive converter from one formatted-text node to WPF inlines. Nested nodes are
        /// flattened with SelectMany. InHeader only changes the tab width (15 instead of 40) and is
        /// passed to children. Any node type without a case throws NotSupportedException.
        /// </summary>
        private Inline[] ToInline(FormatedTextBase formated, TextBlock ParentBlock, bool InHeader = false)
        {
            switch (formated)
            {
                case (NewLine nl):
                    return new[] { new LineBreak() };
                case (TabText tb):
                    return new[] { new InlineUIContainer(new TabObject(ParentBlock, InHeader ? 15 : 40)) };
                case (RunText rt):
                    var Res = new Run(rt.Inhalt);
                    // If both sub and superscript are set, neither variant is applied.
                    if (rt.IsSubtext && !rt.IsSupertext)
                    {
                        Typography.SetVariants(Res, FontVariants.Subscript);
                    }
                    else
                    if (!rt.IsSubtext && rt.IsSupertext)
                    {
                        Typography.SetVariants(Res, FontVariants.Superscript);
                    }
                    // Bold and italic are nested as Bold(Italic(run)) when both are set.
                    if (rt.IsBold)
                    {
                        if (rt.IsItalic)
                            return new[] { new Bold(new Italic(Res)) };
                        else
                            return new[] { new Bold(Res) };
                    }
                    else
                      if (rt.IsItalic)
                    {
                        return new[] { new Italic(Res) };
                    }
                    else
                        return new[] { Res };
                case (TextSpan st):
                    // Headers get a leading line break, 1.25 times the parent font size and
                    // semi-bold weight, and trailing whitespace is trimmed. They are followed by a
                    // transparent "---" line at a quarter of the size, which only adds a small
                    // gap: with a 12 pt parent the header is 15 pt and the gap line is 3 pt.
                    if (st.IsHeader)
                    {
                        Span InlineHeader = new Span();
                        InlineHeader.Inlines.AddRange(st.TrimEnd().Inhalte.SelectMany(I => ToInline(I, ParentBlock, InHeader: true)));
                        InlineHeader.FontSize = ParentBlock.FontSize * 1.25;
                        InlineHeader.FontWeight = FontWeights.SemiBold;
                        Span InlineHeaderPadding = new Span();
                        InlineHeaderPadding.Inlines.AddRange(new Inline[] { new LineBreak(), new Run("---"), new LineBreak() });
                        InlineHeaderPadding.FontSize = ParentBlock.FontSize * 0.25;
                        InlineHeaderPadding.Foreground = Brushes.Transparent;
                        return new Inline[] { new LineBreak(), InlineHeader, InlineHeaderPadding };
                    }
                    else
                    if (st.IsBold || st.IsItalic || st.IsSubtext || st.IsSupertext)
                    {
                        Span InlineSpan = new Span();
                        InlineSpan.Inlines.AddRange(st.Inhalte.SelectMany(I => ToInline(I, ParentBlock, InHeader)));
                        if (st.IsSubtext && !st.IsSupertext)
                        {
                            Typography.SetVariants(InlineSpan, FontVariants.Subscript);
                        }
                        else
                        if (!st.IsSubtext && st.IsSupertext)
                        {
                            Typography.SetVariants(InlineSpan, FontVariants.Superscript);
                        }
                        if (st.IsItalic)
                            InlineSpan.FontStyle = FontStyles.Italic;
                        if (st.IsBold)
                            InlineSpan.FontWeight = FontWeights.Bold;
                        return new[] { InlineSpan };
                    }
                    else
                        return st.Inhalte.SelectMany(I => ToInline(I, ParentBlock, InHeader)).ToArray();
                case (TextGrid gd):
                    Grid g = new Grid();
                    // The bounds are inclusive, so RowCount + 1 rows and ColumnCount + 1 columns
                    // are created, all sized to content.
                    for (int r = 0; r <= gd.RowCount; r++)
                        g.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    for (int c = 0; c <= gd.ColumnCount; c++)
                        g.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    foreach (var b in gd.Items)
                    {
                        var InnerTextBlock = new TextBlock()
                        {
                            TextWrapping = TextWrapping.Wrap,
                            VerticalAlignment = VerticalAlignment.Top,
                            HorizontalAlignment = b.ColSpan > 1?HorizontalAlignment.Center:HorizontalAlignment.Left
                        };
                        Border brdr = new Border()
                        {
                            Child = InnerTextBlock,
                            Padding = new Thickness(4, 2, 4, 2),
                            BorderThickness = ((b.Index == 0) ?((b.Column == 0)? new Thickness(0) : new Thickness(1, 0, 0, 0)) : ((b.Column == 0) ? new Thickness(0, 1, 0, 0) : new Thickness(1, 1, 0, 0))),
                            BorderBrush = App.GetBrush("Theme.Border")
                        };
                        // The cell's own TextBlock becomes ParentBlock for its content, so tabs
                        // measure from the cell and nested Text nodes see a Border parent and skip
                        // the width binding.
                        InnerTextBlock.Inlines.AddRange(ToInline(b.Text.TrimEnd(), InnerTextBlock, InHeader: InHeader));
                        Grid.SetRow(brdr, b.Index);
                        Grid.SetRowSpan(brdr, b.RowSpan);
                        Grid.SetColumn(brdr, b.Column);
                        Grid.SetColumnSpan(brdr, b.ColSpan);
                        g.Children.Add(brdr);
                    }
                    return new[] { new InlineUIContainer(new Border() { Child = g, BorderThickness = new Thickness(1), BorderBrush = App.GetBrush("Theme.Border") }) { BaselineAlignment = BaselineAlignment.Center } };
                case (TextFragments fr):
                    var Grd = new Grid();
                    // Inclusion and exclusion rows reserve a fixed 40 px first column for the
                    // label and shift each fragment one column to the right.
                    int InklExklOffset = ((fr.Art == "inclusion") || (fr.Art == "exclusion")) ? 1 : 0;
                    if (InklExklOffset == 1)
                    {
                        Grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40) });
                        if (((fr.Art == "inclusion") && (!InklDone)) || ((fr.Art == "exclusion") && (!ExklDone)))
                        {
                            if (fr.Art == "inclusion")
                                InklDone = true;
                            if (fr.Art == "exclusion")
                                ExklDone = true;
                            Grd.Children.Add(new TextBlock(new Bold(new Italic(new Run((fr.Art == "inclusion")?"Inkl.:":"Exkl.:")))));
                        }
                    }
                    for (int x = 0; x < fr.Fragments.Length; x++)
                    {
                        var InnerTextBlock = new TextBlock()
                        {
                            TextWrapping = TextWrapping.Wrap,
                            VerticalAlignment = VerticalAlignment.Top
                        };
                        Border brdr = new Border()
                        {
                            Child = InnerTextBlock,
                            Padding = (x == 0) ? new Thickness(0, 0, 5, 0) : new Thickness(5, 0, 5, 0),
                            BorderThickness = (x == 0) ? new Thickness(0) : new Thickness(1, 0, 0, 0),
                            BorderBrush = App.GetBrush("Theme.Border")
                        };
                        InnerTextBlock.Inlines.AddRange(ToInline(fr.Fragments[x].TrimEnd(), InnerTextBlock, InHeader: InHeader));
                        Grid.SetColumn(brdr, x+InklExklOffset);
                        // Each cell is measured at unlimited size to get its natural width. That
                        // width becomes the star weight and the maximum, with a 30 px minimum.
                        // Fragments 120 and 60 px wide share spare room 2:1, never grow past their
                        // own width, and shrink no lower than 30 px each.
                        brdr.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                        Grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(brdr.DesiredSize.Width, GridUnitType.Star), MaxWidth = brdr.DesiredSize.Width, MinWidth   = 30});
                        Grd.Children.Add(brdr);
                    }
                    // The two line breaks end the row and leave a blank line before what follows.
                    return new Inline[] { new InlineUIContainer(Grd), new LineBreak() { } , new LineBreak() { } };
                case (Text te):
                    var block = new TextBlock()
                    {
                        TextWrapping = TextWrapping.Wrap,
                    };
                    // The width binding is skipped when ParentBlock sits in a Border, which is the
                    // case for table and fragment cells. Otherwise the nested block's MaxWidth
                    // follows ParentBlock.ActualWidth through SubstractValueConverter with
                    // parameter 35.0.
                    if (!(ParentBlock.Parent is Border))
                        block.SetBinding(TextBlock.MaxWidthProperty, new Binding()
                        {
                            Source = ParentBlock,
                            Path = new PropertyPath(nameof(ParentBlock.ActualWidth)),
                            Converter = Raldero.Infrastructure.Converters.SubstractValueConverter.Instance,
                            ConverterParameter = 35.0
                        });
                    Border bordr = new Border()
                    {
                        Child = block
                    };
                    block.Inlines.AddRange(ToInline(te.Inhalt, block, InHeader));
                    return new[] { new InlineUIContainer(bordr) { BaselineAlignment = BaselineAlignment.Center } };
                case (TextLink tl):
                    // Without a Parent nothing is looked up, targetItemId stays null and the link
                    // is written as plain text.
                    var targetItem = Parent == null ? null : Liste.FirstOrDefault(K => K.Code == tl.LinkTarget);
                    var targetItemCode = targetItem?.Code;
                    // DetermineCode may pick another code than the link target, for example a
                    // group named in the link text; the target's own code is the fallback.
                    String? targetItemId = Parent == null ? null : DetermineCode(tl, targetItem) ?? targetItemCode;

                    if (targetItemId != null)
                    {
                        Hyperlink L = new Hyperlink(new Run(tl.LinkText))
                        {
                            Tag = targetItemId
                        };
                        L.Click += Parent.NavigateToCodeEventHandler;
                        // The tooltip's content is the set of entries in Parent.Krankheiten whose
                        // code equals the chosen id, shown through ToolTipLayout.
                        L.ToolTip = new ToolTip()
                        {
                            ContentTemplate = ToolTipLayout,
                            Content =Parent.Krankheiten.Where(K => K.Code == targetItemId)
                        };
                        Links.Add(L);
                        // Bracketed links get " (" and ")" as separate runs, so only the link text
                        // is clickable.
                        return tl.IsInBrackets?new Inline[] { new Run(" ("), L, new Run(")") }:new  Inline[]{L};
                    }
                    else
                        return tl.IsInBrackets ? new Inline[] { new Run(" (" + tl.LinkText + ")") } : new Inline[] { new Run(tl.LinkText) };
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Applies only when the whole link text is a single group code. The result is tried in
        /// order: the group code itself if Liste holds it, then the shared ancestor of the range's
        /// Start and Ende, then the target's code. Any other link text goes straight to the
        /// target's code, which may be null.
        /// </summary>
        private String? DetermineCode(TextLink tl, IListItem? targetItem)
        {
            var groupMatch = GroupCodeRegEx.Matches(tl.LinkText);
            if ((groupMatch != null) && (groupMatch.Count == 1))
            {
                var m0 = groupMatch[0];
                if (m0 != null && m0.Success)
                {
                    var g = m0!;
                    // For a roman-numeral match the Start and Ende groups are empty strings.
                    var groupCode = g.Value;
                    if (groupCode != null)
                        return Liste.FirstOrDefault(K => K.Code == groupCode)?.Code ?? TryFindSharedParent(g.Groups["Start"].Value, g.Groups["Ende"].Value) ?? targetItem?.Code;
                }
            }
            return targetItem?.Code;
        }
        #endregion
    }
}
