using System;
using System.Collections.Generic;
using App.Display;
using Engine;

namespace CardGame
{
    /// <summary>
    /// Lays a screen's controls out on a grid over an area of its panel. Columns and rows are either
    /// fixed (a size in layout units), fitted to their widest control, or share what is left by
    /// weight. A cell holds one control or a nested grid; Arrange sets every cell's bounds.
    /// </summary>
    public class LayoutBuilder
    {
        public enum Alignment
        {
            Fill,
            Left,
            Center,
            Right,
        }

        /// <summary>How a control or nested grid sits in its cell.</summary>
        public class ElementOptions
        {
            /// <summary>The control's width; null fills the cell.</summary>
            public float? Width;
            /// <summary>The control's height; null fills the cell.</summary>
            public float? Height;
            /// <summary>How many columns the cell spans.</summary>
            public int ColumnSpan = 1;
            /// <summary>Space kept free on every side inside the cell.</summary>
            public float Margin;

            public float? bQu { get => Width; set => Width = value; }
            public float? bQV { get => Height; set => Height = value; }
            public int bQW { get => ColumnSpan; set => ColumnSpan = value; }
        }

        /// <summary>One placed element: a control or a nested grid.</summary>
        public class Cell
        {
            public int Column;
            public int Row;
            public int Columns = 1;
            public int Rows = 1;
            public TextBox Control;
            public LayoutBuilder Grid;
            public ElementOptions Options;
            /// <summary>A background: its control covers the whole grid, inset by Inset (it takes no column or row).</summary>
            public bool IsBackground;
            public Margin Inset;

            public TextBox bQs => Control;
        }

        private class Track
        {
            public float Size = -1f;
            public float Weight = 1f;
            public bool Fit;
            public Alignment Align;
            public float Start;
            public float Extent;
        }

        public readonly Panel Panel;
        /// <summary>The area the grid fills, in the panel's layout units.</summary>
        public Dimension Area;
        private readonly List<Track> columns = new List<Track>();
        private readonly List<Track> rows = new List<Track>();
        private readonly List<Cell> cells = new List<Cell>();

        public LayoutBuilder(Panel panel, Dimension area, int columnCount, int rowCount)
        {
            Panel = panel;
            Area = area;
            for (int i = 0; i < Math.Max(1, columnCount); i++)
                columns.Add(new Track());
            for (int i = 0; i < Math.Max(1, rowCount); i++)
                rows.Add(new Track());
        }

        /// <summary>The space kept inside every cell (CellOffset); rows and columns sized by hand add it.</summary>
        public Margin aLa => CellOffset;

        public int ColumnCount => columns.Count;
        public int A() => ColumnCount;
        public int RowCount => rows.Count;

        /// <summary>Removes every element (and its controls from the panel); the title stays.</summary>
        public void Reset()
        {
            foreach (Cell cell in cells)
            {
                cell.Grid?.Reset();
                if (cell.Control != null)
                    Panel?.Controls().Remove(cell.Control);
            }
            cells.Clear();
        }
        public void Clear() => Reset();
        public void E() => Reset();

        /// <summary>Makes every column and row share the space equally again.</summary>
        public void ResetSizes()
        {
            foreach (Track track in columns)
                track.Size = -1f;
            foreach (Track track in rows)
                track.Size = -1f;
            foreach (Track track in columns)
            {
                track.Weight = 1f;
                track.Fit = false;
            }
            foreach (Track track in rows)
                track.Weight = 1f;
        }

        /// <summary>The track at index; the grid grows to an index past its end (the new tracks fit their content).</summary>
        private static Track At(List<Track> tracks, int index)
        {
            while (index >= tracks.Count)
                tracks.Add(new Track { Fit = true });
            return index >= 0 ? tracks[index] : null;
        }

        /// <summary>The column takes this share (against the other weighted columns) of the space left.</summary>
        public void SetColumnWeight(int column, float weight)
        {
            Track track = At(columns, column);
            if (track == null)
                return;
            track.Size = -1f;
            track.Fit = false;
            track.Weight = weight;
        }
        public void SetColumn(int column, float weight) => SetColumnWeight(column, weight);
        public void SetRelativeColumn(int column, float weight) => SetColumnWeight(column, weight);
        public void a(int column, float weight) => SetColumnWeight(column, weight);

