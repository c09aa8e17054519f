using System;
using System.Collections.Generic;
using App.Display;
using App.Packing;
using CardGame;

namespace App.Layouts
{
	/// <summary>
	/// A table of text rows in columns (the statistics tables, the hover details of the table):
	/// column widths and alignments, grid lines, cell and row colours; a row can be selected.
	/// </summary>
	public class HoverInfo : CardGame.TextBox
	{
		/// <summary>How the rows share the height: each at the font's height, scrolled, or a fixed count filling the box.</summary>
		public enum RowSizing
		{
			Fit = 0,
			Scroll = 1,
			Fixed = 2,
			Cjk = Fit,
			Cjj = Scroll,
			CjJ = Fixed,
		}

		public readonly List<string[]> Rows = new List<string[]>();
		private readonly List<Engine.ColourRGBA?[]> cellColours = new List<Engine.ColourRGBA?[]>();
		private readonly List<Engine.ColourRGBA?> rowColours = new List<Engine.ColourRGBA?>();
		private int columns = 1;
		private float[] widths = new float[1];
		private bool[] widthInPercent = new bool[1];
		private Font.Palette[] alignments = new Font.Palette[1];
		public bool MultiSelect, RowSelect, CellSelect, HighlightSelection, WrapSelection;
		public int FirstSelectableRow;
		public bool Padded, Outline = true, RowLines = true, ColumnLines = true;
		public float PaddingX, PaddingY, Spacing, LineWidth = 1f;
		public Engine.ColourRGBA? OutlineColour, BackColour, LineColour, SelectColour, CellTextColour, HeaderColour;
		public RowSizing Sizing = RowSizing.Fit;
		public int FixedRows;
		public float RowHeight;
		/// <summary>The first row shown (rows above it are scrolled out).</summary>
		public int FirstRow;
		private ValidatedHandler selectionChanged;
		private int paintOrder;

		public HoverInfo(Panel panel, string name, string style, Engine.Dimension bounds)
			: base(panel, name, Slot.NoSlot, style, "", bounds)
		{
		}

		/// <summary>
		/// How rows are picked: several at once, whole rows, single cells, whether the picked row is
		/// drawn highlighted; rows above firstRow can't be picked; wrap steps from the last row to the
		/// first; handler runs when the pick changes.
		/// </summary>
		public void SetSelectionMode(bool multiple, bool rows, bool cells, bool highlight, int firstRow, bool wrap, ValidatedHandler handler)
		{
			MultiSelect = multiple;
			RowSelect = rows;
			CellSelect = cells;
			HighlightSelection = highlight;
			FirstSelectableRow = firstRow;
			WrapSelection = wrap;
			selectionChanged = handler;
		}
		public void A(bool multiple, bool rows, bool cells, bool highlight, int firstRow) => SetSelectionMode(multiple, rows, cells, highlight, firstRow, false, null);

		/// <summary>Cell padding, spacing, the outline, grid lines and the table's colours.</summary>
		public void SetStyle(bool padded, float paddingX, float paddingY, float spacing, bool outline, Engine.ColourRGBA? outlineColour, Engine.ColourRGBA? backColour, bool rowLines, float lineWidth, bool columnLines, Engine.ColourRGBA? lineColour, Engine.ColourRGBA? selectColour, Engine.ColourRGBA? textColour, Engine.ColourRGBA? headerColour)
		{
			Padded = padded;
			PaddingX = padded ? paddingX : 0f;
			PaddingY = padded ? paddingY : 0f;
			Spacing = spacing;
			Outline = outline;
			OutlineColour = outlineColour;
			BackColour = backColour;
			RowLines = rowLines;
			LineWidth = lineWidth;
			ColumnLines = columnLines;
			LineColour = lineColour;
			SelectColour = selectColour;
			CellTextColour = textColour;
			HeaderColour = headerColour;
		}
		public void A(bool padded, float paddingX, float paddingY) => SetStyle(padded, paddingX, paddingY, 0f, false, null, null, true, 1f, true, null, null, null, null);

		public void SetBorderVisibility(bool visible) => Outline = visible;

		public void SetColumnCount(int count)
		{
			columns = Math.Max(1, count);
			Array.Resize(ref widths, columns);
			Array.Resize(ref widthInPercent, columns);
			Array.Resize(ref alignments, columns);
		}
		public void A(int count) => SetColumnCount(count);
		public int GetColumnCount() => columns;
		public int l() => GetColumnCount();

		/// <summary>How rows get their height: rows (for Fixed) share the box; height is a row's height otherwise (0: the font's).</summary>
		public void SetRowHeight(RowSizing sizing, int? rows, float height)
		{
			Sizing = sizing;
			FixedRows = rows ?? 0;
			RowHeight = height;
		}
		public void A(RowSizing sizing) => SetRowHeight(sizing, null, 0f);
		public void A(RowSizing sizing, int rows) => SetRowHeight(sizing, rows, 0f);

