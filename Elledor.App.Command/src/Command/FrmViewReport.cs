/*
 * Shows a page of form links in an embedded browser. Clicking a link opens its target in a new
 * window if a .pdf file association exists; otherwise it shows a message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Elledor.App.Command
{
	public partial class FrmViewReport : Form
	{
		bool pdfViewer = false;

        public FrmViewReport()
        {
            InitializeComponent();
            RegistryKey regclas = Registry.ClassesRoot;
            // Only the presence of the .pdf key under HKEY_CLASSES_ROOT is checked, not which
            // program handles it.
            RegistryKey roKey = regclas.OpenSubKey(".pdf", false);
            if (roKey != null)
            {
                pdfViewer = true;
            }
        }

		public void ICSForms()
		{
			string html = System.IO.File.ReadAllText(Path.Combine(Application.StartupPath, "ICSForms/ICSForms.html"));

			String linkPath = "file:///"+Path.Combine(Application.StartupPath, "ICSForms/").Replace('\\', '/');

			webBrowser.DocumentText = String.Format(html, linkPath);

			webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
		}

		void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			foreach (HtmlElement element in webBrowser.Document.Links)
			{
				element.Click += new HtmlElementEventHandler(link_Click);
			}
		}

		private void link_Click(object sender, HtmlElementEventArgs e)
		{
            // Cancelling the default navigation keeps the list page in place; Navigate with true
            // opens the href in a new window.
            e.ReturnValue = false;
            if (pdfViewer)
            {
                HtmlElement element = (HtmlElement)sender;
                String url = element.GetAttribute("href");

                webBrowser.Navigate(url, true);
            }
            else
            {
                MessageBox.Show("Cannot Display Report.  PDF Viewer is not installed.");
            }
		}

	}
}
