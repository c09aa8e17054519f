using Microsoft.Xna.Framework.Input;

namespace Layouts
{
    /// <summary>The keys the game reads, with MonoGame's Keys values.</summary>
    public enum InputKey
    {
        Back = Keys.Back,
        Enter = Keys.Enter,
        Escape = Keys.Escape,
        Space = Keys.Space,
        End = Keys.End,
        Home = Keys.Home,
        Left = Keys.Left,
        Up = Keys.Up,
        Right = Keys.Right,
        Down = Keys.Down,
        Delete = Keys.Delete,
        D0 = Keys.D0, D1 = Keys.D1, D2 = Keys.D2, D3 = Keys.D3, D4 = Keys.D4,
        D5 = Keys.D5, D6 = Keys.D6, D7 = Keys.D7, D8 = Keys.D8, D9 = Keys.D9,
        /// <summary>Picks the deck.</summary>
        D = Keys.D,
        /// <summary>Picks the card set.</summary>
        S = Keys.S,
        Tab = Keys.Tab,
        Minus = Keys.OemMinus,
        Period = Keys.OemPeriod,
        // The number keys 1 to 9 and 0 choose the first to tenth item.
        wE = D1, we = D2, wF = D3, wf = D4, wG = D5, wg = D6, wH = D7, wh = D8, wI = D9, wd = D0,
        wD = D,
        WW = S,
        /// <summary>Skips.</summary>
        Xu = Tab,
        wm = Escape,
    }
}
