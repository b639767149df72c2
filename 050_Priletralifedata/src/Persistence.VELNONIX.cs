/*
 * Lists twenty-four names for the VELNONIX group, covering users and roles, countries,
 * lost-and-found objects, messages, producers, products, shop carts and orders, codes and a server
 * log.
 */
namespace Priletra.life.data
{
    public enum VELNONIX
    {
        /// <summary>
        /// The five AspNet members match the default table names of ASP.NET Identity.
        /// </summary>
        AspNetRoles,
        AspNetUserClaims,
        AspNetUserLogins,
        AspNetUserRoles,
        AspNetUsers,
        Countries,
        CountryStates,
        LostFoundObjects,
        Messages,
        ObjectClasses,
        ObjectStateChanges,
        ProducerObjectclassesReg,
        Producers,
        Productcategories,
        Products,
        RegisteredCodes,
        ServerLog,
        ShopCartContent,
        ShopCarts,
        ShopOrderPositions,
        ShopOrders,
        UnregisteredUsers,
        UserCodes,
        UserCodesStateChanges,
    }
}
