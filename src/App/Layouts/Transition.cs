using System;
using CardGame;
using CardGame2;

namespace App.Layouts
{
    /// <summary>
    /// Starts a game at the table: Start readies the rules for a mode (a new game or the saved one),
    /// Run has the game begin on the next frame (the table plays in that mode and the in-game bar is
    /// shown), then the starter's callback runs; Complete ends the start.
    /// </summary>
    public class Transition
    {
        private readonly TableController table;
        private readonly FlowController flow;
        private HeartsRules.Mode mode;
        private Action done;
        private bool due;

        public Transition(TableController table, FlowController flow)
        {
            this.table = table;
            this.flow = flow;
        }

        /// <summary>Readies a game in mode: newGame drops the saved one (savePath, or the profile's); done runs once it has begun.</summary>
        public void Start(HeartsRules.Mode mode, bool newGame, string savePath, Action done)
        {
            this.mode = mode;
            this.done = done;
            due = false;
            table.GetHeartsRules().Prepare(newGame, savePath, false, mode == HeartsRules.Mode.Online);
        }
        public void A(HeartsRules.Mode mode, bool newGame, string savePath, Action done) => Start(mode, newGame, savePath, done);

        /// <summary>The game readied begins on the next frame.</summary>
        public void Run() => due = true;
        public void G() => Run();
        public void Continue() => Run();

        /// <summary>Once a frame: a game that is due begins.</summary>
        public void Update()
        {
            if (!due)
                return;
            due = false;
            table.GetInteractions().SetPhase(mode);
            ((HostContext)flow).Open(FlowController.bsR, null);
            done?.Invoke();
        }
        public void f() => Update();

        /// <summary>The start is over: its callback is dropped.</summary>
        public void Complete()
        {
            done = null;
            due = false;
        }
        public void H() => Complete();

        /// <summary>A game readied but not begun doesn't begin.</summary>
        public void Cancel() => due = false;
        public void K() => Cancel();

        /// <summary>The table starts its game over in its mode (newGame: a new one rather than the saved one).</summary>
        public void Restart(bool newGame)
        {
            Start(table.GetHeartsPhase(), newGame, null, null);
            Run();
        }
        public void B(bool newGame) => Restart(newGame);

        /// <summary>Whether the table's game is an online one.</summary>
        public bool IsOnline(bool log) => table.GetHeartsPhase() == HeartsRules.Mode.Online;
        public bool A(bool log) => IsOnline(log);
    }
}
