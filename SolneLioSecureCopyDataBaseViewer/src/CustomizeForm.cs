using System.ComponentModel;
using System.Windows.Forms;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    /// <summary>
    /// Form with no controls of its own. InitializeComponent only creates the component container
    /// and sets the caption and scaling; Dispose releases that container.
    /// </summary>
    public class CustomizeForm : Form
    {
        private System.ComponentModel.IContainer components;

        public CustomizeForm()
        {
            InitializeComponent();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "CustomizeForm";
        }

        #endregion
    }
}
