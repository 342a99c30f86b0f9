/*
 * Sets client-wide defaults and registers the selectors once in the static constructor, then opens
 * the main page when the application starts.
 */
using Carpa.Windows;
using Carpa.Windows.Controls;
using Carpa.Windows.Common;

namespace Minibusiness{
	public class App: Carpa.Windows.Application {
		
		static App(){
			ClientSettings.DefaultFontSize = 10;
			ClientSettings.EnableSilverlightContextMenu = true;
			ClientSettings.DefaultSkinName = "LightBlue";
			Plugin.DoRegister();
		}
		
		public App()
        {
        }
		
		override protected void DoStartup(){
			PageManager.Navigate("Main.gaml");
		}
	}
}
