/*
 * Edits a class node in a modal dialog. Add and Edit build the dialog over the passed data, store
 * the caller's callback in operated, and set Confirmed to AddNode or UpdateNode before showing it.
 * On Sure_Click the form is saved into an IClass, Kind, ParentID and Level are copied from the
 * original data, and Confirmed sends it to the service. The service callback reports to operated
 * and closes the dialog with DoOk.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Carpa.Windows.Controls;
using Carpa.Collections;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.BaseInfo.Proxy;

namespace Minibusiness.BaseInfo
{
    [Carpa.Net.WebServiceProxyType(typeof(CTypeEditServiceProxy))]
    public partial class CTypeEdit
    {
        /// <summary>
        /// Both the form's data source and the source of Kind, ParentID and Level on confirm.
        /// </summary>
        private IHashObject data;
        private OperatedEvent<IClass> operated;

        public override void Initialize()
        {
            base.Initialize();
        }

        public CTypeEditServiceProxy Service
        {
            get { return (CTypeEditServiceProxy)base.Service; }
        }


        //要传入dataClass 是个节点
    public CTypeEdit(IHashObject data)
        {            
            this.InitializeComponent();
            this.data = data;
            this.DataSource = data;            
        }

        #region 增

        /// <summary>
        /// Sure_Click calls this without a null check, so the dialog only works when opened through
        /// Add or Edit.
        /// </summary>
        private ConfirmedEvent<IClass> Confirmed { get;  set; }

        private void Sure_Click(Object sender, EventArgs e)
        {
            IClass dataClass = this.SaveData<IClass>();            
            // These three fields come from the node that was passed in, not from the form.
            dataClass.Kind = data.GetValue<ClassKind>(ClassModel.Kind);
            dataClass.ParentID = data.GetValue<ulong>(ClassModel.ParentID);
            dataClass.Level = data.GetValue<uint>(ClassModel.Level);
            Confirmed(dataClass);
        }
        //dataClass里包括名称、代码、父ID
        private void AddNode(IClass dataClass)
        {
            // AddNode hands operated the object the server returns. UpdateNode's callback gets no
            // result, so it passes the locally saved object instead.
            Service.AddNode(dataClass, data =>
                                           {
                                               operated(data);
                                               DoOk();
                                           });
        }

        private void UpdateNode(IClass dataClass)
        {
            Service.UpdateNode(dataClass, () =>
                                              {
                                                  operated(dataClass);
                                                  DoOk();
                                              });
        }

        internal static void Add(IHashObject data, OperatedEvent<IClass> added)
        {
            // With no callback, nothing is shown.
            if (added == null)
                return;
            // The ID is dropped before the dialog binds to the data.
            data.Remove(ClassModel.ID);
            CTypeEdit edit = new CTypeEdit(data);
            edit.operated += added;
            edit.Confirmed += edit.AddNode;
            edit.ShowModal();
        }

        internal static void Edit(IHashObject data, OperatedEvent<IClass> edited)
        {
            if (edited == null)
                return;
            CTypeEdit edit = new CTypeEdit(data);
            edit.operated += edited;
            edit.Confirmed += edit.UpdateNode;
            edit.ShowModal();
        }

        #endregion
    }
}
