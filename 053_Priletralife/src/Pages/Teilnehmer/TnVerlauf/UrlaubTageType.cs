/*
 * Totals vacation days per calendar year from a list of Urlaub entries into an observable
 * collection holding one entry per year. BerechneTage rebuilds the totals on each call, grouping
 * by the year of each entry's start date; Richtung 0 adds to TotalTage and any other value adds to
 * LeftTage.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    internal class UrlaubTageType
    {
        public ObservableCollection<UrlaubTageSimpleType> UrlaubsTage { get; set; } = new ObservableCollection<UrlaubTageSimpleType>();

        public void BerechneTage( List<Urlaub> Urlaubsliste )
        {
            UrlaubsTage.Clear();
            foreach ( var ur in Urlaubsliste )
            {
                // Entries without a start date are skipped, because that year is the grouping key.
                if ( ur.Zeitraum.Von.HasValue )
                {
                    if ( UrlaubsTage.Any( u => u.Jahr == ur.Zeitraum.Von!.Value.Year ) )
                    {
                        // Single cannot find duplicates here: a year's entry is only created when
                        // Any found none.
                        var res = UrlaubsTage.Single( u => u.Jahr == ur.Zeitraum.Von!.Value.Year );

                        if ( ur.Richtung == 0 )
                        {
                            // Tage2 wins when set, so Tage 10 with Tage2 8 adds 8.
                            res.TotalTage += ur.Tage2 ?? ur.Tage;
                        }
                        else
                        {
                            res.LeftTage += ur.Tage2 ?? ur.Tage;
                        }

                    }
                    else
                    {
                        var nTag = new UrlaubTageSimpleType() { Jahr = ur.Zeitraum.Von!.Value.Year };
                        if ( ur.Richtung == 0 )
                        {
                            nTag.TotalTage = ur.Tage2 ?? ur.Tage;
                        }
                        else
                        {
                            nTag.LeftTage = ur.Tage2 ?? ur.Tage;
                        }
                        UrlaubsTage.Add( nTag );
                    }
                }
            }
        }
    }
}
