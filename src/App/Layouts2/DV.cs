using System;
using System.Collections.Generic;
using App.Display;
using App.Packing;
using CardGame;
using Engine;

namespace App.Layouts2
{
	/// <summary>
	/// A chart of value series over a range of points (the statistics page's chart and its trend
	/// line): bars or a line per series, axes, and four range labels (top and bottom of the value
	/// axis, start and end of the point axis), over a translucent background.
	/// </summary>
	public class DV : CardGame.TextBox
	{
		/// <summary>How a series is drawn.</summary>
		public enum ddw
		{
			Bars = 0,
			Line = 1,
			CiG = Bars,
			Cie = Line,
		}

		/// <summary>How the points are spread along the horizontal axis.</summary>
		public enum ddx
		{
			Even = 0,
			CiH = Even,
		}

		/// <summary>The colours of the chart's frame: the axes, the labels and the zero line.</summary>
		public class C
		{
			public ColourRGBA Axis = new ColourRGBA(1f, 1f, 1f, 1f);
			public ColourRGBA Text = new ColourRGBA(1f, 1f, 1f, 1f);
			public ColourRGBA Baseline = new ColourRGBA(1f, 1f, 1f, 0.5f);
			public ColourRGBA CiR { get => Axis; set => Axis = value; }
			public ColourRGBA CiS { get => Text; set => Text = value; }
			public ColourRGBA Cir { get => Baseline; set => Baseline = value; }
		}

		private class Series
		{
			public float Width = 1f;
			public ColourRGBA Colour = new ColourRGBA(1f, 1f, 1f, 1f);
			public ColourRGBA? Outline;
			public ColourRGBA? PointColour;
			public float PointSize = 3f;
			public decimal?[] Values = new decimal?[0];
		}

		private readonly List<Series> series = new List<Series>();
		private C colours = new C();
		private ColourRGBA background = new ColourRGBA(0f, 0f, 0f, 0f);
		private ddw kind = ddw.Bars;
		private bool showAxes = true;
		private bool showLabels = true;
		private float axisWidth = 1f;
		private decimal baseline;
		private float barWidth = 0.8f;
		private float labelScale = 1f;
		private decimal minY, maxY = 1m;
		private int pointCount = 2;
		private string topLabel, bottomLabel, startLabel, endLabel;
		private bool filling;

		public DV(Panel panel, string name, string style, Dimension bounds)
			: base(panel, name, Slot.NoSlot, style, "", bounds)
		{
		}

		/// <summary>The size of the range labels, relative to the control's font.</summary>
		public void SetLabelScale(float scale) => labelScale = scale;
		public new void N(float scale) => SetLabelScale(scale);

		/// <summary>The colour behind the chart, with its opacity.</summary>
		public void SetBackground(ColourRGB colour, float alpha) => background = new ColourRGBA(in colour, alpha);
		public void A(ColourRGB colour, float alpha) => SetBackground(colour, alpha);

		public void SetColours(C value) => colours = value ?? new C();
		public void A(C value) => SetColours(value);

		/// <summary>
		/// How the series are drawn; a null keeps the setting: axes and labels shown or not, the axis
		/// line width, the value the bars grow from, and a bar's width as a share of its point's slot.
		/// </summary>
		public void SetStyle(ddw chartKind, bool? axes, ddx spread, bool? labels, ColourRGBA? axisColour, ColourRGBA? textColour, float? lineWidth, float? baseValue, float? barShare)
		{
			kind = chartKind;
			showAxes = axes ?? showAxes;
			showLabels = labels ?? showLabels;
			colours.Axis = axisColour ?? colours.Axis;
			colours.Text = textColour ?? colours.Text;
			axisWidth = lineWidth ?? axisWidth;
			baseline = (decimal)(baseValue ?? (float)baseline);
			barWidth = barShare ?? barWidth;
		}
		public void A(ddw chartKind, bool? axes, ddx spread, bool? labels, ColourRGBA? axisColour, ColourRGBA? textColour, float? lineWidth, float? baseValue, float? barShare)
			=> SetStyle(chartKind, axes, spread, labels, axisColour, textColour, lineWidth, baseValue, barShare);

		/// <summary>The points (count of them, evenly spread: xMin and xMax name the first and the last) and the value range the chart spans.</summary>
		public void SetRange(decimal xMin, decimal xMax, int count, decimal yMin, decimal yMax)
		{
			pointCount = Math.Max(1, count);
			minY = yMin;
			maxY = yMax;
		}
		public void A(decimal xMin, decimal xMax, int count, decimal yMin, decimal yMax) => SetRange(xMin, xMax, count, yMin, yMax);

		/// <summary>The labels at the top and bottom of the value axis and at the start and end of the point axis (null: none).</summary>
		public void SetLabels(string top, string bottom, string start, string end)
		{
			topLabel = top;
			bottomLabel = bottom;
			startLabel = start;
			endLabel = end;
		}
		public void A(string top, string bottom, string start, string end) => SetLabels(top, bottom, start, end);

		/// <summary>Removes every series.</summary>
		public void ClearSeries()
		{
			series.Clear();
			filling = false;
		}
		public new void j() => ClearSeries();

		/// <summary>Adds a series (its line or bar-border width, colour, bar outline, point markers); returns its index.</summary>
		public int AddSeries(float? width, ColourRGBA? colour, ColourRGBA? outline, ColourRGBA? pointColour, float? pointSize)
		{
			series.Add(new Series { Width = width ?? 1f, Colour = colour ?? colours.Axis, Outline = outline, PointColour = pointColour, PointSize = pointSize ?? 3f });
			return series.Count - 1;
		}
		public int A(float? width, ColourRGBA? colour, ColourRGBA? outline, ColourRGBA? pointColour, float? pointSize) => AddSeries(width, colour, outline, pointColour, pointSize);

