/*
 * Runs as a Windows service that, on start, configures log4net from log4net.config in the
 * application's base directory and reads FtpSettings.xml there as a list of download settings. It
 * then builds one DownloadManger per entry and starts each one; on stop, it stops them all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceProcess;
using PbmFileDownloader;

namespace PrisaZo
{
    public class AllavoPbmFtpClient : ServiceBase
    {
        /// <summary>
        /// Filled only in OnStart. It stays null until then, so OnStop uses ?. to stop nothing if
        /// the service stops before it ever started.
        /// </summary>
        List<DownloadManger> _downloadMangers;

        private IContainer components;

        public AllavoPbmFtpClient()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {

            string appDir = AppDomain.CurrentDomain.BaseDirectory;

            // Logging is configured before any manager is built or started, so their logging uses
            // this setup.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(appDir, "log4net.config")));

            var dlSettings = CLUtils.CommonUtilities.XmlDeserialize<List<FtpDownloadSettings>>(Path.Combine(appDir,"FtpSettings.xml"));

            _downloadMangers = new List<DownloadManger>();

            // One manager per settings entry; an empty settings list starts nothing.
            dlSettings.ForEach(s => _downloadMangers.Add(new DownloadManger(s)));

            _downloadMangers.ForEach(dm => dm.Start());
        }

        protected override void OnStop()
        {
            _downloadMangers?.ForEach(dm => dm.Stop());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "Pbm Ftp Client";
        }
        #endregion
    }
}
