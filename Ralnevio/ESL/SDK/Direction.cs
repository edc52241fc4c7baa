/*
 * COM-visible enumeration of the two sort directions, ascending and descending.
 */
namespace Ralnevio.ESL.SDK
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum Direction
    {
        ASCENDING, DESCENDING
    }
}
