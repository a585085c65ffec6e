/*
 * Shows an undo or redo history as a drop-down under a tool-strip split button and turns mouse
 * hovering into live previews. DefineDropDown claims the single static instance slot, installs a
 * MouseHook, swaps in a custom renderer, places the control below the button, fills the list and
 * adds the control to the parent form. While it is open, the listBox events and MouseHookProc keep
 * indexOfHighestItem as the hovered row. Each change calls previewDelegate with that row plus one
 * and rewrites the label. A left click on the list calls actionDelegate the same way, and every
 * teardown goes through DestroyDropDown, which reverses the setup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyviRo;

namespace Utilities {
	public class UndoRedoDropDown : UserControl {
		/// <summary>
		/// n counts the steps to preview or apply, so 0 means none and hovering row 2 gives 3.
		/// </summary>
		public delegate void UndoRedoDelegate( int n );
		public delegate void CloseDelegate();

		private Form parentForm;
		private ToolStripSplitButton activatingButton;
		private ToolTip toolTip;
		private UndoRedoDelegate previewDelegate;
		private UndoRedoDelegate actionDelegate;
		private CloseDelegate closeDelegate;
		private bool bRedo;
		/// <summary>
		/// Zero-based row under the mouse, or -1 when none is highlighted; every delegate call
		/// passes this value plus one.
		/// </summary>
		private int indexOfHighestItem;
		/// <summary>
		/// Shared by all instances, so at most one drop-down is open at a time; DefineDropDown
		/// raises it and DestroyDropDown lowers it.
		/// </summary>
		private static int nInstanceCount = 0;

		private System.Windows.Forms.Label label;
		private MyListBox listBox;
		private static Color colorHighlightedBackground = Color.FromArgb( 0, 0x33, 0x99, 0xff );
		private MouseHook MouseHook;
		private ToolStripRenderer SaveToolStripRenderer;
		private System.ComponentModel.IContainer components;

		// button-down messages, client and non-client area
		private int[] mouseClickMessages = new int[] { 513, 516, 519, 523, 161, 164, 167, 171 };
		private int mouseMoveMessage = 512;
		private int mouseWheelMessage = 522;

		public static int InstanceCount {
			get {
				return nInstanceCount;
			}
		}

		public ToolStripSplitButton ActivatingButton {
			get {
				return activatingButton;
			}
		}

		public UndoRedoDropDown() {
			InitializeComponent();
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			// The alpha of 200 makes the background partly transparent, which WinForms only
			// accepts after SupportsTransparentBackColor has been set on the line before.
			BackColor = Color.FromArgb( 200, Color.White );
			// Drops the designer's border on the list so the Paint handler draws the only frame.
			listBox.BorderStyle = BorderStyle.None;
		}

		#region Component Designer generated code

		/// <summary> Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
		private void InitializeComponent() {
			this.label = new System.Windows.Forms.Label();
			this.listBox = new MyListBox();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.BackColor = System.Drawing.Color.Transparent;
			this.label.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label.ForeColor = System.Drawing.Color.Black;
			this.label.Location = new System.Drawing.Point( 9, 112 );
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size( 120, 20 );
			this.label.TabIndex = 0;
			this.label.Text = "label";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// listBox
			// 
			this.listBox.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
			this.listBox.BackColorHighlighted = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 128 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
			this.listBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBox.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
			this.listBox.ForeColorHighlighted = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
			this.listBox.LastItemHighlighted = -1;
			this.listBox.Location = new System.Drawing.Point( 10, 9 );
			this.listBox.MaxNumItemsVisible = 10;
			this.listBox.Name = "listBox";
			this.listBox.Opacity = 128;
			this.listBox.Size = new System.Drawing.Size( 120, 91 );
			this.listBox.TabIndex = 0;
			this.listBox.MouseLeave += new System.EventHandler( this.listBox_MouseLeave );
			this.listBox.MouseMove += new System.Windows.Forms.MouseEventHandler( this.listBox_MouseMove );
			this.listBox.MouseDown += new System.Windows.Forms.MouseEventHandler( this.listBox_MouseDown );
			// 
			// UndoRedoDropDown
			// 
			this.Controls.Add( this.listBox );
			this.Controls.Add( this.label );
			this.DoubleBuffered = true;
			this.Name = "UndoRedoDropDown";
			this.Paint += new System.Windows.Forms.PaintEventHandler( this.UndoRedoDropDown_Paint );
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Called by the button to define the drop-down.
		/// </summary>
		/// <param name="parentForm">The form that contains the activating button.</param>
		/// <param name="activatingButton">The button that activated the drop-down.</param>
		/// <param name="toolTip">The tool tip associated with the button, if it showed up.</param>
		/// <param name="previewDelegate">Called for each undo/redo entry while the cursor is over
		/// any (each recursive call removes the previous one).</param>
		/// <param name="actionDelegate">Called when the mouse has been clicked.</param>
		/// <param name="closeDelegate">Called when the drop-down goes away.</param>
		/// <param name="stringList">List of strings that make up the drop-down list.</param>
		/// <param name="bRedo">Indicates whether this is undo (false) or redo (true).</param>
		/// <returns>true if the drop-down was opened, false if it was not.</returns>
		public bool DefineDropDown(
			Form parentForm,
			ToolStripSplitButton activatingButton,
			ToolTip toolTip,
			UndoRedoDelegate previewDelegate,
			UndoRedoDelegate actionDelegate,
			CloseDelegate closeDelegate,
			string[] stringList,
			bool bRedo
		) {
			// A second drop-down is refused while one is open, leaving the caller's button and
			// delegates untouched.
			if( nInstanceCount > 0 ) {
				Program.DebugWriteLine( "DefineDropDpwm: early exit " + nInstanceCount.ToString() );
				return false;
			}
			nInstanceCount++;

			// Mouse events from the hook are routed to MouseHookProc, which also handles those
			// that fall outside this control.
			MouseHook = new MouseHook( new WindowsHook.HookEventHandler( MouseHookProc ) );
			if( !MouseHook.Install() ) {
				nInstanceCount--;
				return false;
			}

			this.parentForm = parentForm;
			this.activatingButton = activatingButton;
			this.toolTip = toolTip;
			this.previewDelegate = previewDelegate;
			this.actionDelegate = actionDelegate;
			this.closeDelegate = closeDelegate;
			this.bRedo = bRedo;
			// Starts with no row highlighted, so the label reads Cancel and the first preview asks
			// for zero steps.
			indexOfHighestItem = -1;

			// set the label's string
			WriteLabel();

			// add our own renderer to the host and position it
			ToolStrip hostToolStrip = activatingButton.GetCurrentParent();
			// Saved before replacement so that DestroyDropDown can restore the tool strip's own
			// renderer.
			SaveToolStripRenderer = hostToolStrip.Renderer;
			hostToolStrip.Renderer = new DropDownToolStripRenderer( this );
			// The position is the button's left edge at the tool strip's bottom in strip
			// coordinates, mapped through screen space into the form's client area; for a button
			// at x 50 on a strip 25 high, the strip point (50, 25) lands just under the button.
			int x = activatingButton.Bounds.Left;
			int y = hostToolStrip.Bounds.Height;
			Point pt = new Point( x, y );
			pt = hostToolStrip.PointToScreen( pt );
			pt = parentForm.PointToClient( pt );
			Location = pt;

			// Set the font to correspond with that of the button.
			listBox.Font = activatingButton.Font;
			label.Font = activatingButton.Font;

			// wait while we populate so it shows correctly
			Cursor saveCursor = MainForm.MAINFORM.Cursor;
			MainForm.MAINFORM.Cursor = Cursors.WaitCursor;
			// Four spaces pad each side of every entry, and this rewrites the caller's array in
			// place.
			string pad = "    ";
			for( int i = 0; i < stringList.Length; i++ )
				stringList[i] = pad + stringList[i] + pad;
			PopulateListBox( stringList );
			// Layout runs after the list is filled because it reads the list box's size and item
			// height.
			SetSizesAndLocations( stringList );
			MainForm.MAINFORM.Cursor = saveCursor;

			// NOTE: This just places it on TOP. I can't tell how to put in the
			// position that I want. So we get it on top so it owns the mouse.
			// We own the mouse so that we can control when we respond to events.

			parentForm.Controls.Add( this );
			if( previewDelegate != null )
				previewDelegate( indexOfHighestItem + 1 );	// 0 is initial state, + 1 to adjust
			return true;
		}

		// This gets called by the button when we MUST die immediately, such as
		// when the button is pressed again.
		// Note that it maybe have been called, via the tail end of MouseHookProc,
		// during execution of MouseHook Proc, which will call UninstallMouseHook,
		// and cause the hook to delete itself. Thus we must always call
		// DestroyDropDown AFTER calling UninstallMouseHook, which we do.
		// It is also important that DestroyDropDown not be recursive: {
		// if( nInstanceCount > 0 ) return; }. We'll have lingering dangling
		// MouseHook's active if that's the case, and that leads to {"Attempted to
		// read or write protected memory. This is often an indication that other
		// memory is corrupt.", 1412 unmanaged breakpoints at runtime.

		/// <summary>
		/// Called whenever we have to go away. E.g., mouse button was clicked.
		/// </summary>
		public void DestroyDropDown() {
			Program.Enter( "UndoRedoDropDown.DestroyDropDown" );
			// The slot is freed and the hook removed before the renderer and the form are touched.
			nInstanceCount--;
			MouseHook.Uninstall();

			// unhook our special renderer 
			activatingButton.GetCurrentParent().Renderer = SaveToolStripRenderer;

			parentForm.Controls.Remove( this );
			parentForm.Focus();	// force this, otherwise we lose focus permanently!
			parentForm = null;	// This is used as check later in MouseHook
			// closeDelegate runs after the control has left the form but before the delegates are
			// cleared.
			if( closeDelegate != null )
				closeDelegate();

			// Clearing the delegates means late mouse events after teardown trigger no preview and
			// no action.
			previewDelegate = null;
			actionDelegate = null;
			closeDelegate = null;

			// To ensure button is refreshed with change to ToolStripSplitButton.Pressed.
			MainForm.MAINFORM.Invalidate();
			Program.Exit( "UndoRedoDropDown.DestroyDropDown" );
		}

		/// <summary>
		/// Populates the ListBox with our items.
		/// </summary>
		/// <param name="stringList">List of lines in the button drop-down.</param>
		private void PopulateListBox( string[] stringList ) {
			for( int i = 0; i < stringList.Length; i++ )
				listBox.Add( stringList[i] );
		}

		/// <summary>
		/// Called after PopulateListBox to set the sizes as needed.
		/// </summary>
		/// <param name="stringList">List of lines in the button drop-down.</param>
		private void SetSizesAndLocations( string[] stringList ) {
			// The list sits inside a 1-pixel frame with the label below a 2-pixel gap, and 3
			// pixels of frame and gap are added to the height; a 120 by 91 list with ItemHeight 13
			// gives a 26-high label at (1, 93) and a 122 by 120 control.
			listBox.MaxNumItemsVisible = 10;

			// the list box
			listBox.Location = new Point( 1, 1 );
			// For the size of the label we want 2 * ItemHeight to capture any down part.
			label.Size = new Size( listBox.Size.Width, 2 * listBox.ItemHeight );
			label.Location = new Point( 1, listBox.Size.Height + 2 );
			Size = new Size( listBox.Size.Width + 2, listBox.Size.Height + label.Size.Height + 3 );
		}

		private void WriteLabel() {
			String info;
			// The label text follows the highlighted row: -1 reads Cancel, row 0 uses the one-step
			// text, and row 3 fills the many-steps format with 4.
			if( bRedo ) {
				if( indexOfHighestItem < 0 ) {
					info = "Cancel";
				} else if( indexOfHighestItem == 0 ) {
					info = CyviRo.CyviRo.infoRedoOne;
				} else {
					info = String.Format( CyviRo.CyviRo.infoRedoMany, indexOfHighestItem + 1 );
				}
			} else {
				if( indexOfHighestItem < 0 ) {
					info = "Cancel";
				} else if( indexOfHighestItem == 0 ) {
					info = CyviRo.CyviRo.infoUndoOne;
				} else {
					info = String.Format( CyviRo.CyviRo.infoUndoMany, indexOfHighestItem + 1 );
				}
			}
			label.Text = info;
		}

		/// <summary>More general than listBox_MouseMove, since listBox_MouseMove won't
		/// get called when the cursor is within the drop-down, not over the listBox part.</summary>
		public unsafe void MouseHookProc( object sender, HookEventArgs e ) {
			// wParam carries the mouse message id, and only button-down, move and wheel messages
			// are acted on.
			int eventCode = (int)e.wParam;
			bool isButtonEvent = ( Array.IndexOf( mouseClickMessages, eventCode ) >= 0 );
			bool isMoveEvent = ( ( eventCode == mouseMoveMessage ) );
			bool isWheelEvent = ( ( eventCode == mouseWheelMessage ) );
			if( isButtonEvent || isMoveEvent || isWheelEvent ) {
				// lParam points at the hook's MSLLHOOKSTRUCT, whose point is in screen coordinates
				// and is converted to each control's client space.
				MouseHook.MSLLHOOKSTRUCT s = (MouseHook.MSLLHOOKSTRUCT)Marshal.PtrToStructure( e.lParam, typeof( MouseHook.MSLLHOOKSTRUCT ) );
				ToolStrip hostToolStrip = activatingButton.GetCurrentParent();
				Point dropDownPt = this.PointToClient( s.point );
				Point listBoxPt = listBox.PointToClient( s.point );
				Point labelPt = label.PointToClient( s.point );
				Point toolStrPt = hostToolStrip.PointToClient( s.point );
				bool bInDropDown = ClientRectangle.Contains( dropDownPt );
				bool bInScrollBar = listBox.VScrollPopupContains( s.point );
				// A point over the list's scroll-bar popup also counts as inside the drop-down.
				bInDropDown = bInDropDown || bInScrollBar;
				bool bAnItemIsHighlighted = ( indexOfHighestItem != -1 );
				listBox.LastItemHighlighted = indexOfHighestItem;
				bool bInLabelPart = label.ClientRectangle.Contains( labelPt );
				bool bInToolStrip = activatingButton.Bounds.Contains( toolStrPt );
				// Clicks outside the drop-down, or on the label, close it without applying
				// anything; clicks on list rows are left to listBox_MouseDown.
				if( isButtonEvent && ( !( bInDropDown ) || bInLabelPart ) ) {
					// clicked outside of DropDown or into its label part
					DestroyDropDown();
				} else if( isMoveEvent ) {
					// mouse moved
					int lastItemHighlightedIndex = indexOfHighestItem;
					// Only leaving the drop-down clears the highlight here, because rows inside
					// are tracked by listBox_MouseMove.
					if( !( bInDropDown ) )
						indexOfHighestItem = -1;
					if( lastItemHighlightedIndex != indexOfHighestItem ) {
						CallPreviewDelegate();
						WriteLabel();	// change the help text
					}
				} else if( isWheelEvent ) {
					if( bAnItemIsHighlighted ) {		// only if DropDown is open
						// The signed high word of mouseData is divided by 120 and negated, so a
						// value of -240 gives delta 2 and moves the list two rows down.
						int delta = -(short)( s.mouseData >> 16 ) / 120;
						int maxTopIndex;
						if( listBox.Count > listBox.NumItemsVisible ) {
							// With 15 items and 10 visible, maxTopIndex is 5 and TopIndex is
							// clamped to 0 through 5.
							maxTopIndex = listBox.Count - listBox.NumItemsVisible;
							int t1 = listBox.TopIndex;
							int t0 = listBox.TopIndex;
							t1 += delta;
							t1 = Math.Max( 0, Math.Min( t1, maxTopIndex ) );
							listBox.TopIndex = t1;    // here the scroll wheel moves which items are visible
							listBox.SetScrollBarPosition( listBox.TopIndex );
							// listBox.TopIndex has when at limit, e.g. -1 even though it's
							// showing the expected top of its list, so compare convert and compare
							if( t1 != t0 ) {
								int x = listBoxPt.X;
								int y = listBoxPt.Y;
								MouseEventArgs args = new MouseEventArgs( MouseButtons.None, 0, x, y, 0 );
								listBox_MouseMove( sender, args );
							}
						}
					}
				}
			}

		}

		private void listBox_MouseMove( object sender, MouseEventArgs e ) {
			int lastItemHighlightedIndex = indexOfHighestItem;
			// IndexFromPoint gives the row under the cursor; the preview fires only when the row
			// changes, but the label is always rewritten.
			indexOfHighestItem = listBox.IndexFromPoint( e.Location );
			if( indexOfHighestItem == -1 )
				indexOfHighestItem = -1;	// become true indication of no items being hilited
			if( lastItemHighlightedIndex != indexOfHighestItem )
				CallPreviewDelegate();
			WriteLabel();
		}

		private void listBox_MouseLeave( object sender, EventArgs e ) {
			int lastItemHighlighted = indexOfHighestItem;
			// Leaving the list clears the highlight and previews zero steps.
			indexOfHighestItem = -1;
			if( lastItemHighlighted != indexOfHighestItem )
				CallPreviewDelegate();
			WriteLabel();	// change the help text so it says no actions
		}

		private void CallPreviewDelegate() {
			// Pushes the new row to the list box and repaints it before asking for the preview.
			listBox.LastItemHighlighted = indexOfHighestItem;
			listBox.Invalidate();
			if( previewDelegate != null )
				previewDelegate( indexOfHighestItem + 1 );	// 0 is initial state, + 1 to adjust
		}

		private void listBox_MouseDown( object sender, MouseEventArgs e ) {
			// A left click applies index plus one steps, which is 0 when no row is highlighted,
			// and then closes the drop-down.
			if( e.Button == MouseButtons.Left ) {
				if( actionDelegate != null )
					actionDelegate( indexOfHighestItem + 1 );	// 0 is initial state, + 1 to adjust
				DestroyDropDown();
			}
		}

		/// <summary>
		/// The DropDown does not mess with the button -- but it could (future).
		/// Draws the double line between the ListBox and the Label and a black border.
		/// </summary>
		private void UndoRedoDropDown_Paint( object sender, PaintEventArgs e ) {
			// Draws the left, bottom and right edges, the separator just below the list, and a top
			// edge that runs from the right corner back to the button's width; with a 122-wide
			// control and a 60-wide button the top line spans x 121 to 59, leaving the stretch
			// under the button open.
			Rectangle r = ClientRectangle;
			Pen pen = new Pen( Color.Black );
			e.Graphics.DrawLine( pen, 0, 0, 0, r.Height - 1 );
			e.Graphics.DrawLine( pen, 0, r.Height - 1, r.Width - 1, r.Height - 1 );
			e.Graphics.DrawLine( pen, 0, listBox.Size.Height + 1, r.Width - 1, listBox.Size.Height + 1 );
			e.Graphics.DrawLine( pen, r.Width - 1, r.Height - 1, r.Width - 1, 0 );
			int w = activatingButton != null ? activatingButton.Bounds.Width - 1 : 0;	// get border width too at top
			e.Graphics.DrawLine( pen, r.Width - 1, 0, w, 0 );
			pen.Dispose();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
