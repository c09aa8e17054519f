using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Layouts;
using StringResources;

namespace CardGame
{
    /// <summary>
    /// The UI session of one device: the device profile, the layout pages are built for, the page
    /// factory, the skin registries SkinBuilder fills (ahI, ahi, ahF) and the popup prompt.
    /// </summary>
    public partial class PageRequest
    {
        /// <summary>Abstract input actions (keys, pad buttons) handed to controls.</summary>
        public enum InputAction
        {
            None,
            Confirm,
            Back,
            Menu,
            Options,
            NavLeft,
            NavRight,
            NavStart,
            NavEnd,
            MoveLeft,
            MoveRight,
            MoveStart,
            MoveEnd,
        }

        /// <summary>What changed in a control.</summary>
        public enum ChangeKind
        {
            Text,
            Value,
            Focus,
        }

        /// <summary>The answer to a popup prompt: its first or second button, or none when it was closed.</summary>
        public enum PopupResult
        {
            None = 0,
            First = 1,
            Second = 2,
            Confirmed = First,
            bLF = First,
            bLG = Second,
        }

        public delegate void PopupCallback(PopupResult result);

        /// <summary>The label of item index of a list control.</summary>
        public delegate string ddl(int index, TextBox control);

        /// <summary>Size and spacing values of one device layout (SkinBuilder.ConfigureParticles fills them).</summary>
        public class LayoutMetrics
        {
            public float bLn;
            public float TextScale => bLn;
            public Vector2 bLo;
            public Vector2 bLU;
            public float bLQ, bLq, bLu, bLV, bLv, bLw, bLX, bLx, bLY, bLy, bLZ, bLz, blA, bla, blB, blb;
            public float blD, bld, blE, ble, blF, blf, blG, blg, bLR, bLr, blT, blt, blU, blu;
        }

        /// <summary>The layout metrics of the five device layouts (Desktop to TabletLandscape) and their switches (ahF).</summary>
        public class MetricsTable
        {
            public bool bMb;
            public int bMC;
            public readonly LayoutMetrics[] bMO = { new LayoutMetrics(), new LayoutMetrics(), new LayoutMetrics(), new LayoutMetrics(), new LayoutMetrics() };
            public int blX;
            public bool blx;
        }

        /// <summary>
        /// Text shadows and glows (ahi): named sets, each mapping a style key to the scale and colour
        /// of the shadow drawn under text of that style.
        /// </summary>
        public class ShadowSet
        {
            public struct Shadow
            {
                public float ScaleX;
                public float ScaleY;
                public Engine.ColourRGBA Colour;
            }

            public readonly List<string> Names = new List<string>();
            public readonly List<Dictionary<string, Shadow>> Sets = new List<Dictionary<string, Shadow>>();

            /// <summary>Removes every set.</summary>
            public void Clear()
            {
                Names.Clear();
                Sets.Clear();
            }
            public void a() => Clear();

            /// <summary>Adds an empty set; returns its index.</summary>
            public int AddSet(string name)
            {
                Names.Add(name);
                Sets.Add(new Dictionary<string, Shadow>());
                return Sets.Count - 1;
            }
            public int A(string name) => AddSet(name);

            /// <summary>Sets the shadow of a style in one set, or in every set when set is -1. False for a set that does not exist.</summary>
            public bool SetShadow(int set, string key, float scaleX, float scaleY, Engine.ColourRGBA colour)
            {
                if (key == null || set < -1 || set >= Sets.Count)
                    return false;
                Shadow shadow = new Shadow { ScaleX = scaleX, ScaleY = scaleY, Colour = colour };
                for (int i = 0; i < Sets.Count; i++)
                    if (set == -1 || set == i)
                        Sets[i][key] = shadow;
                return true;
            }
            public bool A(int set, string key, float scaleX, float scaleY, Engine.ColourRGBA colour) => SetShadow(set, key, scaleX, scaleY, colour);
        }

        /// <summary>The device profile.</summary>
        public DeviceProfile aHW;
        public DeviceProfile Device { get => aHW; set => aHW = value; }
        public DeviceProfile Profile { get => aHW; set => aHW = value; }
        public DeviceProfile Session { get => aHW; set => aHW = value; }
        public DeviceProfile appSettings { get => aHW; set => aHW = value; }
        public DeviceProfile MenuStyle { get => aHW; set => aHW = value; }

        /// <summary>Skin elements: textures, regions, edges, insets and state tints.</summary>
        public HudRenderer ahI;
        /// <summary>Text shadows and glows.</summary>
        public ShadowSet ahi = new ShadowSet();
        /// <summary>Layout metrics.</summary>
        public MetricsTable ahF = new MetricsTable();

        private DeviceProfile.Layout layout;
        private readonly PageFactory factory;

        public PageRequest(DeviceProfile device, DeviceProfile.Layout layout = DeviceProfile.Layout.Unset)
        {
            aHW = device;
            ahI = new HudRenderer { Device = device };
            this.layout = layout;
            factory = new PageFactory(this);
        }

