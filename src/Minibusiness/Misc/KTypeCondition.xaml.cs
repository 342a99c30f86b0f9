/*
 * Collects one choice from a selector control and saves it through the form's service proxy. When
 * a row is picked, the selector's Value takes the row's ktypeid and its Text takes the row's
 * kfullname. On confirm, the form data goes to SaveKtype, and the form closes with DoOk only in
 * that call's success callback.
 */
using System;
using System.Windows.Controls;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Net;
using MinibusinessWeb.Misc.Proxy;
using Minibusiness.Selectors;

namespace Minibusiness.Misc
{
    [WebServiceProxyType(typeof(KTypeConditionServiceProxy))]
    public partial class KTypeCondition : Form
    {
        public KTypeCondition()
        {
            InitializeComponent();
        }

        private void selectorKtype_SelectorSelected(object sender, SelectorSelectedEventArgs e)
        {
            // The opened selector page must be a KtypeSelector, because its SelectedRowData
            // supplies the id and name.
            KtypeSelector page = (KtypeSelector)e.Form;
            selectorKtype.Value = page.SelectedRowData.GetValue<ulong>("ktypeid");
            selectorKtype.Text = page.SelectedRowData.GetValue<string>("kfullname");
        }

        private void DoSure(object sender, EventArgs e)
        {
            // A null Value means no row was chosen, so a message is shown and the service is never
            // called.
            if ( null == selectorKtype.Value)
            {
                MessageBox.Show("请选择仓库！");
                return;
            }
            ((KTypeConditionServiceProxy)Service).SaveKtype(SaveData(), () =>
                {
                    DoOk();
                });
        }
    }
}
