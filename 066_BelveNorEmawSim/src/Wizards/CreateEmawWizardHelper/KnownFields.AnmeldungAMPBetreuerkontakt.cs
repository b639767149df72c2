/*
 * Supplies the caretaker's phone, fax, mobile and email values for a registration event, each as a
 * getter and setter pair sharing one key in the event's RandomizedValueBag. A getter fills its key
 * only once and then always returns the cached entry, so repeated reads agree and a setter's value
 * replaces whatever was drawn or copied. Phone, fax and mobile first try to copy the value from
 * the earliest previous event whose kind is not a contact-person change, and fall back to a random
 * number or null. Email instead copies from BezugXmlEreignis. Its random fallback builds the
 * address from the caretaker's first and last name entries.
 */
using System.Linq;
using System.Linq.Expressions;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungAMPTyp : emaw.ereignis
                {
                    #region kundendaten.teilnehmerdaten
                    private partial class kundendaten
                    {
                        #region kundendaten.teilnehmerdaten.betreuerdaten
                        private partial class betreuerdaten
                        {
                            #region kundendaten.teilnehmerdaten.betreuerdaten.betreuerkontakt
                            private partial class betreuerkontakt
                            {
                                #region kundendaten.teilnehmerdaten.betreuerdaten.betreuerkontakt.kommunikation
                                /// <summary>
                                /// The nesting of these partial classes follows the kundendaten,
                                /// teilnehmerdaten, betreuerdaten, betreuerkontakt, kommunikation
                                /// path named in the regions.
                                /// </summary>
                                private class kommunikation
                                {
                                    #region kundendaten.teilnehmerdaten.betreuerdaten.betreuerkontakt.kommunikation.telefon
                                    /// <summary>
                                    /// The Column attribute carries a short label and a longer
                                    /// description for this field.
                                    /// </summary>
                                    [Column( "Bet. Telefon", "Telefonnummer des Betreuers" ) ]
                                    public static string telefon( PossibleEreignis typ )
                                    {
                                        // This guard makes the first computed value stick, and it
                                        // keeps the Add calls below from meeting an existing key.
                                        if ( !typ.RandomizedValueBag.ContainsKey( "betreuer_telefon" ) )
                                        {
                                            // Previous events whose kind is the contact-person
                                            // change are skipped. Any other previous event counts
                                            // as a source for the copy.
                                            if ( typ.VorherigeEreignisse.Any( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ) )
                                            {
                                                // The copy happens only when that event's XML has a
                                                // betreuerdaten section. Without one, control falls
                                                // through to the random value.
                                                if ( !typ.VorherigeEreignisse.First( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ).GetXmlData().Root[ "ereignis" ].Select( "ereignisneu", "." ).Select( "kundendaten", "teilnehmerdaten" )[ "betreuerdaten" ].IsNull() )
                                                {
                                                    // The same first-matching event is looked up again,
                                                    // and its telefon node under betreuerkontakt and
                                                    // kommunikation is stored as a string.
                                                    typ.RandomizedValueBag.Add( "betreuer_telefon", typ.VorherigeEreignisse.First( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ).GetXmlData().Root[ "ereignis" ].Select( "ereignisneu", "." ).Select( "kundendaten", "teilnehmerdaten" )[ "betreuerdaten" ][ "betreuerkontakt" ][ "kommunikation" ][ "telefon" ].GetString() );
                                                    // This early return is needed because the random Add
                                                    // further down uses the same key and would otherwise
                                                    // run a second time.
                                                    return (string)typ.RandomizedValueBag[ "betreuer_telefon" ];
                                                }
                                            }

                                            // Next(5) > 0 fails only on a draw of 0. If draws run
                                            // from 0 to 4, four in five callers get a random
                                            // number and the rest get null. A null is still
                                            // stored, so the getter does not redraw later.
                                            typ.RandomizedValueBag.Add( "betreuer_telefon", PrefillRnd.Next( 5 ) > 0 ? AdresseHelper.GetRandomTelNumber() : null );
                                        }

                                        // This line is reached both after a fresh random value and
                                        // when the key was filled earlier by a getter or a setter.
                                        return (string)typ.RandomizedValueBag[ "betreuer_telefon" ];
                                    }

                                    /// <summary>
                                    /// The setter uses the indexer rather than Add, so it works
                                    /// whether or not the getter has already created the key.
                                    /// </summary>
                                    public static void telefon( PossibleEreignis typ, string value )
                                    {
                                        typ.RandomizedValueBag[ "betreuer_telefon" ] = value;
                                    }
                                    #endregion

                                    #region kundendaten.teilnehmerdaten.betreuerdaten.betreuerkontakt.kommunikation.fax
                                    /// <summary>
                                    /// Fax follows the same copy-then-random scheme as the phone
                                    /// field. It differs only in its key and its odds.
                                    /// </summary>
                                    [Column( "Bet. Fax", "Faxnummer des Betreuers" ) ]
                                    public static string fax( PossibleEreignis typ )
                                    {
                                        if ( !typ.RandomizedValueBag.ContainsKey( "betreuer_fax" ) )
                                        {
                                            // Previous events that are not a contact-person change
                                            // count as a source. The fax value is taken from the
                                            // first of them.
                                            if ( typ.VorherigeEreignisse.Any( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ) )
                                            {
                                                // A null betreuerdaten section in that event means
                                                // there is nothing to copy, so the random fallback
                                                // below runs.
                                                if ( !typ.VorherigeEreignisse.First( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ).GetXmlData().Root[ "ereignis" ].Select( "ereignisneu", "." ).Select( "kundendaten", "teilnehmerdaten" )[ "betreuerdaten" ].IsNull() )
                                                {
                                                    // The stored value is the fax node of the copied
                                                    // event's betreuerkontakt kommunikation data.
                                                    typ.RandomizedValueBag.Add( "betreuer_fax", typ.VorherigeEreignisse.First( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ).GetXmlData().Root[ "ereignis" ].Select( "ereignisneu", "." ).Select( "kundendaten", "teilnehmerdaten" )[ "betreuerdaten" ][ "betreuerkontakt" ][ "kommunikation" ][ "fax" ].GetString() );
                                                    // Returning here prevents the random Add below from
                                                    // adding the same key twice.
                                                    return (string)typ.RandomizedValueBag[ "betreuer_fax" ];
                                                }
                                            }

                                            // The odds are inverted compared with phone. Next(20)
                                            // < 1 holds only on a draw of 0, so with draws 0 to 19
                                            // just one in twenty gets a fax number.
                                            typ.RandomizedValueBag.Add( "betreuer_fax", PrefillRnd.Next( 20 ) < 1 ? AdresseHelper.GetRandomTelNumber() : null );
                                        }

                                        // An explicitly stored null is returned as null, because
                                        // the cast of a null object to string succeeds.
                                        return (string)typ.RandomizedValueBag[ "betreuer_fax" ];
                                    }

                                    /// <summary>
                                    /// The setter overwrites or creates the entry, so a later fax
                                    /// getter call returns this value.
                                    /// </summary>
                                    public static void fax( PossibleEreignis typ, string value )
                                    {
                                        typ.RandomizedValueBag[ "betreuer_fax" ] = value;
                                    }
                                    #endregion

                                    #region kundendaten.teilnehmerdaten.betreuerdaten.betreuerkontakt.kommunikation.mobil
                                    /// <summary>
                                    /// Mobile mirrors the phone field but draws from the
                                    /// mobile-number generator.
                                    /// </summary>
                                    [Column( "Bet. Mobil", "Mobilfunknummer des Betreuers" ) ]
                                    public static string mobil( PossibleEreignis typ )
                                    {
                                        if ( !typ.RandomizedValueBag.ContainsKey( "betreuer_mobil" ) )
                                        {
                                            // Previous events of the contact-person change kind
                                            // are skipped when looking for a source.
                                            if ( typ.VorherigeEreignisse.Any( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ) )
                                            {
                                                // Copying requires a betreuerdaten section in the
                                                // first matching previous event's XML.
                                                if ( !typ.VorherigeEreignisse.First( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ).GetXmlData().Root[ "ereignis" ].Select( "ereignisneu", "." ).Select( "kundendaten", "teilnehmerdaten" )[ "betreuerdaten" ].IsNull() )
                                                {
                                                    // The mobil node of that copied event is cached
                                                    // under the mobile key.
                                                    typ.RandomizedValueBag.Add( "betreuer_mobil", typ.VorherigeEreignisse.First( e => e.EreignisArt != EmawTypAttribute.GetEmawArt( BAEreignisse.AenderungAnsprechpartnerBA ) ).GetXmlData().Root[ "ereignis" ].Select( "ereignisneu", "." ).Select( "kundendaten", "teilnehmerdaten" )[ "betreuerdaten" ][ "betreuerkontakt" ][ "kommunikation" ][ "mobil" ].GetString() );
                                                    // This early exit prevents a duplicate Add by the
                                                    // random fallback.
                                                    return (string)typ.RandomizedValueBag[ "betreuer_mobil" ];
                                                }
                                            }

                                            // Next(3) > 0 is true for draws 1 and 2, so with draws
                                            // 0 to 2 two in three callers get a mobile number.
                                            typ.RandomizedValueBag.Add( "betreuer_mobil", PrefillRnd.Next( 3 ) > 0 ? AdresseHelper.GetRandomMobilNumber() : null );
                                        }

                                        // The cached entry is returned, whether it was copied,
                                        // drawn at random or set by the setter.
                                        return (string)typ.RandomizedValueBag[ "betreuer_mobil" ];
                                    }

                                    /// <summary>
                                    /// The setter replaces or creates the mobile entry.
                                    /// </summary>
                                    public static void mobil( PossibleEreignis typ, string value )
                                    {
                                        typ.RandomizedValueBag[ "betreuer_mobil" ] = value;
                                    }
                                    #endregion

                                    #region kundendaten.teilnehmerdaten.betreuerdaten.betreuerkontakt.kommunikation.email
                                    [Column( "Bet. E-Mail", "E-Mail Adresse des Betreuers" ) ]
                                    public static string email( PossibleEreignis typ )
                                    {
                                        // Email does not consult previous events. Its source is
                                        // the related event held in BezugXmlEreignis.
                                        if ( !typ.RandomizedValueBag.ContainsKey( "betreuer_email" ) )
                                        {
                                            // Here betreuerdaten is read directly under
                                            // kundendaten, without the teilnehmerdaten step the
                                            // other fields use.
                                            if ( !typ.BezugXmlEreignis[ "ereignis" ].Select( "ereignisneu", "." )[ "kundendaten" ][ "betreuerdaten" ].IsNull() )
                                            {
                                                typ.RandomizedValueBag.Add( "betreuer_email", typ.BezugXmlEreignis[ "ereignis" ].Select( "ereignisneu", "." )[ "kundendaten" ][ "betreuerdaten" ][ "betreuerkontakt" ][ "kommunikation" ][ "email" ].GetString() );
                                            }
                                            else
                                            {
                                                // The random path reads the betreuer_vorname and
                                                // betreuer_nachname entries, so those keys must
                                                // already be in the bag before this getter runs.
                                                // Next(3) > 0 gives an address in two of three draws
                                                // when the draws run from 0 to 2.
                                                typ.RandomizedValueBag.Add( "betreuer_email", PrefillRnd.Next( 3 ) > 0 ? AdresseHelper.GetRandomEmail( (string)typ.RandomizedValueBag[ "betreuer_vorname" ], (string)typ.RandomizedValueBag[ "betreuer_nachname" ] ) : null );
                                            }
                                        }

                                        // After the first call, this returns the cached email even
                                        // if the name entries change later.
                                        return (string)typ.RandomizedValueBag[ "betreuer_email" ];
                                    }

                                    /// <summary>
                                    /// The setter stores the value under the email key, creating it
                                    /// if needed.
                                    /// </summary>
                                    public static void email( PossibleEreignis typ, string value )
                                    {
                                        typ.RandomizedValueBag[ "betreuer_email" ] = value;
                                    }
                                    #endregion

                                }
                                #endregion
                            }
                            #endregion
                        }
                        #endregion
                    }                    
                    #endregion
                }
            }
        }
    }
}
