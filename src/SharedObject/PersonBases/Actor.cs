/*
 * Serializable PersonBase subtype adding a role string and an evaluation element.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Actor : PersonBase
    {
        /// <summary>
        /// EvaluateElement is created up front so it is never null after construction.
        /// </summary>
        public Actor()
        {
            EvaluateElement = new EvaluateElement();
        }

        [DataMember]
        public string Role { get; set; }

        [DataMember]
        public EvaluateElement EvaluateElement { get; set; }
    }
}
