/*
 * COM-visible enumeration of four levels whose underlying values rise from DEBUG (0) to ERROR (3).
 */
namespace Ralnevio.ESL.SDK.Internal
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum Level
    {
        DEBUG, INFO, WARN, ERROR
    }
}
