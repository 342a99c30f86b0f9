// Stand-in for the Carpa framework, which cannot be had: the application, its settings, plug-ins and
// the loose-markup reader.
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Carpa.Common;

namespace Carpa.Windows
{
    public class Application : System.Windows.Application
    {
        public Application()
        {
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            DispatcherUnhandledException += ShowAbort;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DoStartup();
        }

        protected virtual void DoStartup()
        {
        }

        /// <summary>
        /// An exception that reaches the UI tells the user its message (an AbortException's, when one is
        /// wrapped): forms throw to say what stops them (DateCondition's inverted range).
        /// </summary>
        static void ShowAbort(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception shown = e.Exception;
            for (Exception ex = e.Exception; ex != null; ex = ex.InnerException)
            {
                if (ex is AbortException)
                    shown = ex;
            }
            Common.MessageBox.Show(shown.Message);
            e.Handled = true;
            // A start that failed before the main window was shown ends once the user has read why.
            if (Current.MainWindow == null)
                Current.Shutdown();
        }
    }

    /// <summary>Look settings of the original; the stand-in's plain WPF keeps them and draws as WPF does.</summary>
    public static class ClientSettings
    {
        public static double DefaultFontSize { get; set; }

        public static bool EnableSilverlightContextMenu { get; set; }

        public static string DefaultSkinName { get; set; }
    }
}

namespace Carpa.Windows.Framework
{
    public interface IPlugin
    {
        void Register();
    }
}

namespace Carpa.Windows.Gaml
{
    using Carpa.Windows.Controls;

    public static class GamlReader
    {
        /// <summary>Reads a loose markup file beside the program whose root is the form.</summary>
        public static T LoadForm<T>(string path) where T : Form
        {
            using (FileStream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)))
                return (T)XamlReader.Load(stream);
        }
    }
}
