/*
 * Selector that reuses the base info selector with its page set to Selectors/BillSelector.xaml and
 * focus moving to the next control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Net;
using Carpa.Windows.Controls;

namespace Minibusiness.Selectors
{
    public class BillXWSelector : BaseInfoSelectorBase
    {
        public BillXWSelector()
            : base()
        {
            DefaultAutoFocusNext = true;
            DefaultSelectorPage = "Selectors/BillSelector.xaml";
        }


    }
}
