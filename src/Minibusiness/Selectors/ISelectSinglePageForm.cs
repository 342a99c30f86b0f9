/*
 * Exposes the row chosen on a selection page as a hash object, so selector controls can read its
 * values by field name.
 */
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Net;


namespace Minibusiness.Selectors
{
    /// <summary>
    /// 增加此接口是为了解决XW控件取值的问题
    /// </summary>
    public interface ISelectSinglePageForm
    {
        IHashObject SelectedRowData { get; }
    }
}
