// Stand-in for the Carpa framework, which cannot be had: edits, check box, buttons and label, each over
// the nearest plain WPF control.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;

namespace Carpa.Windows.Controls
{
    /// <summary>An edit: its Label beside the WPF control it wraps; bound to its form's data by DataField.</summary>
    public abstract class EditBase : ContentControl, IControl, IDataFieldControl
    {
        readonly TextBlock label = new TextBlock { Visibility = Visibility.Collapsed };

        protected EditBase(UIElement editor)
        {
            var panel = new DockPanel();
            DockPanel.SetDock(label, Dock.Left);
            panel.Children.Add(label);
            if (editor != null)
                panel.Children.Add(editor);
            Content = panel;
        }

        public string DataField { get; set; }

        public string Label
        {
            get { return label.Text; }
            set
            {
                label.Text = value;
                label.Visibility = value == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public abstract object Value { get; set; }

        public virtual string Text
        {
            get { return Value == null ? null : Convert.ToString(Value, CultureInfo.CurrentCulture); }
            set { Value = value; }
        }

        public event EventHandler ValueChanged;

        protected void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void Bind(IHashObject data)
        {
            Value = data.GetValue<object>(DataField);
        }

        void IDataFieldControl.Bind(IHashObject data)
        {
            Bind(data);
        }

        internal virtual void Save(IHashObject data)
        {
            data[DataField] = Value;
        }

        void IDataFieldControl.Save(IHashObject data)
        {
            Save(data);
        }
    }

    public class TextEdit : EditBase
    {
        internal readonly TextBox box;

        public TextEdit() : this(new TextBox())
        {
        }

        TextEdit(TextBox box) : base(box)
        {
            this.box = box;
            box.TextChanged += (sender, e) => OnValueChanged();
        }

        /// <summary>The text; empty text is no value (null).</summary>
        public override object Value
        {
            get { return box.Text.Length == 0 ? null : box.Text; }
            set { box.Text = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value ?? ""; }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            box.AcceptsReturn = true;
            box.TextWrapping = TextWrapping.Wrap;
            box.MinLines = 3;
        }
    }

    public class NumberEdit : TextEdit
    {
        /// <summary>The number typed (a decimal); empty or not a number is no value.</summary>
        public override object Value
        {
            get
            {
                decimal number;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : (object)null;
            }
        }
    }

    public class DateEdit : EditBase
    {
        readonly DatePicker picker;

        public DateEdit() : this(new DatePicker())
        {
        }

        DateEdit(DatePicker picker) : base(picker)
        {
            this.picker = picker;
            picker.SelectedDateChanged += (sender, e) => OnValueChanged();
        }

        /// <summary>The date (DateTime) or null; takes a DateTime or a date string.</summary>
        public override object Value
        {
            get { return picker.SelectedDate; }
            set { picker.SelectedDate = HashObject.Convert<DateTime?>(value); }
        }

        public DateTime? Date
        {
            get { return picker.SelectedDate; }
        }
    }

    /// <summary>Holds a value unseen, as it is given.</summary>
    public class HiddenField : EditBase
    {
        object value;

        public HiddenField() : base(null)
        {
            Visibility = Visibility.Collapsed;
        }

        public override object Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }

    public class PasswordEdit : EditBase
    {
        readonly PasswordBox box;

        public PasswordEdit() : this(new PasswordBox())
        {
        }

        PasswordEdit(PasswordBox box) : base(box)
        {
            this.box = box;
        }

        public override object Value
        {
            get { return box.Password.Length == 0 ? null : box.Password; }
            set { box.Password = value == null ? "" : value.ToString(); }
        }

        public override string Text
        {
            get { return box.Password; }
            set { box.Password = value ?? ""; }
        }
    }

    /// <summary>
    /// A choice among the items of DataSource: hashes with "Text" and "Value", or "name" and "value".
    /// Value is the chosen item's value; a value given before its items is chosen when they come.
    /// </summary>
    public class DropDownEdit : EditBase
    {
        readonly ComboBox combo;
        readonly List<object> values = new List<object>();
        object value;

        public DropDownEdit() : this(new ComboBox())
        {
        }

        DropDownEdit(ComboBox combo) : base(combo)
        {
            this.combo = combo;
            combo.SelectionChanged += (sender, e) =>
            {
                if (combo.SelectedIndex < 0)
                    return;
                value = values[combo.SelectedIndex];
                OnValueChanged();
            };
        }

        public object DataSource
        {
            set
            {
                combo.Items.Clear();
                values.Clear();
                foreach (IHashObject item in Hashes.Of(value))
                {
                    combo.Items.Add(ItemText(item) ?? "");
                    values.Add(ItemValue(item));
                }
                Select();
            }
        }

        public int SelectedIndex
        {
            get { return combo.SelectedIndex; }
            set { combo.SelectedIndex = value; }
        }

        public override object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Select();
            }
        }

        void Select()
        {
            combo.SelectedIndex = values.FindIndex(v => SameValue(v, value));
        }

        internal static string ItemText(IHashObject item)
        {
            return item.GetValue<string>("Text") ?? item.GetValue<string>("name");
        }

        internal static object ItemValue(IHashObject item)
        {
            return item.ContainsKey("Value") ? item["Value"] : item.GetValue<object>("value");
        }

        /// <summary>Values match by their text, so 0, 0L and "0" are the same choice.</summary>
        internal static bool SameValue(object a, object b)
        {
            return Convert.ToString(a, CultureInfo.InvariantCulture) == Convert.ToString(b, CultureInfo.InvariantCulture);
        }
    }

    public class CheckBox : System.Windows.Controls.CheckBox, IDataFieldControl
    {
        public string DataField { get; set; }

        public string Label
        {
            get { return Content as string; }
            set { Content = value; }
        }

        void IDataFieldControl.Bind(IHashObject data)
        {
            IsChecked = data.GetValue<bool>(DataField);
        }

        void IDataFieldControl.Save(IHashObject data)
        {
            data[DataField] = IsChecked == true;
        }
    }

    public class Button : System.Windows.Controls.Button, IControl
    {
        public string Text
        {
            get { return Content as string; }
            set { Content = value; }
        }
    }

    /// <summary>Closes its form.</summary>
    public class CancelButton : Button
    {
        protected override void OnClick()
        {
            base.OnClick();
            Form.Of(this)?.Close();
        }
    }

    public class TextLabel : TextBlock
    {
    }
}
