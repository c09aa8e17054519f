namespace CardGame
{
    /// <summary>
    /// Frames the drawing of the table: the card pass, then the HUD pass, then the end of the
    /// frame; and times the table's frames.
    /// </summary>
    public class ActionSequencer
    {
        private readonly TableController table;
        private bool drawing;
        /// <summary>Whether BeginFrame opened the renderer's batch (the host's frame has it open already).</summary>
        private bool opened;
        private double lastTick;

        public ActionSequencer(TableController table)
        {
            this.table = table;
        }

        public void Reset()
        {
            EndFrame();
            lastTick = 0;
        }
        public void A() => Reset();

        /// <summary>
        /// One tick of the table (paused: the clock is only noted).
        /// </summary>
        public void Tick(bool paused)
        {
            lastTick = table.GetGame().TotalSeconds;
        }
        public void a(bool paused) => Tick(paused);

        public void BeginFrame(bool clear)
        {
            if (drawing)
            {
                return;
            }
            opened = table.GetGame().Yo?.BeginCanvas(clear) ?? false;
            drawing = true;
        }
        public void A(bool clear) => BeginFrame(clear);

        /// <summary>
        /// What is drawn so far goes out before the HUD is drawn over it.
        /// </summary>
        public void BeginHud()
        {
            if (!drawing)
            {
                return;
            }
            table.GetGame().Yo?.Flush();
        }
        public void B() => BeginHud();

        public void EndFrame()
        {
            if (!drawing)
            {
                return;
            }
            if (opened)
                table.GetGame().Yo?.EndCanvas();
            drawing = false;
        }
        public void a() => EndFrame();
    }
}
