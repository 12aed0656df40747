/*
 * Serializable filmography group: one filmography type and its child entries, with Children
 * starting as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    [Serializable]
    [DataContract]
    public class FilmographyItem
    {
        public FilmographyItem()
        {
            Children = new List<FilmographyItemChild>();
        }

        [DataMember]
        public FilmographyType Type { get; set; }

        [DataMember]
        public List<FilmographyItemChild> Children { get; set; }
    }
}
