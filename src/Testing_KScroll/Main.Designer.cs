namespace Testing_KScroll
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.KListControlMenu = new Scroller.KListControl();
            this.SuspendLayout();
            // 
            // KListControlMenu
            // 
            this.KListControlMenu.BackColor = System.Drawing.Color.Black;
            this.KListControlMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KListControlMenu.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.KListControlMenu.ForeColor = System.Drawing.Color.White;
            this.KListControlMenu.ItemHeight = 40;
            this.KListControlMenu.ItemWidth = 240;
            this.KListControlMenu.Layout = Scroller.KListControl.KListLayout.HORIZONTAL;
            this.KListControlMenu.Location = new System.Drawing.Point(0, 0);
            this.KListControlMenu.MaxVelocity = 100;
            this.KListControlMenu.Name = "KListControlMenu";
            this.KListControlMenu.Size = new System.Drawing.Size(240, 320);
            this.KListControlMenu.TabIndex = 1;
            this.KListControlMenu.SelectedItemClicked += new System.EventHandler(this.KListControlMenu_SelectedItemClicked);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.KListControlMenu);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Main";
            this.Text = "Scroll Launcher";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.GotFocus += new System.EventHandler(this.Form1_GotFocus);
            this.ResumeLayout(false);

        }

        #endregion

        public Scroller.KListControl KListControlMenu;
    }
}
