/*
 * Plain data-contract record for one DVD offer: a link, a seller, a date and a price.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Dvd
    {
        #region DataMember

        [DataMember]
        public string link
        {
            get; set;
        }

        [DataMember]
        public string Seller
        {
            get; set;
        }

        [DataMember]
        public DateTime Date
        {
            get; set;
        }

        [DataMember]
        public double Price
        {
            get; set;
        }

        #endregion
    }
}
