/*
 * Phase names Prep, Removal and Install, numbered 0, 1 and 2 by declaration order.
 */
namespace Priletra.Setup.Helper.MSI.Enums;

public enum Phase
{
  Prep,
  Removal,
  Install,
}
