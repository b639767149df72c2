/*
 * Shows the master data overview of one person and lets it be printed. A background load fills the
 * PersonViewModel resource in up to three numbered steps: the person, a change text and the active
 * registration. LoadDataAsyncBegin turns the busy indicator on, and LoadDataAsyncComplete turns it
 * off or handles a load error. Saving does nothing beyond reporting success. Print builds a tree
 * of navigation properties for the report's entity data provider, adds a photo blob, and picks the
 * participant or staff document depending on the person.
 */
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Priletra.life.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    ///  Übersicht d. Daten einer Person
    /// </summary>
    public partial class PersonÜbersicht : BasePage
    {
        /// <summary>
        /// The view model from the page resources, so anything bound to that resource sees the same
        /// object. LoadDataAsyncPartial fills it, and Print passes it as the report's data source.
        /// </summary>
        private readonly PersonViewModel personView;


        #region Overrides

        /// <summary>
        /// InitializeComponent has to run first, because the resources declared in markup only
        /// exist after it. Before that, FindResource would throw for an unknown key, and the cast
        /// throws if the resource is not a PersonViewModel.
        /// </summary>
        public PersonÜbersicht()
        {
            InitializeComponent();

            this.personView = (PersonViewModel)FindResource("PersonViewModel");
        }


        /// <summary>
        /// Both parameters are ignored, so every caller gets Person, the same value the instance
        /// override returns.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Person;
        }

        /// <summary>
        /// ChangeRights is ignored, so the result is Person in every case.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Person;
        }

        /// <summary>
        /// The parameters are ignored, so the title is the same fixed text for any input.
        /// </summary>
        public static string GetTitel(params object[] parameter)
        {
            return "Stammdatenübersicht";
        }

        /// <summary>
        /// Titel der im Dialog Rechteverwaltung angezeigt werden.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                return "Stammdatenübersicht";
            }
            // Assigned values are discarded, so reading the property always gives the fixed title.
            set
            {
            }
        }

        /// <summary>
        /// Beschreibung im Dialog Rechteverwaltung
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                return string.Empty;
            }
            // Assigned values are discarded, so the description stays empty.
            set
            {
            }
        }


        /// <summary>
        /// Without an exception the method clears the busy indicator and returns true. With one, a
        /// dialog offers Abort, Retry and Ignore, with Abort as its default.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                var res = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Exception);

                switch (res)
                {
                    case MsgResult.Abort:
                        // The indicator is cleared before ClosePage. After the break, control also
                        // reaches the common lines below, so Abort ends up returning true as well.
                        BusyIndicator.IsBusy = false;
                        ClosePage(true);
                        break;
                    case MsgResult.Retry:
                        // Retry returns false right away and skips the line that clears the
                        // indicator, so the indicator stays on.
                        return false;
                }
            }

            BusyIndicator.IsBusy = false;
            return true;
        }

        /// <summary>
        /// Loads the page's person and its active registration in the steps of LoadDataAsyncPartial.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The context is renewed before TnData and db are read. Without TnData the result is
            // null, and no partial steps are reported.
            RenewContext(worker);
            if (TnData == null)
                return null;
            // The scope from dbLock is disposed only when Load returns, so db is used only while
            // it is held. ActiveRegistration?.ID passes null when the person has no active
            // registration.
            using (dbLock.EnterScope())
                return PersonViewModel.Load(db, worker, TnData.ID, TnData.ActiveRegistration?.ID);
        }

        /// <summary>
        /// PercentageLoaded serves here as a step number, not a percentage. Step 0 sets the person,
        /// step 1 passes the change text and step 2 sets the active registration. Any other number
        /// is ignored, and a payload of the wrong type makes the cast throw.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                case 0:     // 0a: Person
                    personView.Person = (PersonenBase)PartialLoadedData;
                    break;
                case 1:     // 0b: Letzte Änderung (letzten Messages) mit Kursplan im Hintergrund
                    // The null-conditional call passes null to Changed when the step brings no
                    // data, instead of throwing.
                    personView.Changed(PartialLoadedData?.ToString());
                        break;
                case 2:     // 1: Akt. Registrierung
                    personView.ActRegistration = (Teilnahmeverlauf)PartialLoadedData;
                    break;
            }
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // The indicator is switched on here and stays on until LoadDataAsyncComplete clears it
            // or the page closes.
            BusyIndicator.BusyContent = "Stammdaten werden abgerufen...";
            BusyIndicator.IsBusy = true;
            // The method returns true without condition.
            return true;
        }


        /// <summary>
        /// Life-Cycle-Pattern: Änderungen abspeichern
        /// </summary>
        /// <param name="Cancel">Änderungen verwerfen</param>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Each dialog answer is handled in the loop. Ignore reports success, Cancel reports
            // failure, and Retry or any other answer runs the try block again.
            while (true)
                try
                {
                    // Änderungen an Übersicht haben bereits unmittelbar gesichert
                    return true;
                }
                catch (Exception ex)
                {

                    // The dialog's default answer is Cancel, so accepting it leaves the save
                    // reported as failed.
                    var res = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, ex);

                    switch (res)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                        default:
                            continue;
                    }
                }
        }

        public override void Print(bool Preview, bool Design)
        {
            // Each Add returns the new child node. A chained Add therefore hangs the next node
            // below the previous one, for example Bankverbindungen, then Konto. The brace blocks
            // only group the code and give each local name its own scope, which lets navPropsDeb,
            // navPropsZust and navPropsKon be declared again in later branches.
            var navPropsAll = new EntityDataProvider.NavigationProperties("Personendaten", "");
            {
                var navPropsPerson = navPropsAll.Add("Person", "Person", "");
                {
                    var navPropsAdresseN = navPropsPerson.Add("Adressen");
                    {
                        navPropsAdresseN.Add("Anschrift");
                        navPropsAdresseN.Add("Kommunikation");
                        navPropsAdresseN.Add("Land");
                    }
                    navPropsPerson.Add("Bankverbindungen")
                        .Add("Konto");

                    navPropsPerson.Add("Name", "Name", "");

                    var navPropsBerufsdaten = navPropsPerson.Add("Berufsdaten", "Berufsvita");
                    {
                        var navPropsAusbildungen = navPropsBerufsdaten.Add("Ausbildungen");
                        {
                            navPropsAusbildungen.Add("AkademischerAbschluss", "AkadAbschluss");        // Akademischer Abschluss
                            navPropsAusbildungen.Add("AnsprechpartnerBetrieb", "ApBetrieb");        // Ansprechpartner im Ausbildungsbetrieb
                        }
                        navPropsBerufsdaten.Add("Praktika");           // Praktika
                        navPropsBerufsdaten.Add("Qualifikationen");    // Berufsquakifikationsnachweise etc.
                        navPropsBerufsdaten.Add("Werdegang", "Tätigkeiten");           // Berufstätigkeiten
                    }
                    navPropsPerson.Add("MedizinischeDaten", "Medizinisches");       // Patientendaten
                    navPropsPerson.Add("Position", "PosImBetrieb");                  // Position im aktuellen Betrieb

                    var navPropsSchuldaten = navPropsPerson.Add("Schuldaten", "Schulvita");      // SchulischerWerdegang
                    {
                        navPropsSchuldaten.Add("Akademisch");
                        navPropsSchuldaten.Add("Allgemein");
                        navPropsSchuldaten.Add("Beruflich");
                    }
                    navPropsPerson.Add("Sprachkenntnisse");   // Sprachkenntnisse

                    navPropsPerson.Add("Staatsangehörigkeiten")
                        .Add("Land");

                }

                // Standorte is a sibling of Person under the root and gets its own address
                // subtree.
                var navPropsStandort = navPropsAll.Add("Standorte");
                {
                    navPropsStandort.Add("Anschrift");
                    navPropsStandort.Add("Kommunikation");
                    navPropsStandort.Add("Land");
                }

                // The insurance bodies hang below PersonenInfos. Each one gets its company name,
                // and the health insurer also gets its reference numbers and their kind.
                var navPropsPI = navPropsAll.Add("PersonenInfos", "WeitereInfos");
                {
                    // 1. Versicherungen
                    var navPropsKK = navPropsPI.Add("Krankenkasse");
                    {
                        navPropsKK.Add("Firmenname", "Firmenname", "");
                        navPropsKK.Add("Referenznummern").Add("Art");
                    }
                    navPropsPI.Add("Rentenanstalt")
                        .Add("Firmenname", "Firmenname", "");

                    navPropsPI.Add("Versorgungsamt")
                        .Add("Firmenname", "Firmenname", "");
                }
                navPropsAll.Add("Teilnehmerinfos", "TnInfos");                                                    // evtl. sichtbare Infos

                // All loaded registrations are listed here, with order, payer, payer contact and
                // responsibilities.
                var navPropsReg = navPropsAll.Add("Registrierungen", "Teilnahemverlauf");
                {   // akt Registrierung einhängen (da evtl. mehre im Entity geladene gegeben sein können)
                    navPropsReg.Add("Auftrag");

                    var navPropsDeb = navPropsReg.Add("Debitor", "Bedarfsträger")
                        .Add("Debitor", "Debitor", "");
                    {
                        navPropsDeb.Add("Name", "Name", "");
                        navPropsDeb.Add("Firmenname", "Firmenname", "");
                    }

                    navPropsReg.Add("DebitorAnsprechpartner", "BedarfsträgerAp")
                        .Add("Name", "Name", "");

                    var navPropsZust = navPropsReg.Add("Zustaendigkeiten", "Zuständigkeiten");
                    {
                        navPropsZust.Add("Mitarbeiter")
                            .Add("Name", "Name", "");

                        var navPropsKon = navPropsZust.Add("Kontakt");
                        {
                            navPropsKon.Add("Firmenname", "Firmenname", "");
                            navPropsKon.Add("Name", "Name", "");
                        }

                        navPropsZust.Add("Zustaendigkeit", "Zusändigkeit");
                    }
                }

                // Same subtree shape as Registrierungen, but for the current registration only and
                // with different second arguments. A change made to one branch does not carry over
                // to the other.
                var navPropsActReg = navPropsAll.Add("ActRegistration", "AktMaßnahme");
                {   // Aktuelle Registrierung
                    navPropsActReg.Add("Auftrag", "Maßnahme");
                    navPropsActReg.Add("Maßnahmedaten", "Maßnahmedaten");
                    var navPropsDeb = navPropsActReg.Add("Debitor", "Bedarfsträger")
                        .Add("Debitor", "");
                    {
                        navPropsDeb.Add("Firmenname", "Firma");
                        navPropsDeb.Add("Name", "Person");
                    }

                    navPropsActReg.Add("DebitorAnsprechpartner", "BedarfsträgerAp")
                        .Add("Name", "Name", "");

                    var navPropsZust = navPropsActReg.Add("Zustaendigkeiten", "Zuständigkeiten");
                    {
                        navPropsZust.Add("Mitarbeiter")
                            .Add("Name", "Name", "");

                        var navPropsKon = navPropsZust.Add("Kontakt");
                        {
                            navPropsKon.Add("Firmenname", "Firmenname", "");
                            navPropsKon.Add("Name", "Name", "");
                        }

                        navPropsZust.Add("Zustaendigkeit", "Zuständigkeit");
                    }
                }

                // The active working time model, with its regular days, exception days and working
                // time.
                var navPropsActZeitm = navPropsAll.Add("ActiveArbeitszeitmodel", "AktArbeitszeit");
                {
                    navPropsActZeitm.Add("RegTage", "ReguläreTage");
                    navPropsActZeitm.Add("AusTage", "Ausnahmetage");
                    navPropsActZeitm.Add("Arbeitszeit");
                }
            }
            // Extra report fields keyed by name, passed to Print together with the navigation
            // tree.
            var props = new Dictionary<string, object>();

            // Image master must be passed explicitly as binary object
            if (TnData.IsTeilnehmer)
            {
                props.Add("Teilnehmer.Photo", new WritableTuple<object, evrilix.Reporting.LlFieldType>
                {
                    Item1 = TnData.TeilnehmerData != null && ((PersonenBase)TnData.TeilnehmerData).Foto != null ? ((PersonenBase)TnData.TeilnehmerData).Foto.PictureData : My.Resources.Resources.UnknownUserPicturePng,
                    Item2 = evrilix.Reporting.LlFieldType.Blob
                });

                // The participant document is printed with personView as the data source, the
                // navigation tree and the photo field. Preview and Design are passed through
                // unchanged.
                Print(PrintDocument.PersonButtonVita, personView, navPropsAll, props, Preview, Design);
            }
            else
            {
                props.Add("Mitarbeiter.Photo", new WritableTuple<object, evrilix.Reporting.LlFieldType>
                {
                    Item1 = TnData.MitarbeiterData != null && ((PersonenBase)TnData.MitarbeiterData).Foto != null ? ((PersonenBase)TnData.MitarbeiterData).Foto.PictureData : My.Resources.Resources.UnknownUserPicturePng,
                    Item2 = evrilix.Reporting.LlFieldType.Blob
                });

                // The staff document gets the same inputs, with the photo stored under the
                // Mitarbeiter key.
                Print(PrintDocument.MitarbeiterButtonVita, personView, navPropsAll, props, Preview, Design);
            }
        }

        #endregion

        #region Initialize
        #endregion

        #region Events

        #endregion

        #region Methods
        #endregion
    }
}
