/*
 * A condition dialog that fills its query mode dropdown during Initialize and closes with DoOk
 * when confirmed.
 */
using Carpa.Collections;
using Carpa.Windows.Common;
using System;

namespace Minibusiness.Misc
{
    public partial class BaseSimpleCondition : Carpa.Windows.Controls.Form
    {
        public BaseSimpleCondition()
        {
            this.InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
            this.SetQueryModeList();
        }

        private void SetQueryModeList()
        {
            var list = new HashObjectList();
            string[] texts = { "快速查询", "按编号查询", "按全名查询", "按拼音码查询" };
            // Values pair by index with texts; the null value on the first item means quick query
            // names no field.
            string[] values = { null, "usercode", "fullname", "pycode" };
            for (int i = 0; i < texts.Length; i++)
            {
                var item = new HashObject();
                item["Text"] = texts[i];
                item["Value"] = values[i];
                list.Add(item);
            }

            this.drpQueryMode.DataSource = list;
            // Quick query is preselected, so the default mode value is null.
            this.drpQueryMode.SelectedIndex = 0;
        }

        private void Sure_Click(object sender, EventArgs e)
        {
            base.DoOk();
        }


    }
}
