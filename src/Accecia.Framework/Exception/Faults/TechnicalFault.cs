using System.Runtime.Serialization;

namespace Accecia.Framework.Exception.Faults
{
    /// <summary>
    /// Fault sent by a service when it fails for a technical reason.
    /// </summary>
    [DataContract(Namespace = "http://accecia.contracts/")]
    public class TechnicalFault
    {
    }
}
