using System.Collections.Generic;
using App.Display;
using Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CardGame
{
	/// <summary>
	/// The skin controls are drawn with (PageRequest.ahI, filled by SkinBuilder): the texture sheets
	/// and the elements cut from them. An element is found by a style key (the name a control's
	/// SetFont gives) or by a TextureIds slot; it has one image per State, nine-slice edges, text
	/// insets and a tint per State.
	/// </summary>
	public class HudRenderer
	{
		public enum TextureIds
		{
			WinBack, WinTitle, ButtonHide, ButtonBack, ButtonBack2, LeftArrow, RightArrow, UpArrow, DownArrow,
			PushButton, CheckButton, UncheckButton, Choice, TextEdit, Panel, Progress, Outline, Black, White,
			ScrollBack, ScrollButton, VScrollBack, VScrollButton, ListOpenTop, ListOpenMain, ListOpenBot, ListOpenSel,
			TabPanelHeading, TabPanelRowBack1, TabPanelRowBack2, TabPanelRowEmpty, TabPanelRowSel, TabPanelVertDiv,
			BackHeading, BackMain,
		}

		/// <summary>The look of a control: resting, highlighted (pointer over or focused), pressed, disabled.</summary>
		public enum State
		{
			Normal = 0,
			High = 1,
			Pressed = 2,
			Disabled = 3,
		}

		/// <summary>The standard icons drawn over a control.</summary>
		public enum StdOverlay
		{
			None, Card, Close, Correct, Face, Heart, Info, Menu, Next, Prev, Question, Refresh, Settings, Star, Trophy, World, X,
		}

		public class Sheet
		{
			public string File;
			public bool Filtered;
			public ActionCooldown.SoundPriority Priority;
			/// <summary>The loaded texture; null until first drawn.</summary>
			public ActionCooldown Texture;
		}

		public class Element
		{
			/// <summary>One image per State; a missing one falls back to the Normal image.</summary>
			public readonly Bitmap[] Images = new Bitmap[4];
			/// <summary>Nine-slice edges per axis: mode, edge as a fraction of the image, edge size in units.</summary>
			public int EdgeModeX, EdgeModeY;
			public float EdgeFractionX, EdgeSizeX, EdgeFractionY, EdgeSizeY;
			/// <summary>Where text sits inside the element: side inset, top and bottom insets.</summary>
			public float InsetSide, InsetTop, InsetBottom;
			public readonly Engine.ColourRGBA[] Tints = { White, White, White, White };

			public Bitmap GetImage(State state) => Images[(int)state] ?? Images[0];
		}

		/// <summary>The device whose renderer draws the skin and loads its sheets (set by the session).</summary>
		public DeviceProfile Device;

		private static readonly Engine.ColourRGBA White = new Engine.ColourRGBA(1f, 1f, 1f, 1f);
		private readonly Dictionary<string, Sheet> sheets = new Dictionary<string, Sheet>();
		private readonly Dictionary<string, Element> styles = new Dictionary<string, Element>();
		private readonly Dictionary<TextureIds, Element> textures = new Dictionary<TextureIds, Element>();
		private readonly Dictionary<StdOverlay, Element> overlays = new Dictionary<StdOverlay, Element>();

		/// <summary>Registers a texture sheet under a key; its file is loaded when first drawn.</summary>
		public bool RegisterSheet(string key, string file, bool filtered, ActionCooldown.SoundPriority priority)
		{
			if (key == null || string.IsNullOrEmpty(file))
				return false;
			sheets[key] = new Sheet { File = file, Filtered = filtered, Priority = priority };
			return true;
		}
		public bool A(string key, string file, bool filtered, ActionCooldown.SoundPriority priority) => RegisterSheet(key, file, filtered, priority);

		/// <summary>
		/// Registers an element under a style key with its four images, one per State (a sheet key
		/// and a rectangle each; a sheet that isn't registered leaves that image out).
		/// </summary>
		public Element RegisterElement(string key, string sheet1, in Engine.TexCoords coords1, string sheet2, in Engine.TexCoords coords2, string sheet3, in Engine.TexCoords coords3, string sheet4, in Engine.TexCoords coords4)
		{
			if (key == null)
				return null;
			if (!styles.TryGetValue(key, out Element element))
				styles[key] = element = new Element();
			element.Images[0] = MakeImage(sheet1, coords1);
			element.Images[1] = MakeImage(sheet2, coords2);
			element.Images[2] = MakeImage(sheet3, coords3);
			element.Images[3] = MakeImage(sheet4, coords4);
			return element;
		}
		public Element A(string key, string sheet1, in Engine.TexCoords coords1, string sheet2, in Engine.TexCoords coords2, string sheet3, in Engine.TexCoords coords3, string sheet4, in Engine.TexCoords coords4) => RegisterElement(key, sheet1, coords1, sheet2, coords2, sheet3, coords3, sheet4, coords4);

		/// <summary>Registers an element under both a texture slot and a style key (one element).</summary>
		public bool RegisterElement(TextureIds id, string key, string sheet1, in Engine.TexCoords coords1, string sheet2, in Engine.TexCoords coords2, string sheet3, in Engine.TexCoords coords3, string sheet4, in Engine.TexCoords coords4)
		{
			Element element = RegisterElement(key, sheet1, coords1, sheet2, coords2, sheet3, coords3, sheet4, coords4);
			if (element == null)
				return false;
			textures[id] = element;
			return true;
		}
		public bool A(TextureIds id, string key, string sheet1, in Engine.TexCoords coords1, string sheet2, in Engine.TexCoords coords2, string sheet3, in Engine.TexCoords coords3, string sheet4, in Engine.TexCoords coords4) => RegisterElement(id, key, sheet1, coords1, sheet2, coords2, sheet3, coords3, sheet4, coords4);

		/// <summary>Registers an overlay icon under both its slot and a style key (one element).</summary>
		public bool RegisterElement(StdOverlay id, string key, string sheet1, in Engine.TexCoords coords1, string sheet2, in Engine.TexCoords coords2, string sheet3, in Engine.TexCoords coords3, string sheet4, in Engine.TexCoords coords4)
		{
			Element element = RegisterElement(key, sheet1, coords1, sheet2, coords2, sheet3, coords3, sheet4, coords4);
			if (element == null)
				return false;
			overlays[id] = element;
			return true;
		}
		public bool A(StdOverlay id, string key, string sheet1, in Engine.TexCoords coords1, string sheet2, in Engine.TexCoords coords2, string sheet3, in Engine.TexCoords coords3, string sheet4, in Engine.TexCoords coords4) => RegisterElement(id, key, sheet1, coords1, sheet2, coords2, sheet3, coords3, sheet4, coords4);

		/// <summary>Empties a texture slot, so it is registered afresh.</summary>
		public Element ClearTexture(TextureIds id) => textures[id] = new Element();
		public Element A(TextureIds id) => ClearTexture(id);
		public Element ClearOverlay(StdOverlay id) => overlays[id] = new Element();
		public Element A(StdOverlay id) => ClearOverlay(id);

		public bool SetEdges(string key, int modeX, float fractionX, float sizeX, int modeY, float fractionY, float sizeY)
		{
			Element element = Find(key);
			if (element == null)
				return false;
			element.EdgeModeX = modeX;
			element.EdgeFractionX = fractionX;
			element.EdgeSizeX = sizeX;
			element.EdgeModeY = modeY;
			element.EdgeFractionY = fractionY;
			element.EdgeSizeY = sizeY;
			return true;
		}
		public bool A(string key, int modeX, float fractionX, float sizeX, int modeY, float fractionY, float sizeY) => SetEdges(key, modeX, fractionX, sizeX, modeY, fractionY, sizeY);

		public bool SetInsets(string key, float side, float top, float bottom)
		{
			Element element = Find(key);
			if (element == null)
				return false;
			element.InsetSide = side;
			element.InsetTop = top;
			element.InsetBottom = bottom;
			return true;
		}
		public bool A(string key, float side, float top, float bottom) => SetInsets(key, side, top, bottom);

		public bool SetTint(Element element, State state, float r, float g, float b, float a)
		{
			if (element == null)
				return false;
			element.Tints[(int)state] = new Engine.ColourRGBA(r, g, b, a);
			return true;
		}
		public bool A(string key, State state, float r, float g, float b, float a) => SetTint(Find(key), state, r, g, b, a);
		public bool A(TextureIds id, State state, float r, float g, float b, float a) => SetTint(Find(id), state, r, g, b, a);
		public bool A(StdOverlay id, State state, float r, float g, float b, float a) => SetTint(Find(id), state, r, g, b, a);

		public Element Find(string key) => key != null && styles.TryGetValue(key, out Element element) ? element : null;
		public Element Find(TextureIds id) => textures.TryGetValue(id, out Element element) ? element : null;
		public Element Find(StdOverlay id) => overlays.TryGetValue(id, out Element element) ? element : null;
		public Sheet FindSheet(string key) => key != null && sheets.TryGetValue(key, out Sheet sheet) ? sheet : null;

		/// <summary>Draws an element in a State over area, tinted by colour and the State's tint.</summary>
		public void DrawElement(Element element, State state, in Engine.Dimension area, Engine.ColourRGBA colour)
		{
			aZ renderer = Device?.Yo;
			Bitmap image = element?.GetImage(state);
			if (renderer == null || image == null)
				return;
			Texture2D texture = GetSheetTexture(image.Sheet);
			Engine.ColourRGBA tint = element.Tints[(int)state];
			renderer.DrawTexture(texture, in area, in image.Coords, new Color(colour.Red * tint.Red, colour.Green * tint.Green, colour.Blue * tint.Blue, colour.Alpha * tint.Alpha));
		}

		public void DrawTexture(TextureIds id, State state, in Engine.Dimension area, Engine.ColourRGBA colour) => DrawElement(Find(id), state, in area, colour);
		public void A(TextureIds id, State state, in Engine.Dimension area, Engine.ColourRGBA colour) => DrawTexture(id, state, in area, colour);

		public void DrawOverlay(StdOverlay id, State state, in Engine.Dimension area, Engine.ColourRGBA colour) => DrawElement(Find(id), state, in area, colour);

		/// <summary>A plain filled rectangle (a text caret, a selection bar).</summary>
		public void DrawRectangle(in Engine.Dimension area, Engine.ColourRGBA colour)
		{
			Device?.Yo?.DrawRectangle(in area, new Color(colour.Red, colour.Green, colour.Blue, colour.Alpha));
		}

		/// <summary>Loads every registered sheet now (rather than when first drawn); false when one could not be.</summary>
		public bool LoadSheets()
		{
			bool all = true;
			foreach (string key in sheets.Keys)
				all &= GetSheetTexture(key) != null;
			return all;
		}

		/// <summary>Lets the sheets' textures go; they load again when next drawn.</summary>
		public void ReleaseSheets()
		{
			foreach (Sheet sheet in sheets.Values)
			{
				sheet.Texture?.Release();
				sheet.Texture = null;
			}
		}

		private Texture2D GetSheetTexture(string key)
		{
			Sheet sheet = FindSheet(key);
			if (sheet == null || Device == null)
				return null;
			if (sheet.Texture == null)
			{
				sheet.Texture = new ActionCooldown(Device);
				sheet.Texture.Load(sheet.File, false, sheet.Priority);
			}
			return sheet.Texture.GetTexture();
		}

		private Bitmap MakeImage(string sheet, in Engine.TexCoords coords)
		{
			if (sheet == null || !sheets.ContainsKey(sheet))
				return null;
			return new Bitmap(sheet, coords);
		}
	}
}
