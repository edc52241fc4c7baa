namespace Ralnevio.ESL.SDK
{
    /// <summary>
    /// Status of the signing process for the package.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum SigningStatus
    {
        /// <summary>
        /// Numeric values depend on this order; add new statuses only at the end.
        /// </summary>
        INACTIVE, COMPLETE, ARCHIVED, DECLINED, OPTED_OUT, EXPIRED, SIGNING_PENDING, SIGNING_COMPLETE, DELETED
    }
}