		/// <summary>Starts filling the series' values: each series gets one empty value per point; the chart is not drawn until EndValues.</summary>
		public void BeginValues()
		{
			foreach (Series s in series)
				s.Values = new decimal?[pointCount];
			filling = true;
		}
		public new void n() => BeginValues();

		/// <summary>The value of one point of a series.</summary>
		public void SetValue(int seriesIndex, int point, decimal value)
		{
			if (seriesIndex >= 0 && seriesIndex < series.Count && point >= 0 && point < series[seriesIndex].Values.Length)
				series[seriesIndex].Values[point] = value;
		}
		public void A(int seriesIndex, int point, decimal value) => SetValue(seriesIndex, point, value);

		/// <summary>The values are complete: the series are drawn.</summary>
		public void EndValues() => filling = false;
		public void B() => EndValues();

		/// <summary>The value of a point of a series, or null when it has none.</summary>
		public decimal? GetValue(int seriesIndex, int point) => seriesIndex >= 0 && seriesIndex < series.Count && point >= 0 && point < series[seriesIndex].Values.Length ? series[seriesIndex].Values[point] : null;

		private float ToY(in Dimension plot, decimal value)
		{
			float share = maxY == minY ? 0f : (float)((value - minY) / (maxY - minY));
			return plot.Y + plot.H - Math.Clamp(share, 0f, 1f) * plot.H;
		}

		public override void Draw(HudRenderer skin, float originX, float originY)
		{
			RememberDraw(skin, originX, originY);
			if (!IsVisible || skin == null)
				return;
			float alpha = GetDrawAlpha();
			Dimension plot = new Dimension(Bounds.X + originX, Bounds.Y + originY, Bounds.W, Bounds.H);
			skin.DrawRectangle(in plot, background.ToFade(alpha));
			float slot = plot.W / pointCount;
			for (int index = 0; !filling && index < series.Count; index++)
			{
				Series s = series[index];
				float? lastX = null, lastY = null;
				for (int point = 0; point < s.Values.Length; point++)
				{
					if (!s.Values[point].HasValue)
						continue;
					float y = ToY(in plot, s.Values[point].Value);
					float x = plot.X + slot * (point + 0.5f);
					if (kind == ddw.Bars)
					{
						float zero = ToY(in plot, Math.Clamp(baseline, Math.Min(minY, maxY), Math.Max(minY, maxY)));
						Dimension bar = new Dimension(x - slot * barWidth / 2f, Math.Min(y, zero), slot * barWidth, Math.Abs(zero - y));
						skin.DrawRectangle(in bar, s.Colour.ToFade(alpha));
						if (s.Outline.HasValue)
							DrawOutline(skin, in bar, s.Width, s.Outline.Value.ToFade(alpha));
					}
					else if (lastX.HasValue)
					{
						// A line segment drawn as steps of width-sized squares.
						int steps = Math.Max(1, (int)(Math.Max(Math.Abs(x - lastX.Value), Math.Abs(y - lastY.Value)) / Math.Max(1f, s.Width)));
						for (int n = 0; n <= steps; n++)
							skin.DrawRectangle(new Dimension(lastX.Value + (x - lastX.Value) * n / steps - s.Width / 2f, lastY.Value + (y - lastY.Value) * n / steps - s.Width / 2f, s.Width, s.Width), s.Colour.ToFade(alpha));
					}
					if (s.PointColour.HasValue)
						skin.DrawRectangle(new Dimension(x - s.PointSize / 2f, y - s.PointSize / 2f, s.PointSize, s.PointSize), s.PointColour.Value.ToFade(alpha));
					lastX = x;
					lastY = y;
				}
			}
			if (showAxes)
			{
				skin.DrawRectangle(new Dimension(plot.X, plot.Y, axisWidth, plot.H), colours.Axis.ToFade(alpha));
				skin.DrawRectangle(new Dimension(plot.X, plot.Y + plot.H - axisWidth, plot.W, axisWidth), colours.Axis.ToFade(alpha));
				if (minY < baseline && baseline < maxY)
					skin.DrawRectangle(new Dimension(plot.X, ToY(in plot, baseline), plot.W, 1f), colours.Baseline.ToFade(alpha));
			}
			if (showLabels)
			{
				Font font = GetFont().Apply();
				font.SetScale(labelScale, false);
				font.SetColour(colours.Text.ToFade(alpha));
				DrawLabel(font, plot.X - 2f, plot.Y, Font.Palette.Right, Font.Alignment.Top, topLabel);
				DrawLabel(font, plot.X - 2f, plot.Y + plot.H, Font.Palette.Right, Font.Alignment.Bottom, bottomLabel);
				DrawLabel(font, plot.X, plot.Y + plot.H + 2f, Font.Palette.Left, Font.Alignment.Top, startLabel);
				DrawLabel(font, plot.X + plot.W, plot.Y + plot.H + 2f, Font.Palette.Right, Font.Alignment.Top, endLabel);
				font.ResetFontSettings();
			}
		}

		private static void DrawLabel(Font font, float x, float y, Font.Palette palette, Font.Alignment alignment, string text)
		{
			if (CardUtil.a(text))
				font.DrawSimpleText2D(x, y, palette, alignment, new TextLine(text), false);
		}
	}
}
