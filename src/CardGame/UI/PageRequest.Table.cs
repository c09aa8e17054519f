using System;
using App.Display;
using App.Layouts;
using App.Packing;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;

namespace CardGame
{
    /// <summary>
    /// The session's parts the table drives: loading the skin, drawing the popup and tooltips over
    /// the table, the menu sounds, messages and the list popup of the menus.
    /// </summary>
    public partial class PageRequest
    {
        /// <summary>Set by the table before its skin loads: text is drawn with shadows (ahQ) and glows (ahq).</summary>
        public bool ahQ, ahq;

        private bool inputLocked;

        /// <summary>Lets the session take input (true) or makes it swallow every input event (false).</summary>
        public void SetInputEnabled(bool enabled) => inputLocked = !enabled;
        public void a(bool enabled) => SetInputEnabled(enabled);

        /// <summary>True when the session swallows the event (its input is off).</summary>
        public bool SwallowInput(in az.InputEvent e) => inputLocked;
        public bool A(in az.InputEvent e) => SwallowInput(in e);

        /// <summary>The session's skin (HudRenderer), which the table's own drawing uses too.</summary>
        public HudRenderer GetSkin() => ahI;
        public HudRenderer O() => GetSkin();

        /// <summary>The x at which a box width wide stays on the canvas (x moved in when the box would run off it).</summary>
        public float KeepOnScreen(float x, float width)
        {
            float canvas = aHW?.YO.GetScreenSize().W ?? DeviceProfile.CanvasWidth;
            return Math.Max(0f, Math.Min(x, canvas - width));
        }
        public float A(float x, float width) => KeepOnScreen(x, width);

        /// <summary>Whether a prompt can be shown now: the session is ready and no other prompt is open.</summary>
        public bool CanAsk(bool log)
        {
            bool can = IsReady() && !IsPopupOpen();
            if (!can && log)
                Logger.L(null);
            return can;
        }
        public bool e(bool log) => CanAsk(log);

        public void B(TextLine text) => Ask(null, text?.COL, null);
        public void c(string text) => Ask(null, text, null);
        public void c(string title, string text) => Ask(title, text, null);
        public void ap() => ClosePopup();
        public void A(string title, string text, double seconds, bool modal) => ShowMessage(title, text, seconds, modal);
        public void A(string text, double seconds, bool modal) => ShowMessage(null, text, seconds, modal);

        /// <summary>Closes a prompt still open before the table asks its own (the exit prompt).</summary>
        public void BeginPrompt() => ClosePopup();
        public void aO() => BeginPrompt();

        /// <summary>The open prompt's first answer gets the focus (keys and pads answer it).</summary>
        public void FocusFirstAnswer()
        {
            if (Popup != null && Popup.Items.Count > 2)
                Popup.SetFocus(Popup.Items[2]);
        }
        public void ao() => FocusFirstAnswer();

        /// <summary>Centres the open prompt again (after the window changed and no page is shown to rebuild).</summary>
        public void RelayoutPopup()
        {
            if (Popup != null)
                ResizePopup(Popup.Options.Width, Popup.Options.Height);
        }
        public void R() => RelayoutPopup();

        /// <summary>The session ends: its prompt and its page close.</summary>
        public void Shutdown()
        {
            ClosePopup();
            Host?.Close();
        }
        public void P() => Shutdown();

        /// <summary>Loads the skin's texture sheets; false when one could not be.</summary>
        public bool LoadContent() => ahI.LoadSheets();
        public bool k() => LoadContent();

        /// <summary>Lets the skin's textures go (they load again when next drawn).</summary>
        public void UnloadContent() => ahI.ReleaseSheets();
        public void l() => UnloadContent();

        /// <summary>The shadow of a style key in the shadow set named set; false when there is none.</summary>
        public bool GetShadow(string set, string key, out Vector2 scale, out ColourRGBA colour)
        {
            int index = ahi.Names.IndexOf(set);
            if (index >= 0 && key != null && ahi.Sets[index].TryGetValue(key, out ShadowSet.Shadow shadow))
            {
                scale = new Vector2(shadow.ScaleX, shadow.ScaleY);
                colour = shadow.Colour;
                return true;
            }
            scale = Vector2.Zero;
            colour = default(ColourRGBA);
            return false;
        }
        public bool A(string set, string key, out Vector2 scale, out ColourRGBA colour) => GetShadow(set, key, out scale, out colour);

