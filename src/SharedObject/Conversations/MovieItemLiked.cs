using System;
using Common.SharedObject.Cinemas;

using System.Runtime.Serialization;
using Common.SharedObject.Deserializers;
using HtmlAgilityPack;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// One evaluation of a film. Type tells a General note apart from the others.
    /// </summary>
    [DataContract]
    public class MovieItemLiked: ElementBaseLiked
    {
        [DataMember]
        public EvaluateElementType Type { get; set; }
    }
}
