using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using BRIRONIX.Entity.Fax;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// The inbound route rules the SDK returns, serialized to XML.
    /// </summary>
    [DataContract]
    [Serializable]
    public class Rules
    {
        private List<IBRouteRule> _IBRouteRules = new List<IBRouteRule>();

        [DataMember]
        public List<IBRouteRule> IBRouteRules
        {
            get { return _IBRouteRules; }
            set { _IBRouteRules = value; }
        }
    }
}
