using System;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.DownloadManager.Configuration;
using DordeNia.DownloadManager.Network.ObjectModel;
using DordeNia.DownloadManager.Plugins;
using DordeNia.Startup.Activation;
using DordeNia.Workspace.ComponentModel;
using DordeNia.Workspace.Forms;

namespace DordeNia.Startup
{
    public static class Program
    {
        public static class Environment
        {
            public static MainForm MainForm { get; internal set; }
        }

        [STAThread]
        public static void Main(string[] args)
        {
            using (new ClientChannel())
            {
                if (HandToRunningCopy(args))
                    return;
            }

            using (new ServerChannel())
            {
                Config.Register<RecoveryOptions>();
                Config.Register<ProxyOptions>();
                Config.Register<NotificationOptions>();
                Config.Register<DownloadManagerDisplayOptions>();
                Config.Register<QueueManagerOptions>();
                Config.Register<AdapterManagerOptions>();
                Config.Register<WindowOptions>();
                Config.Load();
                AdapterRegistration.RegisterAdapters();

                Application.EnableVisualStyles();
                MainForm form = new MainForm();
                Environment.MainForm = form;
                form.ChangeCurrentPage(Page.DownloadManager);
                form.Shown += delegate
                {
                    ActivationService service = new ActivationService();
                    foreach (string url in args)
                        service.AddUrl(url);
                };
                Application.Run(form);
                Config.Save();
            }
        }

        /// <summary>Gives the URLs to a copy that already runs; false when none answers.</summary>
        private static bool HandToRunningCopy(string[] args)
        {
            IActivationService service = (IActivationService)Activator.GetObject(typeof(IActivationService), ServerChannel.SERVICE_URL);
            try
            {
                service.Ping();
            }
            catch (Exception)
            {
                return false;
            }

            foreach (string url in args)
                service.AddUrl(url);

            service.Activate();
            return true;
        }
    }
}
