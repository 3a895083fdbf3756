/*
 * Lists the app identities that GCMHelper assigns to the messaging service's Name.
 */
namespace CysaDex.Core.BusinessLogic
{
    public enum AppName
    {
        ixrovex,
        mividor
    }
}
