/*
 * Declares a managed copy of the Win32 CERT_CONTEXT structure, whose field order must match the
 * native layout for marshalling.
 */
namespace Org.Mentalis.Security {
    #region Structures

    internal struct CERT_CONTEXT
    {
        public int dwCertEncodingType;
        public System.IntPtr pbCertEncoded;
        /// <summary>
        /// Length in bytes of the encoded certificate that pbCertEncoded points to.
        /// </summary>
        public int cbCertEncoded;
        public System.IntPtr pCertInfo;
        public System.IntPtr hCertStore;
    }

    #endregion
}
