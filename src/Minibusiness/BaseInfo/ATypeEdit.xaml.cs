/*
 * Edits one IAType record in a modal form. The static Add and Edit methods build the form, store
 * the caller's callback and attach the matching service call to Confirmed. The constructor keeps
 * the record and its current initotal. Initialize binds the record to the form and fills the kind
 * selector. On Sure, the form data becomes an IAType whose initotal is replaced by the change from
 * the stored value. Confirmed then runs the add or update call, and its result reaches the
 * callback before DoOk. Two small selector classes give a user-powers selector its page.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Common;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Minibusiness.Common;
using MinibusinessWeb.Common.Model;
using Carpa.Net;
using Carpa.Common;

namespace Minibusiness.BaseInfo
{
    [WebServiceProxyType(typeof(ATypeEditServiceProxy))]
    public partial class ATypeEdit : Form
    {
        /// <summary>
        /// Record shown in the form; DataBind binds nothing when it is null.
        /// </summary>
        private IHashObject data;
        private string kind;
        /// <summary>
        /// Receives the record returned by the service; Add and Edit set it and return without
        /// showing the form when the caller passes null.
        /// </summary>
        private OperatedEvent<IAType> operated;
        private ConfirmedEvent<IAType> confirmed;

        public ATypeEdit(IHashObject data)
        {
            InitializeComponent();
            this.data = data;
            //获取原期初值
            oldIniTotal = data.GetValue<decimal>("initotal");
        }

        public IEntity ResultData { get; private set; }

        public ATypeEditServiceProxy Service
        {
            get
            {
                return base.Service as ATypeEditServiceProxy;
            }
        }

        /// <summary>
        /// 创建种类对象
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private IHashObject NewKind(string name, int value)
        {
            // Builds a name/value pair for one entry of the kind selector.
            IHashObject kind = new HashObject();
            kind["name"] = name;
            kind["value"] = value;
            return kind;
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataBind()
        {
            if (data == null) return;
            //表单赋值
            base.DataSource = data;
            //种类赋值
            IHashObjectList kindList = new HashObjectList();
            // Five entries with values 0 to 4, in list order.
            kindList.Add(NewKind("资产", 0));
            kindList.Add(NewKind("负债", 1));
            kindList.Add(NewKind("费用", 2));
            kindList.Add(NewKind("收入", 3));
            kindList.Add(NewKind("支出", 4));
            kindSelector.DataSource = kindList;
        }

        private IHashObject GetFormData()
        {
            return base.SaveData();
        }

        private void AddAType(IAType data)
        {
            // The service replies asynchronously; operated gets the returned record first, and
            // DoOk runs only afterwards.
            Service.AddAType(data, (IAType result) =>
            {
                operated(result);
                DoOk();
            });
        }

        private void UpdateAType(IAType data)
        {
            Service.UpdateAType(data, (IAType result) => {
                operated(result);
                DoOk();
            });
        }


        /// <summary>
        /// Removing the id and clearing IsDeleted lets a copied row be saved as a new record. For
        /// example, a template with initotal 500 first sets oldIniTotal to 500; the reset to 0
        /// makes Sure send 500 rather than 0.
        /// </summary>
        internal static void Add(IHashObject data, OperatedEvent<IAType> operated)
        {
            if (operated == null) return;
            data.Remove(ATypeModel.ID);
            data[ATypeModel.IsDeleted] = false;
            var edit = new ATypeEdit(data);
            // A copy starts from no old opening balance, so the whole balance shown is sent.
            edit.oldIniTotal = 0;
            edit.operated = operated;
            edit.Confirmed += edit.AddAType;
            edit.ShowModal();
        }

        /// <summary>
        /// Keeps the id and the oldIniTotal read by the constructor, so Sure sends only the change
        /// in opening balance.
        /// </summary>
        internal static void Edit(IHashObject data, OperatedEvent<IAType> operated)
        {      
            if (operated == null) return;
            var edit = new ATypeEdit(data);
            edit.operated = operated;
            edit.Confirmed += edit.UpdateAType;
            edit.ShowModal();
        }

        private ConfirmedEvent<IAType> Confirmed
        {
            get { return this.confirmed; }
            set { this.confirmed = value; }
        }

        /// <summary>
        /// DataBind needs the base initialization to have run first.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            DataBind();
        }

        private void Sure_Click(object sender, EventArgs e)
        {
            var aType = this.SaveData<IAType>();

            // Sends the difference, not the total: stored 100 and entered 150 give 50.
            aType["initotal"] = aType.GetValue<decimal>("initotal") - oldIniTotal;

            Confirmed(aType);
        }

        /// <summary>
        /// Opening balance the record had when the form opened; 0 for Add.
        /// </summary>
        private decimal oldIniTotal = 0;
        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void textFullName_LostFocus(object sender, EventArgs e)
        {
            // Recomputes the pinyin code from the full name on every focus loss, overwriting
            // whatever textPy held.
            textPy.Text = StringUtils.GetPinyinCode(textFullName.Text);
        }
    }
}

namespace Minibusiness.Misc
{
    public class MiscSelectorBase : XWSelector
    {
        protected override void DoButtonClick()
        {
            base.DoButtonClick();
        }
    }

    public class UserPowersXWSelector : MiscSelectorBase
    {
        /// <summary>
        /// Moves focus onward after a pick and opens the user-powers selector page.
        /// </summary>
        public UserPowersXWSelector()
        {
            this.DefaultAutoFocusNext = true;
            this.DefaultSelectorPage = "Selectors/UserPowersSelector.xaml";
        }
    }
}
