/*
 * A path configuration dialog driven by the ConfigurePathsViewModel set as its DataContext.
 * Closing runs through the view model both ways: the Closing handler asks the view model whether
 * the window may close, and the view model's Close event makes the window set DialogResult and
 * close. The window also binds the Help command to open a help address, and it attaches a
 * WindowStateSettingsHelper backed by a repository on a settings file in application data.
 */
using Ac.Mui;
using MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;
using MeldaBex.Revit.WPFStyles.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MeldaBex.Common.UI;
using MeldaBex.Repository.Repositories.Interfaces;
using MeldaBex.Utilities;
using Ac.Gui.Controls;

namespace MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.View
{
    /// <summary>
    /// Interaction logic for ConfigurePathsView.xaml
    /// </summary>
    public partial class ConfigurePathsView : Window
    {
        public string HelpURl = "http://www.vendor.example/help/";

        public ConfigurePathsView(ConfigurePathsViewModel viewModel, string helpUrl)
        {
            // DataContext and the view model's Close handler are set before InitializeComponent,
            // so the view model is already in place when the XAML is loaded.
            DataContext = viewModel;
            HelpURl = helpUrl;
            Closing += ViewClosing;
            Loaded += ConfigurePathsView_Loaded;
            viewModel.Close += CloseView;
            InitializeComponent();
            AssignHelpCommand();
            IRepository<WindowStateSettings> rep = WindowStateSettingsHelper.ConstructRepository(Utilities.AppDomainUtils.ApplicationData.GetFileName("ConfigurePathsWindowSettings.xml", false));
            new WindowStateSettingsHelper(this, rep);
        }

        /// <summary>
        /// ViewLoaded runs only once, because the handler removes itself after the first Loaded
        /// event.
        /// </summary>
        void ConfigurePathsView_Loaded(object sender, RoutedEventArgs e)
        {
            ((ConfigurePathsViewModel)DataContext).ViewLoaded();
            Loaded -= ConfigurePathsView_Loaded;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            ViewModelBaseWithUIValidation vm = (ViewModelBaseWithUIValidation)DataContext;
            // If CanClose(null) refuses, the close is cancelled. Otherwise the Close handler is
            // detached first, so vm.CloseView(true) can no longer reach this window's CloseView
            // handler.
            if (!vm.CanClose(null))
            {
                e.Cancel = true;
            }
            else
            {
                vm.Close -= CloseView;
                vm.CloseView(true);
            }
        }

        private void CloseView(bool dialogResult)
        {
            // The handler is removed before Close(), so a Close event raised again during the
            // closing that follows does not re-enter this method.
            DialogResult = dialogResult;
            ((ConfigurePathsViewModel)DataContext).Close -= CloseView;
            Close();
        }

        private void AssignHelpCommand()
        {
            // The Help binding is always executable, and it opens the address that
            // ConfigAppDomain.GetHelpUrl resolves from HelpURl.
            CommandBinding helpBinding = new CommandBinding(ApplicationCommands.Help);
            helpBinding.CanExecute += CanHelpExecute;
            helpBinding.Executed += HelpExecuted;
            CommandBindings.Add(helpBinding);
        }

        private void CanHelpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HttpLinkLauncher.OpenLink(Utilities.AppDomainUtils.ConfigAppDomain.GetHelpUrl(HelpURl));
        }
    }
}
