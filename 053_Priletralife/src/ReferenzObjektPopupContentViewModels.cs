/*
 * Bindable data holders for the content of reference-object popups: cost centers, accounts,
 * persons, contact persons, contacts, plain info, orders and sections. Most of them expose their
 * raw values as settable properties. Computed getters turn these values into display strings or
 * WPF Visibility values, so the XAML can show or collapse parts of a popup without converters.
 * Nothing is cached: every derived getter re-reads the current property values each time it is
 * called.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Infrastructure.CommonTypes;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Finanzen;
using Priletra.life.Infrastructure;
using System.Windows;

namespace Priletra.life
{
    public class KostenstellenPopupContentViewModel
    {
       

        public string Nummer { get; set; }

        public string Kurzbezeichnung { get; set; }

        public string Bezeichnung { get; set; }

        public TechDatenType TechDaten { get; set; }

    }

    public class KontenPopupContentViewModel
    {

        /// <summary>
        /// Zero-pads the account number to the length configured on the BookingManager singleton;
        /// with Nummer 42 and an AccountLength of 5, the header is "Konto 00042".
        /// </summary>
        public string HeaderText { get { return "Konto " + Nummer.ToString($"d{BookingManager.GetInstance().AccountLength}"); } }

        public int Nummer { get; set; }

        public string Bezeichnung { get; set; }

        public string Kontozweck { get; set; }

        public TechDatenType TechDaten { get; set; }
       

    }
    public class PersonenPopupContentViewModel
    {
        public NameType Name { get; set; }

        public string Abteilung { get; set; }

        public PersonenAdressen HauptAdresse { get; set; }

        public PersonenAdressen PostAdresse { get; set; }

        /// <summary>
        /// True only when HauptAdresse exists and is flagged as both the main address and the
        /// correspondence address; a null HauptAdresse gives false.
        /// </summary>
        public bool IsHauptAndPostAddress
        {
            get
            {
                if (HauptAdresse == null)
                    return false;
                return HauptAdresse.IstHauptanschrift && HauptAdresse.IstKorrespondenzanschrift;
            }
        }

        /// <summary>
        /// The inverse of IsHauptAndPostAddress as a Visibility value: Collapsed when one address
        /// serves both roles, Visible otherwise, including when HauptAdresse is null.
        /// </summary>
        public Visibility IsHauptAndPostAddressVisibility
        {
            get
            {
                if (IsHauptAndPostAddress)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public TechDatenType TechDaten { get; set; }

    }

    /// <summary>
    /// Reuses all person popup fields and adds the display name of the associated contact.
    /// </summary>
    public class KontaktAnsprechpartnerPopupContentViewModel : PersonenPopupContentViewModel
    {
        public string KontaktDisplayName { get; set; }
    }

    public class KontaktePopupContentViewModel
    {

        public string Anzeigename { get; set; }

        public FirmennameType Firmenname { get; set; }

        /// <summary>
        /// Name1 is left out when it equals Anzeigename, so the name is not repeated. Name2 is then
        /// joined with the ConcatString extension using " - " as separator. A null Firmenname
        /// yields an empty string.
        /// </summary>
        public string FirmennameString
        {
            get
            {
                string firmenname = string.Empty;
                if (Firmenname != null)
                {
                    if (Firmenname.Name1 != this.Anzeigename)
                        firmenname = Firmenname.Name1;
                    firmenname = firmenname.ConcatString(Firmenname.Name2, " - ");
                }
                return firmenname;
            }
        }

        /// <summary>
        /// Hides the company line whenever FirmennameString comes out null or empty.
        /// </summary>
        public Visibility FirmennameVisibility
        {
            get
            {
                if (string.IsNullOrEmpty(FirmennameString))
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public FirmenAdressen HauptAdresse { get; set; }

        public FirmenAdressen PostAdresse { get; set; }

        /// <summary>
        /// Same rule as in the person popup, applied to the company's FirmenAdressen.
        /// </summary>
        public bool IsHauptAndPostAddress
        {
            get
            {
                if (HauptAdresse == null)
                    return false;
                return HauptAdresse.IstHauptanschrift && HauptAdresse.IstKorrespondenzanschrift;
            }
        }

        public Visibility IsHauptAndPostAddressVisibility
        {
            get
            {
                if (IsHauptAndPostAddress)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public TechDatenType TechDaten { get; set; }

    }


    public class InfoPopupContentViewModel
    {
       public string Info { get; set; }
    }

    public class AufträgePopupContentViewModel
    {
        /// <summary>
        /// A plain public field, not a property, that defaults to false; the two Visibility getters
        /// below read it on each call.
        /// </summary>
        public bool IsEmaw = false;

        public string Anzeigename { get; set; }

        public string Leistungstitel { get; set; }
        public string Typ { get; set; }


        public ZeitraumType Zeitraum { get; set; }

        /// <summary>
        /// Both lists start out empty, so a binding sees an empty collection rather than null
        /// unless a caller assigns null.
        /// </summary>
        public List<Referenznummern> Referenznummern { get; set; } = new List<Referenznummern>();

        public List<string> Maßnahmenummern { get; set; } = new List<string>();

        public Visibility IsEmawVisibility
        {
            get
            {
                if (!IsEmaw)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// The mirror of IsEmawVisibility, so exactly one of the two is Visible at any time.
        /// </summary>
        public Visibility IsEmawReverseVisibility
        {
            get
            {
                if (!IsEmaw)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility LeistungstitelVisibility
        {
            get
            {
                // The service title is collapsed when it equals the display name, including the
                // case where both are null, so the same text is not shown twice.
                if (this.Anzeigename == this.Leistungstitel)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public TechDatenType TechDaten { get; set; }

    }


    public class AbschnittPopupContentViewModel
    {

        public string Bezeichnung { get; set; }

        public string Kürzel { get; set; }

        public ZeitraumType Zeitraum { get; set; }

        public bool Zwischenergebnis { get; set; }

        /// <summary>
        /// Returns a fixed German sentence ending chosen by Zwischenergebnis, for display after a
        /// label in the popup.
        /// </summary>
        public string ZwischenergebnisAnzeige
        {
            get
            {
                if (Zwischenergebnis)
                    return "für diesen Abschnitt wird erfasst.";
                return "für diesen Abschnitt wird nicht erfasst.";
            }
        }

        public TechDatenType TechDaten { get; set; }

    }




}
