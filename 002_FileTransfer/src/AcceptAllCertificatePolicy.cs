/*
 * Implements the legacy ICertificatePolicy check, accepting a server certificate only when the
 * reported problem code is zero.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace FileTransfer {
    public class AcceptAllCertificatePolicy : ICertificatePolicy {
        public AcceptAllCertificatePolicy() {
        }

        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem) {
            return problem == 0;
        }
    }
}