        /// <summary>The factory that makes this session's pages.</summary>
        public PageFactory GetFactory() => factory;
        public PageFactory N() => GetFactory();
        public PageFactory GetPageFactory() => GetFactory();
        public PageFactory getLayout() => GetFactory();

        /// <summary>The device layout pages are built for.</summary>
        public DeviceProfile.Layout GetLayout() => layout;
        public DeviceProfile.Layout b() => GetLayout();
        public DeviceProfile.Layout size() => GetLayout();

        /// <summary>The layout metrics of the session's layout.</summary>
        public LayoutMetrics GetMetrics() => ahF.bMO[(int)aHW.GetLayout(layout)];
        public LayoutMetrics M() => GetMetrics();

        /// <summary>Changes the layout later pages are built for.</summary>
        public void SetLayout(DeviceProfile.Layout value) => layout = value;

        /// <summary>The host that shows this session's pages (it sets itself here).</summary>
        public HostContext Host;

        /// <summary>The key of the page asked for (RequestPage) until the host shows it, else of the page the host shows, or null.</summary>
        public ActionArgs? GetRequestedKey() => requested ?? Host?.CurrentKey;
        public ActionArgs? J() => GetRequestedKey();
        public HostContext GetHost() => Host;
        public HostContext I() => GetHost();
        /// <summary>The session can show pages and popups: it has its host and device.</summary>
        public bool IsReady() => Host != null && aHW != null;
        public bool p() => IsReady();
        /// <summary>A page is shown (LoginOptionsPanel, TableController).</summary>
        public bool IsPageShown() => Host != null && Host.IsShowing();
        public bool i() => IsPageShown();
        /// <summary>Closes the shown page (LoginOptionsPanel closing itself).</summary>
        public void CloseShownPage() => Host?.Close();
        public void A() => CloseShownPage();

        private ActionArgs? requested;
        private object requestedData;

        /// <summary>Asks the host to show the page under the key, handing it the data, on its next frame (HostContext.J); the last page asked for is shown.</summary>
        public void RequestPage(ActionArgs key, object data)
        {
            requested = key;
            requestedData = data;
        }
        public void A(ActionArgs key, object data) => RequestPage(key, data);

        /// <summary>A page the host opens at once comes after the page asked for before it, which is then not shown (InputController.SendAction opens its page after CompleteRound asked for the table's menu).</summary>
        public void ForgetRequestedPage()
        {
            requested = null;
            requestedData = null;
        }

        /// <summary>The host's frame: it shows the page asked for, if any.</summary>
        public void ShowRequestedPage()
        {
            if (Host == null || !requested.HasValue)
                return;
            ActionArgs key = requested.Value;
            object data = requestedData;
            requested = null;
            requestedData = null;
            Host.Open(key, data);
        }

        /// <summary>Draws the shown page's panels and the popup (inside the renderer's batch).</summary>
        public void DrawPages() => Host?.Draw();
        public void ac() => DrawPages();

        /// <summary>The open popup prompt's panel, or null.</summary>
        public Panel Popup;
        private PopupCallback popupCallback;
        private string firstAnswer;
        private string secondAnswer;

        /// <summary>Whether a popup prompt is open.</summary>
        public bool IsPopupOpen() => Popup != null;
        public bool aN() => IsPopupOpen();

        /// <summary>The captions of the next prompt's buttons; a third (cancel) button answers None.</summary>
        public void SetAnswers(string first, string second, string third = null)
        {
            firstAnswer = first;
            secondAnswer = second;
            thirdAnswer = third;
        }
        public void a(string first, string second) => SetAnswers(first, second);
        public void a(string first, string second, string third) => SetAnswers(first, second, third);
        public void SetButtonTexts(string first, string second, string third) => SetAnswers(first, second, third);
        private string thirdAnswer;

        /// <summary>Whether no popup prompt is waiting for an answer.</summary>
        public bool IsIdle(bool log) => !IsPopupOpen();

        /// <summary>A message with no answer to wait for (shown until dismissed; seconds and the flag are the callers' display hints).</summary>
        public void ShowInfo(string text) => Ask(null, text, null);
        public void ShowWarning(string text) => Ask(null, text, null);
        public void ShowMessage(string title, string text, double seconds, bool modal) => Ask(title, text, null);
        /// <summary>A question: its answer goes to callback.</summary>
        public void ShowQuestion(string title, string text, PopupCallback callback) => Ask(title, text, callback);
        public void Confirm(string title, string text, PopupCallback callback) => Ask(title, text, callback);

        /// <summary>The layout metrics of the session's layout (TextScale: the height of a line of menu text).</summary>
        public LayoutMetrics GetWindowLayout() => GetMetrics();

