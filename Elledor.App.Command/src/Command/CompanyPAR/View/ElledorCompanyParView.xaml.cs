using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Elledor.App.Command.CompanyPAR.View
{
    /// <summary>
    /// Interaction logic for ElledorCompanyParView.xaml
    /// </summary>
    public partial class ElledorCompanyParView : UserControl
    {
        public ElledorCompanyParView()
        {

            // Must come before InitializeComponent so that the XAML can resolve theme resources.
            EnsureApplicationResources();

            InitializeComponent();
        }



        /// <summary>
        /// Provides a means for the UI to change context when loaded 
        /// from another module or when the UI is being recycled
        /// </summary>
        public void Dispose()
        {

            if (DataContext != null)
            {
                var viewModel = DataContext as ViewModel.ElledorCompanyParViewModel;

                if (viewModel != null)
                {
                    // Only a ElledorCompanyParViewModel context is disposed; any other DataContext
                    // is left alone.
                    viewModel.Dispose();
                    viewModel = null;
                }
            }

        }

        /// <summary>
        /// Makes the themes available when the control is hosted without a WPF Application, for
        /// example inside a Windows Forms host. When an Application already exists, its own
        /// resources are used and nothing is merged.
        /// </summary>
        public static void EnsureApplicationResources()
        {
            // AS PI Project will hold user controls, we need to make 
            // sure that the Application resources get loaded!!!

            // this make sure that the library project can use this code!!!
            if (Application.Current == null)
            {
                // create the Application object
                new Application();

                // we need to merge the Themes!!!
                Application.Current.Resources.MergedDictionaries.Add(
                    Application.LoadComponent(new Uri("Command;component/CompanyPAR/Themes/Command.xaml",
                        UriKind.Relative)) as ResourceDictionary);
            }
        }
    }
}