        /// <summary>Draws the tooltip of the hovered control of the shown page beneath it.</summary>
        public void DrawTooltip()
        {
            TextBox hovered = Host?.GetHoveredControl();
            if (hovered == null || string.IsNullOrEmpty(hovered.Tooltip) || aHW == null)
                return;
            Dimension box = hovered.GetScreenBounds();
            Dimension tip = new Dimension(box.X, box.Y + box.H + 2f, Math.Max(box.W, aHW.YN.MeasureString(hovered.Tooltip, true, true) + 10f), aHW.YN.GetLineHeight() + 6f);
            ahI.DrawRectangle(in tip, new ColourRGBA(0f, 0f, 0f, 0.8f));
            aHW.YN.DrawSimpleText2D(tip.X + 5f, tip.Y + 3f, Font.Palette.Left, Font.Alignment.Top, new TextLine(hovered.Tooltip), false);
        }
        public void aD() => DrawTooltip();

        /// <summary>Draws the open prompt (over the table's chat and overlays).</summary>
        public void DrawPopup() => Popup?.Draw(ahI);
        public void ad() => DrawPopup();

        private SoundBank menuSounds;
        private float menuSoundVolume;

        /// <summary>The menus play their sounds from bank at volume (on) or play none.</summary>
        public void SetMenuSounds(SoundBank bank, float volume, bool on)
        {
            menuSounds = on ? bank : null;
            menuSoundVolume = volume;
        }
        public void A(SoundBank bank, float volume, bool on) => SetMenuSounds(bank, volume, on);
        public bool HasMenuSounds() => menuSounds != null;
        public bool H() => HasMenuSounds();
        public void StopMenuSounds() => menuSounds = null;
        public void h() => StopMenuSounds();

        /// <summary>Plays a menu sound (when they are on).</summary>
        public void PlayMenuSound(string name) => menuSounds?.Get(name)?.Play(menuSoundVolume, 0f, 0f);

        private HoverInfo listControl;
        private IntHolder listSelection;
        private Action<int> listSelected;
        private bool keyboardMode;

        /// <summary>
        /// A popup with a list of count items labelled by label, width wide and height high (plus its
        /// title and the answers): a picked item is written to selection and handed to onSelect;
        /// withAnswers adds the two answers (First confirms). onClosed gets the answer.
        /// </summary>
        public void OpenList(string title, string text, int count, int selected, int width, float height, ddl label, bool withAnswers, bool keyboard, IntHolder selection, Action<int> onSelect, string style, PopupCallback onClosed)
        {
            Ask(title, text, onClosed);
            ResizePopup(width, height + 90f);
            if (!withAnswers)
                Popup.Items.RemoveRange(2, Popup.Items.Count - 2);
            listSelection = selection;
            listSelected = onSelect;
            keyboardMode = keyboard;
            listControl = Popup.Controls().CreateHover(null, style, 10f, 40f, width - 20f, height);
            listControl.SetColumnCount(1);
            for (int i = 0; i < count; i++)
                listControl.AddRow(new[] { label?.Invoke(i, listControl) }, false);
            listControl.SetSelectionMode(false, true, false, true, 0, false, OnListPicked);
            int current = selection?.A() ?? selected;
            if (current >= 0 && current < count)
                listControl.SelectRow(current, 0, true, 0);
        }
        public void A(string title, string text, int count, int selected, int width, float height, ddl label, bool withAnswers, bool keyboard, IntHolder selection, Action<int> onSelect, string style, PopupCallback onClosed)
            => OpenList(title, text, count, selected, width, height, label, withAnswers, keyboard, selection, onSelect, style, onClosed);

        private void OnListPicked(TextBox control)
        {
            int row = listControl?.GetSelectedRow() ?? -1;
            listSelection?.A(row);
            listSelected?.Invoke(row);
        }

        /// <summary>The open list popup's list, or null.</summary>
        public TextBox GetListControl() => Popup == null ? null : listControl;
        public TextBox ak() => GetListControl();

        /// <summary>The list popup is worked with keys or a pad (it keeps the focus on its list).</summary>
        public bool IsKeyboardList() => keyboardMode;
        public bool U() => IsKeyboardList();

        /// <summary>The list popup's list takes the focus.</summary>
        public void FocusList()
        {
            if (Popup != null && listControl != null)
                Popup.SetFocus(listControl);
        }
        public void s() => FocusList();

        /// <summary>Closes the open popup as confirmed (a picked item is the answer).</summary>
        public void AcceptPopup() => Answer(PopupResult.First);
        public void @as() => AcceptPopup();

        /// <summary>After the language changed: the shown page is built again with the new texts.</summary>
        public void ReloadTexts() => Host?.Rebuild();
        public void v() => ReloadTexts();
    }
}
