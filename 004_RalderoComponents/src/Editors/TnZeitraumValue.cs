/*
 * Preset range filled from the active Tn context. For each of four TnZeitraumType values,
 * UpdateValues picks a fixed label and copies the matching period of the context into Begin and
 * End. It collapses the preset when no context is active or that period is null. It runs on
 * construction, on each Type change, and on each context change reported through the weakly held
 * subscription.
 */
using Raldero.Infrastructure.Core;
using Raldero.Infrastructure.Interfaces.DI;
using System;
using System.Windows;

namespace Raldero.Components.Editors
{
  public class TnZeitraumValue : PredefinedValue
  {
    /// <summary>
    /// Setting Type in markup after construction triggers OnTypeChanged. The default Teilnahme is
    /// applied only by the constructor's call.
    /// </summary>
    public static readonly DependencyProperty TypeProperty =
                              DependencyProperty.Register("Type", typeof(TnZeitraumType), typeof(TnZeitraumValue), new PropertyMetadata(TnZeitraumType.Teilnahme, OnTypeChanged));

    public TnZeitraumType Type
    {
      get { return (TnZeitraumType)GetValue(TypeProperty);}
      set { SetValue(TypeProperty, value);}
    }

    /// <summary>
    /// Field initializers run before the constructor body, so the context is already resolved when
    /// the constructor calls UpdateValues. Each instance keeps this one context for its lifetime.
    /// </summary>
    private IActiveTnContext ctx = AppServices.GetService<IActiveTnContext>();

    public TnZeitraumValue()
    {
      UpdateValues();

      // Subscribing through a weak reference lets this instance be collected while the context
      // lives on.
      var weakSelf = new WeakReference<TnZeitraumValue>(this);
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
      var instance = (TnZeitraumValue)dependencyObject;

      instance.UpdateValues();
    }

    /// <summary>
    /// Visibility is first set to Visible and is collapsed only by the matching case, so a preset
    /// that was hidden reappears once its period exists. Begin and End are left unchanged whenever
    /// the preset is collapsed, and an unknown Type stays visible under the fallback label.
    /// </summary>
    private void UpdateValues()
    {
      DisplayText = Type switch
      {
        TnZeitraumType.Teilnahme => "Teilnahmezeitraum",
        TnZeitraumType.Förderzeitraum => "Förderzeitraum",
        TnZeitraumType.GeplanteTeilnahme => "Geplanter Teilnahmezeitraum",
        TnZeitraumType.AktufenveRixbschnitt => "Tn-Zeitraum des aktuellen Abschnitts",
        _ => "Unbenannter Zeitraum",
      };

      if (ctx.HasActive)
      {
        Visibility = System.Windows.Visibility.Visible;
        switch (Type)
        {
          case TnZeitraumType.Teilnahme:
            if (ctx.TnZeitraum == null)
            {
              Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
              Begin = ctx.TnZeitraum.Start;
              End = ctx.TnZeitraum.End;
            }
            break;
          case TnZeitraumType.Förderzeitraum:
            if (ctx.Förderzeitraum == null)
            {
              Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
              Begin = ctx.Förderzeitraum.Start;
              End = ctx.Förderzeitraum.End;
            }
            break;
          case TnZeitraumType.GeplanteTeilnahme:
            if (ctx.TnZeitraumGeplant == null)
            {
              Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
              Begin = ctx.TnZeitraumGeplant.Start;
              End = ctx.TnZeitraumGeplant.End;
            }
            break;
          case TnZeitraumType.AktufenveRixbschnitt:
            if (ctx.AktufenveRixbschnittZeitraum == null)
            {
              Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
              Begin = ctx.AktufenveRixbschnittZeitraum.Start;
              End = ctx.AktufenveRixbschnittZeitraum.End;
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
