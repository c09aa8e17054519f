using CardGame;
using CardGame2;
using Engine;
using Layouts;

namespace Dialogs
{
    /// <summary>
    /// The dice of the table's menu and of the online game: a box that shows a roll and four seat
    /// buttons under it, built into the panel of the page that shows them (MainMenuScreen), and the
    /// rolls of a shuffle (GameScreen), each read from the session's samples and handed on.
    /// </summary>
    public class EC : PageBase
    {
        /// <summary>A roll is shown: its answer and the two values rolled.</summary>
        public delegate void dja(PageRequest.PopupResult result, int first, int second);

        private const float ButtonSize = 40f;

        /// <summary>The box the roll shows in, and the four seat buttons.</summary>
        public TextBox bXQ, bXR, bXS, bXt, bXV;
        private bool shown;

        public EC(PageRequest view, HostContext host) : base(view, host)
        {
        }

        /// <summary>Makes the box and the buttons in the panel.</summary>
        public void Build(DeviceProfile.Layout layout, Panel panel)
        {
            ControlFactory controls = panel.Controls();
            bXQ = controls.CreateTextBox(null, TextBox.Slot.Slot1, null, null, 0f, 0f, ButtonSize * 4f, ButtonSize * 1.5f);
            bXQ.SetCentered(true);
            bXR = AddButton(controls);
            bXS = AddButton(controls);
            bXt = AddButton(controls);
            bXV = AddButton(controls);
            Arrange();
        }
        public void A(DeviceProfile.Layout layout, Panel panel) => Build(layout, panel);

        private static TextBox AddButton(ControlFactory controls)
        {
            TextBox button = controls.CreateTextBox(null, TextBox.Slot.Slot1, null, null, 0f, 0f, ButtonSize, ButtonSize);
            button.SetInteractive(true);
            return button;
        }

        /// <summary>Forgets the controls (their panel was emptied).</summary>
        public override void ClearControls() => bXQ = bXR = bXS = bXt = bXV = null;
        public void A() => ClearControls();

        /// <summary>Puts the box at area and the buttons in a row under it.</summary>
        public void SetArea(Dimension area)
        {
            if (bXQ == null)
                return;
            bXQ.SetBounds(new Dimension(area.X, area.Y, area.W, area.H));
            Arrange();
        }
        public void A(Dimension area) => SetArea(area);

        /// <summary>The buttons go in a row under the box, shown only while the dice are.</summary>
        public void Arrange()
        {
            if (bXQ == null)
                return;
            Dimension box = bXQ.x();
            TextBox[] buttons = { bXR, bXS, bXt, bXV };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetBounds(new Dimension(box.X + i * box.W / 4f, box.Y + box.H, box.W / 4f, ButtonSize));
                buttons[i].SetVisible(shown);
            }
            bXQ.SetVisible(shown);
        }
        public void a() => Arrange();

        /// <summary>The dice show (the menu or the online game is entered).</summary>
        public void Show()
        {
            shown = true;
            Arrange();
        }
        public void b() => Show();

        /// <summary>The dice go.</summary>
        public void Hide()
        {
            shown = false;
            Arrange();
        }
        public void C() => Hide();

        /// <summary>A seat button was pressed: it shows picked (drawn highlighted), the others not.</summary>
        public void Press(TextBox button)
        {
            foreach (TextBox seat in new[] { bXR, bXS, bXt, bXV })
                if (seat != null)
                    seat.Paint.IsSelected = seat == button;
        }
        public void A(TextBox button) => Press(button);

        /// <summary>Shows roll step of the samples (its two values) and hands them to done.</summary>
        public void Roll(int step, RecordSet.SampleBuffer samples, dja done)
        {
            int first = samples?.Primary != null && step >= 0 && step < samples.Primary.Length ? samples.Primary[step] : 0;
            int second = samples?.Secondary != null && step >= 0 && step < samples.Secondary.Length ? samples.Secondary[step] : 0;
            bXQ?.SetText(first + " " + second);
            done?.Invoke(PageRequest.PopupResult.First, first, second);
        }
        public void A(int step, RecordSet.SampleBuffer samples, dja done) => Roll(step, samples, done);
    }
}
