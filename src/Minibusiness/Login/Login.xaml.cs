/*
 * Checks a user name and password against the login service and navigates to the main page on
 * success. The click handler hashes the typed password with MD5 and checks both fields for
 * emptiness. It then calls CheckLogin asynchronously, and a false result reports the error
 * message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Carpa;
using Carpa.Net;
using Carpa.Collections;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Carpa.Windows.Framework;
using MinibusinessWeb.Login;
using Proxy = MinibusinessWeb.Login.Proxy;


namespace Minibusiness.Login
{
	
    [Carpa.Net.WebServiceProxyType(typeof(Proxy.LoginServiceProxy))]
    public partial class Login : Carpa.Windows.Controls.Form
	{
        public Login()
        {
            this.InitializeComponent();

        }
		


		private string userName;
		private string Password;
        public new Proxy.LoginServiceProxy Service
        {
            get { return (Proxy.LoginServiceProxy)base.Service; }
        }

		private void Login_click(object sender, EventArgs e){
			this.userName = this.username.Text;
			// Only the MD5 hash of the password is passed to the service.
			this.Password = Carpa.Common.StringUtils.MD5( this.password.Text);

			AppUtils.CheckError(this.userName == null || this.userName == "","用户名不能为空");
			AppUtils.CheckError(this.password.Text == null ||this.password.Text == "","密码不能为空");
			this.Service.CheckLogin(this.userName,this.Password, (bool result) =>
			{
				if(result){
					PageManager.Navigate("Main.gaml");
				}else AppUtils.CheckError(!result,"密码不正确或者该用户名不存在，请重新输入");
			});
		}

	}
}
