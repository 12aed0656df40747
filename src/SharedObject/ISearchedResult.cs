/*
 * Search result contract exposing a name, link and image for display.
 */
namespace Common.SharedObject
{
  public  interface ISearchedResult
    {
        string GetName();

        string GetLink();

        string GetImage();

    }
}
