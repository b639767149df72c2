/*
 * Preset range filled from the active Auftrag context. UpdateValues sets the label from Type and
 * copies the context's Zeitraum into Begin and End. It hides the preset when no context is active
 * or the period is null. It runs on construction, whenever Type changes, and whenever the context
 * reports a change.
 */
using Raldero.Infrastructure.Core;
using Raldero.Infrastructure.Interfaces.DI;
using System;
using System.Windows;

namespace Raldero.Components.Editors
{
  public class ProjektZeitraumValue : PredefinedValue
  {
    /// <summary>
    /// The default value raises no change callback, so the constructor's UpdateValues is what
    /// applies the default type.
    /// </summary>
    public static readonly DependencyProperty TypeProperty =
                              DependencyProperty.Register("Type", typeof(ProjektPeriodType), typeof(ProjektZeitraumValue), new PropertyMetadata(ProjektPeriodType.Durchführungszeitraum, OnTypeChanged));

    public ProjektPeriodType Type
    {
      get { return (ProjektPeriodType)GetValue(TypeProperty); }
      set { SetValue(TypeProperty, value); }
    }

    public ProjektZeitraumValue()
    {
      // Values are set at construction and again on every context change; subscribing through a
      // weak reference lets this instance be collected while the context lives on.
      UpdateValues();

      var ctx = AppServices.GetService<IActiveAuftragContext>();
      var weakSelf = new WeakReference<ProjektZeitraumValue>(this);
      // The lambda captures only the weak reference. Once this instance is collected, the lambda
      // stays attached to the context and does nothing.
      ctx.ContextChangedCallback += () =>
      {
        if (weakSelf.TryGetTarget(out var self))
        {
          self.UpdateValues();
        }
      };
    }

    private static void OnTypeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
      var instance = (ProjektZeitraumValue)dependencyObject;

      instance.UpdateValues();
    }

    /// <summary>
    /// Resolves the context on every call. A hidden preset keeps the Begin and End it last had,
    /// because they are not cleared. A Type other than Durchführungszeitraum stays visible under
    /// the fallback label, with Begin and End left untouched.
    /// </summary>
    private void UpdateValues()
    {
      DisplayText = Type switch
      {
        ProjektPeriodType.Durchführungszeitraum => "Durchführungszeitraum",
        _ => "Unbenannter Zeitraum",
      };

      IActiveAuftragContext ctx = AppServices.GetService<IActiveAuftragContext>();
      if (ctx.HasActive)
      {
        Visibility = System.Windows.Visibility.Visible;
        switch (Type)
        {
          case ProjektPeriodType.Durchführungszeitraum:
            if (ctx.Zeitraum == null)
            {
              Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
              Begin = ctx.Zeitraum.Start;
              End = ctx.Zeitraum.End;
            }
            break;
          default:
            break;
        }
      }
      else Visibility = System.Windows.Visibility.Collapsed;
    }
  }
}
