/*
 * A goods query-condition dialog. On initialization it fills its query-mode drop-down with seven
 * options, quick search plus searches by code, full name, pinyin code, standard, model and area.
 * The confirm button closes it with OK.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Controls;

namespace Minibusiness.Misc
{
	/// <summary>
	/// 商品条件
	/// </summary>
	public partial class PTypeCondition : Form
    {
        #region ==========加载数据==========

        public override void Initialize()
        {
            base.Initialize();

            SetQueryModeList();
        }
        /// <summary>
        /// 设置查询方式下拉框
        /// </summary>
        private void SetQueryModeList()
        {
            // Text and value arrays are parallel, and the loop length comes from `placeholders`.
            // The first option's value is null and it is selected by default.
            IHashObjectList list = new HashObjectList();

            string[] placeholders = { "快速查询", "按编号查询", "按全名查询", "按拼音码查询", "按规格查询", "按型号查询", "按产地查询" };
            string[] values = { null, "usercode", "fullname", "pycode", "standard", "model", "area" };
            for (int index = 0; index < placeholders.Length; index++)
            {
                IHashObject item = new HashObject();
                item["Text"] = placeholders[index];
                item["Value"] = values[index];
                list.Add(item);
            }

            drpQueryMode.DataSource = list;
            drpQueryMode.SelectedIndex = 0;
        }
        #endregion

        #region ====回车确认按照====
        /// <summary>
        /// Closes the dialog with OK so its caller can act on the chosen conditions.
        /// </summary>
        private void Sure_Click(object sender, EventArgs e)
        {
            this.DoOk();
        }
        #endregion


        public PTypeCondition()
        {
            InitializeComponent();
        }
    }

}
