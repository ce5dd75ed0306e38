/*
 * Panel that fills its whole area with a linear gradient between two colours, then does normal
 * panel painting. The three properties only set fields and do not invalidate, so a change appears
 * at the next repaint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;	

namespace GradientPanel
{
    public class GradientPanel : Panel
    {
        /// <summary>
        /// Defaults until the properties are set; horizontal mode blends the start colour on the
        /// left into the end colour on the right.
        /// </summary>
        private LinearGradientMode gradientFillMode = LinearGradientMode.Horizontal;
        private Color gradientStartColor = Color.SkyBlue;
        private Color gradientEndColor = Color.Blue;
        private System.ComponentModel.IContainer components;

        public Color GradientStartColor
        {
            set
            {
                this.gradientStartColor = value;
            }
            get
            {
                return gradientStartColor;
            }
        }

        public Color GradientEndColor
        {
            set
            {
                this.gradientEndColor = value;
            }
            get
            {
                return gradientEndColor;
            }
        }

        public LinearGradientMode GradientFillMode
        {
            set
            {
                gradientFillMode = value;
            }
            get
            {
                return gradientFillMode;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            // LinearGradientBrush throws for a rectangle with zero width or height, so an empty
            // panel skips the fill.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                base.OnPaint(e);
                return;
            }
            // For a 900 by 68 panel in Vertical mode, the colour blends from the top row down to
            // the bottom row.
            LinearGradientBrush gradientBrush = new LinearGradientBrush(rect,
                GradientStartColor, GradientEndColor, GradientFillMode);
            g.FillRectangle(gradientBrush, rect);
            // Called after the fill, so Paint event handlers draw on top of the gradient.
            base.OnPaint(e);
        }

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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GradientPanel
            // 
            this.ResumeLayout(false);

        }
    }
}
