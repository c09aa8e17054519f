/*
 * Lets the user edit an avatar by binding each on-screen control to a field of the presenter's Mi
 * model; each handler writes the new value back and then calls presenter.A(true). OnDataChanged
 * takes a one-time snapshot string into m_Backup, and Update then rebinds every control and calls
 * LayoutControls, which shows only the controls of the tab held in the static ms_ActivePart.
 * OnControlEvent routes presses to randomize, reload, tab relayout, close or save. The save path
 * may ask the user, then either keeps the edits or hands m_Backup back to Mi.A before invoking
 * m_OnClose(true). The atlas and presenter come from delegates that are called again at each use.
 */
using System.Collections.Generic;
using System.Linq;
using App.Chat;
using App.Layouts;
using App.Packing;
using CardGame;
using StringResources;
using TextBox = CardGame.TextBox;


namespace App.Layouts2
{
    /// <summary>
    /// Character editor screen (head, face parts, hair, clothes and their colours).
    /// </summary>
    public class AvatarEditorScreen : ShopScreen
    {
        /// <summary>
        /// The atlas is fetched on every draw and not cached, so a null result simply skips that
        /// preview draw through the null-conditional calls.
        /// </summary>
        public delegate SpriteAtlas PanelProvider();

        /// <summary>
        /// Every method fetches the presenter again through this delegate; when it yields null,
        /// most methods pass null to Logger.R and return without touching any controls.
        /// </summary>
        public delegate Presenter StateProvider();

        /// <summary>
        /// Close invokes this with false and the save path invokes it with true; in both cases
        /// m_Backup is set to null first.
        /// </summary>
        public delegate void ResultCallback(bool isEnded);


        /// <summary>
        /// Equals the number of Part values and the ten header controls listed in LayoutControls.
        /// </summary>
        private const int PartCount = 10;

        /// <summary>
        /// The face index mi ranges over 0..76 and is split across five page controls of pageSize
        /// 16 (77 / 5 + 1). The pages cover 0–15, 16–31, 32–47, 48–63 and 64–76, so the last page
        /// has only 13 real entries.
        /// </summary>
        private const int FaceCount = 77;


        /// <summary>
        /// The values are the tab indices compared with ms_ActivePart, and LayoutControls maps them
        /// to controls by header position, so the order must match partHeaders.
        /// </summary>
        private enum Part : int
        {
            HeadShape = 0,
            Skin,
            Hair,
            Eyes,
            Nose,
            Mouth,
            Ears,
            FacialHair,
            Glasses,
            Clothes,
        }

        /// <summary>
        /// Holds only the horizontal values (left edge, gaps, label column, usable width, margin).
        /// It is filled in LayoutControls and passed by ref to the Place* helpers, which derive
        /// each control's X and width from it.
        /// </summary>
        private struct LayoutMetrics
        {
            public float Left;
            public float Gap;
            public float LabelWidth;
            public float Width;
            public float Margin;
        }

        private PanelProvider m_GetAtlas;
        private StateProvider m_GetPresenter;
        private ResultCallback m_OnClose;

        /// <summary>
        /// Null means no snapshot exists yet, and the next OnDataChanged will take one. It is
        /// cleared on Close and on every save outcome except the default-result case, which leaves
        /// the screen open.
        /// </summary>
        private string m_Backup;
        /// <summary>
        /// Becomes true only after the user accepts the randomize popup; from then on randomizing
        /// skips the popup while presenter.MI is false.
        /// </summary>
        private bool m_RandomizeConfirmed;


        /// <summary>
        /// Static, so the selected tab survives across screen instances and is read again by every
        /// LayoutControls call.
        /// </summary>
        private static int ms_ActivePart;

        /// <summary>
        /// A null presenter provider or close callback is only passed on to Logger.K; construction
        /// still completes, and later methods guard against the nulls themselves.
        /// </summary>
        public AvatarEditorScreen(PageRequest request, HostContext host, PanelProvider getAtlas, StateProvider getPresenter, ResultCallback onClose)
            : base(request, host)
        {
            m_GetAtlas = getAtlas;
            m_GetPresenter = getPresenter;
            if (m_GetPresenter == null)
            {
                Logger.K(null);
            }
            m_OnClose = onClose;
            if (m_OnClose == null)
            {
                Logger.K(null);
            }
        }

