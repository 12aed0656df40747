/*
 * Minimal read-only identity of a film, made of its link and name.
 */
using System;

namespace Common.SharedObject.Cinemas
{
    public  interface IFilmBase
    {
        String Link { get; }
        String Name { get;}

    }
}
