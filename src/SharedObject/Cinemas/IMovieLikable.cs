/*
 * Lets a likable movie expose its actors as RoleLiked entries, its link, and a lightweight
 * IFilmBase view.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;


namespace Common.SharedObject.Cinemas
{
    public interface IMovieLikable
    {
        List<RoleLiked> GetRoles();

        string GetLink();


        IFilmBase Movie
        {
            get;
        }
        
    }
}
