/*
 * Selector that moves focus onward after a pick and opens the KtypeSelector2 page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Windows.Controls;

namespace Minibusiness.Selectors
{
    public class KtypeXWSelector2 : BaseInfoSelectorBase
    {
        public KtypeXWSelector2()
        {
            this.DefaultAutoFocusNext = true;
            this.DefaultSelectorPage = "Selectors/KtypeSelector2.xaml";
        }
    }
}
