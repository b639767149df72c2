/*
 * Looks up the non-deleted photo record of a participant for display, reading it from a fresh data
 * context without change tracking. The bound value may be the participant itself or a collection
 * view whose current item is the participant.
 */
using Priletra.life.data.EntityClasses;

using Microsoft.EntityFrameworkCore;

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(byte[]), typeof(BitmapSource))]
    public class TeilnehmerFotoConverter : IValueConverter
    {
        private static TeilnehmerFotoConverter _Instance;
        public static TeilnehmerFotoConverter Instance
        {
            get { return (_Instance == null ? _Instance = new TeilnehmerFotoConverter() : _Instance); }
        }

        private TeilnehmerFotoConverter() { }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) { return (null); }

            // Collection views are replaced by their current item, so a binding to a list follows
            // the current selection.
            if (value is ListCollectionView)
            {
                value = ((ListCollectionView)value).CurrentItem;
            }
            else if (value is CollectionViewSource)
            {
                value = ((CollectionViewSource)value).View.CurrentItem;
            }
            Teilnehmer Tn = value as Teilnehmer;
            // Anything other than a Teilnehmer, including a view with no current item, yields
            // null.
            if (Tn == null) { return (null); }

            // A new context is opened for each call and disposed right after the query;
            // AsNoTracking leaves the returned entity detached from it. SingleOrDefault throws if
            // a participant has more than one non-deleted photo.
            using (var dataEntities = ConnectionManager.NewDataContext("Convert"))
            {
                return dataEntities.TeilnehmerFotos.AsNoTracking().Where(photo => (photo.TechDaten.Geloescht == false)
                                                                                  && (photo.TeilnehmerID == Tn.ID)).SingleOrDefault();
            }
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return (null);
        }
    }
}
