/*
 * Serializable data contract that carries a single dialog state string and nothing else.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class Botperuserinconversationdata
    {
        [DataMember]
        public string DialogState { get; set; }
    }
}
