/*
 * Runs the OAuth sign-in for a caller-supplied oAuthTwitter object inside an embedded browser. The
 * constructor sets consumer credentials and loads the authorization link. After each page load,
 * the document is inspected through the mshtml interfaces. A denial marker closes the window; a
 * PIN element triggers an access-token request with that PIN before closing.
 */
using System;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Twitterizer;
using System.Diagnostics;
using oAuth;
using mshtml;

namespace Twicko
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        oAuthTwitter oAuth;

        public LoginWindow(oAuthTwitter oAuth)
        {
            InitializeComponent();
            this.oAuth = oAuth;
            this.oAuth.ConsumerKey = "YOUR_CONSUMER_KEY";
            this.oAuth.ConsumerSecret = "YOUR_CONSUMER_SECRET";

            webBrowser.Source = new Uri(oAuth.AuthorizationLinkGet());
        }

        private void btnSolicitarAutenticacao_Click(object sender, RoutedEventArgs e)
        {
            // Opens the link through the system's default handler instead of the embedded browser,
            // calling AuthorizationLinkGet a second time.
            Process.Start(oAuth.AuthorizationLinkGet());
        }

        private void btnAutorizar_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs after every page load; a page with neither marker leaves authzOutcome null, so the
        /// window stays open for the next navigation.
        /// </summary>
        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            try
            {
                string authzOutcome = null;

                string oauth_pin = null;

                // A "?denied=" inside twitainer's markup means refusal; the null check first
                // avoids reading innerHTML from a missing element.
                if (((IHTMLDocument3)webBrowser.Document).getElementById("twitainer") != null
                    && ((IHTMLDocument3)webBrowser.Document).getElementById("twitainer").innerHTML.Contains("?denied="))
                {
                    // o usuario nao autorizou
                    authzOutcome = "denied";
                }
                else if (((IHTMLDocument3)webBrowser.Document).getElementById("oauth_pin") != null)
                {
                    // o usuario autorizou
                    authzOutcome = "authorized";
                    oauth_pin = ((IHTMLDocument3)webBrowser.Document).getElementById("oauth_pin").innerText.Trim();
                }

                if (!String.IsNullOrEmpty(authzOutcome))
                {
                    if (authzOutcome.Equals("authorized") || authzOutcome.Equals("denied"))
                    {
                        // Both outcomes close the window, but only the authorized branch sets a
                        // PIN, so only it reaches AccessTokenGet.
                        if (oauth_pin != null)
                        {
                            oAuth.AccessTokenGet(oAuth.Token, oauth_pin);
                        }

                        this.Close();
                    } 
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a Document that isn't an IHTMLDocument3 or a failed token
                // exchange, ends here and closes the window.
                MessageBox.Show("Ocorreu um erro ao executar esta operação, tente novamente.", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                Console.WriteLine(ex.Message);
                this.Close();
            }
        }
    }
}
