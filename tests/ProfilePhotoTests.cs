/*
 * Integration tests for the profile photo recorder, which copies a person's photo from a source
 * URI into a local image folder or onto an FTP server. In both places the file lands under
 * Persons, the person's id and Profiles, named after the id with the source extension. Most tests
 * write a fixed byte sequence to a temporary file whose file URI serves as the source. The HTTP
 * tests instead start a local listener that serves the same bytes. Uploads are checked by
 * downloading them back over FTP with the credentials from the application settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Common.ImageRecorders;
using Common.SharedObject.Persons;
using Xunit;

namespace Common.Tests
{
    public class ProfilePhotoTests
    {
        /// <summary>
        /// Bytes written to the source file and served by the local host; every check compares
        /// saved or uploaded content against them.
        /// </summary>
        readonly byte[] _image = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };
        readonly string _remoteFile;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own id and its own
        /// folders on disk and on the FTP server.
        /// </summary>
        readonly Person _person = new Person { Id = Guid.NewGuid().ToString("N"), FullName = "Jeanne Moreau" };

        public ProfilePhotoTests()
        {
            // The photo goes to a uniquely named temp file, and its absolute file URI is handed to
            // the recorder as the remote file, so the recorder reads it from disk.
            var path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}.png");
            File.WriteAllBytes(path, _image);
            _remoteFile = new Uri(path).AbsoluteUri;
        }

        [Fact]
        public void SaveFileToLocal_StoresThePhotoUnderPersonsIdProfiles()
        {
            var recorder = new ProfilePhotoImageLocalRecorder(_person, _remoteFile);
            recorder.SaveFileToLocal();

            // The expected local path is the configured root, then Persons, the id, Profiles, and
            // the id with the source's .png extension.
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

            Assert.Equal(_image, UploadedPhoto());
        }

        byte[] UploadedPhoto()
        {
            // Reads the uploaded photo back through FTP with the configured user and password,
            // from the same folder layout as the local save.
            using var client = new WebClient { Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]) };
            return client.DownloadData($"{ConfigurationManager.AppSettings["ftp-host"]}/Persons/{_person.Id}/Profiles/{_person.Id}.png");
        }

        /// <summary>
        /// Serves the photo under /photos/; under /private/ it asks for a login and records any
        /// Authorization header it is sent.
        /// </summary>
        HttpListener ImageHost(List<string> authorizations)
        {
            var host = new HttpListener();
            host.Prefixes.Add("http://127.0.0.1:27101/");
            host.Start();
            // The accept loop runs in a discarded background task. Disposing the listener stops
            // it, and any exception from the pending wait stays inside that task.
            _ = Task.Run(async () =>
            {
                while (host.IsListening)
                {
                    var context = await host.GetContextAsync();
                    var authorization = context.Request.Headers["Authorization"];
                    // The header is recorded before the path is checked, so a credential sent on
                    // either path reaches the list.
                    if (authorization != null) authorizations.Add(authorization);
                    // Only a /private/ request without credentials gets a 401 with a Basic
                    // challenge; every other request receives the image bytes.
                    if (context.Request.Url.AbsolutePath.StartsWith("/private/") && authorization == null)
                    {
                        context.Response.StatusCode = 401;
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"photos\"");
                    }
                    else await context.Response.OutputStream.WriteAsync(_image);
                    context.Response.Close();
                }
            });
            return host;
        }

        [Fact]
        public void SaveFileByRemote_LeavesTheQueryStringOutOfTheFileName()
        {
            using var host = ImageHost(new List<string>());
            // The file name must ignore the query string: the public path ends in the id plus
            // .png, not .png?size=large.
            var recorder = new ProfilePhotoImageLocalRecorder(_person, "http://127.0.0.1:27101/photos/face.png?size=large");
            recorder.SaveFileByRemote();

            Assert.Equal($"http://images.example/Persons/{_person.Id}/Profiles/{_person.Id}.png", recorder.GetPublicPathFile());
            Assert.Equal(_image, UploadedPhoto());
        }

        [Fact]
        public void SaveFileByRemote_GivesTheFtpLoginToNoImageHost()
        {
            var authorizations = new List<string>();
            using var host = ImageHost(authorizations);
            var recorder = new ProfilePhotoImageLocalRecorder(_person, "http://127.0.0.1:27101/private/face.png");

            // The host answers with a Basic challenge, and the download is expected to fail with
            // WebException. The empty list shows that no Authorization header, such as the FTP
            // login, reached the host.
            Assert.Throws<WebException>(recorder.SaveFileByRemote);
            Assert.Empty(authorizations);
        }
    }
}
