/*
 * Lists bills in a paged grid and lets the user filter, open, copy and delete them. The type,
 * state and date filters each clone the pager's current query parameters, set only their own keys
 * and refresh. A filter set earlier therefore stays in force when another one changes. OpenBill
 * picks the bill page from the row's billkind and id. Copy and delete go through the service proxy
 * and update the grid in their callbacks.
 */
using System;
using Carpa.Net;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.Common.Model;

namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(BillListServiceProxy))]
    public partial class BillList : Form
    {
        public BillList()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            billType.DataSource = ServerContext["billTypes"];
            // One list of state entries, with values 1 to 3, feeds both the grid's state column
            // and the state filter.
            Carpa.Collections.IHashObjectList names = new Carpa.Collections.HashObjectList();
            names.Add(NewState("草稿",1));
            names.Add(NewState("已过帐", 2));
            names.Add(NewState("已结清", 3));
            (grid.Columns["state"] as Carpa.Windows.Controls.DropDownColumn).DataSource = names;
            //添加一个"全部"状态
            names.Insert(0,NewState("全部", 0));
            billState.DataSource = names;
        }

        public new BillListServiceProxy Service
        {
            get
            {
                return (BillListServiceProxy)base.Service;
            }
        }

        /// <summary>
        /// Builds one dropdown entry that holds the name and value keys the state lists use.
        /// </summary>
        Carpa.Collections.IHashObject NewState(string name, int value)
        {
            Carpa.Collections.IHashObject newState = new Carpa.Collections.HashObject();
            newState["name"] = name;
            newState["value"] = value;
            return newState;
        }



        void DoQuery(object sender, EventArgs e)
        {
            Minibusiness.Misc.DateCondition condition = new Minibusiness.Misc.DateCondition();
            condition.Ok += delegate(object sender1, System.ComponentModel.CancelEventArgs e1)
            {
                // Cloning keeps the type and state filters already in the pager's parameters; only
                // the two date keys are replaced.
                Carpa.Collections.IHashObject qp = grid.Pager.QueryParams.Clone();
                qp["startDate"] = condition.startDate.Value;
                qp["endDate"] = condition.endDate.Value;
                grid.Pager.Refresh(qp);

            };
            // The query runs only from the dialog's Ok handler, so closing it any other way leaves
            // the grid unchanged.
            condition.ShowModal();
        }

        /// <summary>
        /// 复制单据
        /// </summary>
        void DoCopy(object sender, EventArgs e)
        {


            var row = grid.SelectedRowData;
            if (row == null)
                return;
            UInt64 id = row.GetValue<UInt64>("id");

            // The grid reloads only in the callback, after the service has finished the copy.
            Service.CopyBill(id, delegate()
            {
                grid.Pager.Refresh();
            });





        }

        void DoEdit(object sender, EventArgs e)
        {
            OpenBill(BillMode.Edit);
        }
        
 
        void OpenBill(BillMode billMode)
        {
            // With no row selected, both the show path and the edit path return without doing
            // anything.
            if (grid.SelectedRowIndex < 0)
                return;
            var row = grid.SelectedRowData;
            // The row's billkind integer is cast to BillKind to choose which bill page opens, in
            // Show or Edit mode.
            AppUtils.ShowBillPage((BillKind)row.GetValue<int>("billkind"), row.GetValue<UInt64>("id"), billMode);
        }

        void DoBillTypeChanged(object sender, EventArgs e)
        {
            var qp = grid.Pager.QueryParams.Clone();
            qp["billType"] = billType.Value;
            grid.Pager.Refresh(qp);
        }

 
        
        void DoOpen(object sender, EventArgs e)
        {
            OpenBill(BillMode.Show);
        }

        void DoDelete(object sender, EventArgs e)
        {
            // This guard is passed before the id is read from the selected row.
            AppUtils.CheckError(grid.SelectedRowIndex < 0, "请选中需要删除的单据");
            Service.DoDeleteBill(grid.SelectedRowData.GetValue<UInt64>("id"), delegate()
            {
                // The row is removed locally instead of refreshing the pager, so the current page
                // and filters stay as they are.
                grid.DeleteSelectedRow();
                MessageBox.Show("删除成功！");
            });
        }

        void DoBillStateChanged(object sender, EventArgs e)
        {
            var qp = grid.Pager.QueryParams.Clone();
            qp["billState"] = billState.Value;
            grid.Pager.Refresh(qp);
        }

        void DoRowDblClick(object sender, EventArgs e)
        { 
            OpenBill(BillMode.Show);
        }
 

    }
}