        /// <summary>The column is size units wide (a negative size gives 0).</summary>
        public void SetColumnSize(int column, float size)
        {
            Track track = At(columns, column);
            if (track == null)
                return;
            track.Fit = false;
            track.Size = Math.Max(0f, size);
        }
        public void SetFixedColumn(int column, float size) => SetColumnSize(column, size);
        public void A(int column, float size) => SetColumnSize(column, size);

        /// <summary>The row takes this share of the height left.</summary>
        public void SetRowWeight(int row, float weight)
        {
            Track track = At(rows, row);
            if (track == null)
                return;
            track.Size = -1f;
            track.Fit = false;
            track.Weight = weight;
        }
        public void SetRow(int row, float weight) => SetRowWeight(row, weight);
        public void b(int row, float weight) => SetRowWeight(row, weight);

        /// <summary>The row is size units high (a negative size gives 0).</summary>
        public void SetRowSize(int row, float size)
        {
            Track track = At(rows, row);
            if (track != null)
                track.Size = Math.Max(0f, size);
        }
        public void B(int row, float size) => SetRowSize(row, size);

        /// <summary>Places the controls of a column narrower than the column on its left, centre or right.</summary>
        public void SetColumnAlignment(int column, Alignment alignment)
        {
            Track track = At(columns, column);
            if (track != null)
                track.Align = alignment;
        }

        /// <summary>The column is as wide as its widest control.</summary>
        public void FitColumn(int column)
        {
            Track track = At(columns, column);
            if (track != null)
                track.Fit = true;
        }

        /// <summary>A margin for an element.</summary>
        public static ElementOptions WithMargin(float margin) => new ElementOptions { Margin = margin };
        /// <summary>A width for an element.</summary>
        public static ElementOptions WithWidth(float width) => new ElementOptions { Width = width };
        public static ElementOptions A(float width) => WithWidth(width);

        private Cell Place(int column, int row, int columnSpan, int rowSpan, ElementOptions options)
        {
            Cell cell = new Cell { Column = column, Row = row, Columns = Math.Max(1, Math.Max(columnSpan, options?.ColumnSpan ?? 1)), Rows = Math.Max(1, rowSpan), Options = options };
            cells.Add(cell);
            return cell;
        }

        /// <summary>A nested grid of columns by rows in the cell at (column, row).</summary>
        public LayoutBuilder AddGrid(int column, int row, int columnCount, int rowCount, ElementOptions options = null)
        {
            if (At(columns, column) == null || At(rows, row) == null)
                return null;
            Cell cell = Place(column, row, 1, 1, options);
            cell.Grid = new LayoutBuilder(Panel, Area, columnCount, rowCount);
            return cell.Grid;
        }
        public LayoutBuilder SetCellDefinitions(int column, int row, int columnCount, int rowCount, ElementOptions options) => AddGrid(column, row, columnCount, rowCount, options);
        public LayoutBuilder A(int column, int row, int columnCount, int rowCount, ElementOptions options) => AddGrid(column, row, columnCount, rowCount, options);
        public LayoutBuilder A(int column, int row, int columnCount, int rowCount) => AddGrid(column, row, columnCount, rowCount);

