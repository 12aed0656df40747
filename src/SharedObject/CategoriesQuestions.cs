/*
 * Holds a single shared dictionary from a genre key to a French description phrase used for
 * category questions. The dictionary is built once, on the first read of Instance. Some
 * descriptions contain "\n" so that their example titles appear on a second line.
 */
using System.Collections.Generic;

namespace Common.SharedObject
{
    public class CategoriesQuestions
    {
        public Dictionary<string, string> Entities
        {
            get;
            set;
        }

        static CategoriesQuestions _instance = null;
        public static CategoriesQuestions Instance
        {
            get
            {
            // Creates the instance lazily on first access, and later reads return the same object
            // and dictionary.
            if (_instance == null)
                _instance = new CategoriesQuestions();
            return _instance;
            }        
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain the object.
        /// </summary>
        private CategoriesQuestions()
        {
            Entities = new Dictionary<string, string>
            {
                { "action", "les films d'action" }
                , { "comédie", "les films de comédie" }
                , { "romance", "les films de romance" }
                , { "science fiction", "les films de science fiction" }
                , { "fantastique", "les films fantastiques \n (ex. Harry Potter, seigneur des anneaux)" }                
                , { "drame", "les films de type drame" }
                , { "animation", "les films d'animation" }
                , { "aventure", "les films d'aventure \n (ex. Pirates des Caraïbes)" }
                , { "biopic", "les films de type biopic \n (ex. Steve Jobs, Le Discours d'un roi)" }
                , { "espionnage", "les films d'espionnage \n (ex: James Bond, Mission impossible)" }
                , { "famille", "les films de type famille \n (ex: Zootopie)" }
                , { "péplum", "les films de type péplum \n (ex: Gladiator,Exodus: Gods and Kings,Troie)" }
                , { "epouvante-horreur", "les films de type epouvante-horreur \n (ex: Exorcisme, Conjuring)" }
                , { "guerre", "les films de guerre \n (ex: Inglourious Basterds)" }
                , { "musical", "les films sur la musique" }     
            };
        }      
    }
}
