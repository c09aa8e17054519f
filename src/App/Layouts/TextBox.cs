using System;
using CardGame;
using Layouts;

namespace App.Layouts
{
	/// <summary>
	/// A slider: a value from a minimum to a maximum, set by pressing along the box, by the arrow
	/// keys or by the wheel. Each change runs the value handler and the changed handler.
	/// </summary>
	public class TextBox : CardGame.TextBox
	{
		public delegate void dec(TextBox slider);

		public float Minimum;
		public float Maximum = 1f;
		/// <summary>The value moves in steps of this size (0: any value).</summary>
		public float Step;
		/// <summary>How far a key or wheel step moves the value (0: a twentieth of the range).</summary>
		public float PageStep;
		public float Value;
		private dec valueChanged;

		public TextBox(Panel panel, string name, string style, string text, Engine.Dimension bounds)
			: base(panel, name, Slot.NoSlot, style, text, bounds)
		{
		}

		public void SetRange(float minimum, float maximum, float step, float pageStep)
		{
			Minimum = minimum;
			Maximum = maximum;
			Step = step;
			PageStep = pageStep;
			SetValue(Value, false);
		}
		public void A(float minimum, float maximum, float step, float pageStep) => SetRange(minimum, maximum, step, pageStep);

		/// <summary>Sets the value (a number of any kind) and the handler run whenever the user changes it.</summary>
		public void BindValue<T>(T value, dec handler, bool notify)
		{
			valueChanged = handler;
			SetValue(Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture), notify);
		}
		public void A<T>(T value, dec handler, bool notify) => BindValue(value, handler, notify);

		/// <summary>Sets the value, kept in the range and on a step; notify runs the handlers.</summary>
		public void SetValue(float value, bool notify)
		{
			if (Step > 0f)
				value = Minimum + (float)Math.Round((value - Minimum) / Step) * Step;
			Value = Math.Clamp(value, Math.Min(Minimum, Maximum), Math.Max(Minimum, Maximum));
			if (notify)
			{
				valueChanged?.Invoke(this);
				RaiseChanged(PageRequest.ChangeKind.Value);
			}
		}

		public float GetValue() => Value;
		public float k() => GetValue();
		public int GetRoundedValue() => (int)Math.Round(Value);
		public int L() => GetRoundedValue();

		/// <summary>Where the value sits in the range, 0 to 1.</summary>
		public float GetFraction() => Maximum == Minimum ? 0f : (Value - Minimum) / (Maximum - Minimum);

		public override bool PressAt(float x, float y)
		{
			if (!IsEnabled || !IsVisible || Bounds.W <= 0f)
				return false;
			SetValue(Minimum + (Maximum - Minimum) * Math.Clamp((x - Bounds.X) / Bounds.W, 0f, 1f), true);
			return true;
		}

		public override bool PressKey(InputKey key)
		{
			if (key == InputKey.Left || key == InputKey.Right)
			{
				float step = PageStep > 0f ? PageStep : Step > 0f ? Step : (Maximum - Minimum) / 20f;
				SetValue(Value + (key == InputKey.Left ? -step : step), true);
				return true;
			}
			return base.PressKey(key);
		}

		public override bool Scroll(float delta)
		{
			if (delta < -0.5f)
				return PressKey(InputKey.Left);
			if (delta > 0.5f)
				return PressKey(InputKey.Right);
			return false;
		}

		/// <summary>The box, then the bar filled to the value.</summary>
		public override void Draw(HudRenderer skin, float originX, float originY)
		{
			base.Draw(skin, originX, originY);
			if (!IsVisible || skin == null)
				return;
			Engine.Dimension bar = new Engine.Dimension(Bounds.X + originX, Bounds.Y + originY + Bounds.H / 2f - 2f, Bounds.W * GetFraction(), 4f);
			Engine.ColourRGBA colour = HighlightColour ?? Colour;
			colour.Alpha *= GetDrawAlpha();
			skin.DrawRectangle(in bar, colour);
		}
	}
}
