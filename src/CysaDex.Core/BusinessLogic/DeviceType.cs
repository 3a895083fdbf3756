/*
 * Lists the two platforms; GCMHelper reports Android as the messaging service's Type.
 */
namespace CysaDex.Core.BusinessLogic
{
    public enum DeviceType
    {
        iOS,
        Android
    }
}
