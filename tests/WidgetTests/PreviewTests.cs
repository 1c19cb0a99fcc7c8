/*
 * Tests that drive WidgetPreview.Form1 as a shown window through a subclass. The subclass exposes
 * the form's protected mouse and paint handlers and reads its private fields by reflection. Each
 * test checks what the property grid has selected, the state of a widget, or pixels of an
 * offscreen repaint. Key presses are routed to whichever child control holds the keyboard focus.
 * The assembly-level CollectionBehavior attribute makes all tests in the assembly run one at a
 * time.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CALRILOR.Widgets.Controls;
using Xunit;
using Button = CALRILOR.Widgets.Controls.Button;
using Label = CALRILOR.Widgets.Controls.Label;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WidgetTests
{
	/// <summary>
	/// WidgetPreview's window as a user drives it: mouse, keys and the property grid reach Form1's
	/// own handlers.
	/// </summary>
	public class PreviewTests
	{
		/// <summary>
		/// Showing the form in the constructor creates its handles, so focus can be set and
		/// keyboard messages can be addressed to a control's Handle.
		/// </summary>
		class Preview : WidgetPreview.Form1
		{
			/// <summary>
			/// Counts each Invalidated event since construction; tests compare it before and after
			/// an action to see that a repaint was requested.
			/// </summary>
			public int Invalidations;
			public Preview() { Invalidated += (s, e) => Invalidations++; Show(); }
			/// <summary>
			/// Looks the name up only among Form1's own non-public instance fields; a wrong name
			/// makes GetField return null and the GetValue call then throws, and a wrong T fails
			/// the cast.
			/// </summary>
			public T Field<T>(string name)
			{
				return (T)typeof(WidgetPreview.Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
			}
			public object Selected { get { return Field<PropertyGrid>("propertyGrid1").SelectedObject; } }
			/// <summary>
			/// Sends one left-button press at client coordinates straight to OnMouseDown, with no
			/// mouse-up and no message loop involved.
			/// </summary>
			public void ClickAt(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			/// <summary>A key press as the message loop hands it to the control with the keyboard focus.</summary>
			public void Key(Keys key)
			{
				// Walks down from the form through whichever child reports ContainsFocus until it
				// reaches the control that is itself Focused.
				Control focused = this;
				while (focused.ContainsFocus && !focused.Focused)
					foreach (Control child in focused.Controls)
						if (child.ContainsFocus) { focused = child; break; }
				// 0x100 is the Win32 WM_KEYDOWN message, with the key as wParam; PreProcessMessage
				// gets the first chance at it, and only an unconsumed key reaches WndProc.
				Message msg = Message.Create(focused.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
				if (!focused.PreProcessMessage(ref msg))
					typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(focused, new object[] { msg });
			}
			/// <summary>
			/// Runs the form's own OnPaint into a bitmap of the client size, so nothing is read
			/// back from the screen; the caller disposes the bitmap.
			/// </summary>
			public Bitmap PaintCopy()
			{
				Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height);
				using (Graphics g = Graphics.FromImage(bmp))
					OnPaint(new PaintEventArgs(g, ClientRectangle));
				return bmp;
			}
		}

		[Fact]
		public void StartLoadsTheWidgetsAndPaintsThemOnTheBackground()
		{
			using (Preview form = new Preview())
			using (Bitmap shot = form.PaintCopy())
			{
				Listbox listbox = form.Field<Listbox>("listbox");
				Assert.Equal(21, listbox.Count);
				Assert.Same(listbox, form.Selected);
				Assert.Equal(new Size(400, 300), form.Field<Picture>("picture").Image.Size);
				// Reading the same pixel of BackgroundImage again after painting shows that the
				// paint drew over the background image without changing it.
				Color background = ((Bitmap)form.BackgroundImage).GetPixel(600, 350);
				// the frame's translucent red lies over the background, which itself stays as it was
				Assert.True(shot.GetPixel(600, 350).R > background.R);
				Assert.Equal(background, ((Bitmap)form.BackgroundImage).GetPixel(600, 350));
			}
		}

		[Fact]
		public void ClickFocusesTheTopmostWidgetAndBackgroundKeepsTheFocus()
		{
			using (Preview form = new Preview())
			{
				// (260,60) lands on the button, and (600,300) lands on the frame; (100,450) hits
				// no widget, so the frame stays selected.
				form.ClickAt(260, 60);
				Assert.Same(form.Field<Button>("button"), form.Selected);
				form.ClickAt(600, 300);
				Assert.Same(form.Field<Frame>("frame"), form.Selected);
				form.ClickAt(100, 450);
				Assert.Same(form.Field<Frame>("frame"), form.Selected);
			}
		}

		[Fact]
		public void EditInTheGridSetsTheWidgetAndRepaints()
		{
			using (Preview form = new Preview())
			{
				form.ClickAt(240, 20);
				Label label = form.Field<Label>("label");
				Assert.Same(label, form.Selected);
				// SelectedGridItem may be a nested row, so the loop climbs to the root to let Find
				// search every row.
				GridItem root = form.Field<PropertyGrid>("propertyGrid1").SelectedGridItem;
				while (root.Parent != null) root = root.Parent;
				GridItem caption = Find(root, "Caption");
				int before = form.Invalidations;
				// the grid's own commit of an edited value, as when the user types it in
				object[] args = { "Edited", null };
				// args[1] receives the method's out string parameter, so the array is passed as is
				// to Invoke.
				caption.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(caption, args);
				Assert.Equal("Edited", label.Caption);
				Assert.True(form.Invalidations > before);
			}
		}

		/// <summary>
		/// Depth-first, pre-order search that returns the first item whose Label matches, or null
		/// when none does.
		/// </summary>
		static GridItem Find(GridItem item, string label)
		{
			if (item.Label == label) return item;
			foreach (GridItem child in item.GridItems)
			{
				GridItem found = Find(child, label);
				if (found != null) return found;
			}
			return null;
		}

		[Fact]
		public void ListboxViewFollowsTheCursorToTheEndAndBack()
		{
			using (Preview form = new Preview())
			{
				// Twenty-five presses on a list of 21 items: the cursor stops at the last index,
				// 20, instead of running past it.
				for (int i = 0; i < 25; i++)
					form.Key(Keys.Down);
				Assert.Equal(20, form.Field<Listbox>("listbox").CursorIndex);
				using (Bitmap shot = form.PaintCopy())
				{
					Assert.Equal(new[] { 280, 298 }, CursorRow(shot));
					// the scroll bar's block ends inside the listbox
					Assert.Equal(((Bitmap)form.BackgroundImage).GetPixel(206, 318), shot.GetPixel(206, 318));
				}
				for (int i = 0; i < 25; i++)
					form.Key(Keys.Up);
				using (Bitmap shot = form.PaintCopy())
					Assert.Equal(new[] { 14, 32 }, CursorRow(shot));
			}
		}

		/// <summary>The first and last line of the listbox's blue cursor highlight.</summary>
		static int[] CursorRow(Bitmap shot)
		{
			int first = -1, last = -1;
			// Scans the single column x=150 from y=10 to y=314. A row counts when its blue exceeds
			// its red by more than 60, and both values stay -1 when no row does.
			for (int y = 10; y < 315; y++)
			{
				Color c = shot.GetPixel(150, y);
				if (c.B > c.R + 60)
				{
					if (first < 0) first = y;
					last = y;
				}
			}
			return new[] { first, last };
		}

		[Fact]
		public void KeysMoveAndSelectInTheFocusedListboxOnly()
		{
			using (Preview form = new Preview())
			{
				Listbox listbox = form.Field<Listbox>("listbox");
				// Three Down presses and one Up leave the cursor at 2, and Enter then makes 2 the
				// selection.
				form.Key(Keys.Down);
				form.Key(Keys.Down);
				form.Key(Keys.Down);
				form.Key(Keys.Up);
				form.Key(Keys.Enter);
				Assert.Equal(2, listbox.CursorIndex);
				Assert.Equal(2, listbox.SelectedIndex);
				form.ClickAt(260, 60);
				// With the button selected, Down leaves the listbox cursor at 2.
				form.Key(Keys.Down);
				Assert.Equal(2, listbox.CursorIndex);
				// with the keyboard focus in the grid's rows, as after a click there
				form.ClickAt(100, 100);
				form.Field<PropertyGrid>("propertyGrid1").Controls[0].Controls[0].Focus();
				// The Down that reaches the grid's rows still moves the listbox cursor from 2 to
				// 3.
				form.Key(Keys.Down);
				Assert.Equal(3, listbox.CursorIndex);
			}
		}
	}
}
