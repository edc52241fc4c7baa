/*
 * Extension method telling whether a reference is not null.
 */
namespace renmeRia.Connector.Shared
{
    public static class ObjectExtensions
    {
        public static bool IsNotNull(this object value)
        {
            return value != null;
        }
    }
}
