/*
 * Builds a launcher menu from the file system. On load, the form reads window mode, colours, an
 * exit flag and a base folder from the current user's registry, using default colours and folder
 * if any read fails. It then adds one list item per file in each subfolder, then one per file in
 * the base folder, and finally "Exit". Clicking an item either exits or starts the matching ".lnk"
 * file under the base folder. Whenever the form gains focus, the list is resized to the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Testing_KScroll
{
    

    public partial class Main : Form
    {
        private string path;
        /// <summary>
        /// Read from the registry; when it is 1, the app exits after any item click. It stays 0 if
        /// the registry read fails before reaching it.
        /// </summary>
        private int EOA;

        public Main()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            KListControlMenu.BeginUpdate();
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                key = Microsoft.Win32.Registry.CurrentUser;
                key = key.OpenSubKey("Software\\dalridex\\Scroll Launcher\\");
                // A missing key or value makes these casts throw, which jumps to the catch block.
                // That block resets colours and path, but not window state or EOA values already
                // read.
                int fullscreen = (int)key.GetValue("FullScreen");
                if (fullscreen.Equals(0))
                {
                    this.WindowState = FormWindowState.Normal;
                }
                EOA = (int)key.GetValue("EOA");
                int backred = (int)key.GetValue("BGRed");
                int backgreen = (int)key.GetValue("BGGreen");
                int backblue = (int)key.GetValue("BGBlue");
                KListControlMenu.BackColor = System.Drawing.Color.FromArgb(backred, backgreen, backblue);
                int forered = (int)key.GetValue("FGRed");
                int foregreen = (int)key.GetValue("FGGreen");
                int foreblue = (int)key.GetValue("FGBlue");
                // The click handler appends item text straight onto path, so path must end with a
                // separator, as the default does.
                path = (string)key.GetValue("Path") ?? throw new ArgumentNullException("Path");
                KListControlMenu.ForeColor = System.Drawing.Color.FromArgb(forered, foregreen, foreblue);
            }
            catch
            {
                KListControlMenu.BackColor = System.Drawing.Color.Black;
                KListControlMenu.ForeColor = System.Drawing.Color.White;
                path = "\\Windows\\Start Menu\\Programs\\";
            }
            finally
            {
                // key is still null if the subkey could not be opened.
                key?.Close();
            }
            // Items are numbered consecutively from 1, and Exit takes the last number.
            int count = 1;

            // First add folder (submenus)
            string[] submenu = Directory.GetDirectories(path);
            foreach (string strName in submenu)
            {
                DirectoryInfo di = new DirectoryInfo(strName);
                System.IO.FileInfo[] rgFiles = di.GetFiles("*.*");
                foreach (System.IO.FileInfo fi in rgFiles)
                {
                    string filename = fi.Name;
                    // Drops the last four characters as the extension and prefixes the folder
                    // name. For example, Solitaire.lnk in Games becomes "Games\Solitaire", which
                    // the click handler turns back into path + "Games\Solitaire.lnk".
                    filename = di.Name + "\\" + filename.Remove(filename.Length - 4, 4);
                    // Files whose trimmed name ends in "icon" are left out of the menu.
                    if (filename.EndsWith("icon").Equals(false))
                    {
                        KListControlMenu.AddItem(filename, count, System.Drawing.StringAlignment.Center, System.Drawing.StringAlignment.Center, new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold));
                        count++;
                    }

                }
            }

            // Then the main directory (links)
            DirectoryInfo di1 = new DirectoryInfo(path);
            System.IO.FileInfo[] rgFiles1 = di1.GetFiles("*.*");
            foreach (System.IO.FileInfo fi1 in rgFiles1)
            {
                string filename1 = fi1.Name;
                filename1 = filename1.Remove(filename1.Length - 4, 4);
                KListControlMenu.AddItem(filename1, count, System.Drawing.StringAlignment.Center, System.Drawing.StringAlignment.Center, new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold));
                count++;
            }
            KListControlMenu.AddItem("Exit", count);
            KListControlMenu.EndUpdate();
        }

        private void KListControlMenu_SelectedItemClicked(object sender, EventArgs e)
        {
            // Action depends on selected item...
            if (KListControlMenu.SelectedItem.Text.Equals("Exit"))
            {
                try
                {
                    System.Windows.Forms.Application.Exit();
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    // Item text is a path relative to path with no extension, so adding ".lnk"
                    // rebuilds the link's full name.
                    System.Diagnostics.Process.Start(path + KListControlMenu.SelectedItem.Text + ".lnk", "");
                }
                catch
                {
                    MessageBox.Show("Failed to open file", "dalridex launcher");
                }
            }
            // This runs after both branches, so with EOA set to 1 the app exits even after a
            // failed launch.
            if (EOA.Equals(1))
            {
                System.Windows.Forms.Application.Exit();
            }
        }

        private void Form1_GotFocus(object sender, EventArgs e)
        {
            try
            {
                KListControlMenu.Height = this.Height;
                KListControlMenu.Width = this.Width;
            }
            catch
            {

            }
        }
    }
}