        /// <summary>A text label (style: the skin; font; textStyle: the text's look) in the cell at (column, row).</summary>
        public Cell AddLabel(int column, int row, string text, string style, string font, string textStyle, Font.Palette? align = null, ColourRGBA? colour = null, ElementOptions options = null)
        {
            if (Panel == null || At(columns, column) == null || At(rows, row) == null)
                return null;
            Cell cell = Place(column, row, 1, 1, options);
            cell.Control = Panel.Controls().CreateTextBox(textStyle, TextBox.Slot.Slot1, style, text, new Dimension());
            cell.Control.SetFont(font);
            if (align.HasValue)
                cell.Control.SetPalette(align.Value);
            if (colour.HasValue)
                cell.Control.SetColor(colour.Value.Red, colour.Value.Green, colour.Value.Blue, colour.Value.Alpha);
            return cell;
        }
        public Cell a(int column, int row, string text, string style, string font, string textStyle, Font.Palette align) => AddLabel(column, row, text, style, font, textStyle, align);
        public Cell A(int column, int row, string text, string style, string font, string textStyle, Font.Palette? align) => AddLabel(column, row, text, style, font, textStyle, align);
        public Cell A(int column, int row, string text, string style, string font, string textStyle, Font.Palette? align, ColourRGBA? colour, ElementOptions options) => AddLabel(column, row, text, style, font, textStyle, align, colour, options);

        /// <summary>
        /// A push button in the cell at (column, row) that runs handler when clicked; disabled buttons
        /// are made but can't be clicked, and a default button also answers the Confirm action.
        /// </summary>
        public Cell AddButton(int column, int row, string text, TextBox.ChangedHandler handler, string style, string font, string textStyle, ColourRGBA? colour, bool disabled, bool isDefault, ElementOptions options)
        {
            Cell cell = AddLabel(column, row, text, style, font, textStyle, null, colour, options);
            if (cell == null)
                return null;
            TextBox button = cell.Control;
            button.SetInteractive(true);
            button.SetEnabled(!disabled);
            if (handler != null)
                button.SetClickHandler(_ => handler(), false);
            if (isDefault)
                DefaultButton = button;
            return cell;
        }
        public Cell A(int column, int row, string text, TextBox.ChangedHandler handler, string style, string font, string textStyle, ColourRGBA? colour, bool disabled, bool isDefault, ElementOptions options)
            => AddButton(column, row, text, handler, style, font, textStyle, colour, disabled, isDefault, options);

        /// <summary>The button the Confirm action presses, if one was marked.</summary>
        public TextBox DefaultButton;

        /// <summary>The height the controls and grids of a one-row cell in row need (a fitted row's height).</summary>
        private float GetRowContentHeight(int row)
        {
            float tallest = 0f;
            foreach (Cell c in cells)
                if (c.Row == row && c.Rows == 1)
                    tallest = Math.Max(tallest, (c.Options?.Height ?? c.Grid?.GetNaturalHeight() ?? c.Control?.Bounds.H ?? 0f) + 2f * (c.Options?.Margin ?? 0f) + CellOffset.Top + CellOffset.Bottom);
            return tallest;
        }

        /// <summary>The height the grid needs: its title, its sized rows and the content of the others.</summary>
        public float GetNaturalHeight()
        {
            float height = Padding.COk + (Title == null ? 0f : (Title.Options?.Height ?? DefaultTitleHeight) + TitleMargin.Top + TitleMargin.Bottom);
            for (int i = 0; i < rows.Count; i++)
                height += rows[i].Size >= 0f ? rows[i].Size : GetRowContentHeight(i);
            return height;
        }

        /// <summary>Space kept free inside every cell, on each side.</summary>
        public Margin CellOffset;
        /// <summary>The standard space inside every cell (SetAllCellOffset).</summary>
        public const float DefaultCellOffset = 2f;
        public const float DefaultTitleHeight = 20f;

        public void SetCellOffset(float left, float top, float right, float bottom) => CellOffset = new Margin { Left = left, Top = top, Right = right, Bottom = bottom };
        public void a(float left, float top, float right, float bottom) => SetCellOffset(left, top, right, bottom);
        /// <summary>Every cell keeps the standard space on each side.</summary>
        public void SetAllCellOffset() => SetCellOffset(DefaultCellOffset, DefaultCellOffset, DefaultCellOffset, DefaultCellOffset);
        public void F() => SetAllCellOffset();
        public void b(float offset) => SetCellOffset(offset, offset, offset, offset);

        /// <summary>The row is as high as its content.</summary>
        public void FitRow(int row)
        {
            Track track = At(rows, row);
            if (track == null)
                return;
            track.Size = -1f;
            track.Fit = true;
        }
        public void B(int row) => FitRow(row);

