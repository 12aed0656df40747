/*
 * Queries a movie answers for suggestion: name, link, categories, tags, promotional photo
 * presence, already projected, minimum spectator note and actor by link.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Cinemas
{
    public interface IMovieSuggestable
    {
        string Name { get; }

        List<string> GetCategories();

        List<string> GetTags();



        string Link { get; }


        bool HasPromotionalPhoto();



        bool AreadyProjected();


        bool HasMinSpectatorNote(int note);


        bool HasActor(string link);


    }
}