		/// <summary>The height of one row now.</summary>
		public float GetRowHeight()
		{
			if (Sizing == RowSizing.Fixed && FixedRows > 0)
				return Bounds.H / FixedRows;
			if (RowHeight > 0f)
				return RowHeight;
			return GetFont().LineHeight + PaddingY * 2f;
		}

		/// <summary>How many rows fit in the box.</summary>
		public int GetVisibleRowCount() => Math.Max(1, (int)(Bounds.H / Math.Max(1f, GetRowHeight())));

		public bool IsRowVisible(int row) => row >= FirstRow && row < FirstRow + GetVisibleRowCount() && row < Rows.Count;

		/// <summary>A column's width, in units or in percent of the box.</summary>
		public void SetColumnWidth(int column, int width, bool percent)
		{
			if (column < 0 || column >= columns)
				return;
			widths[column] = width;
			widthInPercent[column] = percent;
		}
		public void A(int column, int width, bool percent) => SetColumnWidth(column, width, percent);

		/// <summary>The width of each column in percent of the box.</summary>
		public void SetColumnWidths(int[] percents)
		{
			for (int n = 0; percents != null && n < percents.Length; n++)
				SetColumnWidth(n, percents[n], true);
		}
		public void A(int[] percents) => SetColumnWidths(percents);

		public void SetColumnAlignment(int column, Font.Palette alignment)
		{
			if (column >= 0 && column < columns)
				alignments[column] = alignment;
		}
		public void A(int column, Font.Palette alignment) => SetColumnAlignment(column, alignment);

		/// <summary>Adds a row of cells (select: it becomes the picked row); returns its index.</summary>
		public int AddRow(string[] cells, bool select)
		{
			Rows.Add(cells ?? new string[0]);
			cellColours.Add(new Engine.ColourRGBA?[columns]);
			rowColours.Add(null);
			Items.Add(cells != null && cells.Length > 0 ? cells[0] : "");
			if (select)
				SelectRow(Rows.Count - 1, 0, true, 0);
			return Rows.Count - 1;
		}
		public new int A(string[] cells) => AddRow(cells, false);

		/// <summary>Picks a row (notify: run the handlers), scrolling it into view when asked.</summary>
		public void SelectRow(int row, int notify, bool scrollTo, int column)
		{
			if (row >= 0 && row < FirstSelectableRow)
				return;
			Select(row, notify != 0);
			if (notify != 0)
				selectionChanged?.Invoke(this);
			if (scrollTo && row >= 0 && !IsRowVisible(row))
				FirstRow = Math.Max(0, row - GetVisibleRowCount() + 1);
		}

		public int GetSelectedRow() => GetSelectedIndex();

		/// <summary>A row under a pointer press is picked (when rows can be picked).</summary>
		public override bool PressAt(float x, float y)
		{
			if (!IsEnabled || !IsVisible || !(RowSelect || CellSelect))
				return base.PressAt(x, y);
			int row = FirstRow + (int)((y - Bounds.Y) / Math.Max(1f, GetRowHeight()));
			if (row < 0 || row >= Rows.Count)
				return false;
			SelectRow(row, 1, false, 0);
			return true;
		}

		public void SetCellColour(int row, int column, Engine.ColourRGBA colour)
		{
			if (row >= 0 && row < Rows.Count && column >= 0 && column < columns)
				cellColours[row][column] = colour;
		}
		public void A(int row, int column, Engine.ColourRGBA colour) => SetCellColour(row, column, colour);

		public void SetRowColour(int row, Engine.ColourRGBA colour)
		{
			if (row >= 0 && row < Rows.Count)
				rowColours[row] = colour;
		}
		public void a(int row, Engine.ColourRGBA colour) => SetRowColour(row, colour);

		public void ClearRows()
		{
			Rows.Clear();
			cellColours.Clear();
			rowColours.Clear();
			ClearItems();
		}
		public void J() => ClearRows();

		/// <summary>The selected row (-1 for none).</summary>
		public new int N() => GetSelectedRow();

		/// <summary>The custom drawing of the table, run once each time it is drawn, after the rows; order is handed to it.</summary>
		public void AddPaintHandler(PaintCallback callback, int order, object data)
		{
			paintOrder = order;
			SetPaintCallback(callback, data);
		}

		/// <summary>How far the table's fade-in has got, 0 to 1; custom drawing waits for 1.</summary>
		public float GUIVisualsStateQuota() => GetFadeProgress();

		/// <summary>The screen box of a cell of a row that is shown; false for a row that isn't laid out.</summary>
		public bool GetRectangle(int row, int column, out Engine.Dimension rectangle)
		{
			rectangle = default;
			if (Paint.Renderer == null || !IsVisible || !IsRowVisible(row) || column < 0 || column >= columns)
				return false;
			float[] spans = GetColumnSpans(out float[] lefts);
			float height = GetRowHeight();
			rectangle = new Engine.Dimension(Bounds.X + Paint.Renderer.OriginX + lefts[column], Bounds.Y + Paint.Renderer.OriginY + (row - FirstRow) * height, spans[column], height);
			return true;
		}

