/*
 * A modal form that lists user privileges. Initialize fills its grid from the "list" entry of the
 * server context, and the static Show builds the form with the given data and opens it modally.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Collections;
using Carpa.Windows;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using MinibusinessWeb.Misc.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using System.Collections;
using Carpa.Net;

namespace Minibusiness.Misc
{
    [WebServiceProxyType(typeof(UserPrivilegeServiceProxy))]
    public partial class UserPrivilege : Form
    {
        //这是通过menu列表传入的ID
        private IHashObject data;

        public UserPrivilege()
        {
            InitializeComponent();
        }

        public UserPrivilege(IHashObject data)
        {
            InitializeComponent();
            this.data = data;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The "as" cast gives null instead of throwing when the entry is missing or is not an
            // IList.
            grid.DataSource = ServerContext["list"] as IList;
        }

        public UserPrivilegeServiceProxy Service
        {
            get { return (UserPrivilegeServiceProxy)base.Service; }
        }


        internal static void Show(IHashObject data)
        {
            new UserPrivilege(data).ShowModal();
        }
    }
}
