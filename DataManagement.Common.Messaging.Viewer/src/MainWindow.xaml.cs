/*
 * Hosts one tab per MessagesDataModel and keeps the tabs in step with the MessagesDataModelMgr
 * singleton. The constructor subscribes to the manager's added and deleted events: each added
 * model becomes a TabItem wrapping a MessagesViewControl, and each deleted model's tab is removed
 * and its control disposed. Once loaded, the window reports any subscription failure and closes,
 * or else asks the manager to load predefined and auto tab configurations and fills the status
 * bar. Import reads a .msgs file through the manager and queues every read message back into it,
 * closing is refused while file operations run, and closing finally uninitializes the manager. The
 * value converters at the end read the TabItem's Tag to choose tab icons and the visibility of the
 * machine label.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DataManagement.Common.Messaging;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Data;
using System.Security.Principal;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Input;
using DataManagement.Common.Messaging.Viewer.Currency;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using DataManagement.Common.Messaging.Viewer.Utils;
using System.Diagnostics;
using DataManagement.Common.Messaging.Viewer.Controls;
using System.ComponentModel;

namespace DataManagement.Common.Messaging.Viewer
{
    public partial class MainWindow : Window
    {
        List<MessageBase> m_messages = new List<MessageBase>();

        MessageReceptionService m_messagingService = null;
        /// <summary>
        /// Holds an exception thrown while subscribing to the manager's events; the constructor
        /// shows no UI, so MainWindow_Loaded reports it and closes the window.
        /// </summary>
        Exception m_initMessagingServiceEx = null;

        public MainWindow()
        {
            // When the application is already shutting down, the constructor returns before
            // InitializeComponent, so no named controls exist and no manager events are
            // subscribed.
            if (((App)Application.Current).IsShutdown)
            {
                return;
            }
            InitializeComponent();

            try
            {
                // A failure here, including one from Instance(), is caught and kept for
                // MainWindow_Loaded instead of being thrown from the constructor.
                MessagesDataModelMgr.Instance().MessagesDataModelAdded += new MessagesDataModelMgr.MessagesDataModelAddedEventHandler(MainWindow_MessagesDataModelAdded);
                MessagesDataModelMgr.Instance().MessagesDataModelDeleted += new MessagesDataModelMgr.MessagesDataModelDeletedEventHandler(MainWindow_MessagesDataModelDeleted);
            }
            catch (Exception ex)
            {
                m_initMessagingServiceEx = ex;
            }
            this.Loaded += MainWindow_Loaded;

            TopMostCheck.IsChecked = false;

            try
            {
                // Exactly one of IsAdmin and IsNonAdmin stays visible, chosen by whether the
                // current Windows identity is in the Administrators role; if the role check
                // throws, the catch below hides both.
                var hasAdministrativeRight = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
                var executingAssemblu = Assembly.GetExecutingAssembly();
                if (hasAdministrativeRight == true)
                {
                    IsNonAdmin.Visibility = Visibility.Collapsed;
                }
                else
                {
                    IsAdmin.Visibility = Visibility.Collapsed;
                }
            }
            catch
            {
                IsAdmin.Visibility = Visibility.Collapsed;
                IsNonAdmin.Visibility = Visibility.Collapsed;
            }

        }


        /// <summary>
        /// Delegate with the handler's own signature, so the handler can re-invoke itself through
        /// Dispatcher.Invoke.
        /// </summary>
        delegate void MainWindow_MessagesDataModelAddedDelegate(MessagesDataModel dataModel);
        internal void MainWindow_MessagesDataModelAdded(MessagesDataModel dataModel)
        {
            // The event may be raised off the UI thread; the call is then re-sent synchronously to
            // the application dispatcher with the same model and this call returns, so the
            // tab-building code below runs only on the dispatcher thread.
            if (false == ((App)Application.Current).AppDispatcher.CheckAccess())
            {
                object[] args = new object[] { dataModel };
                ((App)Application.Current).AppDispatcher.Invoke(new MainWindow_MessagesDataModelAddedDelegate(MainWindow_MessagesDataModelAdded), args);
                return;
            }

            MessagesViewControl messView = new MessagesViewControl(dataModel);

            messView.SetMaxMessages(((App)Application.Current).MaximumMessagesToView);
            TabItem tbItem = new TabItem();
            tbItem.Content = messView;
            // The tab's Tag keeps the data model; the delete icon handler, the tooltip builder and
            // the converters read it back from Tag.
            tbItem.Tag = dataModel;


            int itemIndex = TabControl.Items.Add(tbItem);


            // When nothing is selected, as for the first tab added, index 0 is selected; later
            // tabs take the selection only when their model was loaded from a file (non-empty
            // FromFileName), so a new process tab does not pull the user away from the current
            // tab.
            if (TabControl.SelectedIndex < 0)
            {
                TabControl.SelectedIndex = 0;
            }
            else
            {
                if (dataModel.Context.ProcessInfo != null && false == String.IsNullOrEmpty(dataModel.Context.ProcessInfo.ViewContext.FromFileName))
                {
                    TabControl.SelectedIndex = itemIndex;
                }
            }
        }

        /// <summary>
        /// Asks every tab's view, except the caller's own control, to navigate to the message; the
        /// first view that succeeds has its tab selected and the search stops. Returns false for a
        /// null message or when no other view finds it.
        /// </summary>
        public bool NavigateToMessage(Message message, MessagesViewControl parentMessViewCtrl)
        {
            if (null == message)
            {
                return (false);
            }

            bool messageNavigated = false;

            foreach (TabItem tabItem in TabControl.Items)
            {
                var messViewModel = tabItem.Content as MessagesViewControl;
                if ((null != messViewModel) && (messViewModel != parentMessViewCtrl))
                {
                    if (messViewModel.NavigateToMessage(message))
                    {
                        TabControl.SelectedItem = tabItem;
                        messageNavigated = true;
                        break;
                    }
                }
            }
            return (messageNavigated);
        }

        private void MainWindow_MessagesDataModelDeleted(MessagesDataModel dataModel)
        {
            TabItem closeTabItem = null;
            // Declared outside the loop so that, after the break, it still refers to the matching
            // control, which is disposed below.
            MessagesViewControl messVm = null;
            //close tab page
            foreach (TabItem tabItem in TabControl.Items)
            {
                messVm = tabItem.Content as MessagesViewControl;
                if (null == messVm)
                {
                    continue;
                }

                // Matches on the control's DataContext rather than on the tab's Tag.
                MessagesDataModel parentDataModel = messVm.DataContext as MessagesDataModel;
                if (parentDataModel.Equals(dataModel))
                {
                    closeTabItem = tabItem;
                    break;
                }
            }


            if (null != closeTabItem)
            {
                // The tab is removed and its Tag and Content cleared before the control is
                // disposed, so the tab no longer references either the model or the control.
                TabControl.Items.Remove(closeTabItem);
                closeTabItem.Tag = null;
                closeTabItem.Content = null;

                messVm.Dispose();


                // Once the last tab is gone, the static CloseAllChildWindows closes any child
                // windows opened from message views.
                if (TabControl.Items.Count < 1)
                {
                    MessagesViewControl.CloseAllChildWindows();
                }

                // The collect, wait, collect sequence also reclaims objects that only became
                // unreachable after their finalizers ran.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }
        /// <summary>
        /// A deferred subscription error is shown in full and the window closes before any tabs are
        /// loaded.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (null != m_initMessagingServiceEx)
            {
                MessageBox.Show(m_initMessagingServiceEx.ToString());
                this.Close();
                return;
            }
            // Predefined tabs are loaded before the auto-tab configurations.
            MessagesDataModelMgr.Instance().LoadPredefinedTabs();
            MessagesDataModelMgr.Instance().LoadAutoTabCfgs();

            // The first status line shows the flag, for example "LocalOnly=True"; the second shows
            // the local service URI, plus the remote URI on a new line when LocalOnly is false.
            String text = ("LocalOnly=" + ((App)Application.Current).LocalOnly.ToString());
            StatusBarText.Text = text;

            text = MessagesDataModelMgr.Instance().MessageReceptionServiceUri_Local;
            if (!((App)Application.Current).LocalOnly)
            {
                text += Environment.NewLine + MessagesDataModelMgr.Instance().MessageReceptionServiceUri_Remote;
            }

            StatusBarText2.Text = text;

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // IsInitialized is checked first, so Instance() is asked about file operations only
            // once the manager is initialized; while files are being saved or loaded the close is
            // cancelled and the user is told why.
            if (MessagesDataModelMgr.IsInitialized() && MessagesDataModelMgr.Instance().FileOperationsExecuting())
            {
                e.Cancel = true;
                System.Windows.MessageBox.Show("There is a msgs file being saved or loaded.");
            }
        }
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
        }

        private void MarkBreak_Click(object sender, RoutedEventArgs e)
        {
        }

        private void addText(String mess)
        {
        }

        private void Import_Click(object sender, RoutedEventArgs e)
        {
            // Only one .msgs file load may run at a time.
            if (MessagesDataModelMgr.Instance().IsLoadingMsgsFile)
            {
                MessageBox.Show("Cannot load file. A msgs file is currently being loaded.");
                return;
            }

            Button bt = sender as Button;

            var fd = new System.Windows.Forms.OpenFileDialog();

            // The WinForms dialog needs an IWin32Window owner; OldWindow wraps the handle of the
            // window hosting the clicked button, so the dialog is owned by this window.
            System.Windows.Forms.IWin32Window win = new OldWindow((PresentationSource.FromVisual(bt) as HwndSource).Handle);

            fd.Title = "Select Messages file";
            fd.AddExtension = true;
            fd.Filter = "Messages files (msgs)|*.msgs";
            if (fd.ShowDialog(win) == System.Windows.Forms.DialogResult.OK)
            {
                MessagesDataModel loadedDataModel = null;
                // Looks for a tab already showing the chosen file, comparing file names without
                // regard to case.
                foreach (System.Windows.Controls.TabItem tbItem in TabControl.Items)
                {

                    MessagesViewControl messVm = tbItem.Content as MessagesViewControl;
                    if (null == messVm)
                    {
                        continue;
                    }

                    MessagesDataModel dataModel = messVm.DataContext as MessagesDataModel;
                    if (null != dataModel.Context.ProcessInfo && false == String.IsNullOrEmpty(dataModel.Context.ProcessInfo.ViewContext.FromFileName) && dataModel.Context.ProcessInfo.ViewContext.FromFileName.Equals(fd.FileName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        loadedDataModel = dataModel;
                        break;
                    }
                }

                // An already open file is not reloaded while it is being saved; otherwise the user
                // may remove the existing model and reload it, or cancel the import.
                if (null != loadedDataModel)
                {
                    if (loadedDataModel.IsSavingMsgsFile)
                    {
                        System.Windows.MessageBox.Show("Cannot load file. The selected msgs file is currently being saved.");
                        return;
                    }
                    if (System.Windows.MessageBoxResult.Yes == System.Windows.MessageBox.Show("The selected msgs is file already open in a tab.  Do you want to close it and open the selected file?", "", MessageBoxButton.YesNo))
                    {
                        MessagesDataModelMgr.Instance().RemoveDataModel(loadedDataModel);
                    }
                    else
                    {
                        return;
                    }
                }

                // Every message the reader produces is passed to ProcessReadMessage.
                Func<MessageLogReader, MessageBase, bool> del = new Func<MessageLogReader, MessageBase, bool>(this.ProcessReadMessage);
                MessagesDataModelMgr.Instance().LoadMsgsFile(fd.FileName, del);
            }
        }

        /// <summary>
        /// Hands each message read from a .msgs file to the manager's queue and always returns
        /// true.
        /// </summary>
        public bool ProcessReadMessage(MessageLogReader reader, MessageBase messBase)
        {
            MessagesDataModelMgr.Instance().QueueMessage(messBase);

            return true;
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing has already been refused while file operations were running, so the manager
            // is uninitialized only once the window has closed.
            MessagesDataModelMgr.Uninitialize();
        }

        /// <summary>
        /// The waiting placeholder is hidden and shown again only when the source TabControl has no
        /// items or no selection; otherwise the selected view's chart is refreshed.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            WaitingToReceive.Visibility = Visibility.Collapsed;
            // SelectionChanged bubbles from selectors nested inside tab content, so only events
            // raised by a TabControl itself are handled.
            if (e.Source is System.Windows.Controls.TabControl)
            {
                System.Windows.Controls.TabControl tabCtrl = e.Source as System.Windows.Controls.TabControl;
                if (null != tabCtrl && tabCtrl.Items.Count > 0 && tabCtrl.SelectedIndex >= 0)
                {
                    System.Windows.Controls.TabItem tabItem = tabCtrl.Items[tabCtrl.SelectedIndex] as System.Windows.Controls.TabItem;
                    if (null != tabItem)
                    {
                        DataManagement.Common.Messaging.Viewer.Controls.MessagesViewControl wndCtrl = tabItem.Content as DataManagement.Common.Messaging.Viewer.Controls.MessagesViewControl;
                        if (null != wndCtrl)
                        {
                            wndCtrl.UpdateChart();
                        }
                    }
                }
                else
                {
                    WaitingToReceive.Visibility = Visibility.Visible;
                }

            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // Both check box handlers copy the current IsChecked state into Topmost.
            this.Topmost = (bool)chk.IsChecked;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var chk = sender as CheckBox;
            this.Topmost = (bool)chk.IsChecked;
        }

        /// <summary>
        /// Ignored while a .msgs file is loading; otherwise walks up the visual tree from the
        /// clicked element to its TabItem and removes that tab's model unless the model is being
        /// saved.
        /// </summary>
        private void DelImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MessagesDataModelMgr.Instance().IsLoadingMsgsFile)
            {
                return;
            }

            DependencyObject control = (DependencyObject)e.OriginalSource;
            while ((null != control) && (false == control is TabItem))
            {
                control = VisualTreeHelper.GetParent(control);
            }

            if (null != control)
            {
                TabItem tabItem = control as TabItem;
                if (false == (tabItem.Tag as MessagesDataModel).IsSavingMsgsFile)
                {
                    MessagesDataModelMgr.Instance().RemoveDataModel(tabItem.Tag as MessagesDataModel);
                }
            }
        }

        /// <summary>
        /// Climbs the visual parents until a node's exact runtime type equals parentType, so
        /// subclasses do not match, unlike the "is" checks in the delete icon handlers; returns
        /// null when no ancestor matches.
        /// </summary>
        private DependencyObject GetParentControl(DependencyObject dep, Type parentType)
        {
            while ((null != dep) && (dep.GetType() != parentType))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }
            return (dep);
        }

        /// <summary>
        /// Highlights the nearest Border ancestor of the hovered element with a white background
        /// and gray border; MouseLeave below makes both transparent again.
        /// </summary>
        private void DelImage_MouseEnter(object sender, MouseEventArgs e)
        {
            DependencyObject control = (DependencyObject)e.OriginalSource;
            while ((null != control) && (false == control is Border))
            {
                control = VisualTreeHelper.GetParent(control);
            }

            if (null != control)
            {
                (control as Border).Background = new SolidColorBrush(Colors.White);
                (control as Border).BorderBrush = new SolidColorBrush(Colors.Gray);
            }
        }

        private void DelImage_MouseLeave(object sender, MouseEventArgs e)
        {
            DependencyObject control = (DependencyObject)e.OriginalSource;
            while ((null != control) && (false == control is Border))
            {
                control = VisualTreeHelper.GetParent(control);
            }

            if (null != control)
            {
                (control as Border).Background = new SolidColorBrush(Colors.Transparent);
                (control as Border).BorderBrush = new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// The tooltip is built once: a non-empty ToolTip is kept as it is, and an empty one is
        /// filled from the model in the enclosing tab's Tag.
        /// </summary>
        private void Image_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            Image image = sender as Image;
            if (!String.IsNullOrEmpty(image.ToolTip.ToString()))
            {
                return;
            }

            TabItem tabItem = GetParentControl(image, typeof(System.Windows.Controls.TabItem)) as System.Windows.Controls.TabItem;
            if (tabItem != null)
            {
                MessagesDataModel dataModel = tabItem.Tag as MessagesDataModel;
                MessagesDataModelContext context = dataModel.Context;
                // Models with ProcessInfo are auto tabs and show either the source file or the
                // process name, then start time and machine.
                if (null != context.ProcessInfo)
                {
                    DateTime start = context.ProcessInfo.StartTime.ToLocalTime();
                    if (false == String.IsNullOrEmpty(dataModel.Context.ProcessInfo.ViewContext.FromFileName))
                    {
                        image.ToolTip = "File Name: " + context.ProcessInfo.ViewContext.FromFileName + Environment.NewLine + "Start Time: " +
                            context.ProcessInfo.StartTime.ToShortDateString() + " " + context.ProcessInfo.StartTime.ToShortTimeString();
                    }
                    else
                    {
                        image.ToolTip = "Process: " + dataModel.Context.ProcessInfo.Name + Environment.NewLine + "Start Time: " + context.ProcessInfo.StartTime.ToShortDateString() + " " + context.ProcessInfo.StartTime.ToShortTimeString();
                    }
                    image.ToolTip += Environment.NewLine + "Machine: " + context.ProcessInfo.Machine;
                    image.ToolTip += Environment.NewLine + "Tab Type: " + "Auto";

                }
                else if (null != context)
                {
                    // Models without ProcessInfo are defined tabs showing their name and, when
                    // configured, each process with its categories.
                    image.ToolTip = "Name: " + dataModel.Context.TabName;

                    var allprocessList = context.DefinedTabProcessCfg;
                    if (null != allprocessList && allprocessList.Count > 0)
                    {
                        String tooltipText = Environment.NewLine + "Processes";
                        foreach (var itemPair in allprocessList)
                        {
                            // For example, process A with categories X and Y gives "  A ->
                            // Categories: X,Y", and process B with a null or empty list gives "  B
                            // -> Categories: All".
                            tooltipText += Environment.NewLine + "  " + itemPair.Key + " -> Categories: ";
                            if (null != itemPair.Value && itemPair.Value.Count > 0)
                            {
                                int cateCount = 0;
                                foreach (String catego in itemPair.Value)
                                {
                                    if (cateCount > 0)
                                    {
                                        tooltipText += ",";
                                    }
                                    tooltipText += catego;
                                    cateCount++;
                                }
                            }
                            else
                            {
                                tooltipText += "All";
                            }

                        }

                        image.ToolTip += tooltipText;

                        // The "Defined" tab type line is added only when at least one process is
                        // configured.
                        image.ToolTip += Environment.NewLine + "Tab Type: " + "Defined";
                    }
                }

            }

        }
        private void IsNonAdminBut_Click(object sender, RoutedEventArgs e)
        {
            // Sets the static App.StartAsAdmin flag before closing this window.
            App.StartAsAdmin = true;
            this.Close();
        }
    }

    /// <summary>
    /// Binds the tab icon: the file icon when the model has ProcessInfo with a non-empty
    /// FromFileName, the process icon otherwise, and null when the Tag holds no data model.
    /// </summary>
    public class ItemTabImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            MessagesDataModel dataModel = (value as System.Windows.Controls.TabItem).Tag as MessagesDataModel;
            if (null == dataModel)
            {
                return null;
            }

            BitmapSource source = null;

            if (null == dataModel.Context.ProcessInfo || String.IsNullOrEmpty(dataModel.Context.ProcessInfo.ViewContext.FromFileName))
            {
                source = ImageMgr.ProcessIcon;
            }
            else
            {
                source = ImageMgr.FileIcon;
            }

            return source;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter; converting back gives null.
            return null;
        }
    }

    /// <summary>
    /// Returns XIcon for every input, so each tab shows the same delete icon.
    /// </summary>
    public class ItemTabDeleteImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageMgr.XIcon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }


    /// <summary>
    /// Shows the machine label only when the tab model's Machine string is non-empty; null or empty
    /// collapses it.
    /// </summary>
    public class ItemTabLableMachineVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String machine = ((value as System.Windows.Controls.TabItem).Tag as MessagesDataModel).Machine;
            if (String.IsNullOrEmpty(machine))
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
