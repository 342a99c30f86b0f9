// Stand-in for the Carpa framework, which cannot be had: message boxes and showing pages.
using System;
using System.Linq;
using System.Windows;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Windows.Gaml;

namespace Carpa.Windows.Common
{
    public static class MessageBox
    {
        public static void Show(string text)
        {
            Window owner = PageManager.ActiveWindow();
            if (owner == null)
                System.Windows.MessageBox.Show(text);
            else
                System.Windows.MessageBox.Show(owner, text);
        }

        /// <summary>Asks yes or no and hands the answer to the callback.</summary>
        public static void Confirm(string text, Action<bool> onAnswer)
        {
            Window owner = PageManager.ActiveWindow();
            MessageBoxResult answer = owner == null
                ? System.Windows.MessageBox.Show(text, "", MessageBoxButton.YesNo)
                : System.Windows.MessageBox.Show(owner, text, "", MessageBoxButton.YesNo);
            onAnswer(answer == MessageBoxResult.Yes);
        }
    }

    /// <summary>
    /// Pages are named by their path: a .xaml inside the client assembly ("BaseInfo/ATypeList.xaml"),
    /// or a loose .gaml beside the program ("Main.gaml").
    /// </summary>
    public static class PageManager
    {
        /// <summary>Shows the page in the main window, in place of the page there.</summary>
        public static void Navigate(string page)
        {
            Form form = Load(page);
            form.Prepare();
            Window main = System.Windows.Application.Current.MainWindow ?? new Window();
            System.Windows.Application.Current.MainWindow = main;
            main.Title = page;
            main.Content = form;
            main.Show();
        }

        /// <summary>Opens the page with the state as its page params: in the main page's MDIPanel, or else in a window.</summary>
        public static void ShowPage(string page, IHashObject state)
        {
            Form form = Load(page);
            foreach (var param in state)
                form.PageParams[param.Key] = param.Value;
            form.Prepare();
            var mainForm = System.Windows.Application.Current.MainWindow?.Content as Form;
            MDIPanel panel = mainForm == null ? null : Form.Descendants<MDIPanel>(mainForm).FirstOrDefault();
            if (panel != null)
                panel.Open(form, page);
            else
                form.OpenWindow(page, false);
        }

        internal static Form Load(string page)
        {
            if (page.EndsWith(".gaml", StringComparison.OrdinalIgnoreCase))
                return GamlReader.LoadForm<Form>(page);
            return (Form)System.Windows.Application.LoadComponent(new Uri("/Minibusiness;component/" + page, UriKind.Relative));
        }

        internal static Window ActiveWindow()
        {
            var app = System.Windows.Application.Current;
            if (app == null)
                return null;
            return app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? (app.MainWindow != null && app.MainWindow.IsVisible ? app.MainWindow : null);
        }
    }
}
