// Stand-in for FacebookHttpLib, the client of Facebook's Graph API: it reads the profile as JSON
// from "{facebook-graph-url}/{senderId}", an app setting that points at this machine.
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using FacebookHttpLib.Graph.Models;

namespace FacebookHttpLib.Graph.Models
{
    [DataContract]
    public class FacebookProfile
    {
        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "profile_pic")]
        public string ProfilePic { get; set; }
    }
}

namespace FacebookHttpLib
{
    public class FacebookApiHandler
    {
        public FacebookProfile GetFacebookProfile(string senderId)
        {
            var url = $"{ConfigurationManager.AppSettings["facebook-graph-url"]}/{senderId}";
            using (var client = new WebClient())
            using (var stream = new MemoryStream(client.DownloadData(url)))
                return (FacebookProfile)new DataContractJsonSerializer(typeof(FacebookProfile)).ReadObject(stream);
        }
    }
}
