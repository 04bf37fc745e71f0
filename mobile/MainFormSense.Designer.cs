using System.Drawing;
using System.Windows.Forms;
using TagLib;

namespace MP3TagEditor
{
    partial class MainFormSense
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private Panel panelHeader;
        private StedySoft.SenseSDK.SenseHeaderControl lblFileName;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuMain;
        private System.Windows.Forms.MenuItem miFileOpen;
        private System.Windows.Forms.Panel panelMain;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
        private Panel panelSIP;
        private StedySoft.SenseSDK.SenseListControl senseListCtrl;
        #region ID3v1Items
        StedySoft.SenseSDK.SensePanelMoreItem itmMoreID3v1;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v1TrackNo;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v1Title;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v1Artist;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v1Year;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v1Album;
        StedySoft.SenseSDK.SensePanelComboItem cboID3v1Genre;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v1Comment;
        StedySoft.SenseSDK.SensePanelButtonItem btnID3v1CopyToID3v2;
        #endregion
        #region ID3v2Items
        StedySoft.SenseSDK.SensePanelMoreItem itmMoreID3v2;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2TrackNo;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Title;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Artist;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Year;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Album;
        StedySoft.SenseSDK.SensePanelComboItem cboID3v2Genre;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Comment;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Composer;
        StedySoft.SenseSDK.SensePanelTextboxItem txtID3v2Copyright;
        StedySoft.SenseSDK.SensePanelButtonItem btnID3v2CopyToID3v1;
        #endregion
        #region FrontCoverItems
        StedySoft.SenseSDK.SensePanelMoreItem itmMoreFrontCover;
        SensePictureBox pbFrontCover;
        StedySoft.SenseSDK.SensePanelItem itmFrontCoverDescription;
        StedySoft.SenseSDK.SensePanelButtonItem btnFrontCoverChange;
        StedySoft.SenseSDK.SensePanelButtonItem btnFrontCoverRemove;
        #endregion
        #region BackCoverItems
        StedySoft.SenseSDK.SensePanelMoreItem itmMoreBackCover;
        SensePictureBox pbBackCover;
        StedySoft.SenseSDK.SensePanelItem itmBackCoverDescription;
        StedySoft.SenseSDK.SensePanelButtonItem btnBackCoverChange;
        StedySoft.SenseSDK.SensePanelButtonItem btnBackCoverRemove;
        #endregion
        private System.Windows.Forms.MenuItem miSaveFile;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem miAbout;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuMain = new System.Windows.Forms.MenuItem();
            this.miFileOpen = new System.Windows.Forms.MenuItem();
            this.miSaveFile = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.lblFileName = new StedySoft.SenseSDK.SenseHeaderControl();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.senseListCtrl = new StedySoft.SenseSDK.SenseListControl();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.panelSIP = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuExit);
            this.mainMenu1.MenuItems.Add(this.menuMain);
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // menuMain
            // 
            this.menuMain.MenuItems.Add(this.miFileOpen);
            this.menuMain.MenuItems.Add(this.miSaveFile);
            this.menuMain.MenuItems.Add(this.miAbout);
            this.menuMain.MenuItems.Add(this.menuItem1);
            this.menuMain.MenuItems.Add(this.miExit);
            this.menuMain.Text = "Menu";
            // 
            // miFileOpen
            // 
            this.miFileOpen.Text = "Open File";
            this.miFileOpen.Click += new System.EventHandler(this.miFileOpen_Click);
            // 
            // miSaveFile
            // 
            this.miSaveFile.Enabled = false;
            this.miSaveFile.Text = "Save File";
            this.miSaveFile.Click += new System.EventHandler(this.miSaveFile_Click);
            // 
            // miAbout
            // 
            this.miAbout.Text = "About";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileName.Location = new System.Drawing.Point(0, 0);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(240, 25);
            this.lblFileName.TabIndex = 7;
            this.lblFileName.Text = "No file selected";
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.lblFileName);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(240, 25);
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelMain.Controls.Add(this.senseListCtrl);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 25);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(240, 238);
            // 
            // senseListCtrl
            // 
            this.senseListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.senseListCtrl.FocusedItem = null;
            this.senseListCtrl.IsSecondaryScrollType = false;
            this.senseListCtrl.Location = new System.Drawing.Point(0, 0);
            this.senseListCtrl.MinimumMovement = 15;
            this.senseListCtrl.Name = "senseListCtrl";
            this.senseListCtrl.ShowScrollIndicator = true;
            this.senseListCtrl.Size = new System.Drawing.Size(240, 238);
            this.senseListCtrl.Springback = 0.35F;
            this.senseListCtrl.TabIndex = 1;
            this.senseListCtrl.ThreadSleep = 100;
            this.senseListCtrl.TopIndex = 0;
            this.senseListCtrl.Velocity = 0.9F;
            // 
            // inputPanel
            // 
            this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
            // 
            // panelSIP
            // 
            this.panelSIP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSIP.Location = new System.Drawing.Point(0, 263);
            this.panelSIP.Name = "panelSIP";
            this.panelSIP.Size = new System.Drawing.Size(240, 5);
            // 
            // MainFormSenseV2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelSIP);
            this.Menu = this.mainMenu1;
            this.Name = "MainFormSenseV2";
            this.Text = "Mp3 Tag Editor";
            this.Load += new System.EventHandler(this.MainFormSense_Load);
            this.Closed += new System.EventHandler(this.MainFormSenseV2_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFormSense_Closing);
            this.panelHeader.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
