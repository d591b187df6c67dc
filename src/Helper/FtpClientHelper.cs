using System.Net;
using FluentFTP;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Thin wrappers over the FluentFTP FtpClient constructors. The client comes back unconnected;
    /// the caller connects it and disposes it.
    /// </summary>
    public class FtpClientHelper
    {
        /// <summary>
        /// 获取FtpClient
        /// </summary>
        /// <param name="remoteHost"></param>
        /// <param name="remoteUser"></param>
        /// <param name="remotePass"></param>
        /// <param name="remotePort"></param>
        /// <param name="ftpConfig"></param>
        /// <param name="logger"></param>
        public static FluentFTP.FtpClient GetClient(string remoteHost, string remoteUser, string remotePass, int remotePort = 0, FluentFTP.FtpConfig ftpConfig = null , FluentFTP.IFtpLogger logger = null)
        {
            // Nothing is checked here: host, credentials, port, config and logger go to FluentFTP
            // unchanged.
            return new FluentFTP.FtpClient(remoteHost, remoteUser, remotePass, remotePort, ftpConfig, logger);
        }
        /// <summary>
        /// 获取FtpClient
        /// </summary>
        /// <param name="remoteHost"></param>
        /// <param name="credentials"></param>
        /// <param name="remotePort"></param>
        /// <param name="config"></param>
        /// <param name="logger"></param>
        public static FluentFTP.FtpClient GetClient(string remoteHost, System.Net.NetworkCredential credentials, int remotePort = 0, FluentFTP.FtpConfig config = null, FluentFTP.IFtpLogger logger = null)
        {
            return new FluentFTP.FtpClient(remoteHost, credentials, remotePort, config, logger);
        }
    }
}
