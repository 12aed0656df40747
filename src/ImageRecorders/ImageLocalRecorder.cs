using System.Configuration;
using System.IO;
using System.Net;
using Evrifen.Service.Utilities;
using NLog;

namespace Common.ImageRecorders
{
    /// <summary>
    /// Copies a remote image either to a local path or to an FTP location given by the subclass.
    /// </summary>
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
            // GetDirectoryName returns null for a root path, and then nothing is downloaded.
            if (directory == null)
            {
                Logger.Error("directory cannot be null");
                return;
            }
            var info = new DirectoryInfo(directory);
            // Nested folders are created as needed before the download.
            if (!info.Exists)
                info.Create();
            var myWebClient = new WebClient();
            myWebClient.DownloadFile(RemoteFile, targetPath);
        }

        public void SaveFileByRemote()
        {
            // The directory is made first because an FTP upload does not create folders.
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(), ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"],null);
            WebClient myWebClient = new WebClient();
            NetworkCredential myNetworkCredential = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);
            myWebClient.Credentials = myNetworkCredential;
            // The same credentials are also sent for the download of RemoteFile.
            var data = myWebClient.DownloadData(RemoteFile);
            myWebClient.UploadData(GetFtpFilePath(), data);
        }

    }
}