        /// <summary>
        /// The null checks on ActivePanel let the first two calls be skipped when there is no
        /// panel.
        /// </summary>
        public override void OnDataChanged(object message)
        {
            ActivePanel?.Z();
            ActivePanel?.Y();

            // The snapshot is taken only once per editing session, and before presenter.I() runs,
            // so it holds the model as it was before this screen changed anything. If no presenter
            // is available, m_Backup stays null and the snapshot is retried on the next data
            // change.
            if (m_Backup == null)
            {
                m_Backup = m_GetPresenter?.Invoke()?.Mi.A(default(int?));
                m_GetPresenter?.Invoke()?.I();
            }

            // Rebinds every control to the model's current values and relayouts the active tab.
            Update();

            ActivePanel.H()?.aU();
        }

        /// <summary>
        /// Runs on data change, randomize and reload, and recreates every handler each time.
        /// Handlers differ in the extra presenter call made before A(true): L for mA, ma, mB, mC
        /// and mD; l for mH, mh, mI, mn, mO, mj, mk and mL; M for mw and mX. The other fields only
        /// call A(true).
        /// </summary>
        private void Update()
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                Logger.R(null);
                return;
            }

            // The tab control's selection only writes ms_ActivePart. The relayout happens when
            // OnControlEvent sees ShopControl07 fire.
            ShopControl07.A(App.Packing.bY.A(typeof(Part), false));
            ShopControl07.A<int>(ms_ActivePart, new CardGame.TextBox.ValidatedHandler(c => ms_ActivePart = c.bD()), false);

