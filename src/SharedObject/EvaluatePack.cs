/*
 * Aggregates ratings. An EvaluatePack holds typed EvaluateElement groups, and each group holds
 * EvaluateItem notes with the noter and a comment. GetGlobalNote averages every note across all
 * groups, GetNotersCount counts distinct noters, and HasGlobalNote reports whether any group
 * exists. RoleEvaluateItem adds an actor link to a note.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using MoreLinq;

namespace Common.SharedObject
{

    [DataContract]
    public class EvaluatePack
    {
        public EvaluatePack()
        {
            EvaluateElements = new List<EvaluateElement>();
        }

        [DataMember]
        public List<EvaluateElement> EvaluateElements
        {
            get; set;
        }

        /// <summary>
        /// Averages over all items, not over groups. Groups with notes [4, 2] and [3] give (4 + 2 +
        /// 3) / 3 = 3. With no groups the result is 0.
        /// </summary>
        public double GetGlobalNote()
        {
            double note = 0.0;
            if (EvaluateElements == null || !EvaluateElements.Any())
                return note;
            EvaluateElements.ForEach(item =>
            {
                item.Items.ForEach(line => { note += line.Note; });
            });

            return note/EvaluateElements.Sum(a => a.Items.Count);
        }

        /// <summary>
        /// Counts noters by distinct Noter string across all groups, using DistinctBy from
        /// MoreLinq. Noters "a" and "b" in one group and "a" in another give 2.
        /// </summary>
        public int GetNotersCount()
        {
            return EvaluateElements == null 
                || !EvaluateElements.Any() 
                ? 0 
                : EvaluateElements.SelectMany(a => a.Items).DistinctBy(a => a.Noter).Count();
        }

        /// <summary>
        /// True as soon as any group exists, even if those groups hold no items.
        /// </summary>
        public bool HasGlobalNote()
        {
            return EvaluateElements != null && EvaluateElements.Any();
        }
    }


    [DataContract]
    public class EvaluateElement
    {
        public EvaluateElement()
        {
            Items = new List<EvaluateItem>();
        }

        [DataMember]
        public List<EvaluateItem> Items
        {
            get; set;
        }

        [DataMember] public EvaluateElementType Type { get; set; }
    }

    [DataContract]
    public class EvaluateItem
    {
        [DataMember]
        public double Note
        {
            get; set;
        }

        [DataMember]
        public string Noter
        {
            get; set;
        }

        [DataMember]
        public string Comment
        {
            get; set;
        }

        /// <summary>
        /// Although the property is private, DataMember still makes the data-contract serializer
        /// read and write it.
        /// </summary>
        [DataMember]
        private DateTime Date
        {
            get; set;
        }
    }

    [DataContract]
    public class RoleEvaluateItem : EvaluateItem
    {
        [DataMember]
        public string ActorUrl
        {
            get;  set;            
        }
    }
}
