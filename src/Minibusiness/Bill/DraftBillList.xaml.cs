/*
 * Dialog that lists draft bills of one kind, set through the constructor's billKind page
 * parameter. SaleBackBill opens it and, in its Ok handler, reads the chosen row's billid from this
 * grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using Carpa.Net;
using Carpa.Windows.Common;
using MinibusinessWeb.Common.Model;

namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(DraftBillListServiceProxy))]
    public partial class DraftBillList : Form
    {
        GridCalcRunner gridCalcRunner = new GridCalcRunner();

        public DraftBillList()
        {
            InitializeComponent();
   
        }


        public DraftBillList(BillKind billKind)
            : this()
        {
            PageParams["billKind"] = billKind; ;
    }


        
        public override void Initialize()
        {
            base.Initialize();
        }
        

        public new DraftBillListServiceProxy Service
        {
            get
            {

                return (DraftBillListServiceProxy)base.Service;

            }
        }



        /// <summary>
        /// Routes a double-click through DoOk, so a row can be picked without a separate confirm
        /// step.
        /// </summary>
        void grid_RowDoubleClick(object sender, EventArgs e)
        {
            DoOk();
        }






    }
}
