/*
 * Modal dialog that gathers an export file path, a format (CSV or XML) and a scope (all or
 * filtered), and hands them back through FileName, Format and Scope. Each pair of check boxes acts
 * like a radio pair: checking one clears the other and records the matching enum value. The
 * bInitalizing flag keeps those handlers quiet while the constructor applies defaults. Closing
 * with anything but Cancel copies the text box into FileName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SolneLio.SecureCopy.DataBaseViewer
{
	public class ExportLogFile : System.Windows.Forms.Form
	{
		public enum eFormat { CSV, XML };
		public enum eScope { All, Filtered};

#region local variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbExport;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.TextBox tbFileName;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.Label lblExportType;
		private System.Windows.Forms.CheckBox cbCSVFormat;
		private System.Windows.Forms.CheckBox cbXMLFormat;
		private System.Windows.Forms.CheckBox cbFilteredContent;
		private System.Windows.Forms.CheckBox cbFullLogFile;
		private System.Windows.Forms.Button btnBrowseExportDirectory;
		private System.Windows.Forms.FolderBrowserDialog ExportFolderBrowserDialog;
		
		/// <summary>
		/// True only while the constructor runs, so the CheckedChanged handlers ignore the defaults
		/// being applied.
		/// </summary>
		private bool bInitalizing;
		/// <summary>
		/// Set by the Cancel button; it tells FormClosing not to take or check the file name.
		/// </summary>
		private bool bUserCancelledRequested;
		private string _sFileName;
		private eFormat _eFormat;
		private eScope _eScope;

#endregion local variables

#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    if( disposing && components != null )
		    {
			    components.Dispose();
		    }
		    base.Dispose( disposing );
		}
#endregion dispose

#region designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbExport = new System.Windows.Forms.GroupBox();
			this.btnBrowseExportDirectory = new System.Windows.Forms.Button();
			this.cbFilteredContent = new System.Windows.Forms.CheckBox();
			this.cbFullLogFile = new System.Windows.Forms.CheckBox();
			this.cbCSVFormat = new System.Windows.Forms.CheckBox();
			this.cbXMLFormat = new System.Windows.Forms.CheckBox();
			this.lblExportType = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.lblFormat = new System.Windows.Forms.Label();
			this.ExportFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.gbExport.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(220, 172);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(71, 25);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(301, 172);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(71, 25);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// gbExport
			// 
			this.gbExport.Controls.Add(this.btnBrowseExportDirectory);
			this.gbExport.Controls.Add(this.cbFilteredContent);
			this.gbExport.Controls.Add(this.cbFullLogFile);
			this.gbExport.Controls.Add(this.cbCSVFormat);
			this.gbExport.Controls.Add(this.cbXMLFormat);
			this.gbExport.Controls.Add(this.lblExportType);
			this.gbExport.Controls.Add(this.tbFileName);
			this.gbExport.Controls.Add(this.lblFileName);
			this.gbExport.Controls.Add(this.lblFormat);
			this.gbExport.Location = new System.Drawing.Point(7, 10);
			this.gbExport.Name = "gbExport";
			this.gbExport.Size = new System.Drawing.Size(365, 156);
			this.gbExport.TabIndex = 2;
			this.gbExport.TabStop = false;
			this.gbExport.Text = "Export Log";
			// 
			// btnBrowseExportDirectory
			// 
			this.btnBrowseExportDirectory.Location = new System.Drawing.Point(299, 30);
			this.btnBrowseExportDirectory.Name = "btnBrowseExportDirectory";
			this.btnBrowseExportDirectory.Size = new System.Drawing.Size(54, 23);
			this.btnBrowseExportDirectory.TabIndex = 12;
			this.btnBrowseExportDirectory.Text = "Browse";
			this.btnBrowseExportDirectory.UseVisualStyleBackColor = true;
			this.btnBrowseExportDirectory.Click += new System.EventHandler(this.btnBrowseExportDirectory_Click);
			// 
			// cbFilteredContent
			// 
			this.cbFilteredContent.AutoSize = true;
			this.cbFilteredContent.Location = new System.Drawing.Point(178, 119);
			this.cbFilteredContent.Name = "cbFilteredContent";
			this.cbFilteredContent.Size = new System.Drawing.Size(100, 17);
			this.cbFilteredContent.TabIndex = 11;
			this.cbFilteredContent.Text = "Filtered Content";
			this.cbFilteredContent.UseVisualStyleBackColor = true;
			this.cbFilteredContent.Visible = false;
			this.cbFilteredContent.CheckedChanged += new System.EventHandler(this.cbFilteredContent_CheckedChanged);
			// 
			// cbFullLogFile
			// 
			this.cbFullLogFile.AutoSize = true;
			this.cbFullLogFile.Checked = true;
			this.cbFullLogFile.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFullLogFile.Location = new System.Drawing.Point(178, 95);
			this.cbFullLogFile.Name = "cbFullLogFile";
			this.cbFullLogFile.Size = new System.Drawing.Size(82, 17);
			this.cbFullLogFile.TabIndex = 10;
			this.cbFullLogFile.Text = "Full Log File";
			this.cbFullLogFile.UseVisualStyleBackColor = true;
			this.cbFullLogFile.Visible = false;
			this.cbFullLogFile.CheckedChanged += new System.EventHandler(this.cbFullLogFile_CheckedChanged);
			// 
			// cbCSVFormat
			// 
			this.cbCSVFormat.AutoSize = true;
			this.cbCSVFormat.Checked = true;
			this.cbCSVFormat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCSVFormat.Location = new System.Drawing.Point(21, 95);
			this.cbCSVFormat.Name = "cbCSVFormat";
			this.cbCSVFormat.Size = new System.Drawing.Size(47, 17);
			this.cbCSVFormat.TabIndex = 9;
			this.cbCSVFormat.Text = "CSV";
			this.cbCSVFormat.UseVisualStyleBackColor = true;
			this.cbCSVFormat.CheckedChanged += new System.EventHandler(this.cbCSVFormat_CheckedChanged);
			// 
			// cbXMLFormat
			// 
			this.cbXMLFormat.AutoSize = true;
			this.cbXMLFormat.Location = new System.Drawing.Point(21, 118);
			this.cbXMLFormat.Name = "cbXMLFormat";
			this.cbXMLFormat.Size = new System.Drawing.Size(48, 17);
			this.cbXMLFormat.TabIndex = 8;
			this.cbXMLFormat.Text = "XML";
			this.cbXMLFormat.UseVisualStyleBackColor = true;
			this.cbXMLFormat.CheckedChanged += new System.EventHandler(this.cbXMLFormat_CheckedChanged);
			// 
			// lblExportType
			// 
			this.lblExportType.AutoSize = true;
			this.lblExportType.Location = new System.Drawing.Point(175, 77);
			this.lblExportType.Name = "lblExportType";
			this.lblExportType.Size = new System.Drawing.Size(64, 13);
			this.lblExportType.TabIndex = 5;
			this.lblExportType.Text = "Export Type";
			this.lblExportType.Visible = false;
			// 
			// tbFileName
			// 
			this.tbFileName.Location = new System.Drawing.Point(73, 33);
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.Size = new System.Drawing.Size(220, 20);
			this.tbFileName.TabIndex = 4;
			// 
			// lblFileName
			// 
			this.lblFileName.AutoSize = true;
			this.lblFileName.Location = new System.Drawing.Point(12, 36);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(54, 13);
			this.lblFileName.TabIndex = 3;
			this.lblFileName.Text = "File Name";
			// 
			// lblFormat
			// 
			this.lblFormat.AutoSize = true;
			this.lblFormat.Location = new System.Drawing.Point(18, 77);
			this.lblFormat.Name = "lblFormat";
			this.lblFormat.Size = new System.Drawing.Size(72, 13);
			this.lblFormat.TabIndex = 0;
			this.lblFormat.Text = "Export Format";
			// 
			// ExportLogFile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(379, 204);
			this.ControlBox = false;
			this.Controls.Add(this.gbExport);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ExportLogFile";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Log File";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportLogFile_FormClosing);
			this.gbExport.ResumeLayout(false);
			this.gbExport.PerformLayout();
			this.ResumeLayout(false);

		}
#endregion

#region constructor
		public ExportLogFile()
		{
			InitializeComponent();

			bInitalizing = true;
			bUserCancelledRequested = false;
			_eFormat = eFormat.CSV;
			cbCSVFormat.Checked = true;
			cbXMLFormat.Checked = false;
			_eScope = eScope.All;
			cbFullLogFile.Checked = true;
			cbFilteredContent.Checked = false;
			// _sFileName is still null here, so the box starts empty until the caller sets
			// FileName.
			tbFileName.Text = _sFileName;
			bInitalizing = false;
		}
#endregion constructor

#region properties
		public string FileName
		{
			get { return _sFileName; }
			set 
			{
				_sFileName = value;
				tbFileName.Text = _sFileName;
			}
		}

		public eFormat Format
		{
			get { return _eFormat; }
			set { _eFormat = value; }
		}

		/// <summary>
		/// Read-only to callers. It changes only through the scope check boxes, which start hidden,
		/// so it stays All unless they are shown.
		/// </summary>
		public eScope Scope
		{
			get { return _eScope; }
		}
#endregion properties

#region private methods
		private void cbCSVFormat_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only a check reacts here. Unchecking the box leaves the recorded format unchanged,
			// so both boxes can be clear while Format still holds the last choice.
			if (!bInitalizing && cbCSVFormat.Checked)
			{
				cbXMLFormat.Checked = false;
				_eFormat = eFormat.CSV;
			}
		}

		private void cbXMLFormat_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!bInitalizing && cbXMLFormat.Checked)
			{
				cbCSVFormat.Checked = false;
				_eFormat = eFormat.XML;
			}
		}

		private void cbFullLogFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!bInitalizing && cbFullLogFile.Checked)
			{
				cbFilteredContent.Checked = false;
				_eScope = eScope.All;
			}
		}

		private void cbFilteredContent_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!bInitalizing && cbFilteredContent.Checked)
			{
				cbFullLogFile.Checked = false;
				_eScope = eScope.Filtered;
			}
		}

		private void btnBrowseExportDirectory_Click(object sender, System.EventArgs e)
		{
			using SaveFileDialog dlgFoldBrowser = new SaveFileDialog();
			dlgFoldBrowser.Title = "Select the directory to save the log file in.";

			// Splits the path at its last backslash, so "C:\logs\out.txt" gives the file name
			// "out.txt" and the directory "C:\logs\". With no backslash, LastIndexOf returns -1,
			// the whole text becomes the file name and the directory is empty.
			string path = tbFileName.Text;
			string filename = path.Substring(path.LastIndexOf("\\") + 1);
			dlgFoldBrowser.FileName = filename;
			dlgFoldBrowser.InitialDirectory = path.Remove(path.LastIndexOf("\\") + 1, filename.Length);

			// The extension and the first filter follow the current format, and FilterIndex 1
			// selects that filter. Picking another extension in the dialog does not change Format.
			if (_eFormat == eFormat.CSV)
			{
				dlgFoldBrowser.FileName = Path.ChangeExtension(filename, "csv");
				dlgFoldBrowser.Filter = "csv files (*.csv)|*.csv|xml files (*.xml)|*.xml|All files (*.*)|*.*";
				dlgFoldBrowser.DefaultExt = "csv";
			}
			else
			{
				dlgFoldBrowser.FileName = Path.ChangeExtension(filename, "xml");
				dlgFoldBrowser.Filter = "xml files (*.xml)|*.xml|csv files (*.csv)|*.csv|All files (*.*)|*.*";
				dlgFoldBrowser.DefaultExt = "xml";
			}
			dlgFoldBrowser.FilterIndex = 1;
			dlgFoldBrowser.CheckPathExists = true;
			dlgFoldBrowser.OverwritePrompt = true;
			dlgFoldBrowser.AddExtension = true;
			if (dlgFoldBrowser.ShowDialog() == DialogResult.OK)
			{
				if (dlgFoldBrowser.FileName != "")
				{
					_sFileName = dlgFoldBrowser.FileName;
				}
				// _sFileName takes only a non-empty name, but the box always mirrors the dialog.
				// FormClosing later copies the box over _sFileName anyway.
				tbFileName.Text = dlgFoldBrowser.FileName;
			}
		}

		/// <summary>
		/// Any close other than Cancel takes the file name from the box, and is refused while the
		/// box is empty.
		/// </summary>
		private void ExportLogFile_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The Cancel button's Click handler runs before the modal dialog closes, so the flag
			// is already set when this check runs.
			if (!bUserCancelledRequested)
			{
				_sFileName = tbFileName.Text;
				if (String.IsNullOrEmpty(_sFileName))
				{
					MessageBox.Show("Please select a file to export too.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
			}		
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			bUserCancelledRequested = true;
		}
#endregion private methods
	}
}