            ShopButtonControl19.A(App.Chat.X.MX, new int?(presenter.Mi.mA), new ButtonControl.dby(n =>
            {
                presenter.Mi.mA = n;
                presenter.L();
                presenter.A(true);
            }));
            ShopTextControl20.A(0f, 1f, 0f, 0f);
            ShopTextControl20.A<float>(presenter.Mi.ma, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.ma = t.k();
                presenter.L();
                presenter.A(true);
            }), false);
            ShopTextControl21.A(0f, 1f, 0f, 0f);
            ShopTextControl21.A<float>(presenter.Mi.mB, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mB = t.k();
                presenter.L();
                presenter.A(true);
            }), false);


            // Five entries: entry 0 shows the GetString121 text, and entries 1 to 4 show their own
            // number as text.
            ShopControl23.A(5, new PageRequest.ddl((i, c) => i == 0 ? StringTable.GetString121() : i.ToString()));
            ShopControl23.A<int>(presenter.Mi.mb, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mb = c.bD();
                presenter.A(true);
            }), false);
            ShopTextControl24.A(0f, 1f, 0f, 0f);
            ShopTextControl24.A<float>(presenter.Mi.mC, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mC = t.k();
                presenter.L();
                presenter.A(true);
            }), false);
            ShopControl26.A(5, new PageRequest.ddl((i, c) => i == 0 ? StringTable.GetString121() : i.ToString()));
            ShopControl26.A<int>(presenter.Mi.mc, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mc = c.bD();
                presenter.A(true);
            }), false);
            ShopTextControl27.A(0f, 1f, 0f, 0f);
            ShopTextControl27.A<float>(presenter.Mi.mD, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mD = t.k();
                presenter.L();
                presenter.A(true);
            }), false);


            ShopTextControl09.A(0f, 2f, 0f, 0f);
            ShopTextControl09.A<float>(presenter.Mi.Mz, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.Mz = t.k();
                presenter.A(true);
            }), false);
            ShopControl13.A(5, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            // Each cell n gets its preview drawn into its own area after passing it through Bz.i
            // and Bz.A with this control's two factors. Nothing is drawn when there is no atlas.
            ShopControl13.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawPanel(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1.5f), 3f))));
            ShopControl13.A<int>(presenter.Mi.mG, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mG = c.bD();
                presenter.A(true);
            }), false);
            ShopTextControl11.A(0f, 2f, 0f, 0f);
            ShopTextControl11.A<float>(presenter.Mi.mg, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mg = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl15.A(0f, 2f, 0f, 0f);
            ShopTextControl15.A<float>(presenter.Mi.mf, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mf = t.k();
                presenter.A(true);
            }), false);



            // With FaceCount 77 and five groups, pageSize is 77 / 5 + 1 = 16, which is enough for
            // five pages to reach index 76.
            int groupSize = 5;
            int pageSize = FaceCount / groupSize + 1;

            // Gives the half-open range [min, max) of global face indices for one page, clamped to
            // FaceCount. For example, page 2 gives [32, 48) and page 4 gives [64, 77).
            void GetPartRange(int part, out int min, out int max)
            {
                min = part * pageSize;
                max = min + pageSize;
                if (max > FaceCount)
                {
                    max = FaceCount;
                }
            }

            // Converts the model's global index to this page's local index, or -1 when it lies on
            // another page. For example, mi = 35 gives 3 on page 2 and -1 on every other page, so
            // only one page shows a selection.
            int GetPartIndex(int part)
            {
                GetPartRange(part, out int min, out int max);
                if (presenter.Mi.mi < min || presenter.Mi.mi >= max)
                {
                    return -1;
                }
                return presenter.Mi.mi - min;
            }

            // Converts a page-local selection back to a global index. On page 4, local 12 becomes
            // 76 and is stored, while local 13 becomes 77 and is ignored. Negative selections are
            // ignored too.
            void SetPartIndex(int part, CardGame.TextBox control)
            {
                int index = control.bD();
                if (index < 0)
                {
                    return;
                }
                GetPartRange(part, out int min, out _);
                index += min;
                if (index >= FaceCount)
                {
                    return;
                }
                presenter.Mi.mi = index;
                presenter.A(true);
                // Clears the selection on the four other page controls so that only the page just
                // used shows a selected cell.
                if (part != 0)
                {
                    ShopControl30.b(-1);
                }
                if (part != 1)
                {
                    ShopControl31.b(-1);
                }
                if (part != 2)
                {
                    ShopControl32.b(-1);
                }
                if (part != 3)
                {
                    ShopControl33.b(-1);
                }
                if (part != 4)
                {
                    ShopControl34.b(-1);
                }
            }

            // Skips the cells that fall past FaceCount, which on page 4 are local cells 13 to 15.
            void PreviewPartAt(int part, int index, in Engine.Dimension area)
            {
                GetPartRange(part, out int min, out _);
                if (index + min >= FaceCount)
                {
                    return;
                }
                m_GetAtlas?.Invoke()?.DrawCounter(index + min, area);
            }

            // Every page is given pageSize cells, so the last page has three cells that
            // PreviewPartAt leaves undrawn and SetPartIndex rejects.
            ShopControl30.A(pageSize, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl30.A(new CardGame.TextBox.SizeChangedHandler((n, area) => PreviewPartAt(0, n, area)));
            ShopControl30.A<int>(GetPartIndex(0), new CardGame.TextBox.ValidatedHandler(c => SetPartIndex(0, c)), false);
            ShopControl31.A(pageSize, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl31.A(new CardGame.TextBox.SizeChangedHandler((n, area) => PreviewPartAt(1, n, area)));
            ShopControl31.A<int>(GetPartIndex(1), new CardGame.TextBox.ValidatedHandler(c => SetPartIndex(1, c)), false);
            ShopControl32.A(pageSize, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl32.A(new CardGame.TextBox.SizeChangedHandler((n, area) => PreviewPartAt(2, n, area)));
            ShopControl32.A<int>(GetPartIndex(2), new CardGame.TextBox.ValidatedHandler(c => SetPartIndex(2, c)), false);
            ShopControl33.A(pageSize, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl33.A(new CardGame.TextBox.SizeChangedHandler((n, area) => PreviewPartAt(3, n, area)));
            ShopControl33.A<int>(GetPartIndex(3), new CardGame.TextBox.ValidatedHandler(c => SetPartIndex(3, c)), false);
            ShopControl34.A(pageSize, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl34.A(new CardGame.TextBox.SizeChangedHandler((n, area) => PreviewPartAt(4, n, area)));
            ShopControl34.A<int>(GetPartIndex(4), new CardGame.TextBox.ValidatedHandler(c => SetPartIndex(4, c)), false);
            // A two-option control bound to the boolean mJ.
            ShopControl36.A(new string[] { StringTable.TC(), StringTable.Tb() });
            ShopControl36.A<bool>(presenter.Mi.mJ, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mJ = c.bd();
                presenter.A(true);
            }), false);

            // Builds the swatch list from X.Mx: BKh supplies each displayed colour and BKI is the
            // value compared with and stored in mH. selectedIndex stays null when no entry matches
            // mH, and with duplicate values the last match wins.
            var colours = new Engine.ColourRGB[App.Chat.X.Mx.Length];
            int? selectedIndex = null;
            for (int i = 0; i < colours.Length; i++)
            {
                colours[i] = App.Chat.X.Mx[i].BKh;
                if (App.Chat.X.Mx[i].BKI == presenter.Mi.mH)
                {
                    selectedIndex = i;
                }
            }
            // Choosing swatch n stores that entry's BKI in mH, not the index n.
            ShopButtonControl37.A(colours, selectedIndex, new ButtonControl.dby(n =>
            {
                presenter.Mi.mH = App.Chat.X.Mx[n].BKI;
                presenter.l();
                presenter.A(true);
            }));
            ShopTextControl39.A(0f, 1f, 0f, 0f);
            ShopTextControl39.A<float>(presenter.Mi.mh, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mh = t.k();
                presenter.l();
                presenter.A(true);
            }), false);
            ShopTextControl40.A(0f, 1f, 0f, 0f);
            ShopTextControl40.A<float>(presenter.Mi.mI, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mI = t.k();
                presenter.l();
                presenter.A(true);
            }), false);


            ShopControl43.A(5, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl43.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawButton(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1.4f), 5f))));
            ShopControl43.A<int>(presenter.Mi.ml, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.ml = c.bD();
                presenter.A(true);
            }), false);
            ShopButtonControl45.A(App.Chat.X.MY, new int?(presenter.Mi.mm), new ButtonControl.dby(n =>
            {
                presenter.Mi.mm = n;
                presenter.A(true);
            }));
            ShopTextControl48.A(0f, 2f, 0f, 0f);
            ShopTextControl48.A<float>(presenter.Mi.mP, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mP = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl47.A(0f, 2f, 0f, 0f);
            ShopTextControl47.A<float>(presenter.Mi.mp, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mp = t.k();
                presenter.A(true);
            }), false);


            ShopControl51.A(8, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl51.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawIcon(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1.4f), 3f))));
            ShopControl51.A<int>(presenter.Mi.mN, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mN = c.bD();
                presenter.A(true);
            }), false);
            ShopTextControl53.A(0f, 1f, 0f, 0f);
            ShopTextControl53.A<float>(presenter.Mi.mn, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mn = t.k();
                presenter.l();
                presenter.A(true);
            }), false);
            ShopTextControl54.A(0f, 1f, 0f, 0f);
            ShopTextControl54.A<float>(presenter.Mi.mO, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mO = t.k();
                presenter.l();
                presenter.A(true);
            }), false);
            ShopTextControl56.A(0f, 2f, 0f, 0f);
            ShopTextControl56.A<float>(presenter.Mi.mo, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mo = t.k();
                presenter.A(true);
            }), false);

            ShopControl77.A(3, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl77.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawBar(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 0.5f), 2f))));
            ShopControl77.A<int>(presenter.Mi.mQ, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mQ = c.bD();
                presenter.A(true);
            }), false);
            ShopTextControl81.A(0f, 2f, 0f, 0f);
            ShopTextControl81.A<float>(presenter.Mi.mq, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mq = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl79.A(0f, 2f, 0f, 0f);
            ShopTextControl79.A<float>(presenter.Mi.mR, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mR = t.k();
                presenter.A(true);
            }), false);

            ShopControl59.A(6, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl59.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawCursor(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 0.8f), 4f))));
            ShopControl59.A<int>(presenter.Mi.mr, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mr = c.bD();
                presenter.A(true);
            }), false);
            ShopTextControl61.A(0f, 2f, 0f, 0f);
            ShopTextControl61.A<float>(presenter.Mi.mS, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mS = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl63.A(0f, 2f, 0f, 0f);
            ShopTextControl63.A<float>(presenter.Mi.ms, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.ms = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl65.A(0f, 2f, 0f, 0f);
            ShopTextControl65.A<float>(presenter.Mi.mT, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mT = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl68.A(0f, 2f, 0f, 0f);
            ShopTextControl68.A<float>(presenter.Mi.mU, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mU = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl70.A(0f, 2f, 0f, 0f);
            ShopTextControl70.A<float>(presenter.Mi.mu, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mu = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl72.A(0f, 2f, 0f, 0f);
            ShopTextControl72.A<float>(presenter.Mi.mV, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mV = t.k();
                presenter.A(true);
            }), false);
            ShopTextControl74.A(0f, 2f, 0f, 0f);
            ShopTextControl74.A<float>(presenter.Mi.mv, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mv = t.k();
                presenter.A(true);
            }), false);

            ShopControl86.A(16, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl86.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawTimer(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1f), 1f))));
            ShopControl86.A<int>(presenter.Mi.mj, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mj = c.bD();
                presenter.l();
                presenter.A(true);
            }), false);
            ShopTextControl88.A(0f, 1f, 0f, 0f);
            ShopTextControl88.A<float>(presenter.Mi.mk, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mk = t.k();
                presenter.l();
                presenter.A(true);
            }), false);
            ShopTextControl89.A(0f, 1f, 0f, 0f);
            ShopTextControl89.A<float>(presenter.Mi.mL, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mL = t.k();
                presenter.l();
                presenter.A(true);
            }), false);
            ShopControl84.A(13, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl84.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawBadge(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1f), 1f))));
            ShopControl84.A<int>(presenter.Mi.mK, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mK = c.bD();
                presenter.A(true);
            }), false);
            ShopControl92.A(17, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl92.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawFrame(n, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1.2f), 4f))));
            ShopControl92.A<int>(presenter.Mi.mW, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.mW = c.bD();
                presenter.A(true);
            }), false);

            ShopButtonControl94.A(App.Chat.X.My, new int?(presenter.Mi.mw), new ButtonControl.dby(n =>
            {
                presenter.Mi.mw = n;
                presenter.M();
                presenter.A(true);
            }));
            ShopTextControl95.A(0f, 1f, 0f, 0f);
            ShopTextControl95.A<float>(presenter.Mi.mX, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mX = t.k();
                presenter.M();
                presenter.A(true);
            }), false);
            ShopTextControl97.A(0f, 2f, 0f, 0f);
            ShopTextControl97.A<float>(presenter.Mi.mx, new App.Layouts.TextBox.dec(t =>
            {
                presenter.Mi.mx = t.k();
                presenter.A(true);
            }), false);


            // The model's md is one-based while the control is zero-based. Control cell 4 stores
            // md = 5, and its preview is drawn as tile 5 (n + 1), so the picture matches the
            // stored value.
            ShopControl100.A(26, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl100.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawTile(n + 1, true, false, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1.1f), 3f))));
            ShopControl100.A<int>(presenter.Mi.md - 1, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.md = c.bD() + 1;
                presenter.A(true);
            }), false);
            // The colour picker writes straight into mE through the out parameter and then calls
            // A(true).
            ShopButtonControl102.A<Engine.ColourRGB>(presenter.Mi.mE, new ButtonControl.dca(b =>
            {
                b.A(out presenter.Mi.mE);
                presenter.A(true);
            }));
            // The previews here are offset by 31 (cell 0 draws tile 31), but me is stored as the
            // unshifted cell index.
            ShopControl104.A(23, new PageRequest.ddl((i, c) => StringTable.GetString17()));
            ShopControl104.A(new CardGame.TextBox.SizeChangedHandler((n, area) =>
                m_GetAtlas?.Invoke()?.DrawTile(n + 31, false, true, global::Layouts.Bz.A(global::Layouts.Bz.i(area, 1f), 4f))));
            ShopControl104.A<int>(presenter.Mi.me, new CardGame.TextBox.ValidatedHandler(c =>
            {
                presenter.Mi.me = c.bD();
                presenter.A(true);
            }), false);
            ShopButtonControl106.A<Engine.ColourRGB>(presenter.Mi.mF, new ButtonControl.dca(b =>
            {
                b.A(out presenter.Mi.mF);
                presenter.A(true);
            }));

            // Layout runs last so that positions reflect the current ms_ActivePart after all
            // bindings are set.
            LayoutControls();
        }

        /// <summary>
        /// Positions the header row and action buttons, then walks the control chain from the first
        /// part header via BU(). Each control belongs to the part whose header was passed most
        /// recently. Only controls of the active part are collected and stacked from contentTop, in
        /// the order the chain yields them.
        /// </summary>
        private void LayoutControls()
        {
            LayoutMetrics metrics = default;
            CardGame.TextBox[] partHeaders = new CardGame.TextBox[]
            {
                ShopShapeControl08, ShopShapeControl17, ShopShapeControl28, ShopShapeControl41, ShopShapeControl57,
                ShopShapeControl66, ShopShapeControl75, ShopShapeControl82, ShopShapeControl90, ShopShapeControl98,
            };
            CardGame.TextBox[] leftHalves = new CardGame.TextBox[] { ShopTextControl39, ShopTextControl48, ShopTextControl53, ShopTextControl20, ShopTextControl88 };
            CardGame.TextBox[] rightHalves = new CardGame.TextBox[] { ShopTextControl40, ShopTextControl47, ShopTextControl54, ShopTextControl21, ShopTextControl89 };

            metrics.Margin = 10f;
            float top = 10f;
            ShopControl07.x(metrics.Margin);
            ShopControl07.E(top);
            ShopControl07.F(35f);
            // Everything below the tab row starts at contentTop.
            float contentTop = ShopControl07.aG() + top;
            // The offset of ShopControl02 from ShopControl01 is measured before ShopControl01
            // moves, so ShopControl02 can be repositioned with the same relative offset.
            float offsetX = ShopControl02.ac() - ShopControl01.ac();
            float offsetY = ShopControl02.aD() - ShopControl01.aD();
            ShopControl01.w(metrics.Margin);
            ShopControl01.E(contentTop);
            ShopControl02.d(ShopControl01.ac() + offsetX);
            ShopControl02.E(ShopControl01.aD() + offsetY);
            metrics.Left = metrics.Margin;
            // The usable width runs from the margin to ShopControl01's ae() value minus top.
            float right = ShopControl01.ae() - top;
            metrics.Width = right - metrics.Left;

            ShopControl03.W(metrics.Margin);
            ShopControl03.X(top);
            ShopControl03.B(StringTable.bpU());
            // ShopControl06 copies ShopControl03's bounds and ShopControl05 copies
            // ShopControl06's, so these buttons are placed in a chain that depends on this order.
            Engine.Dimension bounds = ShopControl03.x();
            ShopControl06.a(in bounds);
            ShopControl06.e(50f);
            ShopControl06.w(metrics.Margin);
            bounds = ShopControl06.x();
            ShopControl05.a(in bounds);
            ShopControl05.g(ShopControl06.ac() - 10f);
            ShopControl04.at();

            var visible = new List<CardGame.TextBox>();
            int part = 0;
            // The loop ends when BU() returns null. The part < 9 guard keeps partHeaders[part + 1]
            // inside the ten-element array, so every control after the last header counts as part
            // 9.
            for (CardGame.TextBox control = partHeaders[0]; control != null; control = control.BU())
            {
                if (part < 9 && control == partHeaders[part + 1])
                {
                    part++;
                }
                // Every control in the chain gets a flag telling whether it belongs to the active
                // part, and only those that do are collected for placement.
                control.B(part == ms_ActivePart);
                if (part == ms_ActivePart)
                {
                    visible.Add(control);
                }
            }

            metrics.Gap = 4f;
            metrics.LabelWidth = 60f;
            // The first collected control is the active part's header. The shift moves it to
            // (Margin, contentTop), and the rest of the block moves by the same amount, keeping
            // their relative positions.
            float shiftX = metrics.Margin - visible[0].ac();
            float shiftY = contentTop - visible[0].aD();
            foreach (CardGame.TextBox control in visible)
            {
                control.d(control.ac() + shiftX);
                control.E(control.aD() + shiftY);
                // Slot2 controls go in the label column. Slot17 controls span the whole width from
                // Left. All others go in the value column, split in two for the paired controls
                // listed in leftHalves and rightHalves.
                if (control.j() == CardGame.TextBox.Slot.Slot2)
                {
                    PlaceLabel(control, ref metrics);
                }
                else if (control.j() != CardGame.TextBox.Slot.Slot17)
                {
                    bool hasLabel = true;
                    if (leftHalves.Contains(control))
                    {
                        PlaceLeftHalf(control, hasLabel, ref metrics);
                    }
                    else if (rightHalves.Contains(control))
                    {
                        PlaceRightHalf(control, hasLabel, ref metrics);
                    }
                    else
                    {
                        PlaceFull(control, hasLabel, ref metrics);
                    }
                }
                else
                {
                    control.B(metrics.Left, metrics.Width);
                }
            }
        }

        /// <summary>
        /// When the tab control exists and its bc() value is above zero, the selection goes through
        /// the tab control. Otherwise ms_ActivePart is written directly and takes effect at the
        /// next LayoutControls.
        /// </summary>
        public void SetPart(int part)
        {
            if (ShopControl07?.bc() > 0)
            {
                ShopControl07.A(part, 1);
                return;
            }
            ms_ActivePart = part;
        }

        /// <summary>
        /// Returns true when the control was handled. It returns false when there is no presenter
        /// or when the control matches none of the specific controls and neither aX() nor ax() is
        /// true. The specific controls are checked before those two general tests.
        /// </summary>
        public override bool OnControlEvent(CardGame.TextBox control, CardGame.TextBox.EditRecord record)
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                Logger.R(null);
                return false;
            }
            if (control == ShopControl03)
            {
                ConfirmRandomize();
            }
            else if (control == ShopControl04)
            {
                Reload();
            }
            else if (control == ShopControl07)
            {
                LayoutControls();
            }
            else if (control == ShopControl05)
            {
                presenter?.A();
            }
            else if (control == ShopControl06)
            {
                presenter?.a();
            }
            else if (control.aX())
            {
                Close();
            }
            else if (control.ax())
            {
                RequestSave();
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the confirmation popup when presenter.MI is true or the user has not yet accepted
        /// once. OnRandomizeAnswer then randomizes only on bLF. Otherwise it randomizes at once.
        /// </summary>
        private void ConfirmRandomize()
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                Logger.R(null);
                return;
            }

            if (presenter.MI || !m_RandomizeConfirmed)
            {
                aJR.b(StringTable.bpu(), StringTable.bpV(), new PageRequest.PopupCallback(OnRandomizeAnswer));
                return;
            }

            Randomize();
        }

        /// <summary>
        /// Update runs after presenter.i() so the controls show the new model values.
        /// </summary>
        private void Randomize()
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                Logger.R(null);
                return;
            }

            presenter.i();
            Update();
        }

        /// <summary>
        /// Calls presenter.j() and then rebinds through Update so the controls show the reloaded
        /// values.
        /// </summary>
        private void Reload()
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                Logger.R(null);
                return;
            }

            presenter.j();
            Update();
        }

        /// <summary>
        /// Drops the snapshot and reports false without passing m_Backup back to the model.
        /// </summary>
        private void Close()
        {
            if (m_OnClose == null)
            {
                Logger.R(null);
                return;
            }
            m_Backup = null;
            m_OnClose.Invoke(false);
        }

        /// <summary>
        /// Goes straight to OnSaveAnswer with bLG, without a popup, when there is no presenter,
        /// when CardUtil.A(m_Backup) is true, or when presenter.MI is false. Only otherwise is the
        /// user asked.
        /// </summary>
        private void RequestSave()
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                OnSaveAnswer(PageRequest.PopupResult.bLG);
                return;
            }
            if (CardUtil.A(m_Backup))
            {
                OnSaveAnswer(PageRequest.PopupResult.bLG);
                return;
            }

            if (!presenter.MI)
            {
                OnSaveAnswer(PageRequest.PopupResult.bLG);
                return;
            }
            aJR.C((string)null, StringTable.bpv(), new PageRequest.PopupCallback(OnSaveAnswer));
        }

        /// <summary>
        /// Outcomes in order: no close callback passes null to Logger.R and returns; no presenter
        /// reports true; bLF takes the Close path and reports false; the enum's default value
        /// returns with the screen and snapshot kept. Otherwise, when CardUtil.a(m_Backup) is false
        /// or MI is false, it reports true with the model as is. In the remaining case it passes
        /// m_Backup to Mi.A, then calls A(false) and k(), and reports true.
        /// </summary>
        private void OnSaveAnswer(PageRequest.PopupResult result = PageRequest.PopupResult.bLG)
        {
            if (m_OnClose == null)
            {
                Logger.R(null);
                return;
            }

            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                m_Backup = null;
                m_OnClose.Invoke(true);
                return;
            }

            if (result == PageRequest.PopupResult.bLF)
            {
                Close();
                return;
            }
            if (result == default(PageRequest.PopupResult))
            {
                return;
            }

            if (!CardUtil.a(m_Backup) || !presenter.MI)
            {
                m_Backup = null;
                m_OnClose.Invoke(true);
                return;
            }
            m_GetPresenter?.Invoke()?.Mi.A(m_Backup);
            m_GetPresenter?.Invoke()?.A(false);
            m_GetPresenter?.Invoke()?.k();
            m_Backup = null;
            m_OnClose.Invoke(true);
        }

        /// <summary>
        /// The confirmation flag is set only after Randomize has run for an accepted answer; any
        /// other answer leaves both the model and the flag unchanged.
        /// </summary>
        private void OnRandomizeAnswer(PageRequest.PopupResult result)
        {
            if (result == PageRequest.PopupResult.bLF)
            {
                Randomize();
                m_RandomizeConfirmed = true;
            }
        }

        /// <summary>
        /// The session is released (SessionController.Release): the backup is dropped and the
        /// control references cleared.
        /// </summary>
        public void Deinit()
        {
            m_Backup = null;
            ClearControls();
        }

        /// <summary>
        /// Calls presenter.K() on each update and returns quietly when there is no presenter.
        /// </summary>
        public override void OnUpdate()
        {
            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                return;
            }
            presenter.K();
        }

        /// <summary>
        /// Acts only on the aJQ event.
        /// </summary>
        public override void OnEvent(InputEvent inputEvent)
        {
            if (inputEvent != InputEvent.aJQ)
            {
                return;
            }

            Presenter presenter = m_GetPresenter?.Invoke();
            if (presenter == null)
            {
                return;
            }
            // The Buy.Yo calls bracket the presenter call: k() runs before it, and aL() runs
            // afterwards only when f(false) returned true.
            bool wasRunning = Buy.Yo.f(false);
            Buy.Yo.k();
            // Passes ShopControl02's area to the presenter along with fixed flags.
            Engine.Dimension area = ShopControl02.am();
            presenter.A(in area, false, true, true, false);
            if (wasRunning)
            {
                Buy.Yo.aL();
            }
        }

        /// <summary>
        /// The label sits one Gap inside Left and is LabelWidth wide.
        /// </summary>
        private static void PlaceLabel(CardGame.TextBox control, ref LayoutMetrics metrics)
        {
            control.B(metrics.Left + metrics.Gap, metrics.LabelWidth);
        }

        /// <summary>
        /// With Width 300, Gap 4 and LabelWidth 60, a labelled control starts at Left + 68 and is
        /// 300 - 60 - 12 = 228 wide. It ends at Left + 296, leaving one Gap at the right.
        /// </summary>
        private static void PlaceFull(CardGame.TextBox control, bool hasLabel, ref LayoutMetrics metrics)
        {
            if (hasLabel)
            {
                control.B(metrics.Left + metrics.Gap + metrics.LabelWidth + metrics.Gap, metrics.Width - metrics.LabelWidth - metrics.Gap * 3f);
                return;
            }
            control.B(metrics.Left + metrics.Gap, metrics.Width - metrics.Gap * 2f);
        }

        /// <summary>
        /// With the same numbers and Margin 10, the left half is 228 / 2 - 10 = 104 wide, starting
        /// at Left + 68 and ending at Left + 172.
        /// </summary>
        private static void PlaceLeftHalf(CardGame.TextBox control, bool hasLabel, ref LayoutMetrics metrics)
        {
            if (hasLabel)
            {
                control.B(metrics.Left + metrics.Gap + metrics.LabelWidth + metrics.Gap, (metrics.Width - metrics.LabelWidth - metrics.Gap * 3f) / 2f - metrics.Margin);
                return;
            }
            control.B(metrics.Left + metrics.Gap, (metrics.Width - metrics.Gap * 2f) / 2f - metrics.Margin);
        }

        /// <summary>
        /// The right half has the same width as the left and starts two Margins after it. With the
        /// same numbers it starts at Left + 68 + 104 + 20 = Left + 192 and ends at Left + 296,
        /// matching the right edge of a full row.
        /// </summary>
        private static void PlaceRightHalf(CardGame.TextBox control, bool hasLabel, ref LayoutMetrics metrics)
        {
            float halfWidth;
            if (hasLabel)
            {
                halfWidth = (metrics.Width - metrics.LabelWidth - metrics.Gap * 3f) / 2f - metrics.Margin;
            }
            else
            {
                halfWidth = (metrics.Width - metrics.Gap * 2f) / 2f - metrics.Margin;
            }
            if (hasLabel)
            {
                control.B(metrics.Left + metrics.Gap + metrics.LabelWidth + metrics.Gap + halfWidth + metrics.Margin * 2f, halfWidth);
                return;
            }
            control.B(metrics.Left + metrics.Gap + halfWidth + metrics.Margin * 2f, halfWidth);
        }
    }
}
