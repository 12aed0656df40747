/*
 * Places a person's profile photo under Persons/{Id}/Profiles/{Id}{extension} below the local,
 * public and FTP roots taken from app settings. The three locations therefore share one layout and
 * differ only in their root.
 */
using System.Configuration;
using System.IO;
using Common.SharedObject.Persons;

namespace Common.ImageRecorders
{
    public class ProfilePhotoImageLocalRecorder : ImageLocalRecorder
    {
        private readonly Person _person;
        public ProfilePhotoImageLocalRecorder(Person person, string remoteFile) : base(remoteFile)
        {
            _person = person;
        }
        protected override string GetLocalPathFile()
        {
            // Path.Combine uses the platform separator here, while the public and FTP paths below
            // are joined with '/'.
            return Path.Combine(ConfigurationManager.AppSettings["images-local-location"], "Persons", _person.Id, "Profiles", $"{_person.Id}{GetExtension()}");
        }

        public override string GetPublicPathFile()
        {
            return $"{ConfigurationManager.AppSettings["images-public-location"]}/Persons/{_person.Id}/Profiles/{_person.Id}{GetExtension()}";
        }

        protected override string GetExtension()
        {
            // Takes the extension from the remote URL, including the dot; a query string or
            // fragment is left out.
            return Path.GetExtension(RemoteFile.Split('?', '#')[0]);
        }

        public override string GetFtpDirectoryPath()
        {
            return $"{ConfigurationManager.AppSettings["ftp-host"]}/Persons/{_person.Id}/Profiles";
        }

        public override string GetFtpFilePath()
        {
            // For Id p1 and a remote file ending in .jpg, this gives
            // {ftp-host}/Persons/p1/Profiles/p1.jpg.
            return $"{GetFtpDirectoryPath()}/{_person.Id}{GetExtension()}";
        }
    }
}
