/*
 * Builds the WPF view of one message tab over a MessagesDataModel: a bar chart of severities, a
 * tree list of messages with their children, and a status line. The constructor hooks the model's
 * file-load events, gives the model a dispatcher-based invoker and binds the tree to the model's
 * Messages collection. File-load begin and end events are posted to the dispatcher to refresh the
 * status and chart. Property windows opened by double-click go into a static list shared by every
 * instance, so they can all be closed at once. Dispose detaches the events, the invoker and the
 * tree's items source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using DataManagement.Common.Messaging.Viewer.Currency;
using Ricciolo.Controls.TreeListView;

namespace DataManagement.Common.Messaging.Viewer.Controls
{
    using Message = DataManagement.Common.Messaging.Viewer.Currency.Message;

    /// <summary>
    /// The view of one tab: a chart of its message count per severity, the message tree (a tree
    /// list with start, severity, category, message and duration columns, children under their
    /// parent message) and a status line. Double-clicking a message opens a window with its
    /// properties.
    /// </summary>
    public class MessagesViewControl : UserControl, IDisposable
    {
        /// <summary>
        /// Static, so it is shared across all tabs; each window adds itself when opened and removes
        /// itself in its Closed handler.
        /// </summary>
        private static readonly List<Window> s_childWindows = new List<Window>();

        /// <summary>
        /// Cell template for the first column. It indents by tree level with LevelToIndentConverter
        /// and shows the expander toggle only when the row has child items. It then shows the
        /// severity icon and the start time.
        /// </summary>
        private const string FirstColumnTemplate =
            "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'"
            + " xmlns:r='clr-namespace:Ricciolo.Controls.TreeListView;assembly=Ricciolo.Controls.TreeListView'>"
            + "<StackPanel Orientation='Horizontal'>"
            + "<StackPanel.Resources><r:LevelToIndentConverter x:Key='indent'/><BooleanToVisibilityConverter x:Key='visible'/></StackPanel.Resources>"
            + "<Grid Width='14' Margin='{Binding Level, RelativeSource={RelativeSource AncestorType=r:TreeListViewItem}, Converter={StaticResource indent}}'>"
            + "<ToggleButton Width='12' Height='12' Content='+' FontSize='8' Padding='0'"
            + " IsChecked='{Binding IsExpanded, RelativeSource={RelativeSource AncestorType=r:TreeListViewItem}}'"
            + " Visibility='{Binding HasItems, RelativeSource={RelativeSource AncestorType=r:TreeListViewItem}, Converter={StaticResource visible}}'/></Grid>"
            + "<Image Width='16' Height='16' Source='{Binding SeverityIcon}'/>"
            + "<TextBlock Margin='4,0,0,0' Text='{Binding StartTimeStr}'/>"
            + "</StackPanel></DataTemplate>";

        private readonly MessagesDataModel m_dataModel;
        private readonly TreeListView m_tree = new TreeListView();
        private readonly StackPanel m_chart = new StackPanel { Margin = new Thickness(4) };
        private readonly TextBlock m_status = new TextBlock { Margin = new Thickness(4) };

        internal MessagesViewControl(MessagesDataModel dataModel)
        {
            m_dataModel = dataModel;
            DataContext = dataModel;

            // The template string is parsed again for each new control, so every tab gets its own
            // DataTemplate instance.
            m_tree.Columns.Add(new GridViewColumn { Header = "Start", Width = 220, CellTemplate = (DataTemplate)XamlReader.Parse(FirstColumnTemplate) });
            m_tree.Columns.Add(Column(Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.Severity), "SeverityString", 80));
            m_tree.Columns.Add(Column(Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.Category), "Category", 120));
            m_tree.Columns.Add(Column(Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.Message), "DisplayMessage", 400));
            m_tree.Columns.Add(Column(Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.Duration), "Duration", 100));
            // Binding ItemsSource to ChildMessages makes each message's children appear as nested
            // rows under it.
            m_tree.ItemTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("ChildMessages") };
            m_tree.MouseDoubleClick += Tree_MouseDoubleClick;

            dataModel.FileLoadBegin += DataModel_FileLoadChanged;
            dataModel.FileLoadEnd += DataModel_FileLoadChanged;
            // From here on the model changes its collections on this control's thread.
            lock (dataModel.SyncRoot)
            {
                // BeginInvoke queues the action on this control's dispatcher and returns without
                // waiting for it to run.
                dataModel.Invoker = action => Dispatcher.BeginInvoke(action);
                m_tree.ItemsSource = dataModel.Messages;
            }

            var panel = new DockPanel();
            // DockPanel lays out children in order and the last child fills what is left, so the
            // tree must be added after the status and chart.
            DockPanel.SetDock(m_status, Dock.Bottom);
            DockPanel.SetDock(m_chart, Dock.Top);
            panel.Children.Add(m_status);
            panel.Children.Add(m_chart);
            panel.Children.Add(m_tree);
            Content = panel;
            // Sets the first status text, since no load event may arrive before the tab is shown.
            ShowStatus();
        }

        private static GridViewColumn Column(string header, string path, double width)
        {
            return new GridViewColumn { Header = header, Width = width, DisplayMemberBinding = new Binding(path) };
        }

        public void SetMaxMessages(int maxMessages)
        {
            m_dataModel.MaxMessages = maxMessages;
        }

        /// <summary>
        /// Selects the message when this tab holds it, expanding its parents.
        /// </summary>
        public bool NavigateToMessage(Messaging.Message message)
        {
            Message shown = m_dataModel.FindMessage(message.Id);
            if (shown == null)
                return false;

            // Walking up through ParentMessage and pushing makes pops come out root-first. For
            // example, C under B under A pushes C, B, A and then pops A first.
            var path = new Stack<Message>();
            for (Message m = shown; m != null; m = m.ParentMessage)
                path.Push(m);
            ItemsControl container = m_tree;
            TreeViewItem item = null;
            while (path.Count > 0 && container != null)
            {
                // Forces item containers to be generated, so that the children of a row expanded
                // on the previous pass can be found by ContainerFromItem.
                container.UpdateLayout();
                item = container.ItemContainerGenerator.ContainerFromItem(path.Pop()) as TreeViewItem;
                // If a container at any level is missing, nothing is selected, yet the method
                // still returns true because the message exists in this tab.
                if (item == null)
                    break;
                // Only ancestors are expanded; the target row itself keeps its expanded state.
                if (path.Count > 0)
                    item.IsExpanded = true;
                container = item;
            }
            if (item != null)
            {
                item.IsSelected = true;
                item.BringIntoView();
            }
            return true;
        }

        /// <summary>
        /// Redraws the chart: one bar per severity, as long as its share of the messages.
        /// </summary>
        public void UpdateChart()
        {
            m_chart.Children.Clear();
            List<Message> messages;
            lock (m_dataModel.SyncRoot)
                messages = m_dataModel.Messages.ToList();
            // With no messages the chart stays empty, since it was cleared above.
            if (messages.Count == 0)
                return;
            foreach (var group in messages.GroupBy(m => m.Severity).OrderBy(g => g.Key))
            {
                var row = new StackPanel { Orientation = Orientation.Horizontal };
                row.Children.Add(new TextBlock { Text = group.Key + " (" + group.Count() + ")", Width = 140 });
                // The bar length is 300 pixels times the group's share of all messages. For
                // example, 25 of 100 messages gives a 75-pixel bar.
                row.Children.Add(new Rectangle { Height = 10, Width = 300.0 * group.Count() / messages.Count, Fill = Brushes.SteelBlue });
                m_chart.Children.Add(row);
            }
        }

        public static void CloseAllChildWindows()
        {
            // Iterates over a copy because each Close runs the Closed handler, which removes the
            // window from s_childWindows.
            foreach (Window window in s_childWindows.ToList())
                window.Close();
        }

        public void Dispose()
        {
            m_dataModel.FileLoadBegin -= DataModel_FileLoadChanged;
            m_dataModel.FileLoadEnd -= DataModel_FileLoadChanged;
            // Clearing the invoker stops the model from posting work to this control's dispatcher
            // after disposal.
            m_dataModel.Invoker = null;
            m_tree.ItemsSource = null;
        }

        private void DataModel_FileLoadChanged(object sender, EventArgs e)
        {
            // Posts the refresh to the dispatcher, so status and chart are touched on the UI
            // thread whichever thread raised the event.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ShowStatus();
                UpdateChart();
            }));
        }

        private void ShowStatus()
        {
            var context = m_dataModel.Context;
            // The loading state takes priority and reads the file name through
            // ProcessInfo.ViewContext. Otherwise the text shows the process name and id with the
            // machine, and falls back to the tab name when there is no ProcessInfo.
            if (m_dataModel.IsLoadingFile)
                m_status.Text = "Loading " + context.ProcessInfo.ViewContext.FromFileName + "...";
            else if (context.ProcessInfo != null)
                m_status.Text = context.ProcessInfo.Name + " (" + context.ProcessInfo.Id + ") on " + context.Machine;
            else
                m_status.Text = context.TabName;
        }

        /// <summary>
        /// Shows the system and custom properties of the double-clicked message.
        /// </summary>
        private void Tree_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var message = m_tree.SelectedItem as Message;
            if (message == null)
                return;
            // System properties are listed first, followed by custom ones, in a single grid.
            var list = new ListView { ItemsSource = message.SystemProperties.Concat(message.CustomProperties).ToList() };
            var view = new GridView();
            view.Columns.Add(Column("Name", "DisplayName", 160));
            view.Columns.Add(Column("Value", "Value", 400));
            list.View = view;
            // Setting Owner to the containing window keeps the detail window above it and closes
            // it along with that window.
            var window = new Window { Title = message.DisplayMessage, Content = list, Width = 600, Height = 400, Owner = Window.GetWindow(this) };
            window.Closed += (s, args) => s_childWindows.Remove(window);
            s_childWindows.Add(window);
            window.Show();
        }
    }
}
