using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Accecia.Framework.Exception.Faults
{
    /// <summary>
    /// Fault sent by a service when a business rule refuses the request.
    /// </summary>
    [DataContract(Namespace = "http://accecia.contracts/")]
    public class BusinessFault
    {
        [DataMember]
        public List<string> Errors { get; set; } = new List<string>();

        [DataMember]
        public bool Synchronizable { get; set; }
    }
}
