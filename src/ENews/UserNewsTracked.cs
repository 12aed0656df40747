/*
 * Wraps a News with a flag and a level that sentence factories set. Each Mark call overwrites both
 * values, so the last call wins. Passing mark false clears the flag but still records the level.
 */
using Common.SharedObject.ENews;

namespace Common.ENews
{
    public class UserNewsTracked
    {
        public UserNewsTracked(News news)
        {
            News = news;
        }

        public News News { get;  }
        public bool Marked { get; private set; }
        public int Level { get; private set; }

        public void Mark(int level,bool mark = true)
        {
            
            Marked = mark;
            Level = level;
        }
        
    }
}
