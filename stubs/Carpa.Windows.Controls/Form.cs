// Stand-in for the Carpa framework, which cannot be had: the form (a page or dialog), its action, the
// MDI panel and what binds a form's data to its controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Net;
using Carpa.Windows.Common;

namespace Carpa.Windows.Controls
{
    public interface IControl
    {
        bool IsEnabled { get; set; }
    }

    /// <summary>A control bound to the key its DataField names in its form's data.</summary>
    internal interface IDataFieldControl
    {
        string DataField { get; }

        /// <summary>Shows what the data holds under DataField.</summary>
        void Bind(IHashObject data);

        /// <summary>Puts its value into the data under DataField.</summary>
        void Save(IHashObject data);
    }

    internal static class Hashes
    {
        /// <summary>The hashes in a list given as an object (null or not a list: none).</summary>
        internal static IEnumerable<IHashObject> Of(object list)
        {
            var items = list as IEnumerable;
            return items == null ? Enumerable.Empty<IHashObject>() : items.OfType<IHashObject>();
        }
    }

    internal interface IPageAction
    {
        void Initialize();
    }

    /// <summary>A page or dialog: a UserControl, so forms nest inside other forms' markup.</summary>
    public class Form : UserControl
    {
        WebServiceProxy service;
        IHashObject data = new HashObject();

        public Form()
        {
            PageParams = new HashObject();
            ServerContext = new HashObject();
            DataController = new DataController(this);
        }

        /// <summary>The proxy the class's [WebServiceProxyType] names, made on first use (constructors use it).</summary>
        public WebServiceProxy Service
        {
            get
            {
                if (service == null)
                {
                    var proxyType = GetType().GetCustomAttribute<WebServiceProxyTypeAttribute>(true);
                    if (proxyType != null)
                        service = (WebServiceProxy)Activator.CreateInstance(proxyType.ProxyType);
                }
                return service;
            }
        }

        /// <summary>The form's PageAction, when its assembly has one for it.</summary>
        public object Action { get; private set; }

        public IHashObject PageParams { get; private set; }

        /// <summary>What the proxy's GetServerContext gave for the page params when the form was shown.</summary>
        public IHashObject ServerContext { get; private set; }

        public DataController DataController { get; private set; }

        public event EventHandler<CancelEventArgs> Ok;

        public virtual void Initialize()
        {
        }

        protected virtual void InitializeAction()
        {
        }

        /// <summary>Each key goes into the control whose DataField names it; null clears them.</summary>
        public object DataSource
        {
            set
            {
                var source = value as IDictionary<string, object>;
                data = source == null ? new HashObject() : new HashObject(source);
                foreach (IDataFieldControl control in FieldControls())
                    control.Bind(data);
            }
        }

        /// <summary>A new hash: the bound data, with each control's value under its DataField.</summary>
        public IHashObject SaveData()
        {
            IHashObject result = new HashObject(data);
            foreach (IDataFieldControl control in FieldControls())
                control.Save(result);
            return result;
        }

        public T SaveData<T>() where T : class
        {
            T entity = HashEntity.Create<T>();
            var hash = (IHashObject)entity;
            foreach (var pair in SaveData())
                hash[pair.Key] = pair.Value;
            return entity;
        }

        /// <summary>Shows the form in a window that keeps its owner disabled until it closes; returns at once.</summary>
        public void ShowModal()
        {
            Prepare();
            OpenWindow(GetType().Name, true);
        }

        /// <summary>Raises Ok, then closes unless a handler cancelled.</summary>
        protected void DoOk()
        {
            var e = new CancelEventArgs();
            Ok?.Invoke(this, e);
            if (!e.Cancel)
                Close();
        }

        public void Close()
        {
            if (Parent is Window window)
                window.Close();
            else if (Parent is TabItem tab)
                ((ItemsControl)tab.Parent).Items.Remove(tab);
        }

        public T FindControl<T>(string name) where T : class
        {
            return FindName(name) as T;
        }

        public T GetControl<T>(string name)
        {
            return (T)FindName(name);
        }

