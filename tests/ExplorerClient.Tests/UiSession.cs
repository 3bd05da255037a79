using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Application.VaultBase;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExplorerClient.Tests
{
    /// <summary>
    /// Runs an edition's application class on its own UI thread, as the program's Main does, with
    /// the document server's data in a fresh folder; the test acts on the windows through Invoke.
    /// </summary>
    internal sealed class UiSession : IDisposable
    {
        private const int TimeoutMs = 30000;
        private readonly Thread m_thread;
        private Exception m_error;

        private UiSession(Func<Icon, WinFormsApplication> create, Action<WinFormsApplication> run)
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "explorer-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", DataFolder);
            m_thread = new Thread(() =>
            {
                try
                {
                    // Under Mono every thread's Windows Forms context posts through one control made on the
                    // process's first UI thread, which an earlier session ended: each session makes its own.
                    Control poster = new Control();
                    poster.CreateControl();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, poster);
                    App = create(SystemIcons.Application);
                    run(App);
                }
                catch (Exception e)
                {
                    m_error = e;
                }
            });
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.IsBackground = true;
        }

        public string DataFolder { get; private set; }

        public WinFormsApplication App { get; private set; }

        /// <summary> Starts the edition as the program does (Run: window, first activation, exit). </summary>
        public static UiSession Run(Func<Icon, WinFormsApplication> create, Action<DocumentService> seed = null)
        {
            return Start(create, app => app.Run(), seed);
        }

        /// <summary> Starts the edition's main window without its first activation (behind the Basic edition's licence check). </summary>
        public static UiSession RunBehindCheck(Func<Icon, WinFormsApplication> create, Action<DocumentService> seed = null)
        {
            return Start(create, app =>
            {
                app.CreateMainWindow();
                Application.Run(app.ExplorerForm);
            }, seed);
        }

        private static UiSession Start(Func<Icon, WinFormsApplication> create, Action<WinFormsApplication> run, Action<DocumentService> seed)
        {
            UiSession session = new UiSession(create, run);
            if (seed != null)
            {
                using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
                    seed(manager.DocumentService);
            }
            session.m_thread.Start();
            session.WaitUntil(() => true);
            return session;
        }

        public T OnUi<T>(Func<T> func)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (App == null || App.ExplorerForm == null || !App.ExplorerForm.IsHandleCreated)
            {
                if (App != null && App.ExplorerForm != null && App.ExplorerForm.IsDisposed)
                    throw new InvalidOperationException("The main window has closed.");
                ThrowIfFailed();
                Assert.True(watch.ElapsedMilliseconds < TimeoutMs, "The main window did not appear.");
                Thread.Sleep(50);
            }
            return (T)App.ExplorerForm.Invoke(func);
        }

        public void OnUi(Action action)
        {
            OnUi<object>(() => { action(); return null; });
        }

        /// <summary> Starts an action on the UI thread without waiting (for actions that open a modal dialog). </summary>
        public void PostOnUi(Action action)
        {
            OnUi(() => App.ExplorerForm.BeginInvoke(action));
        }

        public void WaitUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!OnUi(condition))
            {
                Assert.True(watch.ElapsedMilliseconds < TimeoutMs, "Timed out.");
                Thread.Sleep(100);
            }
        }

        /// <summary> Waits for a shown form of the given name. </summary>
        public Form WaitForForm(string name)
        {
            Form form = null;
            WaitUntil(() => (form = FindForm(name)) != null);
            return form;
        }

        public static Form FindForm(string name)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name && f.Visible);
        }

        /// <summary> A control's controls at every depth (Mono's Controls.Find trips over unnamed controls). </summary>
        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary> The first control of the type and name at any depth. </summary>
        public static T Named<T>(Control parent, string name) where T : Control
        {
            return Descendants(parent).OfType<T>().First(c => c.Name == name);
        }

        /// <summary> Fills the sign-in dialog and presses OK. </summary>
        public void SignInWith(string userName, string password)
        {
            Form login = WaitForForm("LoginDialog");
            OnUi(() =>
            {
                login.Controls["UserName"].Text = userName;
                login.Controls["Password"].Text = password;
            });
            // A refused sign-in opens a modal error box, so the click is not waited for.
            PostOnUi(() => ((Button)login.Controls["OK"]).PerformClick());
        }

        public void ClickMenu(string header, string command)
        {
            PostOnUi(() => ((ToolStripMenuItem)App.ExplorerForm.MainMenu.Items[header]).DropDownItems[command].PerformClick());
        }

        /// <summary> Opens Tools > Vault Settings (unless it is open) on the page of the given type name, and returns the page. </summary>
        public Control OpenAdminPage(string pageType)
        {
            if (OnUi(() => FindForm("AdminDialog")) == null)
                ClickMenu("ToolsHeader", "Vault.Settings");
            Form dialog = WaitForForm("AdminDialog");
            return OnUi(() =>
            {
                TabControl tabs = (TabControl)dialog.Controls["m_tabs"];
                tabs.SelectedTab = tabs.TabPages[pageType];
                return tabs.SelectedTab.Controls[0];
            });
        }

        /// <summary> Presses a button of a dialog and waits until the dialog has closed. </summary>
        public void Close(Form form, string button)
        {
            OnUi(() => ((Button)form.Controls[button]).PerformClick());
            WaitUntil(() => !form.Visible);
        }

        public int StoreSessions()
        {
            return Autodesk.Connectivity.WebServices.Store.DocumentStore.Read(d => d.Sessions.Count);
        }

        /// <summary> Waits for the application's Run to return. </summary>
        public void WaitForExit()
        {
            Assert.True(m_thread.Join(TimeoutMs), "The application did not exit.");
            ThrowIfFailed();
        }

        private void ThrowIfFailed()
        {
            if (m_error != null)
                throw new Exception("The application failed.", m_error);
        }

        public void Dispose()
        {
            // Closes the open dialogs one at a time (each ends its modal loop), then the main window.
            Stopwatch watch = Stopwatch.StartNew();
            while (m_thread.IsAlive && watch.ElapsedMilliseconds < TimeoutMs)
            {
                try
                {
                    Form main = App == null ? null : App.ExplorerForm;
                    if (main != null && main.IsHandleCreated && !main.IsDisposed)
                    {
                        main.BeginInvoke(new Action(() =>
                        {
                            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main && f.Visible);
                            (top ?? main).Close();
                        }));
                    }
                }
                catch (InvalidOperationException)
                {
                }
                m_thread.Join(300);
            }
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", null);
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
