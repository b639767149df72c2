using System.Windows;
using System.Windows.Controls;

namespace Pages
{
    public partial class CommonRessources : ResourceDictionary
    { 

    }
}
