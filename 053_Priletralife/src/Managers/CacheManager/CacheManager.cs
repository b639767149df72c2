/*
 * Supplies the persons-by-acronym lookup when employee names are enabled in the client database
 * settings.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
namespace Priletra.life.Managers.CacheManager
{
    public class CacheManager : ICacheManager
    {
        private CacheManager _Instance;

        public CacheManager()
        {
            if (_Instance != null)
            {
                throw new System.InvalidOperationException("This class is singleton.");
            }
        }

        public Dictionary<string, PersonenBase> GetPersonenByAcronym()
        {
            // When the setting is off, each call gets a new empty dictionary; otherwise the
            // instance held by Listings.PersonenByAcronym itself is returned.
            if(!App.ClientDbSettings.EnableEmployeeNames)
            {
                return new Dictionary<string, PersonenBase>();
            }

            return Listings.PersonenByAcronym;
        }
    }
}
