using System.Collections.Generic;
using System.Linq;
using Accecia.Framework.Exception.Faults;

namespace ZALDATIX.ERP.Core.Helpers
{
    public static class ExtractErrorHelper
    {
        /// <summary>
        /// Reads the messages of a business fault and whether the request may be synchronized later.
        /// </summary>
        public static List<string> LoadErrors(BusinessFault fault, string source, out bool synchronizable)
        {
            synchronizable = fault?.Synchronizable ?? false;
            return fault?.Errors?.ToList() ?? new List<string>();
        }
    }
}
