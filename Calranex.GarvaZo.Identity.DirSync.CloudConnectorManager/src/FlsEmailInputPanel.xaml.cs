/*
 * WPF panel that collects an email address. The Next button trims the text and checks it; on
 * success it stores the value and raises EmailSettedCallback, otherwise it shows an error text
 * that any edit or mouse press in the box hides again. Three link handlers open fixed web pages
 * with the system's default handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class FlsEmailInputPanel : UserControl
    {
        /// <summary>
        /// Raised with null event args only after Email holds a verified value, so subscribers can
        /// read Email from the sender.
        /// </summary>
        public event System.EventHandler EmailSettedCallback;

        /// <summary>
        /// Stays null until the first successful Next click; a later failed click keeps the earlier
        /// value.
        /// </summary>
        private string _email;

        public string Email
        {
            get { return _email; }
        }

        public FlsEmailInputPanel()
        {
            InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {            
            txtEmail.Focus();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            string email = txtEmail.Text.Trim();
            if (VerifyEmail(email))
            {
                _email = email;
                if (null != EmailSettedCallback)
                {
                    EmailSettedCallback(this, null);
                }
                return;
            }
            txtError.Visibility = Visibility.Visible;
        }

        private bool VerifyEmail(string strEmail)
        {
            // Empty input fails here without calling Util.VerifyEmail.
            if (string.IsNullOrEmpty(strEmail))
            {
                return false;
            }

            return Util.VerifyEmail(strEmail);
        }

        private void hplMore_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.meetings.example/products/teams/index.html");
        }

        private void hplTerms_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/legal/cloud-terms.html");
        }

        private void hplPricacy_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/legal/privacy.html");
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the error text keeps its layout space and the form does
        /// not shift.
        /// </summary>
        private void txtEmail_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            txtError.Visibility = System.Windows.Visibility.Hidden;
        }

        private void txtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtError.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