        /// <summary>Space kept free around the cells, inside the grid's area (backgrounds still cover it).</summary>
        public Margin Padding;
        public void SetPadding(float horizontal, float vertical) => Padding = new Margin(horizontal, vertical);
        public void A(float horizontal, float vertical) => SetPadding(horizontal, vertical);
        public void B(float padding) => SetPadding(padding, padding);

        /// <summary>
        /// A box behind the grid's cells (a control created before them draws under them), in the skin
        /// element style tinted by colour, covering the grid's area inset by inset; hidden until Show()
        /// unless visible.
        /// </summary>
        public TextBox AddBackground(string style, ColourRGBA? colour, bool visible, Margin? inset)
        {
            if (Panel == null)
                return null;
            Cell cell = new Cell { Column = -1, Row = -1, IsBackground = true, Inset = inset ?? default, Control = Panel.Controls().CreateTextBox(null, TextBox.Slot.Slot1, style, null, new Dimension()) };
            cells.Add(cell);
            if (colour.HasValue)
                cell.Control.SetColor(colour.Value);
            cell.Control.SetVisible(visible);
            return cell.Control;
        }
        public TextBox A(string style, ColourRGBA? colour, bool visible, Margin? inset) => AddBackground(style, colour, visible, inset);
        /// <summary>A background showing the part uv of image (all of it when null); anchor is kept with the image.</summary>
        public TextBox AddBackground(Layouts.ActionCooldown image, TexCoords? uv, Layouts.ActionCooldown.GlyphAnchor? anchor, ColourRGBA? colour, bool visible, Margin? inset)
        {
            TextBox box = AddBackground(null, colour, visible, inset);
            if (box == null)
                return null;
            box.SetImage(image, 0);
            box.SetImageCoords(uv ?? new TexCoords(0f, 0f, 1f, 1f));
            box.Glyph.Anchor = anchor;
            return box;
        }
        public TextBox A(Layouts.ActionCooldown image, TexCoords? uv, Layouts.ActionCooldown.GlyphAnchor? anchor, ColourRGBA? colour, bool visible, Margin? inset) => AddBackground(image, uv, anchor, colour, visible, inset);

        /// <summary>A heading over the grid: it takes the top of the area (options.Height high, else DefaultTitleHeight), the cells share the rest.</summary>
        public Cell Title;
        public Cell SetTitle(string text, string style = null, bool leftAligned = false, ElementOptions options = null)
        {
            if (Panel == null)
                return null;
            if (Title != null)
                Panel.Controls().Remove(Title.Control);
            Title = new Cell { Options = options, Control = Panel.Controls().CreateTextBox(null, TextBox.Slot.Slot1, style, text, new Dimension()) };
            Title.Control.SetPalette(leftAligned ? Font.Palette.Left : Font.Palette.Center);
            return Title;
        }
        public Cell A(string text) => SetTitle(text);
        /// <summary>A title kept margin away from the grid's edges and from the cells below it.</summary>
        public Cell SetTitle(string text, string style, bool leftAligned, Margin margin)
        {
            TitleMargin = margin;
            return SetTitle(text, style, leftAligned);
        }
        public Cell A(string text, string style, bool leftAligned, Margin margin) => SetTitle(text, style, leftAligned, margin);
        public Margin TitleMargin;

        /// <summary>A picture-and-text item (ImageItem: the documentation text view) in the cell at (column, row).</summary>
        public Cell AddImageItem(int column, int row, string text, string style, string font, string textStyle, ColourRGBA? colour)
        {
            if (Panel == null || At(columns, column) == null || At(rows, row) == null)
                return null;
            Cell cell = Place(column, row, 1, 1, null);
            cell.Control = Panel.Controls().CreateImage(textStyle, style, 0f, 0f, 0f, 0f);
            cell.Control.SetText(text ?? string.Empty);
            cell.Control.SetFont(font);
            if (colour.HasValue)
                cell.Control.SetColor(colour.Value.Red, colour.Value.Green, colour.Value.Blue, colour.Value.Alpha);
            return cell;
        }
        public Cell A(int column, int row, string text, string style, string font, string textStyle, ColourRGBA? colour) => AddImageItem(column, row, text, style, font, textStyle, colour);

