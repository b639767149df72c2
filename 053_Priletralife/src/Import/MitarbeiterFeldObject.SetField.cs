/*
 * Writes one imported text value onto one property of an entity, where the entity and the property
 * are chosen by the field's Zielart and Ziel. The outer switch on Zielart fixes which entity class
 * Entity is cast to, and the inner switch on Ziel fixes which member is written. Most branches
 * copy the current value into a local, pass it by reference to SetValue or SetGeschlecht, and
 * write it back. Lookup branches resolve Value against Listings, db or other records, and some
 * create new records. The boolean that SetField returns is the flag each branch computes, and it
 * stays false for unhandled targets.
 */
using Microsoft.Win32;
using Raldero.Infrastructure.Extensions;
using Priletra.ai.Desktop.Logging;
using Priletra.Components.Converters;
using Priletra.life.Accessor;
using Priletra.life.ApplicationSettingsService;
using Priletra.life.CockpitTools;
using Priletra.life.Catalog.Cockpit;
using Priletra.life.Components.RemoteData;
using Priletra.life.Components.WebAPI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.FieldReplacement;
using Priletra.life.Identity;
using Priletra.life.ImagesHandler;
using Priletra.life.ImportExport;
using Priletra.life.Managers.Permissions;
using Priletra.life.MediaHandling;
using Priletra.life.Model;
using Priletra.life.Motor;
using Priletra.life.Networking;
using Priletra.life.PemService;
using Priletra.life.Performance;
using Priletra.life.Persistence;
using Priletra.life.ProxyBuilder.Cockpit;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using Priletra.life.Runtime;
using Priletra.life.Services;
using Priletra.life.Setup;
using Priletra.life.Tools;
using Priletra.life.ValueTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using Priletra.life.Integration.Plugins;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Priletra.life.ValueTypes.DocumentImportExport;
using Priletra.life.ValueTypes.MachineLearning;
using Priletra.life.MachineLearning;
using DevExpress.Xpf.RichEdit;
using System.Windows.Controls;
using System.Windows.Documents;
using Priletra.life.data.Extensions;
using Priletra.life.MailHandling;
using Priletra.life.CockpitExtensionsTools;
using Microsoft.WindowsAPICodePack.Shell;
using Priletra.life.Cockpit_AutomationService;
using Priletra.life.Cockpit_AutomationService_ServerDriver;
using Priletra.connect.core.Mail;
using Priletra.life.DataTables;
using Priletra.life.Collections;
using Priletra.life.CockpitExtensionsCore;
using Priletra.life.Cockpit_AutomationService_ClientDriver_Tenant;
using Priletra.life.Network;
using Priletra.life.Notification;
using Priletra.life.Activation;
using Priletra.life.Controller;
using Priletra.ai.Desktop;
using Priletra.life.Statistics;
using Priletra.life.Users;
using Priletra.life.Tools.Web;
using Priletra.life.Integration;
using Priletra.life.CockpitMigration;
using Priletra.life.BatchPrinting;
using Priletra.life.MassMails;
using Priletra.life.Web;
using Priletra.life.Tools.ProMoVista;
using Priletra.life.Cockpit.Calendar.DataTables;
using Priletra.life.Components.WebAPI.V2;
using Priletra.life.CockpitAppFrame;
using Priletra.life.Managers;
using Priletra.life.CockpitHook;
using Priletra.life.Cockpit_ActiveDirectory_Driver;
using Priletra.life.Cockpit_ActiveDirectory_ServerDriver;
using Priletra.connect.core.Mail_OAuth;
using System.Collections.Concurrent;
using Priletra.life.Pagemanager.Cockpit;
using Priletra.life.Components;
using Priletra.life.Pagemanager.Cockpit.Controller;
using Priletra.life.Pagemanager.Controller;
using Priletra.life.Pagemanager.CockpitAutomation;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Serialization;
using Priletra.life.Cockpit_AutomationService_ServerDriver.Tenant;
using Priletra.connect.core;
using System.Windows.Threading;
using Priletra.life.Tools.Logging;
using Priletra.life.Pagemanager.Cockpit.DialogManager;
using Priletra.life.CockpitAPIServices;
using Priletra.life.Setup.Statistics;
using Priletra.life.Search;
using Priletra.life.Migration;
using Priletra.life.ProgressDialog;
using Priletra.life.Pagemanager.Cockpit.ServiceClient;
using Priletra.life.Cockpit_FileSystem_Driver;
using Priletra.life.Cockpit_FileSystem_ServerDriver_A_1_0_0_0;
using Priletra.life.Cockpit_AutomationService.A_1_0_0_0;
using Priletra.life.HandlerAccess.A_1_0_0_0;
using Priletra.life.CockpitApiService.A_1_0_0_0;
using Priletra.life.Pagemanager;
using Priletra.life.Tools.Logging.Service;
using Priletra.life.Cockpit_AutomationService_ServerDriver.A_1_0_0_0.Tenant;
using Priletra.life.Cockpit_AutomationService_ClientDriver_Tenant.A_1_0_0_0;
using Priletra.life.Reporting.Custom.API;
using Priletra.life.Cockpit_AutomationService_ServerDriver.A_1_0_0_0;
using Priletra.life.CockpitApiService;
using Priletra.life.CockpitUserDataExtension;
using Priletra.life.WebApiService;
using Priletra.life.WebApi;
using Priletra.life.Pagemanager.Cockpit.Remote.Service;
using Priletra.life.Security;
using System.ComponentModel.Design;
using Priletra.navigator.deck.Services;
using Priletra.life.Subscriptions;
using Priletra.life.Subscriptions.Models;

namespace Priletra.life.Import
{
    //=====================================================================================================================
    //  MitarbeiterFeldObject
    //=====================================================================================================================

