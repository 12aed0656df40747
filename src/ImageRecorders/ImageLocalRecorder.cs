/*
 * Fetches an image from a remote URL and stores it either on local disk or on an FTP server.
 * Subclasses supply the extension and the local, public and FTP paths. SaveFileToLocal creates the
 * target directory, then downloads straight to the file. SaveFileByRemote first creates the FTP
 * directory, then loads the bytes into memory and uploads them with the ftp-user and ftp-password
 * app settings.
 */
using System.Configuration;
using System.IO;
using System.Net;
using Evrifen.Service.Utilities;
using NLog;

namespace Common.ImageRecorders
{
    public abstract class ImageLocalRecorder
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        protected readonly string RemoteFile;
        protected abstract string GetExtension();
        protected abstract string GetLocalPathFile();
        public abstract string GetPublicPathFile();
        public abstract string GetFtpDirectoryPath();
        public abstract string GetFtpFilePath();

        protected ImageLocalRecorder(string remoteFile)
        {
            RemoteFile = remoteFile;
        }
        public void SaveFileToLocal()
        {
            var targetPath = GetLocalPathFile();
            var directory = Path.GetDirectoryName(targetPath);
            // Path.GetDirectoryName gives null for a root path; then the save is only logged and
            // skipped.
            if (directory == null)
            {
                Logger.Error("directory cannot be null");
                return;
            }
            var info = new DirectoryInfo(directory);
            // Creating the directory first lets DownloadFile write into a folder tree that did not
            // yet exist.
            if (!info.Exists)
                info.Create();
            using (var myWebClient = new WebClient())
                myWebClient.DownloadFile(RemoteFile, targetPath);
        }

        public void SaveFileByRemote()
        {
            // The directory is made first so the file path used by UploadData below already has
            // its parent folder.
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(), ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"],null);
            using (WebClient myWebClient = new WebClient())
            {
                // RemoteFile is downloaded before the FTP credentials are set, so its host never
                // gets them.
                var data = myWebClient.DownloadData(RemoteFile);
                myWebClient.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);
                myWebClient.UploadData(GetFtpFilePath(), data);
            }
        }

    }
}
