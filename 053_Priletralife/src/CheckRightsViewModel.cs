using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;



namespace Priletra.life
{
    public class CheckRightsViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        /// 
        public int? UserID { get; set; }

        public CheckRightsViewModel()
        {
            
        }

        /// <summary>
        /// This is only a visual class tho show right for the Check Rights bzw. Check Rights with Report 
        /// </summary>
        public class ShowRight
        {
            public string Name { get; set; }

            public string Grund { get; set; }

            /// <summary>
            /// Null leaves the name undecorated; assign a collection such as strikethrough to mark
            /// a right visually.
            /// </summary>
            public TextDecorationCollection Decoration { get; set; }

            /// <summary>
            /// Name and reason share the same default padding (4 left/right, 2 top/bottom), so a
            /// row's two cells line up unless one margin is changed on its own.
            /// </summary>
            public Thickness MarginName { get; set; } = new Thickness(4, 2, 4, 2);

            public Thickness MarginGrund { get; set; } = new Thickness(4, 2, 4, 2);
        }

        /// <summary>
        /// The four role flags start false and are independent, so one entry may be marked under
        /// several roles at once.
        /// </summary>
        private class loadZTns
        {
            public int? Zuständigkeit;
            public int? Auftragsart;
            public string ZuständigkeitBei;
            public int TnID;
            public NameType Tn;
            public bool isTn = false;
            public bool isMa = false;
            public bool isMg = false;
            public bool isFa = false;
        }
        
        /// <summary>
        /// Change tracking is off because this model only displays rights and holds no edits to
        /// save.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
