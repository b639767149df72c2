/*
 * Names twenty-four entries valued 0 to 23 in declaration order, the first five sharing the AspNet
 * prefix.
 */
namespace Priletra.life.data.ZottelOrm;

public enum VELNONIX
{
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
    UserCodesStateChanges
}
