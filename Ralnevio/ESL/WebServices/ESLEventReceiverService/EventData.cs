/*
 * Data contract carrying one incoming event's name, session user, package id and message; every
 * member is serialized under its lower-case property name.
 */
using System.Runtime.Serialization;

namespace Ralnevio.ESL.WebServices.ESLEventReceiverService
{
    [DataContract]
    public class EventData
    {
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string sessionUser { get; set; }
        [DataMember]
        public string packageId { get; set; }
        [DataMember]
        public string message { get; set; }
    }
}
