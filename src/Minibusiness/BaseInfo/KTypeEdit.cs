/*
 * A modal form adds or edits one IKType record through the static Add and Edit entry points. Each
 * entry point builds the form on the given data and routes Confirmed to AddKtype or UpdateKtype.
 * On confirm, Sure_Click gathers the form data, sets the class name aside in className and removes
 * it before the service call. The service callback puts the class name back on the record, hands
 * the record to the caller's operated callback and closes the form with DoOk.
 */
using System;
using System.Windows;

using Carpa.Windows;
using Carpa.Windows.Controls;
using Carpa.Net;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace Minibusiness.BaseInfo
{
        [WebServiceProxyType(typeof(KTypeEditServiceProxy))]
        public partial class KTypeEdit : Form
        {
                /// <summary>
                /// Bound as the form's DataSource in Initialize.
                /// </summary>
                private IHashObject data;
                /// <summary>
                /// Carries the class name from Sure_Click to the service callbacks, which add it
                /// back to the record.
                /// </summary>
                private string className;
                private OperatedEvent<IKType> operated;

                public override void Initialize()
                {
                        base.Initialize();
                        this.DataSource = data;
                }

                public KTypeEdit(IHashObject data)
                {
                        InitializeComponent();
                        this.data = data;
                }

                /// <summary>
                /// Set only by Add or Edit, and Sure_Click calls it, so the form has to be opened
                /// through one of them.
                /// </summary>
                ConfirmedEvent<IKType> Confirmed;

                public new KTypeEditServiceProxy Service
                {
                        get { return (KTypeEditServiceProxy)base.Service; }
                }

                private void Sure_Click(object sender, EventArgs e)
                {
                        // SaveData gathers the form's field values into a record.
                        IHashObject data = SaveData<IKType>();
                        className = data.GetValue<string>( "classname"); //保存到全局变量中以供回调事件使用(回调事件中无classname属性)
                        data.Remove( 
                                KTypeModel.ClassName);
                        Confirmed((IKType)data);
                }

                private void Cancel_Click(object sender, EventArgs e)
                {
                        this.Close();
                }

                /// <summary>
                /// The service returns the stored record, and the callback passes that record on
                /// instead of the sent data.
                /// </summary>
                private void AddKtype(IKType data)
                {
                        Service.AddKType( data, (result) =>
                        {
                                IHashObject obj = result;
                                obj[KTypeModel.ClassName] = className;
                                operated( (IKType)obj );
                                DoOk();
                        } );
                        
                }

                /// <summary>
                /// UpdateKType returns nothing, so the sent record itself goes back to the caller.
                /// </summary>
                private void UpdateKtype(IKType data)
                {
                        Service.UpdateKType( data, () =>
                        {
                                //向对象中添加classname字段
                                data[KTypeModel.ClassName] = className;
                                operated( data );
                                DoOk();
                        } );
                }
                /// <summary>
                /// Drops the ID so the record is added as new; with no operated callback no form is
                /// shown.
                /// </summary>
                internal static void Add( IHashObject data, OperatedEvent<IKType> operated)
                {
                        if( operated == null )
                        {
                                return;
                        }
                        data.Remove(KTypeModel.ID);
                        KTypeEdit kType = new KTypeEdit( data );
                        kType.operated = operated;
                        kType.Confirmed += kType.AddKtype;
                        kType.ShowModal();
                }

                /// <summary>
                /// Keeps the ID so the existing record is updated.
                /// </summary>
                internal static void Edit(IHashObject data, OperatedEvent<IKType> operated)
                {
                        if (operated == null) return;
                        KTypeEdit kType = new KTypeEdit( data );
                        kType.operated = operated;
                        kType.Confirmed += kType.UpdateKtype;
                        kType.ShowModal();
                }

                /// <summary>
                /// Refills textPy from the full name each time that field loses focus, replacing
                /// anything typed there.
                /// </summary>
                private void textFullName_LostFocus(object sender, EventArgs e)
                {
                        textPy.Text = StringUtils.GetPinyinCode( textFullName.Text );
                }
        }
}
