/*
 * The page action behind the main form, loaded from `Main.gaml` and tied to `MainServiceProxy`.
 * Each report menu handler opens a modal condition dialog. When that dialog confirms, it opens the
 * report page and passes the dialog's saved values as page parameters. Exit asks for confirmation
 * and then navigates back to the login page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using System.Windows.Controls.Primitives;
using Minibusiness.Misc;
using Carpa.Windows.Gaml;

namespace Minibusiness
{
	/// <summary>
	/// MainForm页面程序
	/// </summary>
    public class MainAction : Carpa.Windows.Controls.PageAction<MainForm, MinibusinessWeb.Proxy.MainServiceProxy>
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        #region 
        /// <summary>
        /// 销售单分类账
        /// </summary>
        internal void DoShowBillList(object sender, EventArgs e)
        {
            //日期参数窗体
            DateCondition condition = new DateCondition();

            // The page opens only on OK. Cancelling the date dialog does nothing, and the dialog's
            // `SaveData` output becomes the bill list's parameters.
            condition.Ok += (okSender, okArgs) =>
            {

                PageManager.ShowPage("Bill/BillList.xaml", condition.SaveData());
            };
            condition.ShowModal();
        }

        /// <summary>
        /// 商品库存分类账
        /// </summary>
        internal void DoShowGoodsStockList(object sender, EventArgs e)
        {
            // Same flow as the bill list, but with a stock condition dialog feeding the goods
            // stock inventory report.
            KTypeCondition condition = new KTypeCondition();

            condition.Ok += (okSender, okArgs) =>
            {

                PageManager.ShowPage("Report/GoodsStockInventoryList.xaml", condition.SaveData());
            };
            condition.ShowModal();
        }
        #endregion

        /// <summary>
        /// 构造 MainForm 对应的触发器控制器
        /// </summary>
        /// <param name="form"></param>
        public MainAction(MainForm form)
            : base(form)
        {
        }

        /// <summary>
        /// Don't remove or change this constructor.
        /// </summary>
        public MainAction() { }

        /// <summary>
        /// The form layout comes from the `Main.gaml` resource, not from compiled markup.
        /// </summary>
        protected override MainForm CreateForm()
        {
            return GamlReader.LoadForm<MainForm>("Main.gaml");
        }

        internal void DoExit(object sender, EventArgs e)
        {
            // Navigates to the login page only when the user confirms.
            Carpa.Windows.Common.MessageBox.Confirm("确定要退出系统吗？", (result) =>
            {
                if (!result) return;
                PageManager.Navigate("Login/Login.xaml");
            });
        }
    }
}
