/*
 * Holds the disability entry being edited and the choices offered for it.
 */
using System.Collections.Generic;

namespace Priletra.life
{
  public class BehinderungEditViewModel
  {

    public BehinderungViewModel Eintrag { get; set; }

    public IEnumerable<BehinderungViewModel> SelectableBehinderungen { get; set; }

  }
}
