/*
 * Modal WPF dialog for entering a key: Save, Enter or Return store the text box contents in Value
 * and set DialogResult true, while Close, Escape or Cancel set it false, which closes the window
 * when it was shown with ShowDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elledor.Common.Startup
{
    public partial class frmKeyWPF : Window
    {
        private string _Value = string.Empty;
        private string _ValueForActivation = string.Empty;
        public frmKeyWPF()
        {
            InitializeComponent();
        }
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public string ValueForActivation
        {
            get { return _ValueForActivation; }
            set { _ValueForActivation = value; }
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Value = textBox1.Text;
            this.DialogResult = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Runs on each activation, so the text box is refilled whenever the window regains focus,
        /// replacing unsaved typing; an empty ValueForActivation gives a one-line box showing
        /// Value, otherwise a 200-high box with the activation text and instructions.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ValueForActivation))
            {
                textBox1.Height = 23;
                textBox1.Text = Value;
            }
            else
            {
                textBox1.Height = 200;
                textBox1.Text = ValueForActivation;
                label2.Visibility = Visibility.Visible;
                label2.Content = "To continue registration, go to" + '\r' + '\n' + "http://dev.licensing.example/LicenseServer" + '\r' + '\n' + "to complete License Activation.";
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Return are the same Key value in WPF.
            if (e.Key == Key.Enter || e.Key == Key.Execute || e.Key == Key.Return)
            {
                Value = textBox1.Text;
                this.DialogResult = true;
            }
            else if (e.Key == Key.Cancel || e.Key == Key.Escape)
            {
                this.DialogResult = false;
            }
        }
    }
}