    public partial class MitarbeiterFeldObject : FeldObject
    {
        //  SetField
        //  --------
        internal override bool SetField( QlDataContext db, CommonEntityBase Entity, string Value )
        {
            // Only the matched branch assigns this flag. An unhandled Zielart, or a Ziel that
            // reaches a default label, returns false with the entity untouched.
            bool set = false;

            // The caller must pass an Entity whose runtime type fits Zielart. Each branch casts
            // without a check, so for example a Schule field given a Mitarbeiter throws
            // InvalidCastException. There is no outer default label, so an unmatched Zielart falls
            // through to the return.
            switch ( this.Zielart )
            {
                case FeldZielArt.Mitarbeiter:
                    {
                        Mitarbeiter me;

                        // me is the same object as Entity. The Maßnahme and Gruppe branches below
                        // cast Entity again instead of using me, and both refer to this one
                        // Mitarbeiter.
                        me = (Mitarbeiter)Entity;
                        // Ziel is stored as a plain value and reinterpreted per Zielart. The same
                        // number therefore means a different member here than under FeldZielSchule
                        // or FeldZielAdresse.
                        switch ( (FeldZielMitarbeiter)this.Ziel )
                        {
                            // C# cannot pass a property by ref, so the Name.Anrede value goes
                            // through a local that SetValue may replace, then gets written back.
                            // The write-back happens even when SetValue returns false, which
                            // simply stores the original value again.
                            case FeldZielMitarbeiter.Anrede:
                                {
                                    string Anrede;

                                    Anrede = me.Name.Anrede;
                                    // Value passes through TrimString with the argument 50 before
                                    // SetValue sees it. The string branches below use the same
                                    // call with other first arguments, 10 to 500, for each target
                                    // member.
                                    set = SetValue( ref Anrede, Value.TrimString( 50, 0, ' ' ) );
                                    me.Name.Anrede = Anrede;

                                    break;
                                }

                            // Same read, SetValue, write-back sequence as Anrede, on Name.Titel
                            // with the argument 50.
                            case FeldZielMitarbeiter.Titel:
                                {
                                    string Titel;

                                    Titel = me.Name.Titel;
                                    set = SetValue( ref Titel, Value.TrimString( 50, 0, ' ' ) );
                                    me.Name.Titel = Titel;

                                    break;
                                }

                            // Name.Vorname takes the argument 100, like Nachname, Geburtsort and
                            // Geburtsname.
                            case FeldZielMitarbeiter.Vorname:
                                {
                                    string Vorname;

                                    Vorname = me.Name.Vorname;
                                    set = SetValue( ref Vorname, Value.TrimString( 100, 0, ' ' ) );
                                    me.Name.Vorname = Vorname;

                                    break;
                                }

                            // Writes only Name.Nachname. The combined name formats are handled by
                            // the two cases that follow.
                            case FeldZielMitarbeiter.Nachname:
                                {
                                    string Nachname;

                                    Nachname = me.Name.Nachname;
                                    set = SetValue( ref Nachname, Value.TrimString( 100, 0, ' ' ) );
                                    me.Name.Nachname = Nachname;

                                    break;
                                }

                            // Expects "Nachname, Vorname". For "Meier, Anna", s is ["Meier", "
                            // Anna"], so nn is "Meier" and vn is "Anna".
                            case FeldZielMitarbeiter.NachnameVorname:
                                {
                                    string Nachname, Vorname;

                                    Nachname = me.Name.Nachname;
                                    Vorname = me.Name.Vorname;
                                    // A value without a comma gives one part, so vn becomes the
                                    // empty string and Vorname is set to that empty result too.
                                    // With extra commas, as in "A, B, C", only s[0] and s[1] are
                                    // used and "C" is dropped.
                                    string[] s = Value.Split( ',' );
                                    string vn = ( s.Length > 1 ? s[1].Trim() : string.Empty ), nn = s[0].Trim();
                                    // The single | evaluates both SetValue calls. A short-circuit
                                    // || would skip updating Vorname whenever the Nachname call
                                    // returned true. set is true if either call returned true.
                                    set = SetValue( ref Nachname, nn.TrimString( 100, 0, ' ' ) ) | SetValue( ref Vorname, vn.TrimString( 100, 0, ' ' ) );
                                    me.Name.Nachname = Nachname;
                                    me.Name.Vorname = Vorname;

                                    break;
                                }

                            // Expects "Vorname Nachname", with the last space-separated word taken
                            // as Nachname. For "Anna Maria Meier", nn is "Meier" and vn is "Anna
                            // Maria".
                            case FeldZielMitarbeiter.VornameNachname:
                                {
                                    string Nachname, Vorname;

                                    Nachname = me.Name.Nachname;
                                    Vorname = me.Name.Vorname;
                                    string[] s = Value.Split( ' ' );
                                    // A single word such as "Meier" gives nn "Meier" and an empty
                                    // vn. Two spaces in a row create an empty part: "Anna  Meier"
                                    // splits to ["Anna", "", "Meier"], and the join gives "Anna "
                                    // before Trim reduces it to "Anna".
                                    string vn = ( s.Length > 1 ? string.Join( " ", s.Take( s.Length - 1 ) ).Trim() : string.Empty ), nn = s.Last().Trim();
                                    // Uses the same non-short-circuit | as the NachnameVorname
                                    // case, so both names are always assigned from this one cell.
                                    set = SetValue( ref Nachname, nn.TrimString( 100, 0, ' ' ) ) | SetValue( ref Vorname, vn.TrimString( 100, 0, ' ' ) );
                                    me.Name.Nachname = Nachname;
                                    me.Name.Vorname = Vorname;

                                    break;
                                }

                            // The int? target is converted by this class's own SetGeschlecht
                            // rather than by a SetValue overload, so the mapping from text to
                            // number is defined there.
                            case FeldZielMitarbeiter.Geschlecht:
                                {
                                    int? Geschlecht;

                                    Geschlecht = me.Geschlecht;
                                    set = this.SetGeschlecht( ref Geschlecht, Value );
                                    me.Geschlecht = Geschlecht;

                                    break;
                                }

                            // The local's type, DateTime?, selects the SetValue overload. That
                            // overload receives the raw string, so parsing the date is left to it.
                            case FeldZielMitarbeiter.Geburtsdatum:
                                {
                                    DateTime? Geburtsdatum;

                                    Geburtsdatum = me.Geburtsdatum;
                                    set = SetValue( ref Geburtsdatum, Value );
                                    me.Geburtsdatum = Geburtsdatum;

                                    break;
                                }

                            // Geburtsort sits directly on the Mitarbeiter, not inside Name or
                            // Infos, so no null guard is needed before reading it.
                            case FeldZielMitarbeiter.Geburtsort:
                                {
                                    string Geburtsort;

                                    Geburtsort = me.Geburtsort;
                                    set = SetValue( ref Geburtsort, Value.TrimString( 100, 0, ' ' ) );
                                    me.Geburtsort = Geburtsort;

                                    break;
                                }

                            // Follows the same pattern as Geburtsort, with the argument 100.
                            case FeldZielMitarbeiter.Geburtsname:
                                {
                                    string Geburtsname;

                                    Geburtsname = me.Geburtsname;
                                    set = SetValue( ref Geburtsname, Value.TrimString( 100, 0, ' ' ) );
                                    me.Geburtsname = Geburtsname;

                                    break;
                                }

                            // Infos may be absent on a Mitarbeiter. It is created on demand before
                            // its member is read, because reading me.Infos.SVNr on a null Infos
                            // would throw NullReferenceException. Every Infos branch below repeats
                            // this guard, so any one of them can be the first to touch Infos.
                            case FeldZielMitarbeiter.Sozialversicherungsnummer:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string SVNr = me.Infos.SVNr;
                                    // SVNr is a string target, trimmed with the argument 20, the
                                    // same as SchwerbehindertenAusweisNr.
                                    set = SetValue( ref SVNr, Value.TrimString( 20, 0, ' ' ) );
                                    me.Infos.SVNr = SVNr;

                                    break;
                                }

                            // The non-nullable bool local selects the bool overload of SetValue,
                            // so how a text such as "ja" or "1" maps to true is decided by that
                            // overload.
                            case FeldZielMitarbeiter.SchwerbehindertenAusweisVorhanden:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool SchwerbehindertenAusweisVorhanden = me.Infos.SchwerbehindertenAusweisVorhanden;
                                    set = SetValue( ref SchwerbehindertenAusweisVorhanden, Value );
                                    me.Infos.SchwerbehindertenAusweisVorhanden = SchwerbehindertenAusweisVorhanden;

                                    break;
                                }

                            // Same bool pattern as the previous case, on
                            // SchwerbehindertenAusweisBeantragt.
                            case FeldZielMitarbeiter.SchwerbehindertenAusweisBeantragt:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool SchwerbehindertenAusweisBeantragt = me.Infos.SchwerbehindertenAusweisBeantragt;
                                    set = SetValue( ref SchwerbehindertenAusweisBeantragt, Value );
                                    me.Infos.SchwerbehindertenAusweisBeantragt = SchwerbehindertenAusweisBeantragt;

                                    break;
                                }

                            // The DateTime? overload is used here against a member of Infos. The
                            // guard above runs first, so the PersonenInfos exists.
                            case FeldZielMitarbeiter.SchwerbehindertenAusweisGueltigBis:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    DateTime? SchwerbehindertenAusweisGueltigBis = me.Infos.SchwerbehindertenAusweisGueltigBis;
                                    set = SetValue( ref SchwerbehindertenAusweisGueltigBis, Value );
                                    me.Infos.SchwerbehindertenAusweisGueltigBis = SchwerbehindertenAusweisGueltigBis;

                                    break;
                                }

                            // Another bool target inside Infos. The structure matches
                            // SchwerbehindertenAusweisVorhanden.
                            case FeldZielMitarbeiter.SchwerbehindertenAusweisUnbefristet:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool SchwerbehindertenAusweisUnbefristet = me.Infos.SchwerbehindertenAusweisUnbefristet;
                                    set = SetValue( ref SchwerbehindertenAusweisUnbefristet, Value );
                                    me.Infos.SchwerbehindertenAusweisUnbefristet = SchwerbehindertenAusweisUnbefristet;

                                    break;
                                }

                            // A text target inside Infos, trimmed with the argument 20.
                            case FeldZielMitarbeiter.SchwerbehindertenAusweisNr:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string SchwerbehindertenAusweisNr = me.Infos.SchwerbehindertenAusweisNr;
                                    set = SetValue( ref SchwerbehindertenAusweisNr, Value.TrimString( 20, 0, ' ' ) );
                                    me.Infos.SchwerbehindertenAusweisNr = SchwerbehindertenAusweisNr;

