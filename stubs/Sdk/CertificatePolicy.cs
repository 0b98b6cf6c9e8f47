// Stand-in for System.Net.ICertificatePolicy of the Mono class library Unity ships; .NET 10 does
// not have it. Nothing here calls it.
using System.Security.Cryptography.X509Certificates;

namespace System.Net
{
    public interface ICertificatePolicy
    {
        bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem);
    }
}
