/*
 * Base for base-info selectors that copy a row picked on the selector page into whatever owns the
 * selector.
 */
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Carpa.Net;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Selectors.Proxy;
namespace Minibusiness.Selectors
{
	public class BaseInfoSelectorBase : XWSelector
	{
	   	protected override void DoButtonClick()
    	{
    		base.DoButtonClick();
    	}
		
    	/// <summary>
    	/// The page form must implement ISelectSinglePageForm, because its SelectedRowData is the
    	/// source. Without an owning grid, the display field is written to the edit's form data
    	/// controller and Text, and DataField goes to Value. In a grid, the code starts from the
    	/// selected row or a new row and sets the column's DataField. It then copies every key of
    	/// the chosen item, overwriting same-named keys, and writes the row back. The chosen item
    	/// is returned.
    	/// </summary>
    	protected override object DoSelectorSelected(SelectorSelectedEventArgs e)
    	{
    		base.DoSelectorSelected(e);

    		var selectedItem = (e.Form as ISelectSinglePageForm).SelectedRowData;
    		var grid = this.OwningGrid;
    		
    		if (grid == null)
    		{
    			var edit = this.OwningEdit;
    			
    			edit.Form.DataController.SetValue(edit.DisplayField, selectedItem.GetValue<string>(edit.DisplayField));
    			edit.Text = selectedItem.GetValue<string>(edit.DisplayField);
    			edit.Value = selectedItem.GetValue<string>(edit.DataField);
    		}
    		else
    		{
    			var column =  this.OwningColumn;
    			
    			var oldItem = grid.SelectedRowData ?? grid.CreateRowData();
    			
    			oldItem[column.DataField] = selectedItem.GetValue<string>(column.DataField);
    			
    			foreach (var key in selectedItem.Keys)
    			{
    				oldItem[key] = selectedItem[key];
    			}
    			grid.ModifySelectedRowData(oldItem);
    		}
            return selectedItem;
    	} 
	}
    
}
