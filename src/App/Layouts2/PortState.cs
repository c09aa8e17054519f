using Layouts;

namespace App.Layouts2
{
    /// <summary>
    /// The options pages (key To): they show one section at a time, each under its own key with a
    /// header control of the page that fills it. The login options fill the online section
    /// (AppState.cD) when they are shown there rather than on their own.
    /// </summary>
    public class PortState
    {
        /// <summary>The options pages.</summary>
        public static readonly ActionArgs To = new ActionArgs(nameof(To));
        /// <summary>The options pages opened from the table's overlay (InputController.ChooseOption 10).</summary>
        public static readonly ActionArgs TP = new ActionArgs(nameof(TP));

        /// <summary>One section: its key and the header control of the page that fills it.</summary>
        public class Section
        {
            public readonly ActionArgs Key;
            public CardGame.TextBox Header;

            public Section(ActionArgs key)
            {
                Key = key;
            }

            public ActionArgs GetKey() => Key;
            public ActionArgs C() => GetKey();

            public void SetHeader(CardGame.TextBox header) => Header = header;
            public void a(CardGame.TextBox header) => SetHeader(header);
        }

        private Section shown;

        public PortState(ActionArgs firstSection)
        {
            shown = new Section(firstSection);
        }

        /// <summary>The section shown (the argument is not used; every caller passes false).</summary>
        public Section GetSection(bool unused) => shown;
        public Section A(bool unused) => GetSection(unused);
    }
}
