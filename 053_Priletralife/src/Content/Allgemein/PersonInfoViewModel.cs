/*
 * Builds the quick-info view for the active person. LoadData marks the view busy, captures the
 * active person and registration into a navigation parameter, and sets the title from the person's
 * kind. It then starts an unawaited load that fetches the configuration for the parameter and then
 * the grouped rows with it, clearing the busy state at the end whatever the outcome. Loading is
 * only requested while a person is active, and saving is always declined.
 */
using Ql.Configurator;
using Ql.Configurator.Dynamic;
using Raldero.Infrastructure.Sculpting;
using Raldero.Infrastructure.Messages;
using Ql.StateManagement;
using Ql.StateManagement.DataState;
using System;
using System.ComponentModel.DataAnnotations;
using Priletra.life;
using Priletra.life.Configurator;
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Raldero.Infrastructure.BaseClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Ziele;

namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoViewModel : NavigationAwareDataViewModelBase
	{
		/// <summary>
		/// Rebuilt on each load; if no person is active it keeps its previous value, which may be
		/// null.
		/// </summary>
		internal PersonInfoNavigationParameter ViewParameter;
		private PersonInfoConfiguration PersonInfoConfig;

		public string Title { get { return GetValue<string>(); } set { SetValue(value); } }
		public PersonInfoGroupViewModel[] Items { get { return GetValue<PersonInfoGroupViewModel[]>(); } set { SetValue(value); } }

		public CustomPage CurrentCustomPage { get { return GetValue<CustomPage>(); } set { SetValue(value); } }

		private void EvaluateViewTitle()
		{
			var person = MainModule.TeilnehmerOperations.Active;

			if (person != null)
            {
				// The flags are checked in this order, so a person who is both participant and
				// employee gets the participant title.
				if (person.IsTeilnehmer) { Title = "Teilnehmerinformationen"; }
				else if (person.IsMitarbeiter) { Title = "Mitarbeiterinformationen"; }
				else if (person.IsMitglied) { Title = "Informationen zum Mitglied"; }
				else if (person.IsFall) { Title = "Informationen zum Fall"; }
				else { Title = "Informationen"; }
			}
			else
                Title = "Informationen";
		}

		private void ApplyPersonData()
		{
			var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();
			var person = MainModule.TeilnehmerOperations.Active;

			if (person == null) { return; }

			// Registration-based values fall back to null or false when no registration is active,
			// and Auftragstyp is null when AuftragContainer holds no order.
			ViewParameter = new PersonInfoNavigationParameter()
			{
				PersonID = person.ID,
				TeilnahmeverlaufID = registration?.ID,
				IsTeilnehmer = person.IsTeilnehmer,
				IsMitarbeiter = person.IsMitarbeiter,
				IsMitglied = person.IsMitglied,
				IsFall = person.IsFall,

				IsEmawAktiv = (registration?.EmawAktiv ?? false),
				Auftragstyp = (AuftragContainer.HasAuftrag ? ZieleKompetenzenPage.GetAuftragTyp(AuftragContainer.AktivAuftrag.Typ) : (Raldero.Types.Enums.Auftragstyp?)null),
				PersonType = person.Data?.GetType()
			};
		}
        #region Load-Funktion
        public override void LoadData(LoadEventMessage Data)
        {
            Log.Debug("PersonInfoViewModel LoadData");
            SetBusy("Schnellinfo wird abgerufen...");
            ApplyPersonData();
            EvaluateViewTitle();
            // Not awaited: LoadData returns while the request runs, and Items is replaced when it
            // completes.
            LoadDataAsync();
        }
        /// <summary>
        /// async void: an exception from the manager is not observed by LoadData, so it is logged
        /// here and ClearBusy always runs.
        /// </summary>
        private async void LoadDataAsync()
        {
            try
            {
                // The configuration is awaited first because the data load takes it as its second
                // argument.
                PersonInfoConfig = await PersonInfoManager.GetConfigurationAsync(ViewParameter);
                Items = await PersonInfoManager.Instance.LoadDataAsync(ViewParameter, PersonInfoConfig);
            }
            catch (Exception ex)
            {
                Log.Debug("PersonInfoViewModel LoadDataAsync failed: " + ex);
            }
            finally
            {
                ClearBusy();
            }
        }
        #endregion Load-Funktion
        public override bool LoadDataRequested(LoadEventMessage data)
		{ return MainModule.TeilnehmerOperations.HasActive; }
		public override bool SaveDataRequested(SaveEventMessage data)
		{ return false; }
		public override bool SaveData(SaveEventMessage data)
		{ return false; }
	}
}
