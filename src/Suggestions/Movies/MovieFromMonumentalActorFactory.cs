using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
	public class MovieFromMonumentalActorFactory
	{
		private IUserSuggestable _user;

		public MovieFromMonumentalActorFactory(IUserSuggestable user)
		{
			_user = user;
		}

		public void Build()
		{

		}
	}
}
