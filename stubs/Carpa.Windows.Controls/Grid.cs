// Stand-in for the Carpa framework, which cannot be had: the grid (over a WPF DataGrid), its pager and
// its columns.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Carpa.Collections;
using Carpa.Windows.Controls.XiWa;

namespace Carpa.Windows.Controls
{
    /// <summary>A row of a grid: a hash that tells its cells when its values are replaced.</summary>
    internal class GridRow : HashObject, INotifyPropertyChanged
    {
        public GridRow()
        {
        }

        public GridRow(IDictionary<string, object> source) : base(source)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal void Replace(IDictionary<string, object> values)
        {
            var copy = new HashObject(values);
            Clear();
            foreach (var pair in copy)
                this[pair.Key] = pair.Value;
            Changed();
        }

        internal void Changed()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Binding.IndexerName));
        }
    }

    /// <summary>
    /// A grid of hash rows. It hands out copies of its rows (SelectedRowData, GetRowData) and takes
    /// rows back (ModifySelectedRowData, ModifyRowData); with a DataField it is bound to its form's data.
    /// </summary>
    [ContentProperty("Columns")]
    public class DataGrid : ContentControl, IControl, IDataFieldControl
    {
        readonly System.Windows.Controls.DataGrid inner = new System.Windows.Controls.DataGrid
        {
            AutoGenerateColumns = false,
            SelectionMode = DataGridSelectionMode.Single
        };
        ObservableCollection<GridRow> rows = new ObservableCollection<GridRow>();
        GridRow current;
        string dataField;
        bool isReadOnly;

        public DataGrid()
        {
            Columns = new ColumnCollection();
            Columns.CollectionChanged += (sender, e) =>
            {
                inner.Columns.Clear();
                foreach (Column column in Columns)
                {
                    column.OwningGrid = this;
                    inner.Columns.Add(column);
                }
            };
            Pager = new DataPager(this);
            inner.ItemsSource = rows;
            // SelectionBeforeChanged runs while SelectedRowData is still the row being left.
            inner.SelectionChanged += (sender, e) =>
            {
                if (e.OriginalSource != inner)
                    return;
                SelectionBeforeChanged?.Invoke(this, EventArgs.Empty);
                current = inner.SelectedItem as GridRow;
            };
            inner.MouseDoubleClick += (sender, e) =>
            {
                if (ItemsControl.ContainerFromElement(inner, (DependencyObject)e.OriginalSource) is DataGridRow)
                    RowDoubleClick?.Invoke(this, EventArgs.Empty);
            };
            // Change runs once the edited value is in the row.
            inner.CellEditEnding += (sender, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit && e.Column is Column column)
                    Dispatcher.BeginInvoke(new Action(column.OnChange));
            };
            ShowEditable();
            Content = inner;
        }

        public string DataField
        {
            get { return dataField; }
            set
            {
                dataField = value;
                ShowEditable();
            }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                ShowEditable();
            }
        }

        /// <summary>Cells are edited, and rows added, only in a grid whose rows its form saves (it has a DataField).</summary>
        internal bool Editable
        {
            get { return !isReadOnly && !string.IsNullOrEmpty(dataField); }
        }

        public ColumnCollection Columns { get; private set; }

        public DataPager Pager { get; private set; }

        public event EventHandler RowDoubleClick;

        public event EventHandler SelectionBeforeChanged;

        /// <summary>The rows: a list of hashes, each copied.</summary>
        public object DataSource
        {
            set
            {
                EndEdit();
                rows = new ObservableCollection<GridRow>(Hashes.Of(value).Select(row => new GridRow(row)));
                inner.ItemsSource = rows;
                current = inner.SelectedItem as GridRow;
            }
        }

        public IHashObject SelectedRowData
        {
            get { return current == null ? null : new HashObject(current); }
        }

        public int SelectedRowIndex
        {
            get { return current == null ? -1 : rows.IndexOf(current); }
        }

        /// <summary>Writes the row over the selected one; with none selected it is added and selected.</summary>
        public void ModifySelectedRowData(IHashObject data)
        {
            if (current != null)
            {
                current.Replace(data);
                return;
            }
            var row = new GridRow(data);
            EndEdit();
            rows.Add(row);
            Select(row);
        }

        public void AppendRowData(IHashObject data)
        {
            EndEdit();
            rows.Add(new GridRow(data));
        }

        public void DeleteSelectedRow()
        {
            if (current == null)
                return;
            EndEdit();
            rows.Remove(current);
        }

        /// <summary>Empties the selected row; SaveData leaves out empty rows.</summary>
        public void ClearSelectedRowData()
        {
            current?.Replace(new HashObject());
        }

        public IHashObject GetRowData(int index)
        {
            return index >= 0 && index < rows.Count ? new HashObject(rows[index]) : null;
        }

        public void ModifyRowData(int index, IHashObject data)
        {
            rows[index].Replace(data);
        }

        public IHashObject CreateRowData()
        {
            return new HashObject();
        }

        /// <summary>Rows stay plain hashes whatever the entity type (SaveData's rows are HashObjects).</summary>
        public void SetEntityType<T>()
        {
        }

        public Column FindColumn(string dataField)
        {
            return Columns[dataField];
        }

        /// <summary>Copies of the rows that hold anything.</summary>
        public IHashObjectList SaveData()
        {
            // A cell still being edited (a button outside the grid was clicked) keeps its value in its editor.
            EndEdit();
            return new HashObjectList(rows.Where(row => row.Count > 0).Select(row => (IHashObject)new HashObject(row)));
        }

        internal void Select(GridRow row)
        {
            inner.SelectedItem = row;
            current = row;
        }

        /// <summary>Shows every row again (a column's items changed).</summary>
        internal void ShowRowsAgain()
        {
            foreach (GridRow row in rows)
                row.Changed();
        }

        void ShowEditable()
        {
            inner.IsReadOnly = !Editable;
            inner.CanUserAddRows = Editable;
        }

        void EndEdit()
        {
            inner.CommitEdit(DataGridEditingUnit.Row, true);
        }

        void IDataFieldControl.Bind(IHashObject data)
        {
            DataSource = data.GetValue<object>(DataField);
        }

        void IDataFieldControl.Save(IHashObject data)
        {
            data[DataField] = SaveData();
        }
    }

    /// <summary>Loads a grid's rows from its form's proxy (GetPagerData), all at once: no page size.</summary>
    public class DataPager
    {
        readonly DataGrid grid;

        internal DataPager(DataGrid grid)
        {
            this.grid = grid;
            QueryParams = new HashObject();
        }

        public IHashObject QueryParams { get; private set; }

        public void Refresh()
        {
            Refresh(QueryParams, null);
        }

        public void Refresh(IHashObject queryParams)
        {
            Refresh(queryParams, null);
        }

        /// <summary>Loads the rows for the form's page params overlaid with queryParams.</summary>
        public void Refresh(IHashObject queryParams, Action done)
        {
            Form form = Form.Of(grid);
            QueryParams = form == null ? queryParams : form.PageParams.Clone();
            foreach (var param in queryParams)
                QueryParams[param.Key] = param.Value;
            if (form != null && form.Service != null)
                grid.DataSource = form.Service.GetPagerData(QueryParams);
            done?.Invoke();
        }
    }

    public class ColumnCollection : ObservableCollection<Column>
    {
        internal ColumnCollection()
        {
        }

        public Column this[string dataField]
        {
            get { return this.FirstOrDefault(column => column.DataField == dataField); }
        }
    }

    /// <summary>A grid column showing (and editing) the rows' value under DataField.</summary>
    public abstract class Column : DataGridTextColumn
    {
        string dataField;

        public string DataField
        {
            get { return dataField; }
            set
            {
                dataField = value;
                Binding = MakeBinding();
            }
        }

        public string Caption
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public DataGrid OwningGrid { get; internal set; }

        /// <summary>Raised when a cell of the column has been edited.</summary>
        public event EventHandler<ColumnChangeEventArgs> Change;

        internal void OnChange()
        {
            Change?.Invoke(this, new ColumnChangeEventArgs());
        }

        internal virtual Binding MakeBinding()
        {
            return new Binding("[" + DataField + "]");
        }
    }

    public class ColumnChangeEventArgs : EventArgs
    {
        internal ColumnChangeEventArgs()
        {
        }
    }

    public class TextColumn : Column
    {
    }

    public class NumberColumn : Column
    {
    }

    /// <summary>Shows, for a row's value, the name of the matching item of DataSource ("name"/"value" hashes).</summary>
    public class DropDownColumn : Column, IValueConverter
    {
        List<IHashObject> items = new List<IHashObject>();

        public DropDownColumn()
        {
            IsReadOnly = true;
        }

        public object DataSource
        {
            set
            {
                items = Hashes.Of(value).ToList();
                OwningGrid?.ShowRowsAgain();
            }
        }

        internal override Binding MakeBinding()
        {
            Binding binding = base.MakeBinding();
            binding.Converter = this;
            return binding;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IHashObject item = items.FirstOrDefault(i => DropDownEdit.SameValue(DropDownEdit.ItemValue(i), value));
            return item == null ? value : DropDownEdit.ItemText(item);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A column whose cells are filled by a selector: the button in a cell selects that row (none on the
    /// new-row line) and runs the XWSelector registered as SelectorName.
    /// </summary>
    public class SelectorColumn : Column
    {
        string selectorName;
        string displayField;

        public SelectorColumn()
        {
            IsReadOnly = true;
        }

        public string SelectorName
        {
            get { return selectorName ?? SelectorEdit.SelectorNameFor(DataField); }
            set { selectorName = value; }
        }

        /// <summary>The row key the cells show; DataField when not set.</summary>
        public string DisplayField
        {
            get { return displayField; }
            set
            {
                displayField = value;
                Binding = MakeBinding();
            }
        }

        public event EventHandler<SelectorSelectedEventArgs> Selected;

        internal void OnSelected(SelectorSelectedEventArgs e)
        {
            Selected?.Invoke(this, e);
        }

        internal override Binding MakeBinding()
        {
            return new Binding("[" + (displayField ?? DataField) + "]");
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var button = new Button { Text = "…" };
            button.Click += (sender, e) => Open(button.DataContext as GridRow);
            return SelectorEdit.WithButton(base.GenerateElement(cell, dataItem), button);
        }

        void Open(GridRow row)
        {
            if (!OwningGrid.Editable)
                return;
            OwningGrid.Select(row);
            XWSelector selector = XWSelectorManager.Create(SelectorName);
            selector.OwningColumn = this;
            selector.Open();
        }
    }
}
