/*
 * COM-visible enumeration naming four document formats: PDF, Word, RTF and ODT.
 */
namespace Ralnevio.ESL.SDK
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum DocumentType
    {
        PDF, WORD, RTF, ODT
    }
}
