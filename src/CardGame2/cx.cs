using App.Packing;
using CardGame;

namespace CardGame2
{
    /// <summary>
    /// The chat settings frame (ChatOptionsPanel): a panel on a page of its own with the chat place
    /// choice (BnZ), the five text sliders (avatar texts: size BOA, opacity BOa, time shown BOB;
    /// list texts: size BOC, opacity BOc) and an accept, a help and a close button (found through
    /// the panel: H(), the help handler, the close handler). The panel goes with the page shown
    /// when the frame is built, so it is drawn and gets input with it.
    /// </summary>
    public class cx
    {
        public Page BnY;
        public Panel Bny;
        public TextBox BnZ;
        public App.Layouts.TextBox BOA, BOa, BOB, BOC, BOc;

        private readonly HostContext host;

        public cx(HostContext host)
        {
            this.host = host;
        }

        /// <summary>Builds the frame in the session's pages; false when there is no session.</summary>
        public bool Build(PageRequest session)
        {
            BnY = session?.GetFactory().CreatePage(nameof(cx));
            if (BnY == null)
            {
                Logger.ReportNull(null);
                return false;
            }
            Panel.PanelOptions options = new Panel.PanelOptions { X = 170f, Y = 100f, Width = 300f, Height = 280f, Alignment = Panel.PanelAlignment.Center, IsModal = true, PrimaryAction = nameof(Panel.GetCancelButton), SecondaryAction = nameof(Panel.GetAcceptButton), HintText = nameof(Panel.SetHelpHandler) };
            Bny = BnY.CreatePanel(nameof(cx), in options);
            Bny.SetOwner(host?.CurrentPage);
            ControlFactory controls = Bny.Controls();
            BnZ = controls.CreateTextBox(null, TextBox.Slot.Slot9, null, null, 10f, 35f, 280f, 25f);
            App.Layouts.TextBox Slider(int row) => controls.CreateSlider(null, null, null, 10f, 70f + row * 32f, 280f, 25f);
            BOA = Slider(0);
            BOa = Slider(1);
            BOB = Slider(2);
            BOC = Slider(3);
            BOc = Slider(4);
            string[] buttons = { options.SecondaryAction, options.HintText, options.PrimaryAction };
            for (int i = 0; i < buttons.Length; i++)
                controls.CreateTextBox(buttons[i], TextBox.Slot.Slot1, null, null, 10f + i * 95f, 240f, 85f, 30f).SetInteractive(true);
            return true;
        }
        public bool A(PageRequest session) => Build(session);

        /// <summary>Takes the frame down: its controls and panel go (the page is removed by the session's factory).</summary>
        public void Dispose()
        {
            Bny?.Controls().Clear();
            BnY?.Panels.Clear();
        }
        public void A() => Dispose();
    }
}
