using System;

namespace Ultima.Licensing
{
    /// <summary>
    /// Content of a signed licence file. DateTime.MinValue as expiration date means no expiry.
    /// </summary>
    [Serializable]
    public class LicenseInfo
    {
        public DateTime ExpirationDate { get; set; }
    }
}