        /// <summary>
        /// A choice in the cell at (column, row) that steps through items; value picks the item shown
        /// (an index, enum or bool); validated runs with the control when the user picks another item,
        /// then changed. wrap: stepping past the last item comes back to the first.
        /// </summary>
        public Cell AddComboBox<T>(int column, int row, string[] items, T value, TextBox.ValidatedHandler validated, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed, ElementOptions options, bool wrap = false)
        {
            Cell cell = AddComboBox(column, row, items, null, validated, -1, style, font, textStyle, colour, changed, options);
            cell?.Control.BindValue(value, validated, false);
            cell?.Control.SetNavigation(true, wrap);
            return cell;
        }
        public Cell A<T>(int column, int row, string[] items, T value, TextBox.ValidatedHandler validated, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed, ElementOptions options)
            => AddComboBox(column, row, items, value, validated, style, font, textStyle, colour, changed, options);
        public Cell AddSelector<T>(int column, int row, string[] items, T value, TextBox.ValidatedHandler validated, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed, ElementOptions options, bool wrap)
            => AddComboBox(column, row, items, value, validated, style, font, textStyle, colour, changed, options, wrap);

        /// <summary>A choice whose items are the labels, or labelled by the function, with item selected picked (-1: none).</summary>
        public Cell AddComboBox(int column, int row, string[] items, PageRequest.ddl labels, TextBox.ValidatedHandler validated, int selected, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed, ElementOptions options = null)
        {
            Cell cell = AddLabel(column, row, null, style, font, textStyle, null, colour, options);
            if (cell == null)
                return null;
            TextBox box = cell.Control;
            box.SetInteractive(true);
            if (labels != null)
                box.SetItems(items?.Length ?? 0, labels);
            else if (items != null)
                box.SetItems(items.Length, items);
            box.BindValue(selected, validated, false);
            box.SetChangedHandler(changed);
            return cell;
        }
        public Cell A(int column, int row, string[] items, PageRequest.ddl labels, TextBox.ValidatedHandler validated, int selected, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed)
            => AddComboBox(column, row, items, labels, validated, selected, style, font, textStyle, colour, changed);

        /// <summary>
        /// A table (HoverInfo) in the cell at (column, row): header (a first row that can't be picked),
        /// column widths in percent, column alignments and row sizing as given; changed runs when the
        /// picked row changes.
        /// </summary>
        public Cell AddHoverList(int column, int row, string[] header, int[] widths, Font.Palette[] alignments, App.Layouts.HoverInfo.RowSizing? sizing, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed, ElementOptions options = null)
        {
            if (Panel == null || At(columns, column) == null || At(rows, row) == null)
                return null;
            Cell cell = Place(column, row, 1, 1, options);
            App.Layouts.HoverInfo table = Panel.Controls().CreateHover(textStyle, style, 0f, 0f, 0f, 0f);
            cell.Control = table;
            table.SetFont(font);
            if (colour.HasValue)
                table.SetColor(colour.Value.Red, colour.Value.Green, colour.Value.Blue, colour.Value.Alpha);
            if (header != null)
            {
                table.SetColumnCount(header.Length);
                table.AddRow(header, false);
                table.FirstSelectableRow = 1;
            }
            table.SetColumnWidths(widths);
            for (int n = 0; alignments != null && n < alignments.Length; n++)
                table.SetColumnAlignment(n, alignments[n]);
            if (sizing.HasValue)
                table.SetRowHeight(sizing.Value, null, 0f);
            table.SetChangedHandler(changed);
            return cell;
        }
        public Cell A(int column, int row, string[] header, int[] widths, Font.Palette[] alignments, App.Layouts.HoverInfo.RowSizing? sizing, string style, string font, string textStyle, ColourRGBA? colour, TextBox.ChangedHandler changed)
            => AddHoverList(column, row, header, widths, alignments, sizing, style, font, textStyle, colour, changed);

