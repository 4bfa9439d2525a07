// Stand-in for VListView of Vector's common-controls library, which can't be had: a ListView with the members
// EcuControl calls, written from its calls. Public WinForms API only, so it behaves the same under Mono and on Windows.
namespace Vector.DFS.CommonControls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class VListView : ListView
    {
        /// <summary>
        /// The control that draws the user information over the list's client area while one is set.
        /// </summary>
        private Control mUserInformation;

        public bool DoubleBufferedEnabled
        {
            get => this.DoubleBuffered;
            set => this.DoubleBuffered = value;
        }

        /// <summary>
        /// Tooltips for truncated labels: the public ListView has no such style, so this only keeps the value.
        /// </summary>
        public bool LabelTipEnabled { get; set; }

        /// <summary>
        /// Images on sub items: the public ListView has no such style, so this only keeps the value.
        /// </summary>
        public bool SubItemImagesEnabled { get; set; }

        /// <summary>
        /// Shows the passed message inside the list, in the passed font and colour, until it is cleared.
        /// </summary>
        public void SetUserInformation(string message, Font font, Color color)
        {
            if (this.mUserInformation == null)
            {
                this.mUserInformation = new Control { Name = "UserInformation", Dock = DockStyle.Fill };
                this.mUserInformation.Paint += UserInformation_Paint;
                this.mUserInformation.Resize += (sender, e) => ((Control)sender).Invalidate();
                this.Controls.Add(this.mUserInformation);
            }

            this.mUserInformation.Text = message;
            this.mUserInformation.Font = font;
            this.mUserInformation.ForeColor = color;
            this.mUserInformation.BringToFront();
            this.mUserInformation.Invalidate();
        }

        /// <summary>
        /// Removes the message, so the list's items show as usual.
        /// </summary>
        public void ClearUserInformation()
        {
            if (this.mUserInformation != null)
            {
                this.Controls.Remove(this.mUserInformation);
                this.mUserInformation.Dispose();
                this.mUserInformation = null;
            }
        }

        /// <summary>
        /// Draws the message in its own colour, also while the list is disabled.
        /// </summary>
        private static void UserInformation_Paint(object sender, PaintEventArgs e)
        {
            var control = (Control)sender;
            var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
            TextRenderer.DrawText(e.Graphics, control.Text, control.Font, control.ClientRectangle, control.ForeColor, flags);
        }
    }
}
