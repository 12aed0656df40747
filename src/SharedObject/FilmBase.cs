/*
 * Minimal film reference, a name and a link on top of Data, which award items use to point at a
 * film.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class FilmBase : Data, Cinemas.IFilmBase
    {
        [DataMember]
        public string Name
        {
            get; set;
        }

        [DataMember]
        public string Link
        {
            get; set;
        }

        public override string GetLink()
        {
            return this.Link;
        }
    }
}
