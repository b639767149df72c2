/*
 * Keeps a grid cell's remark text and its glyph drawing factories in step with user edits and
 * zoom. weitereBemerkung appends a header with the current time and the user's acronym to
 * Bemerkungen, raises PropertyChanged, then puts the caret of the editor in the sender's
 * DataContext after the new text. The constructor stores the data context and page. OnZoomChanged
 * records the grid zoom and, once the grid panel exists, rebuilds glyph factories for the primary
 * and secondary attendance and planning keys at sizes scaled by ZoomValue.
 */
namespace Priletra.life.Aw;

using DevExpress.Xpf.Grid;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Anwesenheit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell
{
    /// <summary>
    /// The spacing depends on how the text ends: empty text gets only the header, text ending in
    /// one newline gets one more, text ending in two gets none, and other text gets two. For
    /// example "krank" becomes "krank", a blank line, then the time, the acronym and a newline.
    /// </summary>
    public void weitereBemerkung(object sender, RoutedEventArgs e)
    {
      ((FrameworkElement)sender).Focus();
      // BemerkungSave is false while Bemerkungen is assigned below and is set back to true before
      // the notification.
      BemerkungSave = false;
      if (string.IsNullOrWhiteSpace(Bemerkungen))
          Bemerkungen = $"{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
      else if (Bemerkungen.EndsWith(Environment.NewLine))
      {
        if (Bemerkungen.EndsWith(Environment.NewLine + Environment.NewLine))
          Bemerkungen = $"{Bemerkungen}{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
        else
          Bemerkungen = $"{Bemerkungen}{Environment.NewLine}{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
      }
      else
        Bemerkungen = $"{Bemerkungen}{Environment.NewLine}{Environment.NewLine}{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
      BemerkungSave = true;
      // The notification is raised by hand once BemerkungSave is true again.
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof (Bemerkungen)));
      ((Raldero.Components.Editors.TextEdit)((FrameworkElement)sender).DataContext).Focus();
      ((Raldero.Components.Editors.TextEdit)((FrameworkElement)sender).DataContext).SelectionStart = Bemerkungen == null ? 0 : Bemerkungen.Length;
      // Marks the routed event as handled so it does not travel further.
      e.Handled = true;
    }

    public AwCell(Priletra.life.data.QlDataContext db, BasePage page)
    {
      this.db = db;
      this.page = page;
    }
    /// <summary>
    /// Starts at 1 and is overwritten with AnwesenheitsGrid.ZoomValue on each zoom change.
    /// </summary>
    private double lastzoom = 1;
    private readonly List<AnwesenheitTn> Anwesenheiten = [];
    internal bool BemerkungSave = true;
    internal bool AnhörungSave = true;

    public override void OnZoomChanged()
    {
        // Stored before the panel check, so it updates even when no factories are built.
        lastzoom = AnwesenheitsGrid.ZoomValue;
        if (Grid?.Panel != null)
        {
            // Each size is a theme font size times the zoom, rounded. For example, 12 at zoom 1.25
            // gives 15.
            double halfDayWithTimeGlyphSymbolSize = Math.Round(AwTheme.HalfDayWithTimeFontSize * ZoomValue);
            double halfDayGlyphSymbolSize         = Math.Round(AwTheme.HalfDayFontSize * ZoomValue);
            double fullDayWithTimeGlyphSymbolSize = Math.Round(AwTheme.FullDayWithTimeFontSize * ZoomValue);
            double fullDayGlyphSymbolSize         = Math.Round(AwTheme.FullDayFontSize * ZoomValue);
            double timeSymbolSize                 = Math.Round(AwTheme.ZeitBoxFontSize * ZoomValue);

            // A null or blank symbol clears the matching factory, so no glyph factory is kept for
            // a key without a symbol.
            string symbol = Anwesenheitsschluessel?.Symbol;
            if (!string.IsNullOrWhiteSpace(symbol))
            {
                FactAwPrim = new KeyFactoryDictionary
                {
                    HalfDayTimeSize = Grid.Panel.GetGlyphFactory(symbol, halfDayWithTimeGlyphSymbolSize),
                    HalfDaySize     = Grid.Panel.GetGlyphFactory(symbol, halfDayGlyphSymbolSize),
                    FullDayTimeSize = Grid.Panel.GetGlyphFactory(symbol, fullDayWithTimeGlyphSymbolSize),
                    FullDaySize     = Grid.Panel.GetGlyphFactory(symbol, fullDayGlyphSymbolSize)
                };
            }
            else
                FactAwPrim = null;
            // Secondary keys get only the two half-day sizes. Their full-day entries stay unset.
            string symbol2 = Anwesenheitsschluessel2?.Symbol;
            if (!string.IsNullOrWhiteSpace(symbol2))
            {
                FactAwSek = new KeyFactoryDictionary
                {
                    HalfDayTimeSize = Grid.Panel.GetGlyphFactory(symbol2, halfDayWithTimeGlyphSymbolSize),
                    HalfDaySize     = Grid.Panel.GetGlyphFactory(symbol2, halfDayGlyphSymbolSize)
                };
            }
            else
                FactAwSek = null;
            string symbolPlan = Planungsschluessel?.Symbol;
            if (!string.IsNullOrWhiteSpace(symbolPlan))
            {
                FactPlanPrim = new KeyFactoryDictionary
                {
                    HalfDayTimeSize = Grid.Panel.GetGlyphFactory(symbolPlan, halfDayWithTimeGlyphSymbolSize),
                    HalfDaySize     = Grid.Panel.GetGlyphFactory(symbolPlan, halfDayGlyphSymbolSize),
                    FullDayTimeSize = Grid.Panel.GetGlyphFactory(symbolPlan, fullDayWithTimeGlyphSymbolSize),
                    FullDaySize     = Grid.Panel.GetGlyphFactory(symbolPlan, fullDayGlyphSymbolSize)
                };
            }
            else
                FactPlanPrim = null;

            string symbol2Plan = Planungsschluessel2?.Symbol;
            if (!string.IsNullOrWhiteSpace(symbol2Plan))
            {
                FactPlanSek = new KeyFactoryDictionary
                {
                    HalfDayTimeSize = Grid.Panel.GetGlyphFactory(symbol2Plan, halfDayWithTimeGlyphSymbolSize),
                    HalfDaySize     = Grid.Panel.GetGlyphFactory(symbol2Plan, halfDayGlyphSymbolSize)
                };
            }
            else
                FactPlanSek = null;
            // The number factory for time text is rebuilt on every call that reaches the panel.
            NumberGlyphFactory = Grid.Panel.GetNumberGlyphFactory(timeSymbolSize);
        }
        // Runs even when Grid or its Panel is null.
        this.Changed(nameof(ZoomValue));
    }
}
