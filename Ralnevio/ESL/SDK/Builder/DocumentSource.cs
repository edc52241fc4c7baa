/*
 * COM-visible contract that exposes a document's content as a byte array.
 */
namespace Ralnevio.ESL.SDK.Builder
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface DocumentSource
    {
        byte[] Content();
    }
}
