using System;

namespace Minibusiness
{
    /// <summary>
    /// The host's part of the start: create the application and run it; App.DoStartup opens
    /// Main.gaml.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
