/*
 * Declares two selector controls that differ only in the page they open. Each sets automatic focus
 * to the next control on by default.
 */
using Carpa.Collections;
using Carpa.Windows.Controls;

namespace Minibusiness.Selectors
{
    public class EtypeXWSelector : BaseInfoSelectorBase
    {
        public EtypeXWSelector()
        {
            this.DefaultAutoFocusNext = true;
            this.DefaultSelectorPage = "Selectors/EtypeSelector.xaml";
        }
    }
    public class AtypeXWSelector : BaseInfoSelectorBase
    {
        public AtypeXWSelector()
        {
            this.DefaultAutoFocusNext = true;
            this.DefaultSelectorPage = "Selectors/AtypeSelector.xaml";
        }
    }
}
