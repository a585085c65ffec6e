/*
 * Draws a fixed-height list of text rows with a set alpha, using separate colours for every row up
 * to a chosen index, and adds a right-docked vertical scroll bar when there are more rows than
 * fit. Adding rows or changing the row limit recomputes the control's size and the scroll bar's
 * range through UpdateSize. The scroll bar's Scroll event and SetScrollBarPosition both move
 * TopIndex, and painting draws rows starting from it. IndexFromPoint maps a client point back to a
 * row using the same row height that painting uses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Utilities
{
    // A Listbox that is given a transparency level, a maximum number to display, and number highlighted
    public class MyListBox : UserControl
    {
        private int nOpacity = 128;
        protected List<string> Items = new List<string>();
        public int MaxNumItemsVisible
        {
            get
            {
                return nMaxNumItemsVisible;
            }
            set
            {
                nMaxNumItemsVisible = value;
                UpdateSize();
            }
        }
        /// <summary>
        /// Index of the first row drawn. Assigning it directly does not repaint; MyListBox_Scroll
        /// and SetScrollBarPosition call Invalidate after setting it.
        /// </summary>
        public int TopIndex;
        private int nMaxNumItemsVisible;
        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        private const float ItemHeightMultiplier = 1.25f;

        public int NumItemsVisible
        {
            get
            {
                // With 25 items and a limit of 10 this gives 10; with 3 items it gives 3.
                return Math.Min(MaxNumItemsVisible, Count);
            }
        }

        public int LastItemHighlighted
        {
            get
            {
                return nLastItemHighlighted;
            }
            set
            {
                nLastItemHighlighted = value;
            }
        }
        /// <summary>
        /// -1 means no row is drawn with the highlight colours, since painted indices start at 0 or
        /// above.
        /// </summary>
        private int nLastItemHighlighted = -1;
        public int Opacity
        {
            get
            {
                return nOpacity;
            }
            set
            {
                // Clamped to 0..255, so 300 is stored as 255 and -5 as 0.
                nOpacity = Math.Min(Math.Max(value, 0), 255);
            }
        }
        public int ItemHeight
        {
            get
            {
                // Rounded up so rows never overlap: a font height of 13 gives 16.25, which becomes
                // 17 pixels.
                return (int)Math.Ceiling(ItemHeightMultiplier * Font.GetHeight());
            }
        }

        // indicates whether the scroll bar is being displayed
        protected bool VScrollPresent
        {
            get
            {
                return Items.Count > MaxNumItemsVisible;
            }
        }


        private bool bVScrollPopupIsOpen;
        public bool VScrollPopupContains(Point screenPoint)
        {
            // The flag is overwritten with the result, so a point outside the menu clears it and
            // later calls return false without consulting the menu.
            if (bVScrollPopupIsOpen)
            {
                ContextMenuStrip cms = this.vScrollBar1.ContextMenuStrip;
                Point localPoint = cms.PointToClient(screenPoint);
                bVScrollPopupIsOpen = cms.ClientRectangle.Contains(localPoint);
            }
            return (bVScrollPopupIsOpen);
        }
        private Color cForeColorHighlighted;
        [System.ComponentModel.Browsable(true)]
        public Color ForeColorHighlighted
        {
            get
            {
                return cForeColorHighlighted;
            }
            set
            {
                cForeColorHighlighted = value;
            }
        }
        private Color cBackColorHighlighted;
        [System.ComponentModel.Browsable(true)]
        public Color BackColorHighlighted
        {
            get
            {
                return cBackColorHighlighted;
            }
            set
            {
                cBackColorHighlighted = value;
            }
        }

        public MyListBox()
        {
            // Must run before MaxNumItemsVisible is set below, because that setter calls
            // UpdateSize, which uses vScrollBar1.
            InitializeComponent();
            // Makes this control permit back colors with transparency
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Starts this control off more transparent than it would otherwise be, to indicate that it is not active.
            BackColor = Color.FromArgb(128, Color.White);
            ForeColor = Color.FromArgb(255, Color.Black);
            BackColorHighlighted = Color.FromArgb(128, 0, 0, 255);
            ForeColorHighlighted = Color.FromArgb(255, Color.White);
            MaxNumItemsVisible = 10;
            Location = new Point(0, 0);
        }

        public void Add(string item)
        {
            Items.Add(item);
            UpdateSize();
        }

        
        public int IndexFromPoint(Point p)
        {
            if (p.X < 0 || p.X > Size.Width) return (-1);
            if (p.Y < 0 || p.Y > Size.Height) return (-1);
            // Integer division picks the row: with a row height of 20, TopIndex 3 and Y 45, this
            // returns 45 / 20 + 3 = 5.
            return (p.Y / (ItemHeight) + TopIndex);
        }


        private void UpdateSize()
        {
            // The row limit is treated as at least 1, then capped by the item count. With 25 items
            // and a limit of 10 the height is ten rows, and an empty list gives a height of 0.
            int height = ItemHeight * Math.Min(Math.Max(1, MaxNumItemsVisible), Items.Count);
            int width = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                // The width is that of the widest item text in this Font, so it must be recomputed
                // whenever items or the font change.
                int w = TextRenderer.MeasureText(Items[i], Font).Width;
                width = Math.Max(width, w);
            }
            if (VScrollPresent)
            {
                width += SystemInformation.VerticalScrollBarWidth;
            }
            if (VScrollPresent)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Minimum = 0;
                // One scroll position per item, so Value equals the TopIndex to show; with 25
                // items the range is 0..24, and a page of ten rows lets the user scroll to 15.
                vScrollBar1.Maximum = Items.Count - 1;
                vScrollBar1.LargeChange = Math.Max(1, MaxNumItemsVisible);
                Invalidate();
            }
            else
            {
                vScrollBar1.Visible = false;
            }
            Size = new Size(width, height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Rectangle for drawing highliter on a selected item (of a listbox-type menu)
            Rectangle rectHighlight = new Rectangle();
            rectHighlight.X = 1;
            rectHighlight.Width = Size.Width;
            rectHighlight.Height = ItemHeight;

            // Rectangle for drawing the text in a ListBox-type menu
            Rectangle rect = new Rectangle();
            rect.X = 1;
            rect.Width = Size.Width;
            rect.Height = (int)(ItemHeightMultiplier * Font.Height);

            Brush backBrush, foreBrush;

            Brush BackBrush = new SolidBrush(BackColor);
            Brush ForeBrush = new SolidBrush(ForeColor);
            Brush BackBrushHighlighted = new SolidBrush(BackColorHighlighted);
            Brush ForeBrushHighlighted = new SolidBrush(ForeColorHighlighted);
            // Draws at most the visible row count, starting at TopIndex and stopping at the last
            // item, with each row placed relative to the top of the control.
            for (int i = TopIndex; i <= TopIndex + (Math.Min(Items.Count, MaxNumItemsVisible) - 1) && i < Items.Count; i++)
            {
                if (i <= LastItemHighlighted)
                {
                    backBrush = BackBrushHighlighted;
                    foreBrush = ForeBrushHighlighted;
                }
                else
                {
                    backBrush = BackBrush;
                    foreBrush = ForeBrush;
                }

                // draw the highlighting box & text
                rectHighlight.Y = (i - TopIndex) * ItemHeight;
                rect.Y = (i - TopIndex) * ItemHeight;
                // Integer division centres the text: a row height of 20 and a font height of 15
                // shift the text down by 2 pixels.
                rect.Y += (ItemHeight - Font.Height) / 2; // to center the text


                e.Graphics.FillRectangle(backBrush, rectHighlight);
                e.Graphics.DrawString(Items[i].ToString(), Font, foreBrush, rect, StringFormat.GenericDefault);
            }
            // All four brushes are created on every paint, so each one is disposed here after the
            // loop.
            BackBrush.Dispose();
            ForeBrush.Dispose();
            BackBrushHighlighted.Dispose();
            ForeBrushHighlighted.Dispose();
        }

        private void MyListBox_Scroll(object sender, ScrollEventArgs e)
        {
            // Also wired to the control's own Scroll event in InitializeComponent, so either
            // source moves the first visible row.
            TopIndex = e.NewValue;
            Invalidate();
        }
        public void SetScrollBarPosition(int nPosition)
        {
            // ScrollBar.Value throws ArgumentOutOfRangeException when the position is outside
            // Minimum..Maximum, and in that case TopIndex is left unchanged.
            vScrollBar1.Value = nPosition;
            TopIndex = nPosition;
            Invalidate();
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vScrollBar1 = new MyVScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(227, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new Size(17, 150);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Scroll += new ScrollEventHandler(this.MyListBox_Scroll);
            // 
            // MyListBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "MyListBox";
            this.Size = new Size(244, 150);
            this.Scroll += new ScrollEventHandler(this.MyListBox_Scroll);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked to the right edge. UpdateSize sets its visibility and range, and its Scroll event
        /// drives TopIndex.
        /// </summary>
        private VScrollBar vScrollBar1;


        #endregion
    }
}
