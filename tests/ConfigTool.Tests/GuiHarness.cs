using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ConfigTool_Lib;
using SyviNix;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// What the GUI test classes share: the real main window (GUI_Albebex) on the UI thread, old
    /// binary projects opened in it, and the program's private members read, set and called.
    /// </summary>
    internal static class GuiHarness
    {
        public const int WaitMs = 10000;
        public const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        public const BindingFlags PrivateStatic = BindingFlags.NonPublic | BindingFlags.Static;
        public static readonly Assembly Gui = typeof(MainForm).Assembly;

        /// <summary>
        /// A new main window, made as the program makes it: beside its files. Call on the UI thread.
        /// </summary>
        public static MainForm NewMainForm()
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(Gui.Location);
            return new MainForm();
        }

        /// <summary>
        /// Closes the main window without the question a changed project would ask (where to save
        /// it).
        /// </summary>
        public static void CloseMainForm(MainForm form)
        {
            SetField(form, "_projectChanged", false);
            form.Close();
        }

        /// <summary>
        /// Shows a new main window on the UI thread, hands it to the steps, and closes it at the
        /// end whatever the steps did.
        /// </summary>
        public static void WithMainForm(Action<MainForm> steps)
        {
            UiThread.Run(() =>
            {
                MainForm form = NewMainForm();
                try
                {
                    form.Show();
                    steps(form);
                }
                finally
                {
                    CloseMainForm(form);
                }
            });
        }

        /// <summary>
        /// Writes the old project to a file, hands its path to the steps and deletes it at the end.
        /// </summary>
        public static void WithProjectFile(APDs apds, Action<string> steps)
        {
            string path = OldProjectFile.Write(apds);
            try
            {
                steps(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Opens the old project in a new main window and waits for its RF page.
        /// </summary>
        public static void WithOldProject(APDs apds, Action<MainForm, ConfigToolLib> steps)
        {
            WithProjectFile(apds, path => WithMainForm(form =>
            {
                ConfigToolLib lib = Field<ConfigToolLib>(form, "_cToolLib");
                CallPrivate(form, "OpenProject", path);
                Assert.True(UiThread.WaitFor(() => Field<Control>(form, "_UCMenu").Visible, WaitMs), "the old project does not open");
                steps(form, lib);
            }));
        }

        /// <summary>
        /// Clicks the main window's tab by its number on the TabBar (tabButton1 to tabButton6).
        /// </summary>
        public static void ClickTab(MainForm form, int tab)
        {
            Field<Button>(Field<TabBar>(form, "downloadControl"), "tabButton" + tab).PerformClick();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, Private).SetValue(owner, value);
        }

        public static object CallPrivate(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Private).Invoke(owner, args);
        }

        /// <summary>
        /// Calls the program's internal static method without arguments (type by its full name).
        /// </summary>
        public static object CallStatic(string type, string method)
        {
            return Gui.GetType(type).GetMethod(method, PrivateStatic).Invoke(null, null);
        }

        public static void Click(object owner, string button)
        {
            Field<Button>(owner, button).PerformClick();
        }

        /// <summary>
        /// Raises the control's event as the framework does (Click, DragDrop).
        /// </summary>
        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            typeof(Control).GetMethod(onEvent, Private).Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Drops the data at the screen point, as the end of a drag does.
        /// </summary>
        public static void Drop(Control target, object data, Point screenPoint)
        {
            Raise(target, "OnDragDrop", new DragEventArgs(new DataObject(data), 0, screenPoint.X, screenPoint.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        /// <summary>
        /// The one message or question window (InfoPanel) of the program.
        /// </summary>
        public static InfoPanel InfoPanelInstance()
        {
            return (InfoPanel)typeof(InfoPanel).GetField("_instance", PrivateStatic).GetValue(null);
        }
    }
}
