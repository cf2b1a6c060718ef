/*
 * Sets up log4net from the application configuration and installs a service container as the
 * current one. It registers the services into that container and then runs the downloader form
 * until the form closes. The container is disposed after the form closes and before logging shuts
 * down.
 */
using System;
using System.Windows.Forms;
using CombinedFirmwareLoader.Views;
using ObleMex.Services;
using log4net;
using log4net.Config;

namespace CombinedFirmwareLoader
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            XmlConfigurator.Configure();
            var log = LogManager.GetLogger(typeof(Program));
            log.Info("-- Application Start --");
            using (var container = new DefaultServiceContainer())
            {
                ServiceManager.CurrentContainer = container;
                Service.RegisterServices(ServiceManager.CurrentContainer);
                Application.Run(new DownloaderForm());
            }

            log.Info("-- Application End --");
            LogManager.Shutdown();
        }
    }
}
