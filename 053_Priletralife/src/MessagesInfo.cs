using Raldero.Components.UI;
using System.Windows.Media;

namespace Priletra.life
{
    /// <summary>
    /// Message counters with derived display texts and an icon colour.
    /// </summary>
    public class MessagesInfo : ViewModelBase
    {

        public int NewMailsCount
        {
            get { return GetValue<int>(); }
            set { SetValue(value, ValueChanged); }
        }

        public int UnreadMailsCount
        {
            get { return GetValue<int>(); }
            set { SetValue(value, ValueChanged); }
        }


        Brush WarnBrush; Brush AlertBrush;

        private void ValueChanged()
        {
            // The derived properties have no setters, so they are refreshed here whenever either
            // count changes.
            RaisePropertiesChanged(nameof(IconBrush), nameof(NewMailsCountText), nameof(UnreadMailsCountText));
        }

        public Brush IconBrush
        {
            get
            {
                // New messages take precedence over unread ones; each brush is looked up once and
                // then cached.
                return NewMailsCount > 0 ? AlertBrush ??= App.GetBrush("QlRedLight") :
                        UnreadMailsCount > 0 ? WarnBrush ??= App.GetBrush("QlYellowLight") :
                        Brushes.Transparent;
            }
        }


        public string NewMailsCountText
        {
            get
            {
                // Counts other than 0 and 1 fall through to the numeric text, negative counts
                // included.
                return NewMailsCount switch
                {
                    0 => "keine neue Nachricht",
                    1 => "eine neue Nachricht",
                    _ => NewMailsCount + " neue Nachrichten"
                };
            }
        }

        public string UnreadMailsCountText
        {
            get
            {
                return UnreadMailsCount switch
                {
                    0 => "keine ungelesene Nachricht",
                    1 => "eine ungelesene Nachricht",
                    _ => UnreadMailsCount + " ungelesene Nachrichten"
                };
            }
        }

        protected override bool ChangeTrackingEnabled { get => false; }
    }
}
