/*
 * A picture box, a link label and a label composed into one clickable item. Each public property
 * reads or writes a property of one of the three child controls and stores nothing of its own. A
 * click on the title is passed on through LinkClicked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    /// <summary>
    /// A link with an image on its left and a description under its title. Clicking the title
    /// raises LinkClicked with the panel itself as sender, so handlers can read the panel's Tag.
    /// </summary>
    public class LinkPanel : UserControl
    {
        private PictureBox m_pbImage;
        private LinkLabel m_llTitle;
        private Label m_lblDescription;

        public event LinkLabelLinkClickedEventHandler LinkClicked;

        public LinkPanel()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return m_llTitle.Text; }
            set { m_llTitle.Text = value; }
        }

        public Color TitleColor
        {
            get { return m_llTitle.LinkColor; }
            set { m_llTitle.LinkColor = value; }
        }

        public Font TitleFont
        {
            get { return m_llTitle.Font; }
            set { m_llTitle.Font = value; }
        }

        public string Description
        {
            get { return m_lblDescription.Text; }
            set { m_lblDescription.Text = value; }
        }

        public Color DescriptionColor
        {
            get { return m_lblDescription.ForeColor; }
            set { m_lblDescription.ForeColor = value; }
        }

        public Font DescriptionFont
        {
            get { return m_lblDescription.Font; }
            set { m_lblDescription.Font = value; }
        }

        public Image Image
        {
            get { return m_pbImage.Image; }
            set { m_pbImage.Image = value; }
        }

        public LinkBehavior LinkBehavior
        {
            get { return m_llTitle.LinkBehavior; }
            set { m_llTitle.LinkBehavior = value; }
        }

        private void llTitle_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no handler attached the event field is null, so a click with no subscriber does
            // nothing.
            if (LinkClicked != null)
            {
                LinkClicked(this, e);
            }
        }

        /// <summary>
        /// WinForms docks the last added control first, so the image takes the left strip, the
        /// title then takes the top of what remains and the description fills the rest. This puts
        /// both texts to the right of the image. Adding the controls in another order changes the
        /// layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pbImage = new PictureBox();
            this.m_llTitle = new LinkLabel();
            this.m_lblDescription = new Label();
            this.SuspendLayout();
            // 
            // m_pbImage
            // 
            this.m_pbImage.Dock = DockStyle.Left;
            this.m_pbImage.Size = new Size(48, 56);
            this.m_pbImage.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // m_llTitle
            // 
            this.m_llTitle.Dock = DockStyle.Top;
            this.m_llTitle.Size = new Size(248, 20);
            this.m_llTitle.TextAlign = ContentAlignment.BottomLeft;
            this.m_llTitle.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llTitle_LinkClicked);
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Dock = DockStyle.Fill;
            // 
            // LinkPanel
            // 
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_llTitle);
            this.Controls.Add(this.m_pbImage);
            this.Size = new Size(296, 56);
            this.ResumeLayout(false);
        }
    }
}
