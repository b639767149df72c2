using Priletra.renvaren.Adapters;
using Priletra.renvaren.Data;
using Priletra.renvaren.Data.Subadmin;
using Priletra.renvaren.AdapterModels;

namespace Priletra.renvaren.Adapters
{
    /// <summary>
    /// Einfacher Adapter für IPerson zu PISA
    /// </summary>
    public class BeraterAdapter
    {
        /// <summary>
        /// Adapte einen IPerson + IAdresse Typ auf den Renvarensubadmin Typ
        /// </summary>
        /// <param name="Person"></param>
        /// <param name="Address"></param>
        /// <returns></returns>
        public static PISA Adapt(IPerson Person, IAdresse Address, string StandortName)
        {
            // Person and address are wrapped into one object so the generic overload can read both
            // interfaces, using the configured database name.
            return Adapt(new PersonWithAdresseWrapper(Person, Address), Configuration.DatabaseName, StandortName);
        }

        /// <summary>
        /// Adapte einen IPerson + IAdresse (muss ein IPersonWithAdresse sein) Typ auf den Renvarensubadmin Typ
        /// </summary>
        /// <param name="PersonWithAddress"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static PISA Adapt<IPersonWithAdresse>(IPersonWithAdresse PersonWithAddress, string DatabaseName, string StandortName)
            where IPersonWithAdresse : IPerson, IAdresse
        {
            // Every advisor built here is marked as sub-admin and tied to the given site name as
            // its organisational unit.
            PISA Berater = new PISA
            {
                renvarensubadmin = new PISARenvarensubadmin
                {
                    GESCHLECHT = Converter.GeschlechtSubAdminConvert(PersonWithAddress.Geschlecht),
                    PARTNER_ID = Converter.PersonIDConvert(DatabaseName, PersonWithAddress),
                    VORNAME = PersonWithAddress.Vorname.TrimString(255),
                    NACHNAME = PersonWithAddress.Nachname.TrimString(255),
                    SUBADMIN = true,
                    ORGANISATIONSEINHEIT = StandortName
                }
            };

            // Address mapping runs last because it may throw for a missing e-mail; it fills the
            // same sub-admin object in place.
            AddressAdapter.Adapt(Berater.renvarensubadmin, PersonWithAddress);

            return Berater;
        }
    }
}
