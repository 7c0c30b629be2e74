/*
 * Starts the WPF app on an STA thread, opening a login window that holds a new Twitter OAuth
 * client.
 */
using System;
using System.Windows;
using oAuth;

namespace Twicko
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new LoginWindow(new oAuthTwitter()));
        }
    }
}
