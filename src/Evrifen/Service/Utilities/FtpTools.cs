/*
 * Creates an FTP directory path one level at a time, sending a MakeDirectory request for each
 * growing prefix of the URL. A level that already exists answers 550 and is passed over. Any other
 * WebException ends the loop and reaches the caller.
 */
using System;
using System.Net;

namespace Evrifen.Service.Utilities
{
    public static class FtpTools
    {
        /// <summary>
        /// Creates the FTP directory (an ftp:// URL) and each of its missing parents.
        /// </summary>
        public static void MakeFtpDir(string directory, string user, string password, IWebProxy proxy)
        {
            var uri = new Uri(directory);
            var path = uri.GetLeftPart(UriPartial.Authority);
            foreach (var segment in uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                path += "/" + segment;
                var request = (FtpWebRequest)WebRequest.Create(path);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.Credentials = new NetworkCredential(user, password);
                if (proxy != null) request.Proxy = proxy;
                try
                {
                    request.GetResponse().Dispose();
                }
                catch (WebException e) when ((e.Response as FtpWebResponse)?.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    // 550: the directory is already there.
                }
            }
        }
    }
}
