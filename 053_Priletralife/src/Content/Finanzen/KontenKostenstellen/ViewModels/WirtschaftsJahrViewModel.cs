/*
 * WirtschaftsJahrViewModel mirrors a Wirtschaftsjahre entity. Its ReadValues fills change-tracked
 * properties, including copies of the Konten, BWA and Kostenstellen collections and default
 * Debitoren and Kreditoren account ranges. UpdateItemAsync writes back only the collective
 * accounts, account ranges and tech data. WirtschaftsJahrEditViewModel wraps one of these view
 * models for editing. It keeps its own copies of the two Sammelkonto numbers, checks each change
 * against a range scaled by Sachkontenlaenge, and then forwards the value to the wrapped view
 * model. The wrapped view model therefore has to be filled before the edit view model uses it,
 * because the constructor and the range checks read its values.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.Infrastructure.Persistence;
using Priletra.life.Infrastructure;
using Raldero.Components.Dialogs;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Core;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels
{
    public class WirtschaftsJahrEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as true and is not changed anywhere in this class.
        /// </summary>
        public bool CanBeDeleted { get; set; } = true;
        /// <summary>
        /// The two Sammelkonto numbers are copied from wjvm, so edits land here first and reach
        /// wjvm only through the change callbacks.
        /// </summary>
        public WirtschaftsJahrEditViewModel(WirtschaftsJahrViewModel wjvm) 
        { 
            Data = wjvm;
            SammelkontoDebitoren = wjvm.SammelkontoDebitoren;
            SammelkontoKreditoren = wjvm.SammelkontoKreditoren;
        }

        public WirtschaftsJahrViewModel Data { get=>GetValue<WirtschaftsJahrViewModel>();set=>SetValue(value); }
        public int SammelkontoDebitoren { get => GetValue<int>() ; set => SetValue(value,OnDebitorenKontoChanged); }
        public int SammelkontoKreditoren { get => GetValue<int>() ; set => SetValue(value,OnKreditorenKontoChanged); }

        /// <summary>
        /// Returns the accounts from Data.Konten whose number lies in the Kreditoren range,
        /// projected into new KontenrahmenKontoDataViewModel objects on every read. The bounds
        /// scale with Sachkontenlaenge: with length 4 the factor is 1, giving 70000 to 99999, and
        /// with length 5 it is 10, giving 700000 to 999990.
        /// </summary>
        public KontenrahmenKontoDataViewModel[] ValidKredAccounts
        {
            get
            {
                return Data.Konten.Where(k => k.Konto >= 70000 * Math.Pow(10, Data.Sachkontenlaenge - 4) &&
                    k.Konto <= 99999 * Math.Pow(10, Data.Sachkontenlaenge - 4)).Select(x => new KontenrahmenKontoDataViewModel
                    {
                        Konto = x.Konto,
                        Beschriftung = x.Beschriftung,
                        FE = x.FE,
                        Funktion = x.Funktion,
                        Hauptfunktionstyp = x.HFTyp,
                        Kontozweck = x.Kontenzweck
                    }).ToArray();
            }
        }
        /// <summary>
        /// Works the same way with the Debitoren bounds: with length 4 the range is 10000 to 69999,
        /// and with length 5 it is 100000 to 699990.
        /// </summary>
        public KontenrahmenKontoDataViewModel[] ValidDebAccounts
        {
            get
            {
                return Data.Konten.Where(k => k.Konto >= 10000 * Math.Pow(10, Data.Sachkontenlaenge - 4) &&
                    k.Konto <= 69999 * Math.Pow(10, Data.Sachkontenlaenge - 4)).Select(x => new KontenrahmenKontoDataViewModel
                    {
                        Konto = x.Konto,
                        Beschriftung = x.Beschriftung,
                        FE = x.FE,
                        Funktion = x.Funktion,
                        Hauptfunktionstyp = x.HFTyp,
                        Kontozweck = x.Kontenzweck
                    }).ToArray();
            }
        }
        /// <summary>
        /// Runs when SammelkontoKreditoren is set. A value outside the scaled range opens an
        /// OK/Cancel dialog. Cancel restores the value stored in Data and stops there. If the value
        /// is in range, or the dialog is not cancelled, the value is copied to Data.
        /// </summary>
        private void OnKreditorenKontoChanged()
        {
            var from = (70000 * Math.Pow(10, Data.Sachkontenlaenge - 4));
            var to = (99999 * Math.Pow(10, Data.Sachkontenlaenge - 4));
            
            if(SammelkontoKreditoren < from || SammelkontoKreditoren > to )
            {
                var res = Msg.Show("Konten und Kostenstellen", "Ungültige Angabe des Kreditoren-Sammelkontos", $"Die Kreditorennummer muss mindestens {from} oder maximal {to} betragen.<br />Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.OKCancel, MsgIcons.Error);
                if (res == MsgResult.Cancel)
                {
                    SammelkontoKreditoren = Data.SammelkontoKreditoren;
                    return;
                }
            }
            Data.SammelkontoKreditoren = SammelkontoKreditoren;
        }

        /// <summary>
        /// The same check as for the Kreditoren account, applied to the Debitoren bounds, such as
        /// 10000 to 69999 for Sachkontenlaenge 4.
        /// </summary>
        private void OnDebitorenKontoChanged()
        {
            var from = (10000 * Math.Pow(10, Data.Sachkontenlaenge - 4));
            var to = (69999 * Math.Pow(10, Data.Sachkontenlaenge - 4));
            if (SammelkontoDebitoren < from || SammelkontoDebitoren > to )
            {
                var res = Msg.Show("Konten und Kostenstellen", "Ungültige Angabe des Debitoren-Sammelkontos", $"Die Debitorennummer muss mindestens {from} oder maximal {to} betragen.<br />Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.OKCancel, MsgIcons.Error);
                if (res == MsgResult.Cancel)
                {
                    SammelkontoDebitoren = Data.SammelkontoDebitoren;
                    return;
                }
            }
            Data.SammelkontoDebitoren = SammelkontoDebitoren;
        }

        protected override bool ChangeTrackingEnabled => true;
    }

    public class WirtschaftsJahrViewModel : SingleDbDataItemViewModel<Wirtschaftsjahre>
    {
        public WirtschaftsJahrViewModel(Wirtschaftsjahre DbItem) : base(DbItem) { }

        public override bool SupportsTechDaten => true;

        public int Id  { get => GetValue<int>() ; set => SetValue(value); }
        public string DisplayText => "Wirtschaftsjahr " + Bezeichnung;

        public string Bezeichnung { get => GetValue<string>() ; set => SetValue(value); }
        public Content.ViewModels.ZeitraumTypeViewModel Zeitraum { get => GetValue<Priletra.life.Content.ViewModels.ZeitraumTypeViewModel>(); set => SetValue(value); }
        public TechDatenType Techdaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
        public int Sachkontenlaenge { get => GetValue<int>(); set => SetValue(value); }
        public ObservableCollection<Konten>Konten  { get =>GetValue< ObservableCollection<Konten>>() ; set => SetValue(value); }
        public ObservableCollection<Kostenstellen> Kostenstellen  { get => GetValue<ObservableCollection<Kostenstellen>>() ; set => SetValue(value); }
        public ObservableCollection<KontenBWA> BWA  { get =>GetValue< ObservableCollection<KontenBWA>>() ; set => SetValue(value); }
        public int SammelkontoDebitoren  { get => GetValue<int>() ; set => SetValue(value); }
        public int SammelkontoKreditoren  { get =>GetValue< int>() ; set => SetValue(value); }
        public string WKZ  { get => GetValue<string>() ; set => SetValue(value); }
        public int KontenrahmenID { get => GetValue<int>(); set => SetValue(value); }
        /// <summary>
        /// KontenrahmenBezeichnung and KontenrahmenKurzbezeichnung are computed from this property
        /// and have no storage of their own. Their change notifications are therefore raised here.
        /// </summary>
        public Standardkontenrahmen Standardkontenrahmen { get => GetValue<Standardkontenrahmen>(); set => SetValue(value, ()=>
        {
            RaisePropertiesChanged("KontenrahmenBezeichnung", "KontenrahmenKurzbezeichnung");
        }); }
        public string KontenrahmenBezeichnung => Standardkontenrahmen?.Bezeichnung;    
        public string KontenrahmenKurzbezeichnung => Standardkontenrahmen?.Kuerzel;    
        public IntegerRange KontobereichDebitoren  { get =>GetValue<IntegerRange>() ; set => SetValue(value); }
        public IntegerRange KontobereichKreditoren  { get => GetValue<IntegerRange>(); set => SetValue(value); }
        public Mandanten Mandant { get=>GetValue<Mandanten>(); set=>SetValue(value); }
        /// <summary>
        /// Kreditor and Debitor numbers have one digit more than the Sachkonten, and the mask is
        /// "d" followed by that count. For example, Sachkontenlaenge 4 gives 5 and "d5".
        /// </summary>
        public int KredDebSachkontenlaenge => Sachkontenlaenge+1;
        public string KredDebSachkontenlaengeMask => $"d{KredDebSachkontenlaenge}";

        /// <summary>
        /// Konten, BWA and Kostenstellen are copied into new ObservableCollection instances, so
        /// adding or removing items here does not change the entity's collections. Zeitraum is
        /// shown with both ends read-only.
        /// </summary>
        public override void ReadValues(Wirtschaftsjahre Item)
        {
            Id = Item.ID;
            Bezeichnung = Item.Bezeichnung;
            Zeitraum = new Content.ViewModels.ZeitraumTypeViewModel(Item.Zeitraum, null);
            Zeitraum.IsFromReadOnly = true;
            Zeitraum.IsToReadOnly = true;
            Sachkontenlaenge = Item.LängeSachkonten;
            Konten = new(Item.Konten);
            BWA = new(Item.BWA);
            Kostenstellen = new(Item.Kostenstellen);
            SammelkontoDebitoren = Item.SammelkontoDebitoren;
            SammelkontoKreditoren = Item.SammelkontoKreditoren;
            // A null Kontenrahmen leaves the previous Standardkontenrahmen in place rather than
            // clearing it.
            if (Item.Kontenrahmen != null)
            {
                Standardkontenrahmen = Item.Kontenrahmen;
            }
            KontobereichDebitoren = Item.KontobereichDebitoren;
            // When either bound is missing, the whole range is replaced with the default scaled by
            // Sachkontenlaenge. For example, length 4 gives From 10000 and To 69999, and length 6
            // gives From 1000000 and To 6999900.
            if (!KontobereichDebitoren.From.HasValue || !KontobereichDebitoren.To.HasValue)
            {
                KontobereichDebitoren = new IntegerRange()
                {
                    From = (int)(10000 * Math.Pow(10, Sachkontenlaenge - 4)),
                    To = (int)(69999 * Math.Pow(10, Sachkontenlaenge - 4))
                };
            }
            KontobereichKreditoren = Item.KontobereichKreditoren;
            // The same defaulting applies to the Kreditoren range, for example 70000 to 99999 for
            // length 4.
            if (!KontobereichKreditoren.From.HasValue || !KontobereichKreditoren.To.HasValue)
            {
                KontobereichKreditoren = new IntegerRange()
                {
                    From = (int)(70000 * Math.Pow(10, Sachkontenlaenge - 4)),
                    To = (int)(99999 * Math.Pow(10, Sachkontenlaenge - 4))
                };
            }
            Mandant = Item.Mandant;
            KontenrahmenID = Item.KontenrahmenID;
            WKZ =Item.WKZ;
            Techdaten = new TechDatenType();
            WriteTechDaten(Techdaten, Item.TechDaten);
        }


        /// <summary>
        /// Only the two Sammelkonto numbers, the two account ranges and the tech data are copied
        /// back. Edits to Bezeichnung, Sachkontenlaenge, WKZ or the collections are not persisted
        /// by this method.
        /// </summary>
        public override void WriteValues(Wirtschaftsjahre Item)
        {
            if (!object.Equals(Item.SammelkontoDebitoren,SammelkontoDebitoren)) { Item.SammelkontoDebitoren = SammelkontoDebitoren; }
            if (!object.Equals(Item.SammelkontoKreditoren,SammelkontoKreditoren)) { Item.SammelkontoKreditoren = SammelkontoKreditoren; }
            if (!object.Equals(Item.KontobereichDebitoren,KontobereichDebitoren)) { Item.KontobereichDebitoren = KontobereichDebitoren; }
            if (!object.Equals(Item.KontobereichKreditoren,KontobereichKreditoren)) { Item.KontobereichKreditoren = KontobereichKreditoren; }
            WriteTechDaten(Item.TechDaten, Techdaten);
        }


        public async Task<bool> UpdateItemAsync()
        {
            bool retry = false;
            do
            {
                try
                {
                    await using QlDataContext db = ConnectionManager.NewDataContext("UpdateItemAsync");
                    // Id 0 returns true without saving, because this method has no insert path.
                    if (Id == 0)
                    {
                        return true;
                    }
                    // Kontenrahmen is included so that ReadValues after the save can set
                    // Standardkontenrahmen. SingleAsync throws when the row is missing, which
                    // leads to the retry dialog.
                    Wirtschaftsjahre wj = await db.Wirtschaftsjahre.Where(x => x.ID == Id).Include(x => x.Kontenrahmen).SingleAsync();

                    WriteValues(wj);
                    if (!HasChanges)
                    {
                        return true;
                    }
                    // The entry is written before SaveChangesAsync, so it also appears when the
                    // save then fails.
                    Log.Info($"Wirtschaftsjahr aktualisiert: Id {Id}");

                    await db.SaveChangesAsync();

                    // Reloads the properties from the saved entity and resets change tracking, so
                    // HasChanges starts clean for the next edit.
                    ReadValues(wj);
                    ResetChangeTracker();

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("WirtschaftsJahrViewModel::UpdateItemAsync - Exception: " + ex.Message);
                    // Only Retry runs the loop again with a fresh context; any other choice
                    // returns false.
                    retry = Msg.Show("Wirtschaftsjahr", "Fehler beim Speichern"
                                      , "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support."
                                      , MsgButtons.AbortRetryIgnore, MsgIcons.Stop, MsgResult.Retry, ex) == MsgResult.Retry;
                }
            }
            while (retry);
            return false;

        }
    }
}
