/*
 * COM-visible enumeration of three image formats: PNG, JPG and GIF.
 */
namespace Ralnevio.ESL.SDK
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum SignatureImageFormat
    {
        PNG, JPG, GIF
    }
}
