/*
 * A selector that sets two defaults on its base: auto focus next is enabled, and the page opened
 * is Selectors/KtypeSelector.xaml.
 */
using Carpa.Windows.Controls;
using MinibusinessWeb.Common.Model;
using Carpa.Collections;

namespace Minibusiness.Selectors
{
    /// <summary>
    /// KtypeXWSelector
    /// </summary>
    public class KtypeXWSelector : BaseInfoSelectorBase
    {
        /// <summary>
        /// KtypeXWSelector
        /// </summary>
        public KtypeXWSelector()
        {
            DefaultAutoFocusNext = true;
            DefaultSelectorPage = "Selectors/KtypeSelector.xaml";
        }
    }
}
