/*
 * Lets the user pick a competence from an embedded XML catalogue. The constructor loads the
 * catalogue into an XmlDataProvider and takes the view model from the page resources.
 * LoadDataAsyncBegin copies the entries already shown and sets a busy message. LoadDataAsync then
 * walks the XML and reports each new entry through the worker, and LoadDataAsyncPartial adds each
 * reported entry to the view model's collection. When the page is modal, the edit command hands
 * the selected entry back as the return value.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using System.Windows.Data;
using System.Xml;
using System.ComponentModel;
using DevExpress.Xpf.Core;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for KompetenzenPage.xaml
    /// </summary>
    public partial class KompetenzenPage : BasePage
    {
        /// <summary>
        /// Enabled only while an entry is selected; executing it only has an effect on a modal
        /// page.
        /// </summary>
        public static RoutedCommand EditCommand = new RoutedCommand();

        /// <summary>
        /// Holds the catalogue document loaded once in the constructor; every load re-parses it
        /// from OuterXml.
        /// </summary>
        private readonly XmlDataProvider DataProvider;

        private readonly KompetenzenPageViewModel ViewModel;

        /// <summary>
        /// Filled from the view model in LoadDataAsyncBegin and used to seed the duplicate check,
        /// so a reload reports only entries not yet in the collection.
        /// </summary>
        private List<KompetenzClass> ExistingKompetenzen = new List<KompetenzClass>();

        public KompetenzenPage()
        {
            InitializeComponent();

            DataProvider = GetNewDataProvider();

            // Must come after InitializeComponent, because the "ViewModel" resource is defined in
            // the XAML; FindResource throws if the key is absent.
            ViewModel = (KompetenzenPageViewModel)FindResource("ViewModel");
        }

        private XmlDataProvider GetNewDataProvider()
        {
            XmlDocument doc = new XmlDocument();
            // The resource name must match the embedded file exactly, otherwise no stream is
            // returned and doc.Load fails. The stream can be disposed once Load has read it into
            // the document.
            using (var s = typeof(Resources.Resources).Assembly.GetManifestResourceStream("Priletra.life.Resources.BA.DKZ_Kompetenzen_gueltig.xml"))
            {
                doc.Load(s);
                return new XmlDataProvider { IsAsynchronous = true, Document = doc };
            }
        }

        /// <summary>
        /// Both overloads ignore their arguments and always report the page as geschlossen.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.geschlossen;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.geschlossen;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
            {
                // On a non-modal page the command does nothing.
                ModalReturnValue = GetReturnValue();
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        public override object GetReturnValue()
        {
            return ViewModel?.SelectedItem;
        }

        protected override void ActivateActionMenu()
        {
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Converts the XmlDocument to an XDocument so the catalogue can be walked with LINQ to
            // XML.
            var KompetenzenXml = XDocument.Parse(DataProvider.Document.OuterXml);
            // Working copy: entries added here count as known for the rest of this run.
            var KnownKompetenzen = new List<KompetenzClass>(ExistingKompetenzen);

            // Visits three levels: top-level kompetenzgruppe elements, kompetenzgruppe elements
            // nested one level inside them, and kompetenz elements inside those nested groups.
            foreach (XElement kompetenzen in KompetenzenXml.Elements("kompetenzen"))
            {
                foreach (XElement kgroup in kompetenzen.Elements("kompetenzgruppe"))
                {
                    // A group is taken only if no known entry has its id and its codenr is
                    // non-empty. Each of these elements needs id, codenr and bezeichnung
                    // attributes, or .Value throws a NullReferenceException.
                    if (!KnownKompetenzen.Where(k => k.ID == kgroup.Attribute("id").Value).Any() && !string.IsNullOrEmpty(kgroup.Attribute("codenr").Value))
                    {
                        var item = new KompetenzClass { ID = kgroup.Attribute("id").Value, CodeNr = kgroup.Attribute("codenr").Value, Kompetenz = kgroup.Attribute("bezeichnung").Value };
                        KnownKompetenzen.Add(item);
                        // Percentage 0 is always passed; the entry itself travels as the user
                        // state that LoadDataAsyncPartial casts back to KompetenzClass.
                        worker.ReportProgress(0, item);
                    }

                    foreach (XElement kgroupgroup in kgroup.Elements("kompetenzgruppe"))
                    {
                        if (!KnownKompetenzen.Where(k => k.ID == kgroupgroup.Attribute("id").Value).Any() && !string.IsNullOrEmpty(kgroupgroup.Attribute("codenr").Value))
                        {
                            var item = new KompetenzClass { ID = kgroupgroup.Attribute("id").Value, CodeNr = kgroupgroup.Attribute("codenr").Value, Kompetenz = kgroupgroup.Attribute("bezeichnung").Value };
                            KnownKompetenzen.Add(item);
                            worker.ReportProgress(0, item);
                        }

                        foreach (XElement InnerKompetenz in kgroupgroup.Elements("kompetenz"))
                        {
                            if (!KnownKompetenzen.Where(k => k.CodeNr == InnerKompetenz.Attribute("id").Value).Any() && !string.IsNullOrEmpty(InnerKompetenz.Attribute("codenr").Value))
                            {
                                var item = new KompetenzClass { ID = InnerKompetenz.Attribute("id").Value, CodeNr = InnerKompetenz.Attribute("codenr").Value, Kompetenz = InnerKompetenz.Attribute("bezeichnung").Value };
                                KnownKompetenzen.Add(item);
                                worker.ReportProgress(0, item);
                            }
                        }
                    }
                }
            }

            // The result carries no data; all entries were already delivered through progress
            // reports.
            return true;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Runs once for each reported entry, so the list grows while the worker is still
            // reading.
            ViewModel.Kompetenzen.Add((KompetenzClass)PartialLoadedData);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ExistingKompetenzen = ViewModel.Kompetenzen.ToList();
            // The busy message stays until LoadDataAsyncComplete calls ClearBusy.
            ViewModel.SetBusy("Kompetenzen werden abgerufen...");
            return true;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker,
                                                      object Argument,
                                                      object LoadedData,
                                                      Exception Exception,
                                                      bool Canceled)
        {
            // Clears the busy state whether the load finished, failed or was cancelled; Exception
            // and Canceled are not examined.
            ViewModel.ClearBusy();
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Nothing is persisted; saving always reports success.
            return true;
        }

        /// <summary>
        /// ID, CodeNr and Kompetenz come from the XML attributes id, codenr and bezeichnung.
        /// </summary>
        public class KompetenzClass
        {
            public string ID { get; set; }
            public string CodeNr { get; set; }
            public string Kompetenz { get; set; }
        }
    }

    public class KompetenzenPageViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public ObservableCollection<KompetenzenPage.KompetenzClass> Kompetenzen { get; set; } = new ObservableCollection<KompetenzenPage.KompetenzClass>();

        private KompetenzenPage.KompetenzClass _SelectedItem;

        public KompetenzenPage.KompetenzClass SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                // Raises the change notification on every assignment, even when the value is
                // unchanged.
                Changed("SelectedItem");
            }
        }
    }
}
