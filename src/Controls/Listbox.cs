/*
 * Draws a scrollable list of strings inside a framed box with a vertical scroll bar along the
 * right edge, and moves a cursor through it from key presses. The cursor (cursorIndex) and the
 * selection (selectedIndex) are separate: Up and Down move only the cursor, while Enter copies the
 * cursor into the selection and raises SelectionChanged. Render works out which slice of items to
 * show from displayStartIndex and the cursor, stores the new start back, then feeds the same
 * numbers to the scroll bar. Border settings live in the frame object and are forwarded to it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using CALRILOR.Widgets;

namespace CALRILOR.Widgets.Controls
{
	public class Listbox : BaseWidgetControl, IBorderedControl, ITextControl
	{
		#region Events
		event EventHandler selectionChanged;
		public event EventHandler SelectionChanged
		{
			add
			{
				selectionChanged += value;
			}
			remove
			{
				selectionChanged -= value;
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// Receives this control's background and area on every Render; the border properties below
		/// read and write it directly.
		/// </summary>
		protected Frame frame = new Frame();
		protected VScrollBar vscrollbar = new VScrollBar();
		protected ArrayList items = new ArrayList();
		/// <summary>
		/// -1 means nothing is selected, while the cursor starts on row 0.
		/// </summary>
		protected int selectedIndex = -1;
		protected int cursorIndex = 0;
		/// <summary>
		/// Index of the first row drawn; Render rewrites it after clamping it to the cursor and the
		/// list length.
		/// </summary>
		protected int displayStartIndex = 0;
		protected bool showScrollbar = true;
		protected Color fontColor = Color.Blue;
		protected Font font = new Font("Tahoma",12,FontStyle.Bold);
		#endregion

		#region ctor
		public Listbox()
		{
		}
		#endregion // ctor
		
		#region Public Methods ISimpleList
		public void Add(string value) 
		{
			items.Add(value);
		}
		public void AddRange(ICollection c) 
		{
			items.AddRange(c);
		}
		public void Clear () 
		{
			items.Clear();
			cursorIndex = 0;
		}
		public int Count 
		{
			get
			{
				return items.Count;
			}
		}
		public void Insert(int index, string value) 
		{
			items.Insert(index, value);
		}
		public void Remove(string value) 
		{
			items.Remove(value);
		}
		public void RemoveAt(int index) 
		{
			items.RemoveAt(index);
		}
		public void Sort() 
		{
			items.Sort();
		}
		public void Sort(IComparer comparer) 
		{
			items.Sort(comparer);
		}
		public int SelectedIndex
		{
			set
			{
				selectedIndex = value;
				// Clamped into -1..Count-1: with 5 items, 7 becomes 4 and -3 becomes -1; with an
				// empty list every value becomes -1.
				if (selectedIndex < 0)
					selectedIndex = -1;
				else if (selectedIndex >= items.Count)
					selectedIndex = items.Count-1;
			}
			get
			{
				return selectedIndex;
			}
		}
		public string SelectedText
		{
			get
			{
				return (string)items[selectedIndex];
			}
		}
		#endregion
		public bool ShowScrollbar 
		{
			set
			{
				showScrollbar = value;
			}
			get
			{
				return showScrollbar;
			}
		}
		public int CursorIndex
		{
			set
			{
				cursorIndex = value;
			}
			get
			{
				return cursorIndex;
			}
		}
		public void CursorUp()
		{
			cursorIndex--;
			if (cursorIndex<0)
				cursorIndex = 0;
		}
		public void CursorDown()
		{
			cursorIndex++;
			// On an empty list Count-1 is -1, so the cursor becomes -1; CursorUp then lifts it
			// back to 0.
			if (cursorIndex>=items.Count)
				cursorIndex = items.Count-1;
		}
		public void Select()
		{
			// A negative cursor leaves the selection unchanged, but the event below is still
			// raised, with null event args.
			if (cursorIndex>=0)
				selectedIndex = cursorIndex;

			if (selectionChanged != null) 
				selectionChanged(this,null);
		}
		#region Public Methods IWidgetControl
		public override void Render(Graphics g)
		{	
			if(!isVisible) return;
			frame.BackgroundColor = this.backgroundColor;
			frame.ScreenArea = this.screenArea;
			frame.Render( g );

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.FormatFlags = StringFormatFlags.NoWrap;

			// Row height comes from measuring a sample string in the current font; the width is
			// then forced to the box width minus 12 so every row is the same size.
			SizeF itemSize = g.MeasureString("aj!blah", font, (int)Width-12, format);
			itemSize.Width = Width-12;
			// One row fewer than fits: Height 100 and a row height of 19 give 100/19 = 5.26,
			// truncated to 5, minus 1 = 4.
			int visibleItems = (int)(this.Height / itemSize.Height)-1;
			float screenLoc = this.Top + 4;
			int displayIndex = this.displayStartIndex;
			// The order of these clamps matters. First pull the window back so it is not past the
			// end. Then make it follow the cursor down, so that the cursor is on one of the first
			// visibleItems rows, then up. The final check stops a short list from producing a
			// negative start.
			if (this.displayStartIndex > items.Count-visibleItems)
				displayIndex = items.Count-visibleItems;
			// Example: 10 items, 4 visible rows, start 0 and cursor 6. The first clamp does
			// nothing, this one sets the start to 6-4+1 = 3, so rows 3 to 6 show with the cursor
			// on the last of them.
			if (this.cursorIndex >= displayIndex+visibleItems)
				displayIndex = this.cursorIndex-visibleItems+1;
			if (this.cursorIndex < displayIndex)
				displayIndex = this.cursorIndex;
			// When there are no items the draw loop below exits before it indexes into the list.
			if (displayIndex < 0 && items.Count>0)
				displayIndex = 0;
			this.displayStartIndex = displayIndex;

			// The scroll bar is given Count as its item count. With no items that is 0, and
			// VScrollBar divides by this value.
			this.vscrollbar.ItemCount = items.Count;
			this.vscrollbar.ItemsDisplayed = visibleItems;
			this.vscrollbar.ScrollIndex = displayIndex;
			// An 8-pixel strip inside the right edge at full height; a rounded border shrinks it
			// by the radius at top and bottom so it stays inside the corners.
			this.vscrollbar.ScreenArea = new RectangleF(Right-8, (int)Top, 8, (int)Height);
			if (frame.BorderStyle == FrameStyle.Rounded)
			{
				vscrollbar.Top+=frame.RoundedBorderRadius;
				vscrollbar.Height-=2*frame.RoundedBorderRadius;
			}										
			this.vscrollbar.BackgroundColor = this.backgroundColor;
			this.vscrollbar.BorderColor = this.frame.BorderColor;
			this.vscrollbar.BorderWidth = this.frame.BorderWidth;
			this.vscrollbar.FontColor = this.fontColor;

			// These brushes and the format above are disposed at the end of Render.
			Brush drawBrush = new SolidBrush(fontColor);
			Brush selBrush = new SolidBrush(Color.Yellow);

			// Stops when the next row would not fit above the bottom edge, or after the last item.
			while (screenLoc < Bottom-itemSize.Height)
			{
				if (displayIndex < 0 || items.Count == 0)
				{
					break;
				}
				if (displayIndex == this.cursorIndex)
					using (Brush cursorBrush = new SolidBrush(Color.FromArgb(128,Color.Blue))) g.FillRectangle(cursorBrush,new RectangleF(new PointF(Left+4,screenLoc),itemSize));

				// A black copy one pixel right and down is drawn first as a shadow; the row text
				// is then drawn in yellow if selected, otherwise in FontColor.
				g.DrawString( items[displayIndex].ToString(), font, Brushes.Black, new RectangleF(new PointF(Left+5,screenLoc+1),itemSize),format);
				g.DrawString( items[displayIndex].ToString(), font,  selectedIndex==displayIndex?selBrush:drawBrush,  new RectangleF(new PointF(Left+4,screenLoc),itemSize),format);
				screenLoc+=itemSize.Height;
				displayIndex++;
				if (displayIndex == this.items.Count)
				{
					break;
				}
			}
			// The scroll bar's values were set above even when it is hidden.
			if (showScrollbar)
				this.vscrollbar.Render(g);
			drawBrush.Dispose();
			selBrush.Dispose();
			format.Dispose();
		}
		#endregion

		#region Public Methods IStorable implementation
		public override string getXML()
		{
			// The Listbox block replaces the base marker and ends with a fresh marker for
			// subclasses; the items, cursor and selection are not written.
			string retval = base.getXML();
			StringBuilder sb = new StringBuilder();
			sb.Append("<!-- Listbox Props -->\n");
			sb.Append(SerializationHelper.GetPropertyXML("BorderStyle",this.BorderStyle));
			sb.Append(SerializationHelper.GetPropertyXML("BorderColor",this.BorderColor));
			sb.Append(SerializationHelper.GetPropertyXML("BorderWidth",this.BorderWidth));	
			sb.Append(SerializationHelper.GetPropertyXML("RoundedBorderRadius",this.RoundedBorderRadius));
			sb.Append(SerializationHelper.GetPropertyXML("Font",this.Font));
			sb.Append(SerializationHelper.GetPropertyXML("FontColor",this.FontColor));
			sb.Append(SerializationHelper.GetPropertyXML("ShowScrollbar",this.ShowScrollbar));
				
			sb.Append("<!-- Additional Props -->\n");
			retval = retval.Replace("<!-- Additional Props -->",sb.ToString());
			return retval;
		}
		#endregion

		#region Public Methods
		public override bool OnKeyDown(KeyEventArgs e)
		{
			// Only KeyCode is tested, so modifiers are ignored and Shift+Down still moves the
			// cursor. Other keys return false so the caller can handle them.
			switch (e.KeyCode)
			{
				case Keys.Enter :
					Select();
					return true;
				case Keys.Up :
					CursorUp();
					return true;
				case Keys.Down :
					CursorDown();
					return true;
			}
			return false;
		}
		#endregion
		#region Properties
		// IBorderedControl
		public Color BorderColor
		{
			get
			{
				return this.frame.BorderColor;
			}
			set
			{
				this.frame.BorderColor = value;
			}
		}
		public int BorderWidth 
		{
			get
			{
				return frame.BorderWidth;
			}
			set
			{
				frame.BorderWidth = value;
			}
		}
		public FrameStyle BorderStyle
		{
			get
			{
				return frame.BorderStyle;
			}
			set
			{
				frame.BorderStyle = value;
			}
		}
		public float RoundedBorderRadius
		{
			get
			{
				return frame.RoundedBorderRadius;
			}
			set
			{
				frame.RoundedBorderRadius = value;
			}
		}
		// ITextControl
		/// <summary>
		/// indicates the color used for drawing the text of the items
		/// </summary>
		public Color FontColor
		{
			get
			{
				return this.fontColor;
			}
			set
			{
				this.fontColor = value;
			}
		}
		public Font Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}
		#endregion
	}
}