		/// <summary>Ends custom drawing: the table's font goes back to its own settings.</summary>
		public void Cleanup()
		{
			GetFont().Font.ResetFontSettings();
		}

		/// <summary>The custom drawing runs once, over the whole table.</summary>
		protected override void DrawItems(Engine.Dimension area, HudRenderer.State state, Engine.ColourRGBA colour)
		{
			Paint.PaintCallback?.Invoke(this, in area, state, BackColour, paintOrder, Paint.Tag);
		}

		/// <summary>The left edge and width of each column: set widths first, the rest share what is left.</summary>
		private float[] GetColumnSpans(out float[] lefts)
		{
			float[] spans = new float[columns];
			lefts = new float[columns];
			float used = 0f;
			int open = 0;
			for (int n = 0; n < columns; n++)
			{
				spans[n] = widthInPercent[n] ? Bounds.W * widths[n] / 100f : widths[n];
				used += spans[n];
				if (spans[n] <= 0f)
					open++;
			}
			float x = 0f;
			for (int n = 0; n < columns; n++)
			{
				if (spans[n] <= 0f)
					spans[n] = Math.Max(0f, Bounds.W - used) / Math.Max(1, open);
				lefts[n] = x;
				x += spans[n];
			}
			return spans;
		}

		/// <summary>The box, then the shown rows: colours, grid lines and cell text.</summary>
		public override void Draw(HudRenderer skin, float originX, float originY)
		{
			RememberDraw(skin, originX, originY);
			if (!IsVisible)
				return;
			float alpha = GetDrawAlpha();
			Engine.Dimension box = new Engine.Dimension(Bounds.X + originX, Bounds.Y + originY, Bounds.W, Bounds.H);
			// The box keeps its normal look under the pointer or the focus: the picked row shows the pick.
			HudRenderer.State state = GetDrawState();
			if (state == HudRenderer.State.High)
				state = HudRenderer.State.Normal;
			skin?.DrawElement(Texture.HasValue ? skin.Find(Texture.Value) : skin.Find(Style), state, in box, Fade(Colour, alpha));
			if (BackColour.HasValue)
				skin?.DrawRectangle(in box, Fade(BackColour.Value, alpha));
			Font font = GetFont().Apply();
			if (CellTextColour.HasValue)
				font.SetColour(new Engine.ColourRGB(CellTextColour.Value.Red, CellTextColour.Value.Green, CellTextColour.Value.Blue), CellTextColour.Value.Alpha * alpha);
			float rowHeight = GetRowHeight();
			float[] spans = GetColumnSpans(out float[] lefts);
			Engine.ColourRGBA line = Fade(LineColour ?? Colour, alpha);
			for (int row = FirstRow; row < Rows.Count && IsRowVisible(row); row++)
			{
				float y = box.Y + (row - FirstRow) * rowHeight;
				Engine.ColourRGBA? back = row == Selected && HighlightSelection ? SelectColour ?? HighlightColour ?? line : rowColours[row];
				if (back.HasValue)
					skin?.DrawRectangle(new Engine.Dimension(box.X, y, box.W, rowHeight), Fade(back.Value, alpha));
				for (int column = 0; column < columns; column++)
				{
					Engine.Dimension cell = new Engine.Dimension(box.X + lefts[column], y, spans[column], rowHeight);
					if (cellColours[row][column].HasValue)
						skin?.DrawRectangle(in cell, Fade(cellColours[row][column].Value, alpha));
					if (ColumnLines && column > 0)
						skin?.DrawRectangle(new Engine.Dimension(cell.X, cell.Y, LineWidth, cell.H), line);
					if (column >= Rows[row].Length)
						continue;
					Font.Palette align = alignments[column];
					float x = align == Font.Palette.Left ? cell.X + PaddingX : align == Font.Palette.Right ? cell.X + cell.W - PaddingX : cell.X + cell.W / 2f;
					font.DrawSimpleText2D(x, cell.Y + PaddingY, align, Font.Alignment.Top, new TextLine(Rows[row][column]), false);
				}
				if (RowLines && row > FirstRow)
					skin?.DrawRectangle(new Engine.Dimension(box.X, y, box.W, LineWidth), line);
			}
			if (Outline)
				DrawOutline(skin, in box, LineWidth, Fade(OutlineColour ?? Colour, alpha));
			DrawItems(box, state, Fade(Colour, alpha));
		}

		private static Engine.ColourRGBA Fade(Engine.ColourRGBA colour, float alpha) => new Engine.ColourRGBA(colour.Red, colour.Green, colour.Blue, colour.Alpha * alpha);
	}
}
