// Stand-in for the Carpa framework, which cannot be had: selector edits and selectors. A selector
// (an XWSelector registered by name) opens its page as a dialog; the page's Ok is the pick.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Carpa.Collections;
using Carpa.Windows.Common;
using Carpa.Windows.Controls.XiWa;

namespace Carpa.Windows.Controls
{
    /// <summary>
    /// An edit whose Value (an id) is picked with a selector: its button runs the XWSelector
    /// registered as SelectorName; it shows Text, the row's value under DisplayField.
    /// </summary>
    public class SelectorEdit : EditBase
    {
        readonly TextBox box;
        object value;
        string selectorName;
        string displayField;

        public SelectorEdit() : this(new TextBox { IsReadOnly = true }, new Button { Text = "…" })
        {
        }

        SelectorEdit(TextBox box, Button button) : base(WithButton(box, button))
        {
            this.box = box;
            SelectorPageParams = new HashObject();
            button.Click += (sender, e) =>
            {
                XWSelector selector = XWSelectorManager.Create(SelectorName);
                selector.OwningEdit = this;
                selector.Open();
            };
        }

        public override object Value
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value))
                    return;
                this.value = value;
                OnValueChanged();
            }
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value ?? ""; }
        }

        /// <summary>The selector's key; by default DataField without "id" (btypeid: btype, ktypeid2: ktype2).</summary>
        public string SelectorName
        {
            get { return selectorName ?? SelectorNameFor(DataField); }
            set { selectorName = value; }
        }

        /// <summary>The row key of the text shown; by default its first letter and "fullname" (ktypeid: kfullname, ktypeid2: kfullname2).</summary>
        public string DisplayField
        {
            get
            {
                if (displayField != null || string.IsNullOrEmpty(DataField))
                    return displayField;
                return DataField.Substring(0, 1) + "fullname" + DataField.Substring(DataField.LastIndexOf("id", StringComparison.Ordinal) + 2);
            }
            set { displayField = value; }
        }

        /// <summary>The page params of the selector's page.</summary>
        public IHashObject SelectorPageParams { get; set; }

        public Form Form
        {
            get { return Form.Of(this); }
        }

        public event EventHandler<SelectorSelectedEventArgs> SelectorSelected;

        internal void OnSelected(SelectorSelectedEventArgs e)
        {
            SelectorSelected?.Invoke(this, e);
        }

        internal override void Bind(IHashObject data)
        {
            base.Bind(data);
            Text = data.GetValue<string>(DisplayField);
        }

        internal override void Save(IHashObject data)
        {
            base.Save(data);
            if (DisplayField != null)
                data[DisplayField] = Text;
        }

        internal static string SelectorNameFor(string dataField)
        {
            int id = dataField == null ? -1 : dataField.LastIndexOf("id", StringComparison.Ordinal);
            return id < 0 ? dataField : dataField.Remove(id, 2);
        }

        internal static DockPanel WithButton(UIElement main, Button button)
        {
            var panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Right);
            panel.Children.Add(button);
            panel.Children.Add(main);
            return panel;
        }
    }

    public class SelectorEventArgs : EventArgs
    {
        internal SelectorEventArgs(Form form)
        {
            Form = form;
        }

        /// <summary>The selector's page.</summary>
        public Form Form { get; private set; }
    }

    public class SelectorSelectedEventArgs : SelectorEventArgs
    {
        internal SelectorSelectedEventArgs(Form form) : base(form)
        {
        }
    }

    /// <summary>What a selector edit or column does when its button is clicked and when a row is picked.</summary>
    public class XWSelector
    {
        /// <summary>After a pick, focus goes to the control after the edit.</summary>
        protected bool DefaultAutoFocusNext { get; set; }

        /// <summary>The page path DoButtonClick opens.</summary>
        protected string DefaultSelectorPage { get; set; }

        public SelectorEdit OwningEdit { get; internal set; }

        public SelectorColumn OwningColumn { get; internal set; }

        /// <summary>The grid of the owning column; null for an edit.</summary>
        public DataGrid OwningGrid
        {
            get { return OwningColumn?.OwningGrid; }
        }

        internal void Open()
        {
            DoButtonClick();
        }

        /// <summary>Opens DefaultSelectorPage as a dialog, with the edit's SelectorPageParams as its page params.</summary>
        protected virtual void DoButtonClick()
        {
            if (DefaultSelectorPage == null)
                return;
            Form page = PageManager.Load(DefaultSelectorPage);
            if (OwningEdit != null)
            {
                foreach (KeyValuePair<string, object> param in OwningEdit.SelectorPageParams)
                    page.PageParams[param.Key] = param.Value;
            }
            page.Ok += (sender, e) => Picked(page);
            page.ShowModal();
        }

        protected virtual object DoSelectorSelected(SelectorSelectedEventArgs e)
        {
            return null;
        }

        /// <summary>The selector's own DoSelectorSelected first, then the edit's (or column's) events: the form's handler has the last word.</summary>
        void Picked(Form page)
        {
            var e = new SelectorSelectedEventArgs(page);
            DoSelectorSelected(e);
            SelectorEdit edit = OwningEdit;
            if (edit == null)
            {
                OwningColumn.OnSelected(e);
                return;
            }
            edit.OnSelected(e);
            if (DefaultAutoFocusNext)
            {
                // Once the dialog has closed and its owner has focus again.
                edit.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    new Action(() => edit.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next))));
            }
        }
    }
}

namespace Carpa.Windows.Controls.XiWa
{
    /// <summary>Selector types by key; selector edits and columns find theirs by SelectorName.</summary>
    public static class XWSelectorManager
    {
        static readonly Dictionary<string, Type> selectors = new Dictionary<string, Type>();

        public static void RegisterSelector(string name, Type selectorType)
        {
            selectors[name] = selectorType;
        }

        internal static XWSelector Create(string name)
        {
            Type selectorType;
            if (name == null || !selectors.TryGetValue(name, out selectorType))
                throw new InvalidOperationException("No selector is registered as \"" + name + "\".");
            return (XWSelector)Activator.CreateInstance(selectorType);
        }
    }
}
