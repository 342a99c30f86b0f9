/*
 * A form for choosing a date range. Initialize fills both date pickers from the server context.
 * DoSure refuses a start after the end, then saves the form data through the service and closes
 * with DoOk once the save succeeds.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Carpa.Net;
using Carpa.Windows;
using Carpa.Windows.Controls;
using MinibusinessWeb.Misc.Proxy;

namespace Minibusiness.Misc
{
        [WebServiceProxyType(typeof(DateConditionServiceProxy))]
        public partial class DateCondition : Form
        {
                public DateCondition()
                {
                        InitializeComponent();
                }


                public override void Initialize()
                {
                        base.Initialize();
                        startDate.Value = ServerContext["startDate"];
                        endDate.Value = ServerContext["endDate"];
                }

                private void DoSure(object sender, EventArgs e)
                {
                        // Only the date parts are compared, so a range within one day is accepted
                        // whatever the times.
                        if (startDate.Date > endDate.Date)
                        {
                                throw new Exception("开始日期比结鼓束日期大！");
                        }
                        ((DateConditionServiceProxy)Service).SaveDate( SaveData(), () =>
                        {
                                DoOk();
                        } );
                        
                }
        }
}