        /// <summary>
        /// Opens a popup prompt over the page, which it dims: a title, a text and two buttons (three
        /// narrower ones with a third answer; First also answers Enter; Escape closes it with None).
        /// The answer goes to callback once; a prompt still open is closed first with None.
        /// </summary>
        public void Ask(string title, string text, PopupCallback callback)
        {
            Answer(PopupResult.None);
            Panel.PanelOptions options = new Panel.PanelOptions { X = 120f, Y = 160f, Width = 400f, Height = 160f, Alignment = Panel.PanelAlignment.Center, IsModal = true, Title = title };
            Popup = factory.CreatePage(nameof(Popup)).CreatePanel(nameof(Popup), in options);
            Popup.Show(true, false);
            popupCallback = callback;
            ControlFactory controls = Popup.Controls();
            controls.CreateTextBox(null, TextBox.Slot.Slot1, StringTable.GetString334(), title, 10f, 5f, 380f, 30f);
            controls.CreateTextBox(null, TextBox.Slot.Slot1, StringTable.GetString334(), text, 10f, 40f, 380f, 70f).SetWordWrap(true);
            AddAnswer(controls, firstAnswer, thirdAnswer == null ? 40f : 10f, PopupResult.First);
            AddAnswer(controls, secondAnswer, thirdAnswer == null ? 220f : 140f, PopupResult.Second);
            if (thirdAnswer != null)
                AddAnswer(controls, thirdAnswer, 270f, PopupResult.None);
            firstAnswer = secondAnswer = thirdAnswer = null;
        }
        public void A(string title, string text, PopupCallback callback) => Ask(title, text, callback);
        public void B(string title, string text, PopupCallback callback) => Ask(title, text, callback);
        public void C(string title, string text, PopupCallback callback) => Ask(title, text, callback);
        public void b(string title, string text, PopupCallback callback) => Ask(title, text, callback);
        /// <summary>A message with no answer to wait for (TableController.ShowMessage/ShowTitledMessage).</summary>
        public void C(string text) => Ask(null, text, null);
        public void B(string text) => Ask(null, text, null);
        public void b(string title, string text) => Ask(title, text, null);
        public void B(string title, string text) => Ask(title, text, null);

        private void AddAnswer(ControlFactory controls, string caption, float x, PopupResult result)
        {
            TextBox button = controls.CreateTextBox(null, TextBox.Slot.Slot1, StringTable.GetString334(), caption, x, 115f, thirdAnswer == null ? 140f : 120f, 35f);
            button.SetInteractive(true);
            button.SetClickHandler(_ => Answer(result), false);
        }

        /// <summary>
        /// A text in a popup of width by height (EntryPanel's documentation sections): its title,
        /// the text, and one button with closeCaption. The second argument is not used (null).
        /// </summary>
        public void ShowText(string title, string unused, string text, string closeCaption, float width, float height)
        {
            SetAnswers(closeCaption, null);
            Ask(title, text, null);
            ResizePopup(width, height);
        }
        public void A(string title, string unused, string text, string closeCaption, float width, float height) => ShowText(title, unused, text, closeCaption, width, height);
        /// <summary>The open popup's text control.</summary>
        public TextBox GetTextControl() => Popup?.Items[1];
        public TextBox aL() => GetTextControl();

        /// <summary>
        /// A prompt like Ask's in a popup of width by height with the answers first and second and,
        /// with inputs above 0, an input field under the text (read and bound through GetInputField).
        /// The last three but one arguments are passed by the only caller as (0, false) and are not used.
        /// </summary>
        public void Open(string title, string first, string second, string text, float width, float height, int inputs, int unused, bool unused2, PopupCallback callback)
        {
            SetAnswers(first, second);
            Ask(title, text, callback);
            ResizePopup(width, height);
            inputField = inputs > 0 ? Popup.Controls().CreateTextBox(null, TextBox.Slot.Slot9, StringTable.GetString334(), null, 10f, height - 85f, width - 20f, 30f) : null;
        }
        private TextBox inputField;
        /// <summary>The open popup's input field (Open with inputs), or null.</summary>
        public TextBox GetInputField() => Popup == null ? null : inputField;

        /// <summary>Gives the open popup the size width by height, centred, its text and buttons following.</summary>
        private void ResizePopup(float width, float height)
        {
            Popup.Options.X = (DeviceProfile.CanvasWidth - width) / 2f;
            Popup.Options.Y = (DeviceProfile.CanvasHeight - height) / 2f;
            Popup.Options.Width = width;
            Popup.Options.Height = height;
            Popup.Items[0].Bounds.W = Popup.Items[1].Bounds.W = width - 20f;
            Popup.Items[1].Bounds.H = height - 90f;
            float gap = (width - (Popup.Items.Count - 2) * 140f) / (Popup.Items.Count - 1);
            for (int i = 2; i < Popup.Items.Count; i++)
            {
                Popup.Items[i].Bounds.X = gap + (i - 2) * (140f + gap);
                Popup.Items[i].Bounds.Y = height - 45f;
            }
        }

        /// <summary>Closes the shown page (a dialog that is done, PresetDialog.Confirm).</summary>
        public void Close() => CloseShownPage();

        /// <summary>Closes the open prompt unanswered (None).</summary>
        public void ClosePopup() => Answer(PopupResult.None);
        public void aS() => ClosePopup();

        /// <summary>Closes the open prompt and hands its callback the answer.</summary>
        public void Answer(PopupResult result)
        {
            if (Popup == null)
                return;
            PopupCallback callback = popupCallback;
            factory.Pages.Remove(nameof(Popup));
            Popup = null;
            popupCallback = null;
            callback?.Invoke(result);
        }
    }
}
