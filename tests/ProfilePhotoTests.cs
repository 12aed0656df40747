using System;
using System.Configuration;
using System.IO;
using System.Net;
using Common.ImageRecorders;
using Common.SharedObject.Persons;
using Xunit;

namespace Common.Tests
{
    public class ProfilePhotoTests
    {
        readonly byte[] _image = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };
        readonly string _remoteFile;
        readonly Person _person = new Person { Id = Guid.NewGuid().ToString("N"), FullName = "Jeanne Moreau" };

        public ProfilePhotoTests()
        {
            var path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}.png");
            File.WriteAllBytes(path, _image);
            _remoteFile = new Uri(path).AbsoluteUri;
        }

        [Fact]
        public void SaveFileToLocal_StoresThePhotoUnderPersonsIdProfiles()
        {
            var recorder = new ProfilePhotoImageLocalRecorder(_person, _remoteFile);
            recorder.SaveFileToLocal();

            var local = Path.Combine(ConfigurationManager.AppSettings["images-local-location"], "Persons", _person.Id, "Profiles", $"{_person.Id}.png");
            Assert.Equal(_image, File.ReadAllBytes(local));
            Assert.Equal($"http://images.example/Persons/{_person.Id}/Profiles/{_person.Id}.png", recorder.GetPublicPathFile());
        }

        [Fact]
        public void SaveFileByRemote_MakesTheFtpFoldersAndUploadsThePhoto()
        {
            var recorder = new ProfilePhotoImageLocalRecorder(_person, _remoteFile);
            recorder.SaveFileByRemote();
            // A second upload finds its folders already made.
            recorder.SaveFileByRemote();

            using var client = new WebClient { Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]) };
            Assert.Equal(_image, client.DownloadData($"{ConfigurationManager.AppSettings["ftp-host"]}/Persons/{_person.Id}/Profiles/{_person.Id}.png"));
        }
    }
}
