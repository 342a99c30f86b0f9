/*
 * Changes a user's password. The constructor keeps the user hash object, and Initialize binds it
 * as the form's DataSource. On confirm, the MD5 string of the entered text goes into
 * data["password"] and the whole object is sent to the service's UpdatePS. The form closes through
 * DoOk only in the success callback. The static Show opens the form modally.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Carpa.Windows.Common;
using Carpa.Common;
using Carpa.Collections;
using Carpa.Windows.Controls;
using Carpa.Net;
using MinibusinessWeb.Misc;
using MinibusinessWeb.Misc.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Common.Model;
namespace Minibusiness.Misc
{
	[WebServiceProxyType(typeof(UserPasswordServiceProxy))]
	public partial class UserPassword : Form
	{
		/// <summary>
		/// Holds the MD5 string of the typed password, not the plain text.
		/// </summary>
		private string Password;
        
        /// <summary>
        /// 创建一个修改用户密码窗口。
        /// </summary>
        /// <param name="data">必须是用户对象。</param>
        public UserPassword(IHashObject data)
		{
			InitializeComponent();
            this.data = data;
		}

        IHashObject data;
        
        public override void Initialize()
        {
            base.Initialize();
            this.DataSource = data;
        }

        public new UserPasswordServiceProxy Service
        {
            get { return (UserPasswordServiceProxy)base.Service; }
        }

        internal static void Show(IHashObject data)
        {
            new UserPassword(data).ShowModal();
        }

        //确定
        void Sure_click(object sender, EventArgs e)
        {
           
            Password = StringUtils.MD5(this.password.Text);
            // The empty check runs before the data object is changed or the service is called.
            AppUtils.CheckError(string.IsNullOrEmpty(this.password.Text),"密码不能为空");
            data["password"] = Password;
            
            this.Service.UpdatePS(data,OnSucceed);
        }
        /// <summary>
        /// Closes the form with a positive result once UpdatePS reports success.
        /// </summary>
        void OnSucceed(){
            
            this.DoOk();
        }

	}
}
