/*
 * Records one external site's rating: the site name, its URL and the note, which is kept as text.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class ExternalNote
    {
        [DataMember]
        public string Site { get; set; }

        [DataMember]
        public string UrlSite { get; set; }

        [DataMember]
        public string Note { get; set; }
    }
}
