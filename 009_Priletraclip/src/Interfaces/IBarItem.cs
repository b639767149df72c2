/*
 * The base contract for bar items: a name and an alignment within the bar.
 */
using DevExpress.Xpf.Bars;

namespace Priletra.clip.Interfaces;

public interface IBarItem
{
  string BarItemName { get; }
  BarItemAlignment Alignment { get; }
};