                                    break;
                                }

                            // The double? local selects yet another SetValue overload, so number
                            // parsing for SchwerbehinderungGdB happens in that overload.
                            case FeldZielMitarbeiter.SchwerbehinderungGdB:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    double? SchwerbehinderungGdB = me.Infos.SchwerbehinderungGdB;
                                    set = SetValue( ref SchwerbehinderungGdB, Value );
                                    me.Infos.SchwerbehinderungGdB = SchwerbehinderungGdB;

                                    break;
                                }

                            // The Hilfsmittel cases alternate between bool flags and string
                            // details. The flags use the bool overload, and the Details members
                            // take TrimString with 50.
                            case FeldZielMitarbeiter.HilfsmittelAndere:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool HilfsmittelAndere = me.Infos.HilfsmittelAndere;
                                    set = SetValue( ref HilfsmittelAndere, Value );
                                    me.Infos.HilfsmittelAndere = HilfsmittelAndere;

                                    break;
                                }

                            // This is a Details string that accompanies the HilfsmittelAndere
                            // flag. Each is imported as a separate field, so setting one does not
                            // touch the other.
                            case FeldZielMitarbeiter.HilfsmittelAndereDetails:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string HilfsmittelAndereDetails = me.Infos.HilfsmittelAndereDetails;
                                    set = SetValue( ref HilfsmittelAndereDetails, Value.TrimString( 50, 0, ' ' ) );
                                    me.Infos.HilfsmittelAndereDetails = HilfsmittelAndereDetails;

                                    break;
                                }

                            // Bool flag inside Infos, handled like HilfsmittelAndere.
                            case FeldZielMitarbeiter.HilfsmittelGehhilfe:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool HilfsmittelGehhilfe = me.Infos.HilfsmittelGehhilfe;
                                    set = SetValue( ref HilfsmittelGehhilfe, Value );
                                    me.Infos.HilfsmittelGehhilfe = HilfsmittelGehhilfe;

                                    break;
                                }

                            // Bool flag inside Infos. The enum member name and the property name
                            // are identical here.
                            case FeldZielMitarbeiter.HilfsmittelHoehrhilfe:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool HilfsmittelHoehrhilfe = me.Infos.HilfsmittelHoehrhilfe;
                                    set = SetValue( ref HilfsmittelHoehrhilfe, Value );
                                    me.Infos.HilfsmittelHoehrhilfe = HilfsmittelHoehrhilfe;

                                    break;
                                }

                            // Bool flag whose detail text is imported by the following case.
                            case FeldZielMitarbeiter.HilfsmittelProthese:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool HilfsmittelProthese = me.Infos.HilfsmittelProthese;
                                    set = SetValue( ref HilfsmittelProthese, Value );
                                    me.Infos.HilfsmittelProthese = HilfsmittelProthese;

                                    break;
                                }

                            // String detail, trimmed with 50, written to
                            // HilfsmittelProtheseDetails.
                            case FeldZielMitarbeiter.HilfsmittelProtheseDetails:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string HilfsmittelProtheseDetails = me.Infos.HilfsmittelProtheseDetails;
                                    set = SetValue( ref HilfsmittelProtheseDetails, Value.TrimString( 50, 0, ' ' ) );
                                    me.Infos.HilfsmittelProtheseDetails = HilfsmittelProtheseDetails;

                                    break;
                                }

                            // Bool flag inside Infos. This is the last Hilfsmittel target.
                            case FeldZielMitarbeiter.HilfsmittelSehhilfe:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool HilfsmittelSehhilfe = me.Infos.HilfsmittelSehhilfe;
                                    set = SetValue( ref HilfsmittelSehhilfe, Value );
                                    me.Infos.HilfsmittelSehhilfe = HilfsmittelSehhilfe;

                                    break;
                                }

                            // Unlike the bool cases above, the Kfzvorhanden local is bool?, so the
                            // nullable overload of SetValue is chosen and the member can hold a
                            // third, unset state.
                            case FeldZielMitarbeiter.Kfzvorhanden:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    bool? KfzVorhanden = me.Infos.Kfzvorhanden;
                                    set = SetValue( ref KfzVorhanden, Value );
                                    me.Infos.Kfzvorhanden = KfzVorhanden;

                                    break;
                                }

                            // The enum member is spelled Führerscheinklassen, while the property
                            // it writes is Fuehrerscheinklassen.
                            case FeldZielMitarbeiter.Führerscheinklassen:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string Fuehrerscheinklassen = me.Infos.Fuehrerscheinklassen;
                                    set = SetValue( ref Fuehrerscheinklassen, Value.TrimString( 50, 0, ' ' ) );
                                    me.Infos.Fuehrerscheinklassen = Fuehrerscheinklassen;

                                    break;
                                }

                            case FeldZielMitarbeiter.Konfession:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string Konfession = me.Infos.Konfession;
                                    set = SetValue( ref Konfession, Value.TrimString( 50, 0, ' ' ) );
                                    me.Infos.Konfession = Konfession;

                                    break;
                                }

                            // Familienstand takes the argument 30, which is different from the 50
                            // used for Konfession.
                            case FeldZielMitarbeiter.Familienstand:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string Familienstand = me.Infos.Familienstand;
                                    set = SetValue( ref Familienstand, Value.TrimString( 30, 0, ' ' ) );
                                    me.Infos.Familienstand = Familienstand;

                                    break;
                                }

                            // Both size fields, Konfektionsgröße and Schuhgröße, take the argument
                            // 10.
                            case FeldZielMitarbeiter.Konfektionsgröße:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string Konfektionsgröße = me.Infos.Konfektionsgröße;
                                    set = SetValue( ref Konfektionsgröße, Value.TrimString( 10, 0, ' ' ) );
                                    me.Infos.Konfektionsgröße = Konfektionsgröße;

                                    break;
                                }

                            case FeldZielMitarbeiter.Schuhgröße:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    string Schuhgröße = me.Infos.Schuhgröße;
                                    set = SetValue( ref Schuhgröße, Value.TrimString( 10, 0, ' ' ) );
                                    me.Infos.Schuhgröße = Schuhgröße;

                                    break;
                                }

                            // Bemerkungen lives on the Mitarbeiter itself, and Value reaches
                            // SetValue without TrimString, unlike the other text targets in this
                            // switch.
                            case FeldZielMitarbeiter.Bemerkungen:
                                {
                                    string Bemerkungen;

                                    Bemerkungen = me.Bemerkungen;
                                    set = SetValue( ref Bemerkungen, Value );
                                    me.Bemerkungen = Bemerkungen;

                                    break;
                                }

                            // The target is named Kinder but writes Infos.AnzahlKinder through the
                            // int? overload of SetValue.
                            case FeldZielMitarbeiter.Kinder:
                                {
                                    if ( me.Infos == null )
                                        me.Infos = new PersonenInfos();

                                    int? AnzahlKinder = me.Infos.AnzahlKinder;
                                    set = SetValue( ref AnzahlKinder, Value );
                                    me.Infos.AnzahlKinder = AnzahlKinder;

                                    break;
                                }

                            // Stores Value as a Referenznummern entry whose ArtID is the listing
                            // ID of the reference kind BAKundenNr. Only one entry of that kind is
                            // looked up and updated.
                            case FeldZielMitarbeiter.KnrBA:
                                {
                                    // Maps the enum value to the ID used in
                                    // Listings.ReferenzNrArten. If no listing entry carries that
                                    // EnumID, FirstOrDefault yields 0, and 0 is then used as
                                    // ArtID.
                                    int banr = Priletra.life.Enumerations.Listings.ReferenzNrArten.Where( ( k ) => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr ).Select( k => k.ID ).FirstOrDefault();
                                    // The first existing entry with this ArtID is the one that
                                    // gets updated. Any further entries of the same kind are left
                                    // alone.
                                    Referenznummern nr = me.Referenznummern.Where( k => { return k.ArtID == banr; } ).FirstOrDefault();
                                    if ( nr == null )
                                    {
                                        // When no entry exists, a new one is added to
                                        // me.Referenznummern whatever Value holds. set reports
                                        // only whether Value has non-whitespace content, so for
                                        // example "   " adds an entry yet returns false.
                                        set = !string.IsNullOrWhiteSpace( Value );
                                        me.Referenznummern.Add( new Priletra.life.data.EntityClasses.Referenznummern
                                        {
                                            Wert = Value.TrimString( 50, 0, ' ' ),
                                            ArtID = banr,
                                        } );
                                    }
                                    else
                                    {
                                        // Updating an existing entry uses the usual ref pattern on
                                        // Wert, so the result comes from SetValue and not from the
                                        // whitespace test used for new entries.
                                        string s = nr.Wert;
                                        set = SetValue( ref s, Value.TrimString( 50, 0, ' ' ) );
                                        nr.Wert = s;
                                    }

                                    break;
                                }
                            // Identical to KnrBA except that the reference kind is KundenNr. The
                            // two cases therefore keep separate Referenznummern entries on the
                            // same Mitarbeiter.
                            case FeldZielMitarbeiter.Knr:
                                {
                                    int banr = Priletra.life.Enumerations.Listings.ReferenzNrArten.Where( ( k ) => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr ).Select( k => k.ID ).FirstOrDefault();
                                    Referenznummern nr = me.Referenznummern.Where( k => { return k.ArtID == banr; } ).FirstOrDefault();
                                    if ( nr == null )
                                    {
                                        set = !string.IsNullOrWhiteSpace( Value );
                                        me.Referenznummern.Add( new Priletra.life.data.EntityClasses.Referenznummern
                                        {
                                            Wert = Value.TrimString( 50, 0, ' ' ),
                                            ArtID = banr,
                                        } );
                                    }
                                    else
                                    {
                                        string s = nr.Wert;
                                        set = SetValue( ref s, Value.TrimString( 50, 0, ' ' ) );
                                        nr.Wert = s;
                                    }

                                    break;
                                }

                            // A non-empty Value names an Auftraege row. The Mitarbeiter gets a new
                            // Teilnahmeverlauf for it, and the Auftraege row is created first if
                            // no match exists. An empty or null Value leaves set false and changes
                            // nothing.
                            case FeldZielMitarbeiter.Maßnahme:
                                {
                                    if ( !string.IsNullOrEmpty( Value ) )
                                    {
                                        string MaßnahmeName = Value;
                                        // A match on either Anzeigename or Leistungstitel counts,
                                        // and the first row returned is used. A new row gets Value
                                        // in both columns, so a later import of the same text
                                        // finds it.
                                        var m = db.Auftraege.Where( x => x.Anzeigename == MaßnahmeName || x.Leistungstitel == MaßnahmeName ).FirstOrDefault();
                                        if ( m == null )
                                        {
                                            m = new Auftraege()
                                            {
                                                Anzeigename = MaßnahmeName,
                                                Leistungstitel = MaßnahmeName,
                                                MandantenID = IdentityManager.ClientId,
                                                Auftragsdatum = DateTime.Now
                                            };

                                            // The new Auftraege gets one Durchführungsort. Its
                                            // StandortID is the ID of the first IstHauptanschrift
                                            // address of MainModule.ActMandant, or the default of
                                            // that ID type if there is none. It is valid from now
                                            // on.
                                            m.Durchführungsorte.Add( new AuftraegeDurchführungsorte()
                                            {
                                                StandortID = MainModule.ActMandant.Adressen
                                                                              .Where( x => x.IstHauptanschrift ).Select( x => x.ID ).FirstOrDefault(),
                                                Gültigkeitszeitraum = new ZeitraumType() { Von = DateTime.Now }
                                            } );

                                            // The new Auftraege is saved through its own
                                            // short-lived context rr, so it is stored immediately
                                            // rather than with the caller's db changes. rr is
                                            // disposed when the using block ends.
                                            using ( QlDataContext rr = ConnectionManager.NewDataContext( "SetField" ) )
                                            {
                                                rr.Auftraege.Add( m );
                                                rr.SaveChanges();
                                            }
                                            // Reads the row back through db, so the Auftrag linked
                                            // below is an instance loaded by the caller's context
                                            // and not the object saved through the disposed rr.
                                            m = db.Auftraege.Where( x => x.Anzeigename == MaßnahmeName || x.Leistungstitel == MaßnahmeName ).FirstOrDefault();
                                        }

                                        // A new Teilnahmeverlauf is added on each non-empty call.
                                        // Importing two rows for the same Mitarbeiter and Maßnahme
                                        // therefore adds two entries to Registrierungen.
                                        Teilnahmeverlauf teilnahmeverlauf = Managers.TeilnahmeManager.CreateNewTeilnahmeverlauf();
                                        teilnahmeverlauf.Auftrag = m;
                                        teilnahmeverlauf.Status = (byte)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                                        teilnahmeverlauf.StatusSeit = DateTime.Now;

                                        TeilnahmeverlaufsStufen Verlaufsstufe = new TeilnahmeverlaufsStufen()
                                        {
                                            GrundKeineStufe = "Teilnahme",
                                            Status = (byte)Raldero.Types.Enums.Teilnahmestatus.Aktiv,
                                        };

                                        // The stage dates come from TechDaten.ArchiviertDatum,
                                        // which the MaßnahmeBeginn case below writes.
                                        // MaßnahmeBeginn must therefore be applied to the entity
                                        // before Maßnahme, or both Von values fall back to
                                        // DateTime.Now.
                                        DateTime? t = ( (Mitarbeiter)Entity ).TechDaten.ArchiviertDatum;
                                        Verlaufsstufe.GeplanterZeitraum = new ZeitraumType()
                                        {
                                            Von = t.HasValue ? t : DateTime.Now
                                        };
                                        // GeplanterZeitraum and RealerZeitraum get separate
                                        // ZeitraumType objects with the same Von, so a later
                                        // change to one does not change the other.
                                        Verlaufsstufe.RealerZeitraum = new ZeitraumType()
                                        {
                                            Von = t.HasValue ? t : DateTime.Now
                                        };

                                        // The single stage is attached to the Teilnahmeverlauf
                                        // before the Teilnahmeverlauf is added to the person's
                                        // Registrierungen.
                                        teilnahmeverlauf.Qualifizierungsstufen.Add( Verlaufsstufe );

                                        ( (Mitarbeiter)Entity ).Registrierungen.Add( teilnahmeverlauf );
                                        // Always true once a Teilnahmeverlauf has been added,
                                        // because a new entry is a change by definition.
                                        set = true;
                                    }
                                    
                                    break;
                                }
                            // Does not write a Teilnahmeverlauf itself. It stores the date in
                            // TechDaten.ArchiviertDatum, where a later Maßnahme field reads it as
                            // the start date.
                            case FeldZielMitarbeiter.MaßnahmeBeginn:
                                {
                                    if ( !string.IsNullOrEmpty( Value ) )
                                    {
                                        // DateTime.TryParse uses the current culture. set reports
                                        // a successful parse rather than a change, so re-importing
                                        // the same date still returns true, and text that does not
                                        // parse leaves ArchiviertDatum as it was.
                                        set = DateTime.TryParse( Value, out DateTime dateTime );
                                        if ( set )
                                        {
                                            ( (Mitarbeiter)Entity ).TechDaten.ArchiviertDatum = dateTime;
                                        }
                                    }

                                    break;
                                }

                            // Adds the Mitarbeiter to the Teilnehmerfilter whose Bezeichnung
                            // equals Value, creating that filter first if needed. An empty Value
                            // changes nothing.
                            case FeldZielMitarbeiter.Gruppe:
                                {
                                    if ( !string.IsNullOrEmpty( Value ) )
                                    {
                                        // The search excludes deleted filters but does not
                                        // restrict KategorieArt. An existing non-deleted filter of
                                        // another kind with the same Bezeichnung is therefore
                                        // reused.
                                        Teilnehmerfilter GruppeTF = db.Teilnehmerfilter.Where( r => r.TechDaten.Geloescht == false && r.Bezeichnung == Value ).FirstOrDefault();
                                        if ( GruppeTF == null )
                                        {
                                            int TempKatArt = (int)FilterKategoriearten.Teilnehmer;
                                            // The highest Reihenfolge among non-deleted Teilnehmer
                                            // filters determines where the new one goes. If the
                                            // highest is 7, the new filter gets 8, and with no
                                            // filters the null result gives 1.
                                            var Reihenfolge = db.Teilnehmerfilter.Where( r => r.TechDaten.Geloescht == false && r.KategorieArt == TempKatArt ).OrderByDescending( r => r.Reihenfolge ).Select( r => r.Reihenfolge ).FirstOrDefault();
                                            Teilnehmerfilter tf = new Teilnehmerfilter()
                                            {
                                                Bezeichnung = Value,
                                                KategorieArt = TempKatArt,
                                                Schriftfarbe = "#000000",
                                                Farbe = "#FFFFFF",
                                                IstStandard = false,
                                                Reihenfolge = ( Reihenfolge != null ) ? Reihenfolge + 1 : 1,
                                            };

                                            GruppeTF = tf;

                                            // As with Auftraege, the new filter is saved at once
                                            // through a separate context. It is added through the
                                            // FilterCategoriesBase set, while the lookups use
                                            // Teilnehmerfilter.
                                            using ( QlDataContext rr = ConnectionManager.NewDataContext( "SetField" ) )
                                            {
                                                rr.FilterCategoriesBase.Add( tf );
                                                rr.SaveChanges();
                                            }

                                            // Reloads the filter through db so that GruppeTF is
                                            // the instance from the caller's context and not tf,
                                            // which belongs to the disposed rr context.
                                            GruppeTF = db.Teilnehmerfilter.Where( r => r.TechDaten.Geloescht == false && r.Bezeichnung == Value ).FirstOrDefault();
                                        }

                                        // The registration links to the first entry of the
                                        // person's Registrierungen. It is the Teilnahmeverlauf
                                        // added by a Maßnahme field only when no earlier entry
                                        // exists, and with an empty list Teilnahmeverlauf is null.
                                        GruppeTF.Teilnehmer.Add( new TeilnehmerfilterReg()
                                        {
                                            Kategorie = GruppeTF,
                                            Person = (Mitarbeiter)Entity,
                                            Teilnahmeverlauf = ( (Mitarbeiter)Entity ).Registrierungen.FirstOrDefault(),
                                        } );

                                        // Set to true for every non-empty Value, even if the
                                        // person was already listed under this filter.
                                        set = true;
                                    }

                                    break;
                                }

                            // Any FeldZielMitarbeiter value without a case, such as a future enum
                            // member, returns false.
                            default:
                                break;
                        }

                        break;
                    }

                // For this Zielart, Entity must be a SchuldatenAllgemein. The BSchule and Uni
                // branches below repeat the same structure for SchuldatenBeruflich and
                // SchuldatenAkademisch.
                case FeldZielArt.Schule:
                    {
                        switch ( (FeldZielSchule)this.Ziel )
                        {
                            // Bezeichnung takes the argument 200, the same as Lehrer and
                            // Unterrichtsgruppe, while the Klasse fields take 50.
                            case FeldZielSchule.Name:
                                {
                                    string Bezeichnung;

                                    Bezeichnung = ( (SchuldatenAllgemein)Entity ).Bezeichnung;
                                    set = SetValue( ref Bezeichnung, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenAllgemein)Entity ).Bezeichnung = Bezeichnung;

                                    break;
                                }

                            case FeldZielSchule.Klasse:
                                {
                                    string Klasse;

                                    Klasse = ( (SchuldatenAllgemein)Entity ).Klasse;
                                    set = SetValue( ref Klasse, Value.TrimString( 50, 0, ' ' ) );
                                    ( (SchuldatenAllgemein)Entity ).Klasse = Klasse;

                                    break;
                                }

                            case FeldZielSchule.Abschlussklasse:
                                {
                                    string Abschlussklasse;

                                    Abschlussklasse = ( (SchuldatenAllgemein)Entity ).Abschlussklasse;
                                    set = SetValue( ref Abschlussklasse, Value.TrimString( 50, 0, ' ' ) );
                                    ( (SchuldatenAllgemein)Entity ).Abschlussklasse = Abschlussklasse;

                                    break;
                                }

                            case FeldZielSchule.Lehrer:
                                {
                                    string Lehrer;

                                    Lehrer = ( (SchuldatenAllgemein)Entity ).Lehrer;
                                    set = SetValue( ref Lehrer, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenAllgemein)Entity ).Lehrer = Lehrer;

                                    break;
                                }

                            // The target is named Unterrichtsgruppe, but it writes the member
                            // called Gruppe.
                            case FeldZielSchule.Unterrichtsgruppe:
                                {
                                    string Gruppe;

                                    Gruppe = ( (SchuldatenAllgemein)Entity ).Gruppe;
                                    set = SetValue( ref Gruppe, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenAllgemein)Entity ).Gruppe = Gruppe;

                                    break;
                                }

                            // Resolves Value to a Schulabschluss in three steps: a listing entry
                            // whose Bezeichnung contains the lowercased Value, then the listing
                            // entry nearest by Levenshtein distance below 20, then a new
                            // Schulabschluesse record.
                            case FeldZielSchule.Abschluss:
                                {
                                    int? SchulabschlussID;
                                    // Every string contains the empty string, so an empty Value
                                    // matches the first listed entry here and never reaches the
                                    // later steps.
                                    SchulabschlussID = Listings.Schulabschlüsse.Where( b => b.Bezeichnung.Contains( Value.ToLower() ) ).Select( s => (int?)s.ID ).Cast<int?>().FirstOrDefault();
                                    if ( SchulabschlussID == null )
                                    {
                                        // Runs only when no Bezeichnung contains the text.
                                        // Distances of 20 or more are discarded, and ties keep
                                        // listing order because OrderBy is stable, so with
                                        // distances 3, 1 and 1 the first entry at distance 1 wins.
                                        SchulabschlussID = Listings.Schulabschlüsse
                                            .Select( a => new { s = a, l = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance( Value, a.Bezeichnung ) } )
                                            .Where( a => a.l < 20 )
                                            .OrderBy( a => a.l ).Select( a => a.s.ID ).Cast<int?>().FirstOrDefault();
                                    }
                                    // Neither listing step matched, so a new Schulabschluesse is
                                    // created from Value, trimmed with 100.
                                    if ( SchulabschlussID == null )
                                    {
                                        // Takes the highest Reihenfolge from db.Schulabschluesse,
                                        // not from the Listings data used for matching. If the
                                        // highest is 12, the new record gets 13, and with none it
                                        // gets 1.
                                        int? neuesheSA = db.Schulabschluesse.OrderByDescending( s => s.Reihenfolge ).Select( s => (int?)s.Reihenfolge ).Cast<int?>().FirstOrDefault();
                                        if ( neuesheSA == null )
                                        {
                                            neuesheSA = 1;
                                        }
                                        else
                                        {
                                            neuesheSA += 1;
                                        }

                                        // The new record is attached through the Schulabschluss
                                        // navigation property rather than the ID, because it has
                                        // not been stored yet. set is true unconditionally on this
                                        // path.
                                        set = true;
                                        ( (SchuldatenAllgemein)Entity ).Schulabschluss = new Schulabschluesse()
                                        {
                                            Bezeichnung = Value.TrimString( 100, 0, ' ' ),
                                            MandantID = IdentityManager.ClientId,
                                            IstIntern = false,
                                            Reihenfolge = (int)neuesheSA
                                        };
                                    }
                                    else
                                    {
                                        // This is a lifted comparison between int? and int. An
                                        // entity with SchulabschlussID null and a match of 5 gives
                                        // true, and an entity with 5 and a match of 5 gives false,
                                        // after which the ID is written again.
                                        set = ( (SchuldatenAllgemein)Entity ).SchulabschlussID != (int)SchulabschlussID;
                                        ( (SchuldatenAllgemein)Entity ).SchulabschlussID = SchulabschlussID;
                                    }

                                    break;
                                }

                            // Zeitraum is read without a null check, so a SchuldatenAllgemein
                            // given to this branch must already have its Zeitraum object.
                            case FeldZielSchule.Von:
                                {
                                    DateTime? Von;

                                    Von = ( (SchuldatenAllgemein)Entity ).Zeitraum.Von;
                                    set = SetValue( ref Von, Value );
                                    ( (SchuldatenAllgemein)Entity ).Zeitraum.Von = Von;

                                    break;
                                }

                            // Writes Zeitraum.Bis independently of Von. This code does not check
                            // that Bis falls after Von.
                            case FeldZielSchule.Bis:
                                {
                                    DateTime? Bis;

                                    Bis = ( (SchuldatenAllgemein)Entity ).Zeitraum.Bis;
                                    set = SetValue( ref Bis, Value );
                                    ( (SchuldatenAllgemein)Entity ).Zeitraum.Bis = Bis;

                                    break;
                                }

                            // Abschlussdatum is a DateTime? directly on the entity, so no Zeitraum
                            // is involved.
                            case FeldZielSchule.Abschlussdatum:
                                {
                                    DateTime? Abschlussdatum;

                                    Abschlussdatum = ( (SchuldatenAllgemein)Entity ).Abschlussdatum;
                                    set = SetValue( ref Abschlussdatum, Value );
                                    ( (SchuldatenAllgemein)Entity ).Abschlussdatum = Abschlussdatum;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // This branch mirrors Schule for SchuldatenBeruflich but has no Klasse target.
                // Name, Lehrer and Unterrichtsgruppe take 200, and Abschlussklasse takes 50.
                case FeldZielArt.BSchule:
                    {
                        switch ( (FeldZielBSchule)this.Ziel )
                        {
                            case FeldZielBSchule.Name:
                                {
                                    string Bezeichnung;

                                    Bezeichnung = ( (SchuldatenBeruflich)Entity ).Bezeichnung;
                                    set = SetValue( ref Bezeichnung, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenBeruflich)Entity ).Bezeichnung = Bezeichnung;

                                    break;
                                }

                            case FeldZielBSchule.Abschlussklasse:
                                {
                                    string Abschlussklasse;

                                    Abschlussklasse = ( (SchuldatenBeruflich)Entity ).Abschlussklasse;
                                    set = SetValue( ref Abschlussklasse, Value.TrimString( 50, 0, ' ' ) );
                                    ( (SchuldatenBeruflich)Entity ).Abschlussklasse = Abschlussklasse;

                                    break;
                                }

                            case FeldZielBSchule.Lehrer:
                                {
                                    string Lehrer;

                                    Lehrer = ( (SchuldatenBeruflich)Entity ).Lehrer;
                                    set = SetValue( ref Lehrer, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenBeruflich)Entity ).Lehrer = Lehrer;

                                    break;
                                }

                            case FeldZielBSchule.Unterrichtsgruppe:
                                {
                                    string Gruppe;

                                    Gruppe = ( (SchuldatenBeruflich)Entity ).Gruppe;
                                    set = SetValue( ref Gruppe, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenBeruflich)Entity ).Gruppe = Gruppe;

                                    break;
                                }

                            // Uses the same three-step match against Listings.Schulabschlüsse as
                            // the Schule branch, with the same distance cap of 20 and the same
                            // Reihenfolge numbering for new records.
                            case FeldZielBSchule.Abschluss:
                                {
                                    int? SchulabschlussID;
                                    SchulabschlussID = Listings.Schulabschlüsse.Where( b => b.Bezeichnung.Contains( Value.ToLower() ) ).Select( s => (int?)s.ID ).Cast<int?>().FirstOrDefault();
                                    if ( SchulabschlussID == null )
                                    {
                                        SchulabschlussID = Listings.Schulabschlüsse
                                            .Select( a => new { s = a, l = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance( Value, a.Bezeichnung ) } )
                                            .Where( a => a.l < 20 )
                                            .OrderBy( a => a.l ).Select( a => a.s.ID ).Cast<int?>().FirstOrDefault();
                                    }
                                    if ( SchulabschlussID == null )
                                    {
                                        int? neuesheSA = db.Schulabschluesse.OrderByDescending( s => s.Reihenfolge ).Select( s => (int?)s.Reihenfolge ).Cast<int?>().FirstOrDefault();
                                        if ( neuesheSA == null )
                                        {
                                            neuesheSA = 1;
                                        }
                                        else
                                        {
                                            neuesheSA += 1;
                                        }

                                        set = true;
                                        ( (SchuldatenBeruflich)Entity ).Schulabschluss = new Schulabschluesse()
                                        {
                                            Bezeichnung = Value.TrimString( 100, 0, ' ' ),
                                            MandantID = IdentityManager.ClientId,
                                            IstIntern = false,
                                            Reihenfolge = (int)neuesheSA
                                        };
                                    }
                                    else
                                    {
                                        // With the ID unchanged, the result is false, but the ID
                                        // is still reassigned to the same value.
                                        set = ( (SchuldatenBeruflich)Entity ).SchulabschlussID != (int)SchulabschlussID;
                                        ( (SchuldatenBeruflich)Entity ).SchulabschlussID = SchulabschlussID;
                                    }

                                    break;
                                }

                            // Like the Schule branch, this reads Zeitraum without a null check
                            // before writing Von.
                            case FeldZielBSchule.Von:
                                {
                                    DateTime? Von;

                                    Von = ( (SchuldatenBeruflich)Entity ).Zeitraum.Von;
                                    set = SetValue( ref Von, Value );
                                    ( (SchuldatenBeruflich)Entity ).Zeitraum.Von = Von;

                                    break;
                                }

                            case FeldZielBSchule.Bis:
                                {
                                    DateTime? Bis;

                                    Bis = ( (SchuldatenBeruflich)Entity ).Zeitraum.Bis;
                                    set = SetValue( ref Bis, Value );
                                    ( (SchuldatenBeruflich)Entity ).Zeitraum.Bis = Bis;

                                    break;
                                }

                            case FeldZielBSchule.Abschlussdatum:
                                {
                                    DateTime? Abschlussdatum;

                                    Abschlussdatum = ( (SchuldatenBeruflich)Entity ).Abschlussdatum;
                                    set = SetValue( ref Abschlussdatum, Value );
                                    ( (SchuldatenBeruflich)Entity ).Abschlussdatum = Abschlussdatum;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // For SchuldatenAkademisch. Name and Studiengang take 200, and AbschlussAkadGrad
                // takes 100.
                case FeldZielArt.Uni:
                    {
                        switch ( (FeldZielUni)this.Ziel )
                        {
                            case FeldZielUni.Name:
                                {
                                    string Bezeichnung;

                                    Bezeichnung = ( (SchuldatenAkademisch)Entity ).Bezeichnung;
                                    set = SetValue( ref Bezeichnung, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenAkademisch)Entity ).Bezeichnung = Bezeichnung;

                                    break;
                                }

                            case FeldZielUni.Studiengang:
                                {
                                    string Studiengang;

                                    Studiengang = ( (SchuldatenAkademisch)Entity ).Studiengang;
                                    set = SetValue( ref Studiengang, Value.TrimString( 200, 0, ' ' ) );
                                    ( (SchuldatenAkademisch)Entity ).Studiengang = Studiengang;

                                    break;
                                }

                            // A free text member. It is separate from the Abschluss case below,
                            // which resolves to a Schulabschluss record.
                            case FeldZielUni.AbschlussAkadGrad:
                                {
                                    string AbschlussAkadGrad;

                                    AbschlussAkadGrad = ( (SchuldatenAkademisch)Entity ).AbschlussAkadGrad;
                                    set = SetValue( ref AbschlussAkadGrad, Value.TrimString( 100, 0, ' ' ) );
                                    ( (SchuldatenAkademisch)Entity ).AbschlussAkadGrad = AbschlussAkadGrad;

                                    break;
                                }

                            // The same lookup and creation logic as the two school branches. A new
                            // Schulabschluesse created here takes its Reihenfolge from the same db
                            // table, so all three branches share one numbering sequence.
                            case FeldZielUni.Abschluss:
                                {
                                    int? SchulabschlussID;
                                    SchulabschlussID = Listings.Schulabschlüsse.Where( b => b.Bezeichnung.Contains( Value.ToLower() ) ).Select( s => (int?)s.ID ).Cast<int?>().FirstOrDefault();
                                    if ( SchulabschlussID == null )
                                    {
                                        SchulabschlussID = Listings.Schulabschlüsse
                                            .Select( a => new { s = a, l = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance( Value, a.Bezeichnung ) } )
                                            .Where( a => a.l < 20 )
                                            .OrderBy( a => a.l ).Select( a => a.s.ID ).Cast<int?>().FirstOrDefault();
                                    }
                                    if ( SchulabschlussID == null )
                                    {
                                        int? neuesheSA = db.Schulabschluesse.OrderByDescending( s => s.Reihenfolge ).Select( s => (int?)s.Reihenfolge ).Cast<int?>().FirstOrDefault();
                                        if ( neuesheSA == null )
                                        {
                                            neuesheSA = 1;
                                        }
                                        else
                                        {
                                            neuesheSA += 1;
                                        }

                                        set = true;
                                        ( (SchuldatenAkademisch)Entity ).Schulabschluss = new Schulabschluesse()
                                        {
                                            Bezeichnung = Value.TrimString( 100, 0, ' ' ),
                                            MandantID = IdentityManager.ClientId,
                                            IstIntern = false,
                                            Reihenfolge = (int)neuesheSA
                                        };
                                    }
                                    else
                                    {
                                        set = ( (SchuldatenAkademisch)Entity ).SchulabschlussID != (int)SchulabschlussID;
                                        ( (SchuldatenAkademisch)Entity ).SchulabschlussID = SchulabschlussID;
                                    }

                                    break;
                                }

                            case FeldZielUni.Von:
                                {
                                    DateTime? Von;

                                    Von = ( (SchuldatenAkademisch)Entity ).Zeitraum.Von;
                                    set = SetValue( ref Von, Value );
                                    ( (SchuldatenAkademisch)Entity ).Zeitraum.Von = Von;

                                    break;
                                }

                            case FeldZielUni.Bis:
                                {
                                    DateTime? Bis;

                                    Bis = ( (SchuldatenAkademisch)Entity ).Zeitraum.Bis;
                                    set = SetValue( ref Bis, Value );
                                    ( (SchuldatenAkademisch)Entity ).Zeitraum.Bis = Bis;

                                    break;
                                }

                            case FeldZielUni.Abschlussdatum:
                                {
                                    DateTime? Abschlussdatum;

                                    Abschlussdatum = ( (SchuldatenAkademisch)Entity ).Abschlussdatum;
                                    set = SetValue( ref Abschlussdatum, Value );
                                    ( (SchuldatenAkademisch)Entity ).Abschlussdatum = Abschlussdatum;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // For BerufsdatenQualifikationen. Only Bezeichnung is trimmed, with 200, while
                // Bemerkungen passes Value unchanged.
                case FeldZielArt.Qualifikation:
                    {
                        switch ( (FeldZielQualifikation)this.Ziel )
                        {
                            case FeldZielQualifikation.Bezeichnung:
                                {
                                    string Bezeichnung;

                                    Bezeichnung = ( (BerufsdatenQualifikationen)Entity ).Bezeichnung;
                                    set = SetValue( ref Bezeichnung, Value.TrimString( 200, 0, ' ' ) );
                                    ( (BerufsdatenQualifikationen)Entity ).Bezeichnung = Bezeichnung;

                                    break;
                                }

                            // This case section has no braces, so its local is scoped to the whole
                            // switch block. It is therefore named QVon, and QBis below, to avoid
                            // clashing with other sections.
                            case FeldZielQualifikation.Von:
                                DateTime? QVon;

                                QVon = ( (BerufsdatenQualifikationen)Entity ).Zeitraum.Von;
                                set = SetValue( ref QVon, Value );
                                ( (BerufsdatenQualifikationen)Entity ).Zeitraum.Von = QVon;

                                break;

                            case FeldZielQualifikation.Bis:
                                DateTime? QBis;

                                QBis = ( (BerufsdatenQualifikationen)Entity ).Zeitraum.Bis;
                                set = SetValue( ref QBis, Value );
                                ( (BerufsdatenQualifikationen)Entity ).Zeitraum.Bis = QBis;

                                break;

                            // The Bemerkungen text is passed on whole, with no TrimString, like
                            // the Mitarbeiter Bemerkungen case.
                            case FeldZielQualifikation.Bemerkungen:
                                {
                                    string QBemerkungen;

                                    QBemerkungen = ( (BerufsdatenQualifikationen)Entity ).Bemerkungen;
                                    set = SetValue( ref QBemerkungen, Value );
                                    ( (BerufsdatenQualifikationen)Entity ).Bemerkungen = QBemerkungen;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // For BerufsdatenAusbildungen. Most targets are text with different TrimString
                // arguments, and Betrieb resolves Value against db.Kontakte.
                case FeldZielArt.Ausbildung:
                    {
                        switch ( (FeldZielAusbildung)this.Ziel )
                        {
                            case FeldZielAusbildung.Berufsausbildung:
                                {
                                    string Ausbildungsberuf;

                                    Ausbildungsberuf = ( (BerufsdatenAusbildungen)Entity ).Ausbildungsberuf;
                                    set = SetValue( ref Ausbildungsberuf, Value.TrimString( 200, 0, ' ' ) );
                                    ( (BerufsdatenAusbildungen)Entity ).Ausbildungsberuf = Ausbildungsberuf;

                                    break;
                                }

                            // DKZ takes the argument 20, the smallest used in this branch.
                            case FeldZielAusbildung.DKZ:
                                {
                                    string DKZ;

                                    DKZ = ( (BerufsdatenAusbildungen)Entity ).DKZ;
                                    set = SetValue( ref DKZ, Value.TrimString( 20, 0, ' ' ) );
                                    ( (BerufsdatenAusbildungen)Entity ).DKZ = DKZ;

                                    break;
                                }

                            // EintragungInstitut takes 100 and EintragungNr takes 50.
                            case FeldZielAusbildung.EintragungInstitut:
                                {
                                    string EintragungInstitut;

                                    EintragungInstitut = ( (BerufsdatenAusbildungen)Entity ).EintragungInstitut;
                                    set = SetValue( ref EintragungInstitut, Value.TrimString( 100, 0, ' ' ) );
                                    ( (BerufsdatenAusbildungen)Entity ).EintragungInstitut = EintragungInstitut;

                                    break;
                                }

                            case FeldZielAusbildung.EintragungNr:
                                {
                                    string EintragungNr;

                                    EintragungNr = ( (BerufsdatenAusbildungen)Entity ).EintragungNr;
                                    set = SetValue( ref EintragungNr, Value.TrimString( 50, 0, ' ' ) );
                                    ( (BerufsdatenAusbildungen)Entity ).EintragungNr = EintragungNr;

                                    break;
                                }

                            // Tries four ways to find a Kontakte row, from strictest to loosest.
                            // Each one runs only if the previous ones found nothing. If all four
                            // fail, a new contact may be created.
                            case FeldZielAusbildung.Betrieb:
                                {
                                    // The first step is an exact match of Anzeigename, with both
                                    // sides lowercased.
                                    int? AusbildungsbetriebID = db.Kontakte.Where( b => b.Anzeigename.ToLower() == Value.ToLower() ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    // The second step requires Value to contain both Name1 and
                                    // Name2 of the Firmenname. For example, "alpha beta nord"
                                    // matches Name1 "Alpha" with Name2 "Beta".
                                    if ( AusbildungsbetriebID == null )
                                        AusbildungsbetriebID = db.Kontakte.Where( b => Value.ToLower().Contains( b.Firmenname.Name1.ToLower() ) && Value.ToLower().Contains( b.Firmenname.Name2.ToLower() ) ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    // The third step needs only one of Name1 or Name2 to occur in
                                    // Value, so "alpha nord" would now match the same contact.
                                    if ( AusbildungsbetriebID == null )
                                        AusbildungsbetriebID = db.Kontakte.Where( b => Value.ToLower().Contains( b.Firmenname.Name1.ToLower() ) || Value.ToLower().Contains( b.Firmenname.Name2.ToLower() ) ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    // The fourth step matches a person contact whose Vorname and
                                    // Nachname both occur in Value. Its Anrede must also occur in
                                    // Value unless the Anrede is null.
                                    if ( AusbildungsbetriebID == null )
                                        AusbildungsbetriebID = db.Kontakte.Where( b => ( b.Name.Anrede == null || Value.ToLower().Contains( b.Name.Anrede.ToLower() ) ) && Value.ToLower().Contains( b.Name.Vorname.ToLower() ) && Value.ToLower().Contains( b.Name.Nachname.ToLower() ) ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    // No contact matched. A new one is created only if a contact
                                    // filter category can be found for it below.
                                    if ( AusbildungsbetriebID == null )
                                    {
                                        int TempKatArt = (int)FilterKategoriearten.Kontakte;
                                        // Limits the choice to the category IDs that the current
                                        // RightsGuard returns.
                                        List<int> kIDs = ( (RightsGuard)MainWindow.PageManager.RightManager ).GetKategorieIDs().ToList();
                                        // Despite its name, Reihenfolge holds a Kontaktefilter ID.
                                        // Among non-deleted Kontakte filters with no Mandant or
                                        // the current one, a filter with IstStandard set wins, and
                                        // otherwise the filter with the lowest Reihenfolge wins.
                                        var Reihenfolge = db.Kontaktefilter.Where( r => kIDs.Contains( r.ID ) && r.KategorieArt == TempKatArt && r.TechDaten.Geloescht == false && ( r.MandantID == null || r.MandantID == IdentityManager.ClientId ) ).OrderByDescending( r => r.IstStandard ).ThenBy( r => r.Reihenfolge ).Select( r => (int?)r.ID ).FirstOrDefault();
                                        if ( Reihenfolge != null )
                                        {
                                            // The new contact carries only Anzeigename, trimmed
                                            // with 500, and its category registration. It is
                                            // attached through the navigation property, so it is
                                            // stored when the caller saves.
                                            Kontakte k = new Kontakte() { Anzeigename = Value.TrimString( 500, 0, ' ' ) };
                                            k.FilterkategorienReg.Add( new KontaktefilterReg() { KategorieID = (int)Reihenfolge } );
                                            set = true;

                                            ( (BerufsdatenAusbildungen)Entity ).Ausbildungsbetrieb = k;
                                        }
                                    }
                                    // A found ID yields true only if it differs from the stored
                                    // AusbildungsbetriebID, and the ID is written either way.
                                    if ( AusbildungsbetriebID != null )
                                    {
                                        set = ( (BerufsdatenAusbildungen)Entity ).AusbildungsbetriebID != AusbildungsbetriebID;
                                        ( (BerufsdatenAusbildungen)Entity ).AusbildungsbetriebID = AusbildungsbetriebID;
                                    }
                                    else
                                    {
                                        // This path handles no match, whether or not a contact was
                                        // created. If an old ID exists, for example 17, it is
                                        // cleared and the result is true.
                                        if ( ( (BerufsdatenAusbildungen)Entity ).AusbildungsbetriebID != null )
                                        {
                                            set = true;
                                            ( (BerufsdatenAusbildungen)Entity ).AusbildungsbetriebID = null;
                                        }
                                        else if ( ( (BerufsdatenAusbildungen)Entity ).Ausbildungsbetrieb == null )
                                        {
                                            // Reached only when there is no ID and no
                                            // Ausbildungsbetrieb object. After a contact is
                                            // created above, Ausbildungsbetrieb is set, so this
                                            // line is skipped and the true from the creation step
                                            // stands.
                                            set = false;
                                        }
                                    }

                                    break;
                                }

                            // This Abschluss is plain text, trimmed with 200. Unlike the school
                            // branches, no Schulabschluss lookup is involved.
                            case FeldZielAusbildung.Abschluss:
                                {
                                    string Abschluss;

                                    Abschluss = ( (BerufsdatenAusbildungen)Entity ).Abschluss;
                                    set = SetValue( ref Abschluss, Value.TrimString( 200, 0, ' ' ) );
                                    ( (BerufsdatenAusbildungen)Entity ).Abschluss = Abschluss;

                                    break;
                                }

                            case FeldZielAusbildung.Von:
                                {
                                    DateTime? Von;

                                    Von = ( (BerufsdatenAusbildungen)Entity ).Zeitraum.Von;
                                    set = SetValue( ref Von, Value );
                                    ( (BerufsdatenAusbildungen)Entity ).Zeitraum.Von = Von;

                                    break;
                                }

                            case FeldZielAusbildung.Bis:
                                {
                                    DateTime? Bis;

                                    Bis = ( (BerufsdatenAusbildungen)Entity ).Zeitraum.Bis;
                                    set = SetValue( ref Bis, Value );
                                    ( (BerufsdatenAusbildungen)Entity ).Zeitraum.Bis = Bis;

                                    break;
                                }

                            case FeldZielAusbildung.Bemerkungen:
                                {
                                    string Bemerkungen;

                                    Bemerkungen = ( (BerufsdatenAusbildungen)Entity ).Bemerkungen;
                                    set = SetValue( ref Bemerkungen, Value );
                                    ( (BerufsdatenAusbildungen)Entity ).Bemerkungen = Bemerkungen;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // For BerufsdatenPraktika, with the same shape as Qualifikation: Bezeichnung, a
                // Zeitraum and Bemerkungen.
                case FeldZielArt.Praktika:
                    {
                        switch ( (FeldZielPraktika)this.Ziel )
                        {
                            case FeldZielPraktika.Bezeichnung:
                                {
                                    string Bezeichnung;

                                    Bezeichnung = ( (BerufsdatenPraktika)Entity ).Bezeichnung;
                                    set = SetValue( ref Bezeichnung, Value.TrimString( 200, 0, ' ' ) );
                                    ( (BerufsdatenPraktika)Entity ).Bezeichnung = Bezeichnung;

                                    break;
                                }

                            // These case sections have no braces and share the switch scope, hence
                            // the distinct local names PVon and PBis.
                            case FeldZielPraktika.Von:
                                DateTime? PVon;

                                PVon = ( (BerufsdatenPraktika)Entity ).Zeitraum.Von;
                                set = SetValue( ref PVon, Value );
                                ( (BerufsdatenPraktika)Entity ).Zeitraum.Von = PVon;

                                break;

                            case FeldZielPraktika.Bis:
                                DateTime? PBis;

                                PBis = ( (BerufsdatenPraktika)Entity ).Zeitraum.Bis;
                                set = SetValue( ref PBis, Value );
                                ( (BerufsdatenPraktika)Entity ).Zeitraum.Bis = PBis;

                                break;

                            case FeldZielPraktika.Bemerkungen:
                                {
                                    string PBemerkungen;

                                    PBemerkungen = ( (BerufsdatenPraktika)Entity ).Bemerkungen;
                                    set = SetValue( ref PBemerkungen, Value );
                                    ( (BerufsdatenPraktika)Entity ).Bemerkungen = PBemerkungen;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // For BerufsdatenWerdegang. The Bezeichnung target writes the member called
                // Tätigkeit.
                case FeldZielArt.Tätigkeit:
                    {
                        switch ( (FeldZielTätigkeit)this.Ziel )
                        {
                            case FeldZielTätigkeit.Bezeichnung:
                                {
                                    string Tätigkeit;

                                    Tätigkeit = ( (BerufsdatenWerdegang)Entity ).Tätigkeit;
                                    set = SetValue( ref Tätigkeit, Value.TrimString( 200, 0, ' ' ) );
                                    ( (BerufsdatenWerdegang)Entity ).Tätigkeit = Tätigkeit;

                                    break;
                                }

                            // Uses the same four-step contact search and contact creation as the
                            // Ausbildung Betrieb case, but writes BetriebID and the Betrieb
                            // navigation property.
                            case FeldZielTätigkeit.Betrieb:
                                {
                                    int? BetriebID = db.Kontakte.Where( b => b.Anzeigename.ToLower() == Value.ToLower() ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    if ( BetriebID == null )
                                        BetriebID = db.Kontakte.Where( b => Value.ToLower().Contains( b.Firmenname.Name1.ToLower() ) && Value.ToLower().Contains( b.Firmenname.Name2.ToLower() ) ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    if ( BetriebID == null )
                                        BetriebID = db.Kontakte.Where( b => Value.ToLower().Contains( b.Firmenname.Name1.ToLower() ) || Value.ToLower().Contains( b.Firmenname.Name2.ToLower() ) ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    if ( BetriebID == null )
                                        BetriebID = db.Kontakte.Where( b => ( b.Name.Anrede == null || Value.ToLower().Contains( b.Name.Anrede.ToLower() ) ) && Value.ToLower().Contains( b.Name.Vorname.ToLower() ) && Value.ToLower().Contains( b.Name.Nachname.ToLower() ) ).Select( b => b.ID ).Cast<int?>().FirstOrDefault();
                                    // As in the Ausbildung case, a new contact is created only
                                    // when the user's categories yield a Kontakte filter. Without
                                    // one, the result depends only on whether an old BetriebID is
                                    // cleared.
                                    if ( BetriebID == null )
                                    {
                                        int TempKatArt = (int)FilterKategoriearten.Kontakte;
                                        List<int> kIDs = ( (RightsGuard)MainWindow.PageManager.RightManager ).GetKategorieIDs().ToList();
                                        var Reihenfolge = db.Kontaktefilter.Where( r => kIDs.Contains( r.ID ) && r.KategorieArt == TempKatArt && r.TechDaten.Geloescht == false && ( r.MandantID == null || r.MandantID == IdentityManager.ClientId ) ).OrderByDescending( r => r.IstStandard ).ThenBy( r => r.Reihenfolge ).Select( r => (int?)r.ID ).FirstOrDefault();
                                        if ( Reihenfolge != null )
                                        {
                                            Kontakte k = new Kontakte() { Anzeigename = Value.TrimString( 500, 0, ' ' ) };
                                            k.FilterkategorienReg.Add( new KontaktefilterReg() { KategorieID = (int)Reihenfolge } );
                                            set = true;

                                            ( (BerufsdatenWerdegang)Entity ).Betrieb = k;
                                        }
                                    }
                                    // Matches the Ausbildung logic: a found ID reports whether it
                                    // differs from the stored one, and the ID is then stored.
                                    if ( BetriebID != null )
                                    {
                                        set = ( (BerufsdatenWerdegang)Entity ).BetriebID != BetriebID;
                                        ( (BerufsdatenWerdegang)Entity ).BetriebID = BetriebID;
                                    }
                                    else
                                    {
                                        // Clearing a previously stored BetriebID counts as a
                                        // change even when no replacement contact was created.
                                        if ( ( (BerufsdatenWerdegang)Entity ).BetriebID != null )
                                        {
                                            set = true;
                                            ( (BerufsdatenWerdegang)Entity ).BetriebID = null;
                                        }
                                        else if ( ( (BerufsdatenWerdegang)Entity ).Betrieb == null )
                                        {
                                            set = false;
                                        }
                                    }

                                    break;
                                }

                            case FeldZielTätigkeit.Von:
                                {
                                    DateTime? Von;

                                    Von = ( (BerufsdatenWerdegang)Entity ).Zeitraum.Von;
                                    set = SetValue( ref Von, Value );
                                    ( (BerufsdatenWerdegang)Entity ).Zeitraum.Von = Von;

                                    break;
                                }

                            case FeldZielTätigkeit.Bis:
                                {
                                    DateTime? Bis;

                                    Bis = ( (BerufsdatenWerdegang)Entity ).Zeitraum.Bis;
                                    set = SetValue( ref Bis, Value );
                                    ( (BerufsdatenWerdegang)Entity ).Zeitraum.Bis = Bis;

                                    break;
                                }

                            case FeldZielTätigkeit.Bemerkungen:
                                {
                                    string Bemerkungen;

                                    Bemerkungen = ( (BerufsdatenWerdegang)Entity ).Bemerkungen;
                                    set = SetValue( ref Bemerkungen, Value );
                                    ( (BerufsdatenWerdegang)Entity ).Bemerkungen = Bemerkungen;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // For PersonenAdressen. The name and address parts take various TrimString
                // arguments, the Kommunikation members are stored without trimming, and Land and
                // Bundesland are resolved by string distance.
                case FeldZielArt.Adresse:
                    {
                        switch ( (FeldZielAdresse)this.Ziel )
                        {
                            // Anzeigename takes 255, the largest argument among the address
                            // fields.
                            case FeldZielAdresse.Anzeigename:
                                {
                                    string Anzeigename;

                                    Anzeigename = ( (PersonenAdressen)Entity ).Anzeigename;
                                    set = SetValue( ref Anzeigename, Value.TrimString( 255, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Anzeigename = Anzeigename;

                                    break;
                                }

                            case FeldZielAdresse.Anrede:
                                {
                                    string Anrede;

                                    Anrede = ( (PersonenAdressen)Entity ).Name.Anrede;
                                    set = SetValue( ref Anrede, Value.TrimString( 50, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Name.Anrede = Anrede;

                                    break;
                                }

                            case FeldZielAdresse.Titel:
                                {
                                    string Titel;

                                    Titel = ( (PersonenAdressen)Entity ).Name.Titel;
                                    set = SetValue( ref Titel, Value.TrimString( 50, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Name.Titel = Titel;

                                    break;
                                }

                            case FeldZielAdresse.Vorname:
                                {
                                    string Vorname;

                                    Vorname = ( (PersonenAdressen)Entity ).Name.Vorname;
                                    set = SetValue( ref Vorname, Value.TrimString( 100, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Name.Vorname = Vorname;

                                    break;
                                }

                            case FeldZielAdresse.Nachname:
                                {
                                    string Nachname;

                                    Nachname = ( (PersonenAdressen)Entity ).Name.Nachname;
                                    set = SetValue( ref Nachname, Value.TrimString( 100, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Name.Nachname = Nachname;

                                    break;
                                }

                            // Anschrift is read without a null check in the address cases, so a
                            // PersonenAdressen passed here must already have it.
                            case FeldZielAdresse.Straße:
                                {
                                    string Strasse;

                                    Strasse = ( (PersonenAdressen)Entity ).Anschrift.Strasse;
                                    set = SetValue( ref Strasse, Value.TrimString( 200, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Anschrift.Strasse = Strasse;

                                    break;
                                }

                            // The house number takes 16, which is separate from the street's 200.
                            case FeldZielAdresse.StraßeNr:
                                {
                                    string HausNr;

                                    HausNr = ( (PersonenAdressen)Entity ).Anschrift.HausNr;
                                    set = SetValue( ref HausNr, Value.TrimString( 16, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Anschrift.HausNr = HausNr;

                                    break;
                                }

                            case FeldZielAdresse.Zustellzusatz:
                                {
                                    string Zustellzusatz;

                                    Zustellzusatz = ( (PersonenAdressen)Entity ).Anschrift.Zustellzusatz;
                                    set = SetValue( ref Zustellzusatz, Value.TrimString( 200, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Anschrift.Zustellzusatz = Zustellzusatz;

                                    break;
                                }

                            // The postcode takes 10 and is stored as text, so leading zeros are
                            // kept.
                            case FeldZielAdresse.PLZ:
                                {
                                    string Plz;

                                    Plz = ( (PersonenAdressen)Entity ).Anschrift.Plz;
                                    set = SetValue( ref Plz, Value.TrimString( 10, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Anschrift.Plz = Plz;

                                    break;
                                }

                            case FeldZielAdresse.Ort:
                                {
                                    string Ort;

                                    Ort = ( (PersonenAdressen)Entity ).Anschrift.Ort;
                                    set = SetValue( ref Ort, Value.TrimString( 100, 0, ' ' ) );
                                    ( (PersonenAdressen)Entity ).Anschrift.Ort = Ort;

                                    break;
                                }

                            case FeldZielAdresse.PLZOrt:
                                {
                                    // The cell is expected as "PLZ Ort" with single spaces. All
                                    // words after the first are the city, so in "12345 Bad Homburg"
                                    // "Bad Homburg" reaches the city field.
                                    string[] s = Value.Split( ' ' );
                                    // Split always returns at least one element for a string, so
                                    // this check passes even for an empty Value, and Plz then gets
                                    // the empty first part.
                                    if ( s.Length > 0 )
                                    {
                                        string Plz;

                                        Plz = ( (PersonenAdressen)Entity ).Anschrift.Plz;
                                        set = SetValue( ref Plz, s[0].TrimString( 10, 0, ' ' ) );
                                        ( (PersonenAdressen)Entity ).Anschrift.Plz = Plz;
                                    }
                                    if ( s.Length > 1 )
                                    {
                                        string Ort;

                                        Ort = ( (PersonenAdressen)Entity ).Anschrift.Ort;
                                        // The |= keeps a true from the Plz step, so a changed
                                        // postcode with an unchanged city still returns true. A
                                        // value with no space, such as "12345", never reaches this
                                        // step and leaves Ort untouched.
                                        set |= SetValue( ref Ort, string.Join( " ", s.Skip( 1 ) ).TrimString( 100, 0, ' ' ) );
                                        ( (PersonenAdressen)Entity ).Anschrift.Ort = Ort;
                                    }

                                    break;
                                }

                            // Phone, fax, mail and homepage members get Value with no TrimString
                            // and no reformatting, unlike the bank numbers below.
                            case FeldZielAdresse.Telefon1:
                                {
                                    string Telefon1;

                                    Telefon1 = ( (PersonenAdressen)Entity ).Kommunikation.Telefon1;
                                    set = SetValue( ref Telefon1, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.Telefon1 = Telefon1;

                                    break;
                                }

                            case FeldZielAdresse.Telefon2:
                                {
                                    string Telefon2;

                                    Telefon2 = ( (PersonenAdressen)Entity ).Kommunikation.Telefon2;
                                    set = SetValue( ref Telefon2, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.Telefon2 = Telefon2;

                                    break;
                                }

                            case FeldZielAdresse.Mobiltelefon1:
                                {
                                    string Mobil1;

                                    Mobil1 = ( (PersonenAdressen)Entity ).Kommunikation.Mobil1;
                                    set = SetValue( ref Mobil1, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.Mobil1 = Mobil1;

                                    break;
                                }

                            case FeldZielAdresse.Mobiltelefon2:
                                {
                                    string Mobil2;

                                    Mobil2 = ( (PersonenAdressen)Entity ).Kommunikation.Mobil2;
                                    set = SetValue( ref Mobil2, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.Mobil2 = Mobil2;

                                    break;
                                }

                            case FeldZielAdresse.Fax:
                                {
                                    string Telefax;

                                    Telefax = ( (PersonenAdressen)Entity ).Kommunikation.Telefax;
                                    set = SetValue( ref Telefax, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.Telefax = Telefax;

                                    break;
                                }

                            // Like the phone fields, the mail address is passed on as given. No
                            // format check happens here before SetValue.
                            case FeldZielAdresse.EMail1:
                                {
                                    string EMail1;

                                    EMail1 = ( (PersonenAdressen)Entity ).Kommunikation.EMail1;
                                    set = SetValue( ref EMail1, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.EMail1 = EMail1;

                                    break;
                                }

                            case FeldZielAdresse.EMail2:
                                {
                                    string EMail2;

                                    EMail2 = ( (PersonenAdressen)Entity ).Kommunikation.EMail2;
                                    set = SetValue( ref EMail2, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.EMail2 = EMail2;

                                    break;
                                }

                            case FeldZielAdresse.Homepage:
                                {
                                    string Homepage;

                                    Homepage = ( (PersonenAdressen)Entity ).Kommunikation.Homepage;
                                    set = SetValue( ref Homepage, Value );
                                    ( (PersonenAdressen)Entity ).Kommunikation.Homepage = Homepage;

                                    break;
                                }

                            case FeldZielAdresse.Land:
                                {
                                    // The country is the listed entry with the smallest difference
                                    // value; an identical name (distance 0) comes first.
                                    int? match = Listings.Länder.Select( a => new { ID = a.ID, d = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance( Value, a.Name ) } )
                                    .OrderBy( a => a.d ).Select( a => a.ID ).Cast<int?>().FirstOrDefault();

                                    int? LandID;
                                    LandID = ( (PersonenAdressen)Entity ).LandID;
                                    // match is null only when Listings.Länder is empty. There is
                                    // no distance cap, so any non-empty listing yields some entry.
                                    // Each null combination is handled separately so that no null
                                    // is cast to int.
                                    if ( LandID == null && match == null )
                                    {
                                        set = false;
                                    }
                                    else if ( LandID == null && match != null )
                                    {
                                        set = true;
                                    }
                                    else if ( LandID != null && match == null )
                                    {
                                        set = true;
                                    }
                                    else
                                    {
                                        // Both sides have values, so the plain ints are compared.
                                        // For example, stored 3 and matched 3 give false.
                                        set = (int)LandID != (int)match;
                                    }

                                    ( (PersonenAdressen)Entity ).LandID = match;

                                    break;
                                }

                            // Resolves the Bundesland the same way Land is resolved, as the
                            // nearest listed name by Levenshtein distance with no cap, and
                            // computes the flag with the same four cases.
                            case FeldZielAdresse.Bundesland:
                                {
                                    // Unlike the Schulabschluss lookup, which drops distances of
                                    // 20 or more, this picks the closest name however far it is
                                    // from Value.
                                    int? match = Listings.Bundesländer.Select( a => new { ID = a.ID, d = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance( Value, a.Name ) } )
                                    .OrderBy( a => a.d ).Select( a => a.ID ).Cast<int?>().FirstOrDefault();

                                    int? BundeslandID;
                                    BundeslandID = ( (PersonenAdressen)Entity ).BundeslandID;
                                    if ( BundeslandID == null && match == null )
                                    {
                                        set = false;
                                    }
                                    else if ( BundeslandID == null && match != null )
                                    {
                                        set = true;
                                    }
                                    else if ( BundeslandID != null && match == null )
                                    {
                                        set = true;
                                    }
                                    else
                                    {
                                        set = (int)BundeslandID != (int)match;
                                    }

                                    ( (PersonenAdressen)Entity ).BundeslandID = match;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }

                // This Zielart has no inner switch on Ziel, so every field of this kind writes the
                // nearest Länder entry to the Staatsangehörigkeiten LandID.
                case FeldZielArt.Staats:
                    {
                        int? match = Listings.Länder.Select( a => new { ID = a.ID, d = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance( Value, a.Name ) } )
                        .OrderBy( a => a.d ).Select( a => a.ID ).Cast<int?>().FirstOrDefault();

                        // Only an empty Länder listing yields null here. In that case LandID keeps
                        // its value and the result is false.
                        if ( match == null )
                        {
                            set = false;
                        }
                        else
                        {
                            // The nearest country replaces the stored one, and the result is true
                            // only if the ID differs.
                            set = ( (Staatsangehörigkeiten)Entity ).LandID != (int)match;
                            ( (Staatsangehörigkeiten)Entity ).LandID = (int)match;
                        }

                        break;
                    }

                // For Bankverbindungen. The text targets use TrimString, and the number targets
                // first strip characters with a regular expression.
                case FeldZielArt.Bank:
                    {
                        switch ( (FeldZielBankverbindung)this.Ziel )
                        {
                            case FeldZielBankverbindung.Bezeichnung:
                                {
                                    string Bezeichnung;

                                    Bezeichnung = ( (Bankverbindungen)Entity ).Bezeichnung;
                                    set = SetValue( ref Bezeichnung, Value.TrimString( 100, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Bezeichnung = Bezeichnung;

                                    break;
                                }

                            // Kontoinhaber writes Konto.Inhaber with 200, which is longer than the
                            // 100 used for Bezeichnung and Institut.
                            case FeldZielBankverbindung.Kontoinhaber:
                                {
                                    string Inhaber;

                                    Inhaber = ( (Bankverbindungen)Entity ).Konto.Inhaber;
                                    set = SetValue( ref Inhaber, Value.TrimString( 200, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Konto.Inhaber = Inhaber;

                                    break;
                                }

                            case FeldZielBankverbindung.Institut:
                                {
                                    string Institut;

                                    Institut = ( (Bankverbindungen)Entity ).Konto.Institut;
                                    set = SetValue( ref Institut, Value.TrimString( 100, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Konto.Institut = Institut;

                                    break;
                                }

                            case FeldZielBankverbindung.BLZ:
                                {
                                    string Bankleitzahl;

                                    Bankleitzahl = ( (Bankverbindungen)Entity ).Konto.Bankleitzahl;
                                    // All non-digits are removed before TrimString with 8, so "500
                                    // 105 17" becomes "50010517".
                                    set = SetValue( ref Bankleitzahl, System.Text.RegularExpressions.Regex.Replace( Value, @"[^0-9]+", "" ).TrimString( 8, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Konto.Bankleitzahl = Bankleitzahl;

                                    break;
                                }

                            case FeldZielBankverbindung.Konto:
                                {
                                    string Nummer;

                                    Nummer = ( (Bankverbindungen)Entity ).Konto.Nummer;
                                    // Same digit-only cleanup as BLZ, with the argument 10. For
                                    // example, "12-34 56" becomes "123456".
                                    set = SetValue( ref Nummer, System.Text.RegularExpressions.Regex.Replace( Value, @"[^0-9]+", "" ).TrimString( 10, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Konto.Nummer = Nummer;

                                    break;
                                }

                            case FeldZielBankverbindung.IBAN:
                                {
                                    string IBAN;

                                    IBAN = ( (Bankverbindungen)Entity ).Konto.IBAN;
                                    // Letters and digits are kept and everything else is removed,
                                    // without changing case. For example, "AB12 3456-78" becomes
                                    // "AB12345678" before TrimString with 34.
                                    set = SetValue( ref IBAN, System.Text.RegularExpressions.Regex.Replace( Value, @"[^A-Za-z0-9]+", "" ).TrimString( 34, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Konto.IBAN = IBAN;

                                    break;
                                }

                            case FeldZielBankverbindung.SWIFT:
                                {
                                    string SWIFT;

                                    SWIFT = ( (Bankverbindungen)Entity ).Konto.SWIFT;
                                    // Same cleanup as IBAN, with the argument 11, so spaces and
                                    // dots inside the code are removed.
                                    set = SetValue( ref SWIFT, System.Text.RegularExpressions.Regex.Replace( Value, @"[^A-Za-z0-9]+", "" ).TrimString( 11, 0, ' ' ) );
                                    ( (Bankverbindungen)Entity ).Konto.SWIFT = SWIFT;

                                    break;
                                }

                            default:
                                break;
                        }

                        break;
                    }
            }

            // Whatever the matched branch computed. Callers get false for unhandled targets and
            // for branches that made no change.
            return set;
        }
    }
}
