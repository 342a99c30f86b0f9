/*
 * Sets up the main form by finding its controls by name and wiring two menu items to the form's
 * MainAction handlers. It also keeps the MDI panel for later use.
 */
using System;

using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Controls;
using MinibusinessWeb.Common.Model;
using Carpa.Common;

namespace Minibusiness
{
    public class MainForm : Form
    {
        internal MDIPanel mdiPanel;

        protected override void InitializeAction()
        {
            MenuItem billListMenuItem =  GetControl<MenuItem>("__menuItem1");
            MenuItem goodsStockMenuItem = GetControl<MenuItem>("__menuItem2");

            this.mdiPanel = GetControl<MDIPanel>("mdiPanel");


            // The cast requires the form's Action to be a MainAction; any other action type throws
            // InvalidCastException here.
            MainAction action = (MainAction)Action;
            billListMenuItem.Click += action.DoShowBillList;

            goodsStockMenuItem.Click += action.DoShowGoodsStockList;
        }
    }
}
