/*
 * Wraps an ItemModel with string ID and ParentID values and exposes its integer Modus as a
 * DokuModus.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;

using Priletra.life.data;
using Priletra.life.Infrastructure;
using Priletra.life.Content;
using Priletra.life.data;
using Raldero.Enums;
using Priletra.life.Components;


namespace Priletra.life.Controls.Zielzuordnung
{
    public class ItemViewModel
    {
        public string ID { get; set; } 
        public string ParentID { get; set; }

        public ItemModel Data { get; set; }

        public Raldero.Types.Enums.DokuModus Modus
        {
            get
            {
                // Reads through Data, so Data must be set before Modus is read.
                return (Raldero.Types.Enums.DokuModus)Data.Modus;
            }
        }
    }
}
