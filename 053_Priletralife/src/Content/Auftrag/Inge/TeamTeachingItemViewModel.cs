/*
 * Exposes the team-teaching unit counts of one section for editing, forwarding both values to a
 * section entry built from the entity. Each setter writes to that entry and calls Changed; with
 * change tracking on, edits register as changes of this view model. Replacing the entry raises
 * both forwarded properties.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Utils;
using DevExpress.Xpf.Grid.Native;
using Priletra.life.Content.Reisemanagement;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.Infrastructure.Messaging;
using Priletra.life.QlFOM;
using Priletra.life.QlUtils;
using Raldero.Components.BaseClasses;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Button = System.Windows.Controls.Button;
using Label = System.Windows.Controls.Label;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class TeamTeachingItemViewModel : Raldero.Components.UI.ViewModelBase
    {
        public TeamTeachingItemViewModel( AuftraegeStufen originalItem )
        {
            this.Abschnitt = new AuftraegeStufenEntryViewModel( originalItem );
        }

        /// <summary>
        /// Must not be null, since both forwarded getters dereference it without a check.
        /// </summary>
        public AuftraegeStufenEntryViewModel Abschnitt
        {
            get  => this.GetValue<AuftraegeStufenEntryViewModel>( );
            set => this.SetValue( value, _ => this.RaisePropertiesChanged( nameof( this.AnzahlUETeamteaching ), nameof(this.AnzahlUETeamteachingPraxisphase) ) );
        } 

        public Decimal? AnzahlUETeamteaching
        {
            get => Abschnitt.AnzahlUETeamteaching;
            set
            {
                // Written straight to the entry, which AbrAbschnittItemViewModel also reads, so
                // the new value shows there once it refreshes.
                Abschnitt.AnzahlUETeamteaching = value;
                this.Changed( );
            }
        }

        /// <summary>
        /// Constant flags: both fields are always enabled and editable.
        /// </summary>
        public Boolean IsTeamteachingEnabled => true;
        public Boolean IsTeamteachingReadOnly => false;


        public Decimal? AnzahlUETeamteachingPraxisphase 
        {
            get => Abschnitt.AnzahlUETeamteachingPraxisphase;
            set
            {
                Abschnitt.AnzahlUETeamteachingPraxisphase = value;
                this.Changed( );
            }
        }

        public Boolean IsTeamteachingPraxisphaseEnabled => true;
        public Boolean IsTeamteachingPraxisphaseReadOnly => false;

        protected override Boolean ChangeTrackingEnabled => true;
    }
}
