/*
 * Runs a receipt bill entry form that starts from a bill and a user code held in ServerContext.
 * The user picks a business unit and a source bill of that unit, fills detail rows in the grid,
 * and either posts the bill through the service or keeps it as a draft. Drafts picked in
 * DraftBillList are bound back through DataBind, which fetches the source bill's code, a new bill
 * code and the detail rows from the service. GetData stamps BillKind on the form data before any
 * save. The billmode control decides, through RefreshUI, whether the inputs can be edited.
 */
using System;
using Carpa.Collections;
using Carpa.Common;
using Carpa.Net;
using Carpa.Windows;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Minibusiness.BaseInfo;
using Minibusiness.Common;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.BaseInfo;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Selectors.Proxy;

namespace Minibusiness.Bill
{
    /// <summary>
    /// 收款单
    /// </summary>
    [WebServiceProxyType(typeof (GatheringBillServiceProxy))]
    public partial class GatheringBill : Form
    {
        public GatheringBill()
        {
            this.InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            // Limits the source bill selector to bills whose kind is 1.
            this.sourceBillCode.SelectorPageParams[BillModel.BillKind] = 1;
            this.BillDate.Value = DateTime.Now;
            this.GatheringDate.Value = this.BillDate.Value;
            this.BillCode.Text = ServerContext["usercode"].ToString();
            this.DataSource = ServerContext["bill"];

            this.grid.SetEntityType<IBillDetailEx>();
            this.RefreshUI();
        }

        private void RefreshUI()
        {
            // Posting is the default caption; only edit mode renames the button.
            this.btnValidateSave.Text = "单据过账";
            if (this.BillMode == BillMode.修改单据) this.btnValidateSave.Text = "修改单据";
            var editNames = new[]
                                {
                                    "BillDate",
                                    "BillCode",
                                    "GatheringDate",
                                    "btype",
                                    "sourceBillCode",
                                    "etype",
                                    "summary",
                                    "grid",
                                    "btnLoadDraft",
                                    "btnSaveDraft",
                                    "btnValidateSave"
                                };
            // In view mode every listed control is locked, with the grid made read-only instead of
            // disabled; other modes unlock all of them. Names not found on the form are skipped.
            foreach (var editName in editNames)
            {
                var control = this.FindControl<IControl>(editName);
                if (control == null) continue;

                if (control is DataGrid)
                {
                    (control as DataGrid).IsReadOnly = this.BillMode == BillMode.查看单据;
                }
                else
                {
                    control.IsEnabled = this.BillMode != BillMode.查看单据;
                }
            }
        }


        /// <summary>
        /// 业务类型变化事件
        /// </summary>
        private void Btype_Change(object sender, EventArgs e)
        {
            // Changing the business unit clears any chosen source bill. With no unit the selector
            // is disabled; otherwise it is filtered by the new unit's ID.
            this.sourceBillCode.Value = null;
            this.sourceBillCode.Text = "";
            if (this.btype.Value != null)
            {
                this.sourceBillCode.IsEnabled = true;
                this.sourceBillCode.SelectorPageParams[BillModel.BTypeID] = this.btype.Value;
            }
            else
            {
                this.sourceBillCode.IsEnabled = false;
            }
        }

        public new GatheringBillServiceProxy Service
        {
            get { return (GatheringBillServiceProxy) base.Service; }
        }


        /// <summary>
        /// 保存单据
        /// </summary>
        private void DoSaveBill(object sender, EventArgs e)
        {
            // An empty detail grid means nothing is saved and no message is shown.
            if (this.grid.SaveData().Count == 0) return;

            // Service.Save is the action, with the form data as Param, and PostingSuccess is
            // attached as Teardown to reset the form.
            var hotDog = new Hotdog<IHashObject>();
            hotDog.Action += this.Service.Save;
            hotDog.Param = this.GetData();
            hotDog.Teardown += this.PostingSuccess;
            hotDog.Start();
        }

        private void PostingSuccess()
        {
            MessageBox.Show("过账成功");
            // Clearing the data source empties the form. A fresh bill code is requested and filled
            // in when the service replies, and both dates go back to now.
            this.DataSource = null;
            this.Service.GetNewUserCode((string usercode) => { this.BillCode.Text = usercode; });
            this.BillDate.Value = DateTime.Now;
            this.GatheringDate.Value = this.BillDate.Value;
        }


        /// <summary>
        /// 生成单据
        /// </summary>
        private void DoCreateBill(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 读取草稿箱
        /// </summary>
        private void BtnLoadDraft_Click(object sender, EventArgs e)
        {
            var form = new DraftBillList(BillKind.收款单);
            form.Ok += this.LoadingDraft;
            form.ShowModal();
        }

        private void LoadingDraft(object sender, EventArgs e)
        {
            // The sender is the draft list form, whose selected row is the draft to load.
            var draftForm = (DraftBillList) sender;
            //若果合并单据有数据的话，将这些数据存储为草稿
            if (this.grid.SaveData().Count != 0)
            {
                // Yes saves the current entries as a draft first and binds the chosen draft only
                // in the save callback, so loading waits for the save to finish; No discards the
                // entries.
                MessageBox.Confirm("是否将已填数据保存为草稿？", result =>
                                                             {
                                                                 if (!result)
                                                                 {
                                                                     this.DataBind(draftForm.grid.SelectedRowData);
                                                                 }
                                                                 else
                                                                 {
                                                                     this.Service.SaveDraft(
                                                                         this.GetData(),
                                                                         () =>
                                                                         {
                                                                             this.DataBind(
                                                                                 draftForm.grid.SelectedRowData);
                                                                         });
                                                                 }
                                                             });
            }
            else
            {
                this.DataBind(draftForm.grid.SelectedRowData);
            }
        }

        private void DataBind(IHashObject data)
        {
            this.DataSource = data;

            // 根据业务类型 把来源单也绑定到单据上
            this.sourceBillCode.SelectorPageParams[BillModel.BTypeID] = this.btype.Value;
            this.sourceBillCode.Value = data.GetValue<ulong>("sourceid");
            // A source ID of 0 means the draft has no source bill, so no lookup is made; otherwise
            // its code is fetched and shown as the selector text.
            if (((ulong) this.sourceBillCode.Value) != 0)
            {
                this.Service.GetBillUserCode(
                    data.GetValue<ulong>("sourceid"),
                    name => { this.sourceBillCode.Text = name; });
            }

            // 绑定单据分录
            this.Service.GetNewUserCode((string usercode) => { this.BillCode.Text = usercode; });
            // Detail rows are fetched by the draft's bill ID; the source selector is enabled once
            // they arrive.
            this.Service.GetDetailEx(
                data.GetValue<ulong>(BillModel.BillID),
                list =>
                    {
                        this.grid.DataSource = list;
                        this.sourceBillCode.IsEnabled = true;
                    });
        }

        /// <summary>
        /// 保存成草稿
        /// </summary>
        private void BtnSaveDraft_Click(object sender, EventArgs e)
        {
            this.Service.SaveDraft(this.GetData(), () =>
                                                      {
                                                          MessageBox.Show("已存入草稿");
                                                          // The form is cleared only after the draft save
                                                          // succeeds.
                                                          this.DataSource = null;
                                                      });
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        private IHashObject GetData()
        {
            var data = base.SaveData();
            // Posting and both draft saves go through here, so each stored bill carries the
            // receipt kind.
            data[BillModel.BillKind] = BillKind.收款单;
            return data;
        }

        private BillMode BillMode
        {
            // The mode comes from the bound billmode control and is read again on each access.
            get { return (BillMode) this.billmode.Value; }
        }
    }
}
