/*
 * Bill form whose code-behind only runs the designer initialization in its constructor and the
 * base Initialize, adding no behaviour of its own beyond the framework Form.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Common;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;
namespace Minibusiness.Bill
{
    public partial class PayBill : Form
    {
        public PayBill()
        {
            // 必须首先调用InitializeComponent方法，为所有组件初始化
            InitializeComponent();
        }
        
        public override void Initialize()
        {
            base.Initialize();
        }
    }
}
