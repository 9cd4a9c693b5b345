/*
 * Shows error log entries in a details-mode list that fills the control, with a centred grey label
 * that can be laid over the list to show a status message instead of rows. Callers fill the public
 * lvErrorData list directly and drive the label through SetInformationalMessage and
 * DisplayInformational. The nested comparer orders rows by the text of one column: it tries the
 * text as a date, then as a decimal, then as plain text, and applies the chosen sort direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SolneLio.SecureCopy.DataBaseViewer
{
	public class ErrorDataListControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Compares two rows by their sub-item at SortColumn; both arguments must be ListViewItem
		/// or the casts throw.
		/// </summary>
		public class ListViewItemComparer : System.Collections.IComparer
		{
			public ListViewItemComparer()
			{
				ColumnToSort = 0;
				OrderOfSort = SortOrder.None;
				ObjectCompare = new System.Collections.CaseInsensitiveComparer();
			}

			public int Compare(object x, object y)
			{
				int iComparisonResult;
				ListViewItem lvwItemX = (ListViewItem)x;
				ListViewItem lvwItemY = (ListViewItem)y;

				// A typed comparison is used only when both cells parse. If either cell fails
				// DateTime.Parse, the decimal parse is tried, and if that also throws, the texts
				// are compared case-insensitively, so "abc" and "ABC" give 0.
				try
				{
					iComparisonResult = CompareDateTime(lvwItemX, lvwItemY);
				}
				catch
				{
					try
					{
						iComparisonResult = CompareDecimal(lvwItemX, lvwItemY);
					}
					catch
					{
						iComparisonResult = CompareString(lvwItemX, lvwItemY);
					}
				}

				// With SortOrder.None every pair compares equal, so the list keeps its current
				// order. Descending just flips the sign of the ascending result.
				if (OrderOfSort == SortOrder.Ascending)
				{
					return iComparisonResult;
				}
				else if (OrderOfSort == SortOrder.Descending)
				{
					return (-iComparisonResult);
				}
				else
				{
					return 0;
				}
			}

			/// <summary>
			/// Either parse throws when its cell is not a date, and Compare takes that as the
			/// signal to try the next type.
			/// </summary>
			public int CompareDateTime(ListViewItem listviewX, ListViewItem listviewY)
			{
				DateTime fileModifydateX = DateTime.Parse(listviewX.SubItems[ColumnToSort].Text);
				DateTime fileModifydateY = DateTime.Parse(listviewY.SubItems[ColumnToSort].Text);
				return DateTime.Compare(fileModifydateX, fileModifydateY);
			}

			public int CompareDecimal(ListViewItem listviewX, ListViewItem listviewY)
			{
				decimal decX = Decimal.Parse(listviewX.SubItems[ColumnToSort].Text);
				decimal decY = Decimal.Parse(listviewY.SubItems[ColumnToSort].Text);
				return Decimal.Compare(decX, decY);
			}

			public int CompareString(ListViewItem listviewX, ListViewItem listviewY)
			{
				return ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);
			}

			public int SortColumn
			{
				set { ColumnToSort = value; }
				get { return ColumnToSort; }
			}

			public SortOrder Order
			{
				get { return OrderOfSort; }
				set { OrderOfSort = value; }
			}

			private int ColumnToSort;
			private SortOrder OrderOfSort;
			private System.Collections.CaseInsensitiveComparer ObjectCompare;
		}

		private ListViewItemComparer _lvwItemComparer;
		
		public ErrorDataListControl()
		{
			InitializeComponent();
			// Makes the label a direct child of this control, so its z-order can be set against
			// the docked list.
			lblInformation.Parent = this;
		}

		private void InitializeListView()
		{
			lvErrorData.View = System.Windows.Forms.View.Details;
			lvErrorData.LabelEdit = true;
			lvErrorData.AllowColumnReorder = true;
			lvErrorData.FullRowSelect = true;
			lvErrorData.GridLines = true;
			lvErrorData.Sorting = System.Windows.Forms.SortOrder.Ascending;

			// set the column
			lvErrorData.Columns.Add("ID", 70, HorizontalAlignment.Left);
			lvErrorData.Columns.Add("Level", 40, HorizontalAlignment.Left);
			lvErrorData.Columns.Add("Time", 70, HorizontalAlignment.Left);
			lvErrorData.Columns.Add("Error Message", 300, HorizontalAlignment.Left);

			_lvwItemComparer = new ListViewItemComparer();
			lvErrorData.ListViewItemSorter = _lvwItemComparer;
		}

		public void SetInformationalMessage(string sInfo)
		{
			lblInformation.Text = sInfo;
		}

		/// <summary>
		/// The list fills the whole control, so the label is seen only when brought in front of it.
		/// Hiding it also sends it behind the list, so it cannot cover rows.
		/// </summary>
		public void DisplayInformational(bool bShow)
		{
			if (!bShow)
			{
				lblInformation.SendToBack();
				lblInformation.Visible = false;
			}
			else
			{
				lblInformation.BringToFront();
				lblInformation.Visible = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvErrorData = new System.Windows.Forms.ListView();
			this.chDate = new System.Windows.Forms.ColumnHeader();
			this.chLevel = new System.Windows.Forms.ColumnHeader();
			this.chLogger = new System.Windows.Forms.ColumnHeader();
			this.chMessage = new System.Windows.Forms.ColumnHeader();
			this.chException = new System.Windows.Forms.ColumnHeader();
			this.lblInformation = new System.Windows.Forms.Label();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chSource = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvErrorData
			// 
			this.lvErrorData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDate,
            this.chLevel,
            this.chLogger,
            this.chStatus,
            this.chSource,
            this.chMessage,
            this.chException});
			this.lvErrorData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErrorData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lvErrorData.GridLines = true;
			this.lvErrorData.Location = new System.Drawing.Point(0, 0);
			this.lvErrorData.Name = "lvErrorData";
			this.lvErrorData.Size = new System.Drawing.Size(736, 413);
			this.lvErrorData.TabIndex = 0;
			this.lvErrorData.UseCompatibleStateImageBehavior = false;
			this.lvErrorData.View = System.Windows.Forms.View.Details;
			// 
			// chDate
			// 
			this.chDate.Text = "Date";
			this.chDate.Width = 125;
			// 
			// chLevel
			// 
			this.chLevel.Text = "Level";
			this.chLevel.Width = 50;
			// 
			// chLogger
			// 
			this.chLogger.Text = "Logger";
			this.chLogger.Width = 100;
			// 
			// chMessage
			// 
			this.chMessage.Text = "Message";
			this.chMessage.Width = 250;
			// 
			// chException
			// 
			this.chException.Text = "Exception";
			this.chException.Width = 250;
			// 
			// lblInformation
			// 
			this.lblInformation.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblInformation.AutoSize = true;
			this.lblInformation.Enabled = false;
			this.lblInformation.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInformation.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lblInformation.Location = new System.Drawing.Point(250, 197);
			this.lblInformation.Name = "lblInformation";
			this.lblInformation.Size = new System.Drawing.Size(237, 19);
			this.lblInformation.TabIndex = 1;
			this.lblInformation.Text = "Information message to display.";
			this.lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblInformation.Visible = false;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 50;
			// 
			// chSource
			// 
			this.chSource.Text = "Source";
			this.chSource.Width = 250;
			// 
			// ErrorDataListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblInformation);
			this.Controls.Add(this.lvErrorData);
			this.Name = "ErrorDataListControl";
			this.Size = new System.Drawing.Size(736, 413);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ListView lvErrorData;
		private System.Windows.Forms.ColumnHeader chDate;
		private System.Windows.Forms.ColumnHeader chLevel;
		private System.Windows.Forms.ColumnHeader chMessage;
		private System.Windows.Forms.Label lblInformation;
		private System.Windows.Forms.ColumnHeader chLogger;
		private System.Windows.Forms.ColumnHeader chException;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chSource;
	}
}
