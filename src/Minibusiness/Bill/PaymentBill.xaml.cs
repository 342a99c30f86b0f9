/*
 * Handles entry, posting and draft handling for payment bills. Initialize sets up the grid, dates,
 * bill code and bound bill from ServerContext. RefreshUI enables or locks controls by the mode
 * read from billmode. Choosing a btype resets the source-bill selector and filters it by that
 * btype. Posting runs Service.Save on the form data and resets the form for a new bill when it
 * succeeds. Loading a draft may first save the current entries as a draft. DataBind then fills the
 * header, the source bill's code, a new bill code and the detail lines from service replies.
 */
using System;
using Carpa.Windows.Controls;
using MinibusinessWeb.Bill.Proxy;
using Carpa.Net;
using Carpa.Collections;
using Carpa.Windows.Common;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.BaseInfo.Proxy;
using Minibusiness.Common;



namespace Minibusiness.Bill
{
    [WebServiceProxyType(typeof(PaymentBillServiceProxy))]
    public partial class PaymentBill : Form
    {
        /// <summary>
        /// 获取单据模式
        /// 录入 编辑
        /// </summary>
        private BillMode BillMode
        {
            // Reads the billmode control's value each time, so the mode follows that control.
            get {
                return (BillMode)billmode.Value;
            }
        }

        public PaymentBill()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            //设置数据对象
            grid.SetEntityType<IBillDetailEx>();
            // Limits the source-bill selector to bills of kind 2.
            sourceBillCode.SelectorPageParams[BillModel.BillKind] = 2;
            //设置日期
            BillDate.Value = DateTime.Now;
            //收款日期默认为单据日期
            GatheringDate.Value = BillDate.Value;
            //获取单据单号，供显示
            BillCode.Text = ServerContext["usercode"].ToString();
            //绑定单据实体
            DataSource = ServerContext["bill"];
            //UI构建
            RefreshUI();
        }

        /// <summary>
        /// UI构建
        /// </summary>
        private void RefreshUI()
        {
            //单据为过账模式
            btnValidateSave.Text = "单据过账";
            //单据为修改模式
            if (BillMode == BillMode.Edit) btnValidateSave.Text = "修改单据";
            //单据修改模式为查看 不可修改
            string[] ids = new string[] 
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
            // Missing controls are skipped. The grid is made read-only instead of disabled. View
            // mode locks every listed control, and any other mode enables them.
            foreach (var id in ids)
            {
                var ctrl = this.FindControl<IControl>(id);
                if (ctrl == null) continue;
                if (ctrl is DataGrid)
                    (ctrl as DataGrid).IsReadOnly = (BillMode == BillMode.View);
                else
                    ctrl.IsEnabled = !(BillMode == BillMode.View); 
            }
        }

        #region 事件

        private void Btype_Change(object sender, EventArgs e)
        {
            // Clears the source bill, since its selector filter depends on the btype; the selector
            // is enabled only while a btype is set.
            sourceBillCode.Value = null;
            sourceBillCode.Text = "";
            if (btype.Value != null)
            {
                sourceBillCode.IsEnabled = true;
                //设置适用单据过滤参数
                sourceBillCode.SelectorPageParams[BillModel.BTypeID] = btype.Value;
            }
            else
            {
                sourceBillCode.IsEnabled = false;
            }
        }

        public PaymentBillServiceProxy Service
        {
            get{
                return base.Service as PaymentBillServiceProxy;
            }
        }


        private void DoSaveBill(object sender, EventArgs e)
        {
            // A bill with no detail lines is not posted.
            if (grid.SaveData().Count == 0) return;
            //过账操作
            var hotdog = new Hotdog<IHashObject>();
            // Hotdog is given Service.Save as its action, the current form data as its parameter
            // and PostingSuccess as its teardown, and is then started.
            hotdog.Action += Service.Save;
            //传入单据冷数据
            hotdog.Param = GetData();
            //过账成功，UI处理
            hotdog.Teardown += PostingSuccess;
            hotdog.Start();
        }

        /// <summary>
        /// Clearing DataSource empties the form for the next bill; the new bill code arrives later
        /// through the service callback.
        /// </summary>
        private void PostingSuccess()
        {
            //提示用户
            MessageBox.Show("过账成功");
            //置空单据实体，用于新建单据
            DataSource = null;
            //获取新单据号展示
            Service.GetNewUserCode(usercode => { BillCode.Text = usercode; });
            //设置日期
            BillDate.Value = DateTime.Now;
            // The gathering date follows the bill date, as in Initialize.
            GatheringDate.Value = BillDate.Value;
        }


        private void DoCreateBill(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 调起单据查询窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLoadDraft_Click(object sender, EventArgs e)
        {
            // Opens the draft list for payment bills; choosing a draft calls LoadingDraft.
            DraftBillList draftForm = new DraftBillList(BillKind.PaymentBill);
            draftForm.Ok += LoadingDraft;
            draftForm.ShowModal();
        }

        private void LoadingDraft(object sender, EventArgs e)
        {
            // The draft to load is the row selected in the draft list's grid.
            DraftBillList draftForm = sender as DraftBillList;
            // If lines were entered, the user picks between discarding them and saving them as a
            // draft first. In the save case, loading waits for SaveDraft's reply, so the entries
            // are stored before the form is overwritten.
            if (grid.SaveData().Count != 0)
            {
                //保存为草稿
                MessageBox.Confirm("是否将已填数据保存为草稿？", result =>
                {
                    if (!result)
                    {
                        //界面数据赋值
                        DataBind(draftForm.grid.SelectedRowData);
                    }
                    else
                    {
                        Service.SaveDraft(GetData(), () =>
                        {
                            //界面数据赋值
                            DataBind(draftForm.grid.SelectedRowData);
                        });
                    }
                });
            }
            else
            {
                //界面数据赋值
                DataBind(draftForm.grid.SelectedRowData);
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="data">单据头实体</param>
        private void DataBind(IHashObject data)
        {
            //赋值
            base.DataSource = data; 
            //设置适用单据过滤参数
            sourceBillCode.SelectorPageParams[BillModel.BTypeID] = btype.Value;
            // A sourceid of 0 means the draft has no source bill, and its code is not looked up.
            sourceBillCode.Value = data.GetValue<ulong>("sourceid");
            //如果适用单据不为空
            if ((ulong)sourceBillCode.Value != 0)
            {
                //获取适用单据单号,并显示
                Service.GetBillUserCode(data.GetValue<ulong>("sourceid"), name =>
                {
                    // The source bill's code is shown once the service replies.
                    sourceBillCode.Text = name;
                });
            }
            //获取新单据号展示
            Service.GetNewUserCode(usercode => { BillCode.Text = usercode; });

           //单据明细载入
            Service.GetDetailEx(data.GetValue<ulong>(BillModel.BillID), (list) =>
                {
                    //数据绑定
                    grid.DataSource = list;
                    // The source-bill selector is enabled after the details arrive, whatever btype
                    // holds.
                    sourceBillCode.IsEnabled = true;
                });
        }

        /// <summary>
        /// 保存为草稿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSaveDraft_Click(object sender, EventArgs e)
        {
            // The form is cleared only after the server confirms the draft was saved.
            Service.SaveDraft(GetData(), () =>
                {
                    MessageBox.Show("已存入草稿");
                    //置空单据
                    DataSource = null;
                });
        }

        private IHashObject GetData()
        {
            var formData = base.SaveData();
            // Stamps the same bill kind that BtnLoadDraft_Click passes to DraftBillList.
            formData[BillModel.BillKind] = BillKind.PaymentBill;
            return formData;
        }
        #endregion   
    }
}