        /// <summary>
        /// What showing a form does before it is seen: the server context for the page params, the
        /// first load of its grids, the action, then Initialize.
        /// </summary>
        internal void Prepare()
        {
            if (Service != null)
                ServerContext = Service.GetServerContext(PageParams);
            foreach (DataGrid grid in Descendants<DataGrid>(this).ToList())
                grid.Pager.Refresh(PageParams.Clone());
            Type formType = GetType();
            Type actionType = formType.Assembly.GetTypes().FirstOrDefault(t => t.BaseType != null && t.BaseType.IsGenericType
                && t.BaseType.GetGenericTypeDefinition() == typeof(PageAction<,>) && t.BaseType.GetGenericArguments()[0] == formType);
            if (actionType != null)
            {
                Action = Activator.CreateInstance(actionType, this);
                InitializeAction();
            }
            WireMenuItems();
            (Action as IPageAction)?.Initialize();
            Initialize();
        }

        /// <summary>
        /// A menu item's Tag ending in ".xaml" opens that page; another Tag names a (object, EventArgs)
        /// method of the action, which becomes its Click handler.
        /// </summary>
        void WireMenuItems()
        {
            foreach (MenuItem item in Descendants<MenuItem>(this).ToList())
            {
                var tag = item.Tag as string;
                if (string.IsNullOrEmpty(tag))
                    continue;
                if (tag.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                {
                    item.Click += (sender, e) => PageManager.ShowPage(tag, new HashObject());
                }
                else if (Action != null)
                {
                    MethodInfo method = Action.GetType().GetMethod(tag, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    item.Click += (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), Action, method);
                }
            }
        }

        internal void OpenWindow(string title, bool modal)
        {
            Window owner = PageManager.ActiveWindow();
            var window = new Window { Title = title, Content = this, SizeToContent = SizeToContent.WidthAndHeight, Owner = owner };
            if (modal && owner != null)
            {
                owner.IsEnabled = false;
                window.Closed += (sender, e) =>
                {
                    owner.IsEnabled = true;
                    owner.Activate();
                };
            }
            window.Show();
        }

        /// <summary>Sets one key of the bound data and shows it in the controls bound to it.</summary>
        internal void SetFieldValue(string field, object value)
        {
            data[field] = value;
            foreach (IDataFieldControl control in FieldControls().Where(c => c.DataField == field))
                control.Bind(data);
        }

        List<IDataFieldControl> FieldControls()
        {
            return Descendants<IDataFieldControl>(this).Where(c => !string.IsNullOrEmpty(c.DataField)).ToList();
        }

        /// <summary>The elements of the logical tree below parent, in markup order, not looking inside nested forms.</summary>
        internal static IEnumerable<T> Descendants<T>(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is T found)
                    yield return found;
                if (child is DependencyObject node && !(child is Form))
                {
                    foreach (T below in Descendants<T>(node))
                        yield return below;
                }
            }
        }

        /// <summary>The form that holds the element: the nearest Form above it.</summary>
        internal static Form Of(DependencyObject element)
        {
            while (element != null && !(element is Form))
                element = LogicalTreeHelper.GetParent(element) ?? System.Windows.Media.VisualTreeHelper.GetParent(element);
            return (Form)element;
        }
    }

    public class DataController
    {
        readonly Form form;

        internal DataController(Form form)
        {
            this.form = form;
        }

        /// <summary>Sets a key of the form's data (SaveData returns it) and the controls bound to it.</summary>
        public void SetValue(string field, object value)
        {
            form.SetFieldValue(field, value);
        }
    }

    /// <summary>The controller of a form: the stand-in makes it with (TForm form) when it shows the form.</summary>
    public abstract class PageAction<TForm, TService> : IPageAction where TForm : Form
    {
        protected PageAction()
        {
        }

        protected PageAction(TForm form)
        {
        }

        public virtual void Initialize()
        {
        }

        protected abstract TForm CreateForm();
    }

    /// <summary>Holds the pages PageManager.ShowPage opens, one tab each.</summary>
    public class MDIPanel : TabControl
    {
        internal void Open(Form form, string title)
        {
            var close = new Button { Text = "×" };
            close.Click += (sender, e) => form.Close();
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(new TextBlock { Text = title });
            header.Children.Add(close);
            SelectedIndex = Items.Add(new TabItem { Header = header, Content = form });
        }
    }
}