        private static void Measure(List<Track> tracks, float total, Func<Track, int, float> fit)
        {
            float used = 0f;
            float weights = 0f;
            for (int i = 0; i < tracks.Count; i++)
            {
                Track t = tracks[i];
                t.Extent = t.Size >= 0f ? t.Size : t.Fit ? fit(t, i) : 0f;
                if (t.Size < 0f && !t.Fit)
                    weights += Math.Max(0f, t.Weight);
                used += t.Extent;
            }
            float left = Math.Max(0f, total - used);
            foreach (Track t in tracks)
                if (t.Size < 0f && !t.Fit && weights > 0f)
                    t.Extent = left * Math.Max(0f, t.Weight) / weights;
        }

        /// <summary>Sets the bounds of every control and nested grid from the column and row sizes.</summary>
        public void Arrange()
        {
            Dimension whole = Area;
            Area = new Dimension(Area.X + Padding.Left, Area.Y + Padding.Top, Math.Max(0f, Area.W - Padding.COK), Math.Max(0f, Area.H - Padding.COk));
            if (Title != null)
            {
                float height = Math.Min(Area.H, Title.Options?.Height ?? DefaultTitleHeight);
                Title.Control.SetBounds(new Dimension(Area.X + TitleMargin.Left, Area.Y + TitleMargin.Top, Area.W - TitleMargin.Left - TitleMargin.Right, height));
                height += TitleMargin.Top + TitleMargin.Bottom;
                Area = new Dimension(Area.X, Area.Y + height, Area.W, Area.H - height);
            }
            Measure(columns, Area.W, (t, i) =>
            {
                float widest = 0f;
                foreach (Cell c in cells)
                    if (c.Column == i && c.Columns == 1 && c.Control != null)
                        widest = Math.Max(widest, c.Options?.Width ?? Math.Max(c.Control.MinWidth, c.Control.Bounds.W));
                return widest;
            });
            Measure(rows, Area.H, (t, i) => GetRowContentHeight(i));
            float x = Area.X;
            foreach (Track t in columns)
            {
                t.Start = x;
                x += t.Extent;
            }
            float y = Area.Y;
            foreach (Track t in rows)
            {
                t.Start = y;
                y += t.Extent;
            }
            foreach (Cell cell in cells)
            {
                if (cell.IsBackground)
                {
                    cell.Control.SetBounds(new Dimension(whole.X + cell.Inset.Left, whole.Y + cell.Inset.Top, Math.Max(0f, whole.W - cell.Inset.COK), Math.Max(0f, whole.H - cell.Inset.COk)));
                    continue;
                }
                Track c0 = columns[Math.Min(cell.Column, columns.Count - 1)];
                Track c1 = columns[Math.Min(cell.Column + cell.Columns - 1, columns.Count - 1)];
                Track r0 = rows[Math.Min(cell.Row, rows.Count - 1)];
                Track r1 = rows[Math.Min(cell.Row + cell.Rows - 1, rows.Count - 1)];
                float m = cell.Options?.Margin ?? 0f;
                Dimension box = new Dimension(c0.Start + m + CellOffset.Left, r0.Start + m + CellOffset.Top, Math.Max(0f, c1.Start + c1.Extent - c0.Start - 2f * m - CellOffset.Left - CellOffset.Right), Math.Max(0f, r1.Start + r1.Extent - r0.Start - 2f * m - CellOffset.Top - CellOffset.Bottom));
                float w = Math.Min(box.W, cell.Options?.Width ?? box.W);
                float h = Math.Min(box.H, cell.Options?.Height ?? box.H);
                switch (c0.Align)
                {
                    case Alignment.Center: box.X += (box.W - w) / 2f; break;
                    case Alignment.Right: box.X += box.W - w; break;
                }
                box.Y += (box.H - h) / 2f;
                box.W = w;
                box.H = h;
                if (cell.Grid != null)
                {
                    cell.Grid.Area = box;
                    cell.Grid.Arrange();
                }
                if (cell.Control != null)
                    cell.Control.SetBounds(box);
            }
            Area = whole;
        }
    }
}
