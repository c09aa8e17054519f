/*
 * Draws two score overlays for a round. The first is a small result panel with one row per seat
 * showing that seat's text, its bZv value and its computed score. The second is a centred
 * scoreboard with a header row, per-row values per seat in a scrolling window of at most ten rows,
 * a totals row and a mode label. Layout derives every rectangle, texture coordinate and column
 * centre from the table's size constants and the device scale aCN. The draw methods only read
 * those fields, so Layout must run again after seats or scores change. Tick advances the
 * result-panel fade, the scoreboard fade (statusAlpha) and a footer alpha that hides itself after
 * a delay. The toggle and sweep methods only set fade directions for Tick to act on.
 */
using Engine;

namespace CardGame2
{
    public class RoundHud
    {
        public const int DefaultPanelSize = 25;

        private readonly Layouts.DeviceProfile device;
        private readonly CardGame.TableController table;
        private readonly HeartsRules context;
        private readonly Layouts.EffectPlayer scrollEffect;

        /// <summary>
        /// 1 while fading in, -1 while fading out, 0 when steady. Tick moves resultAlpha toward 1
        /// or 0 accordingly.
        /// </summary>
        private sbyte resultFadeDirection;
        private float resultAlpha;
        private float pointsOffset;
        /// <summary>
        /// Same convention as resultFadeDirection, driving statusAlpha, which is the alpha of the
        /// whole scoreboard.
        /// </summary>
        private sbyte statusFadeDirection;
        private float statusAlpha;
        /// <summary>
        /// Alpha of the footer label. It tracks statusAlpha while fading in, then fades on its own
        /// once scoreboardHideTime is reached. During a scoreboard fade-out it is never left above
        /// statusAlpha.
        /// </summary>
        private float scoreboardAlpha;
        /// <summary>
        /// Compared against device.yl in Tick. A value of 0 means no hide moment has been scheduled
        /// yet.
        /// </summary>
        private double scoreboardHideTime;

        private readonly App.Packing.TextLine roundLabel_txt;
        private readonly App.Packing.TextLine totalLabel_txt;
        private readonly App.Packing.TextLine noScore_txt;

        /// <summary>
        /// When set, this replaces the result panel's Y, but only for four seats. Any change takes
        /// effect on the next Layout.
        /// </summary>
        private float? panelTop;
        private float resultRowHeight;
        private float rowHeight;

        public Dimension frameBounds;
        public Dimension barBounds;
        public Dimension listBounds;
        public Dimension leftEdgeBounds;
        public Dimension centreBounds;
        public Dimension rightEdgeBounds;
        public TexCoords leftEdgeUv;
        public TexCoords centreUv;
        public TexCoords rightEdgeUv;
        public TexCoords dividerUv;

        /// <summary>
        /// sPadding is the default Y of the result panel. The three texture fractions are widened
        /// by a 0.02 slant inside Layout.
        /// </summary>
        private const float sPadding = 5f;
        private const float sTextYOffset = 2f;
        private const float sSlightlyLessPadding = 2f;
        private const float sOtherPadding = 2f;
        private const float sTexCornerWidth = 0.13f;
        private const float sTexBackgroundWidth = 0.14f;
        private const float sTexBottom = 0.77f;

        /// <summary>
        /// Text insets for the result panel: [0] from the left edge for the first column, [1] from
        /// the right edge for the value columns. Layout scales both by aCN.
        /// </summary>
        private readonly float[] sbcxval = new float[2];

        /// <summary>
        /// Five entries per array, so Layout and the draw loops index them only up to SeatCount,
        /// which must not exceed five.
        /// </summary>
        private readonly App.Packing.TextLine[] tricks_txt = new App.Packing.TextLine[5];
        private readonly App.Packing.TextLine[] players_txt = new App.Packing.TextLine[5];
        private readonly App.Packing.TextLine[] pointsTotal_txt = new App.Packing.TextLine[5];
        private readonly App.Packing.TextLine[] pointsChange_txt = new App.Packing.TextLine[5];
        /// <summary>
        /// Maximum number of score rows visible at once. The scroll and draw code repeat the same
        /// limit of 10 as a literal.
        /// </summary>
        private const int ScoreboardRoundRowsPerColumn = 10;
        private const float sPlayerAIColourAlpha = 0.7f;

        /// <summary>
        /// RGB components of the scoreboard text colour, each byte divided by 255 to give a value
        /// from 0 to 1.
        /// </summary>
        private static readonly float[] playerColoursUI = new float[]
        {
            ((float) 0xF1) / 255f,
            ((float) 0xD4) / 255f,
            ((float) 0xC5) / 255f
        };

        /// <summary>
        /// Column centres for the scoreboard: [0] is the label column and [1] onward is one per
        /// seat. That is why loops running from -1 index it with i + 1.
        /// </summary>
        private readonly float[] x_list = new float[6];

        public RoundHud(CardGame.TableController Game)
        {
            table = Game;
            device = Game.A();
            context = Game.GetHeartsRules();

            barBounds = default(Dimension);
            listBounds = default(Dimension);
            pointsOffset = 0f;
            sbcxval[0] = 0f;
            sbcxval[1] = 1f;

            resultFadeDirection = 0;
            resultAlpha = 0f;
            statusFadeDirection = 0;
            // statusAlpha starts at 1 with no fade direction, so IsSweeping reports true until
            // ResetSweep or a completed fade-out.
            statusAlpha = 1f;
            scoreboardAlpha = 1f;
            scoreboardHideTime = 0.0d;

            for (int i = 0; i < 6; i++)
            {
                x_list[i] = 0f;
            }

            resultRowHeight = 0f;
            rowHeight = 0f;

            roundLabel_txt = new App.Packing.TextLine(StringResources.StringTable.BFH());
            totalLabel_txt = new App.Packing.TextLine(StringResources.StringTable.BFh());
            noScore_txt = new App.Packing.TextLine(StringResources.StringTable.SR());

            scrollEffect = new Layouts.EffectPlayer(device);
        }

        /// <summary>
        /// Hides the scoreboard and footer at once without fading and clears any scheduled hide.
        /// </summary>
        public void ResetSweep()
        {
            statusFadeDirection = 0;
            statusAlpha = 0f;
            scoreboardAlpha = 0f;
            scoreboardHideTime = 0.0d;
        }

        public void SetPanelTop(float? top)
        {
            panelTop = top;
        }
        public void A(float? top) => SetPanelTop(top);
        public void a() => Layout();

        /// <summary>
        /// Returns without changing any field when context.A(false) is false, so earlier geometry
        /// stays in use.
        /// </summary>
        public void Layout()
        {
            if (!context.A(false))
            {
                return;
            }

            ref CardRules.GameState Round = ref context.d();

            CardGame.TableController.LayoutValues sizeConst = table.g();
            CardGame.TableController.LayoutRects sizeConstNow = table.H();

            // Computes one score per seat from the round state. It feeds pointsTotal_txt, which
            // the result panel draws under each value.
            short[] score_changes = GameController.ComputeScores(in Round, context.aQO);

            // Text objects are rebuilt for every seat on each call. pointsChange_txt is reset to
            // null first and filled only if every check below passes.
            for (int i = 0; i < Round.SeatCount; i++)
            {
                tricks_txt[i] = new App.Packing.TextLine(Round.Players[i].A());
                players_txt[i] = new App.Packing.TextLine(Round.Players[i].bZv.ToString());
                pointsTotal_txt[i] = new App.Packing.TextLine(score_changes[i].ToString());
                pointsChange_txt[i] = null;

                // Continues only in the passing phase, only when the hud's H() object exists, and
                // only when its lookup returns a non-negative index for the seat's bZu and text.
                if (!table.IsPassingPhase())
                {
                    continue;
                }

                if (table.GetHud()?.H() == null)
                {
                    continue;
                }

                var slotid = Round.Players[i].bZu;
                string playerName = Round.Players[i].A();
                sbyte networkPlayer
                    = table.GetHud().H().A(slotid, playerName, false);
                if (networkPlayer < 0)
                {
                    continue;
                }

                App.Chat.Board.ciy aiData
                    = table.GetHud().H().a(networkPlayer, true);
                if (aiData != null)
                {
                    pointsChange_txt[i]
                        = new App.Packing.TextLine(StringResources.StringTable.Dz()
                                   + App.Chat.NullSafeExtensions.GetSecondCode(aiData.BfV).ToString()
                                   + StringResources.StringTable.eR());
                }
            }

            // Result panel sizing needs the chat-panel font. Without it, barBounds, the insets and
            // the row height keep their previous values.
            App.Display.Font roundRenderer = table.GetChatPanel();
            if (roundRenderer != null)
            {
                // ScoresSmallBoxValues holds, by slot: 0 the row height, 1 and 2 the left and
                // right text insets, 3 the width padding, 4 the points offset, and 5 the height
                // padding.
                resultRowHeight = sizeConst.ScoresSmallBoxValues[0];
                float titleTightTextPadding = sizeConst.ScoresSmallBoxValues[1];
                float titleVeryTightLeftTextPadding = sizeConst.ScoresSmallBoxValues[2];
                float titleLessPadding = sizeConst.ScoresSmallBoxValues[3];
                float labelYOffset = sizeConst.ScoresSmallBoxValues[4];
                float titleReducedPadding = sizeConst.ScoresSmallBoxValues[5];

                barBounds = sizeConst.ScoresSmallBoxDim;
                sbcxval[0] = titleTightTextPadding * device.YO.aCN;
                sbcxval[1] = titleVeryTightLeftTextPadding
                             * device.YO.aCN;

                //body text size
                float maxTeamMemberNameWidth = 0f;
                // Measures each seat's text in the first spread offset and keeps the widest. For
                // example, a widest text of 80 plus 20 of padding, scaled by aCN 1.5, gives a
                // width of 150.
                roundRenderer.A(in sizeConstNow.SpreadOffsets[0]);
                for (int i = 0; i < Round.SeatCount; i++)
                {
                    float thisTeamMemberNameWidth
                        = roundRenderer.A(Round.Players[i].A(), true,
                            true);
                    if (thisTeamMemberNameWidth
                        > maxTeamMemberNameWidth)
                    {
                        maxTeamMemberNameWidth = thisTeamMemberNameWidth;
                    }
                }

                barBounds.W = titleLessPadding + maxTeamMemberNameWidth;

                pointsOffset = labelYOffset * device.YO.aCN;

                // panelTop applies only to four seats; any other count sits at sPadding from the
                // top.
                if (panelTop.HasValue
                    && Round.SeatCount == 4)
                {
                    barBounds.Y = this.panelTop.Value;
                }
                else
                {
                    barBounds.Y = sPadding;
                }

                // Height is rows times row height plus padding, so four seats at 20 with padding
                // 10 give 90. Unlike the width, the height is not scaled by aCN.
                barBounds.H = Round.SeatCount * resultRowHeight + titleReducedPadding;

                barBounds.W *= device.YO.aCN;

                // With three seats the panel is centred on YO.B().X. Otherwise it is placed from
                // YO.a().W less the width, using the X taken from ScoresSmallBoxDim as a
                // right-hand margin.
                if (Round.SeatCount == 3)
                {
                    barBounds.X = device.YO.B().X - barBounds.W / 2f;
                }
                else
                {
                    barBounds.X = device.YO.a().W - barBounds.W - barBounds.X;
                }

                // When the round's bTN flag is set, the panel is pinned fully visible and any fade
                // in progress is dropped.
                if (table.GetRoundData(true).btx.bTN)
                {
                    resultFadeDirection = 0;
                    resultAlpha = 1f;
                }
            }

            //scoreboard size
            rowHeight = sizeConst.ScoresInGameValues[0];
            float yoffsetRoundText = sizeConst.ScoresInGameValues[1];
            float xFontSize = sizeConst.ScoresInGameValues[2];
            float xOffset = sizeConst.ScoresInGameValues[3];
            float yOffsetFixed = sizeConst.ScoresInGameValues[4];

            // Visible rows are capped at ten. The +2 reserves the header row and the totals row.
            // For example, Score 13 with row height 18 and fixed offset 12 gives 12 × 18 + 12 =
            // 228.
            int tricksForColumnPadding = Round.Score;
            if (tricksForColumnPadding
                > ScoreboardRoundRowsPerColumn)
            {
                tricksForColumnPadding
                        = ScoreboardRoundRowsPerColumn;
            }

            listBounds.H = (tricksForColumnPadding + 2) * rowHeight
                   + yOffsetFixed;
            listBounds.Y = device.YO.B().Y - listBounds.H / 2f;
            // The width is the seat columns plus the label column plus the edge space. X is
            // centred and then adjusted by table.f().A using the unscaled width, and only
            // afterwards is the width scaled by aCN.
            listBounds.W = Round.SeatCount * xFontSize + xOffset
                   + yoffsetRoundText;
            listBounds.X = device.YO.B().X - listBounds.W / 2f;
            listBounds.X = table.f().A(listBounds.X, listBounds.W);
            listBounds.W *= device.YO.aCN;

            //scoreboard background
            float paddingStart = sizeConst.ScoresInGamePadding[0];
            float paddingCenter = sizeConst.ScoresInGamePadding[1];
            float paddingEnd = sizeConst.ScoresInGamePadding[2];
            float paddingBevel = sizeConst.ScoresInGamePadding[3];
            // The background has three pieces sharing one vertical extent: a left cap cutoff wide,
            // a centre strip and a right cap. They reach paddingCenter above the list and
            // paddingBevel below it.
            float cutoff = sizeConst.ScoresInGamePadding[4] * device.YO.aCN;

            leftEdgeBounds = new Engine.Dimension(listBounds.X - paddingStart,
                listBounds.Y - paddingCenter,
                cutoff,
                listBounds.H + paddingCenter + paddingBevel);
            centreBounds = new Engine.Dimension(listBounds.X + cutoff - paddingStart,
                listBounds.Y - paddingCenter,
                listBounds.W - cutoff - cutoff + paddingStart
                + paddingEnd,
                listBounds.H + paddingCenter + paddingBevel);
            rightEdgeBounds = new Engine.Dimension(listBounds.X + listBounds.W - cutoff + paddingEnd,
                listBounds.Y - paddingCenter,
                cutoff,
                listBounds.H + paddingCenter + paddingBevel);

            // After the 0.02 slant is added, the left cap samples u 0 to 0.15, the centre samples
            // 0.15 to 0.84 and the right cap 0.84 to 1. All three stop at v 0.77.
            float texBackgroundSlantWidth = 0.02f;
            float texCornerWidth
                = sTexCornerWidth + texBackgroundSlantWidth;
            float texBackgroundWidth
                = sTexBackgroundWidth + texBackgroundSlantWidth;

            float texBottom = sTexBottom;

            leftEdgeUv = new Engine.TexCoords(0, 0, texCornerWidth,
                texBottom);
            centreUv = new Engine.TexCoords(texCornerWidth, 0,
                1f - texBackgroundWidth, texBottom);
            rightEdgeUv = new Engine.TexCoords(1f - texBackgroundWidth, 0, 1,
                texBottom);

            dividerUv = new Engine.TexCoords(0.015f, 0.806f,
                0.765f, 0.821f);

            //key list
            xFontSize *= device.YO.aCN;
            xOffset *= device.YO.aCN;
            yoffsetRoundText *= device.YO.aCN;

            // Walks left to right, placing each centre half a column in plus half the edge space.
            // For example, X 100, edge 10, label 40 and seat 30 give centres 130, 165 and 195.
            float xCurrent = listBounds.X + yoffsetRoundText / 2f;
            for (int i = -1; i < Round.SeatCount; i++)
            {
                if (i == -1)
                {
                    x_list[i + 1]
                        = xCurrent + xOffset / 2
                                   + yoffsetRoundText / 2f;
                    xCurrent += xOffset;
                }
                else
                {
                    x_list[i + 1]
                        = xCurrent + xFontSize / 2
                                   + yoffsetRoundText / 2f;
                    xCurrent += xFontSize;
                }
            }

            // If the scoreboard is showing and no scroll effect is running, auto-scroll restarts
            // so it uses the new listBounds.
            if (!IsSweeping() || scrollEffect.A())
            {
                return;
            }

            this.SetQuestionMarkAutoHideProcess();
        }

        /// <summary>
        /// Ignored while the panel is pinned by bTN, since the pinned state already holds alpha at
        /// 1.
        /// </summary>
        public void StartFlashIn()
        {
            if (table.GetRoundData(true).btx.bTN)
            {
                return;
            }

            resultFadeDirection = 1;
        }

        public void StartFlashOut()
        {
            if (table.GetRoundData(true).btx.bTN)
            {
                return;
            }

            resultFadeDirection = -1;
        }

        /// <summary>
        /// Flips the pinned flag stored in the round data, snaps resultAlpha to match instead of
        /// fading, and lays out again.
        /// </summary>
        public void ToggleHighlight()
        {
            table.GetRoundData(true).btx.bTN
                = !table.GetRoundData(true).btx.bTN;
            resultFadeDirection = 0;
            resultAlpha = table.GetRoundData(true).btx.bTN ? 1f : 0f;
            this.Layout();
        }

        public bool IsHighlighted()
        {
            return table.GetRoundData(true).btx.bTN;
        }

        /// <summary>
        /// True while pinned, while fading in, or while steady with any alpha left. A panel that is
        /// fading out counts as hidden.
        /// </summary>
        public bool IsVisible()
        {
            return table.GetRoundData(true).btx.bTN
                   || resultFadeDirection > 0
                   || resultFadeDirection == 0 && resultAlpha > 0f;
        }

        /// <summary>
        /// Fades the scoreboard and footer in from 0 and restarts the auto-scroll.
        /// </summary>
        public void StartSweep()
        {
            statusFadeDirection = 1;
            statusAlpha = 0f;
            scoreboardAlpha = 0f;

            this.SetQuestionMarkAutoHideProcess();
        }

        /// <summary>
        /// Any running scroll is stopped first. A new one starts only when the round is finished
        /// and has more than ten rows. It covers Score − 10 hidden rows; with H 228 and row height
        /// 18, additionalHeight is 10 × 228 / 174 ≈ 13.1.
        /// </summary>
        private void SetQuestionMarkAutoHideProcess()
        {
            if (scrollEffect.A())
            {
                scrollEffect.d();
            }

            if (context.d().Score > 10 && context.d().IsFinished)
            {
                float amountInvisible
                    = context.d().Score - 10;
                float additionalHeight
                    = 10f * listBounds.H
                      / (listBounds.H - rowHeight * 3f);
                scrollEffect.A(in listBounds, true, false, 0f, 0f, 0f, 0f, 0f,
                    false, true, amountInvisible, 0f,
                    amountInvisible, additionalHeight, 0f, true, 0.5f);
            }
        }

        /// <summary>
        /// Stops scrolling straight away, while the scoreboard itself fades out through Tick.
        /// </summary>
        public void EndSweep()
        {
            if (scrollEffect.A())
            {
                scrollEffect.d();
            }

            statusFadeDirection = -1;
        }

        /// <summary>
        /// Stays true after a fade-out has started, until statusAlpha reaches 0.
        /// </summary>
        public bool IsSweeping()
        {
            return statusFadeDirection > 0 || statusAlpha > 0;
        }

        /// <summary>
        /// Hides the scoreboard when it is showing, else lays out and shows it.
        /// </summary>
        public void ToggleScoreboard()
        {
            // A scoreboard that is fading out also counts as showing, so a toggle during the
            // fade-out just sets the fade-out again instead of re-showing.
            if (IsSweeping())
            {
                EndSweep();
                return;
            }
            Layout();
            StartSweep();
        }
        public void C() => ToggleScoreboard();

        /// <summary>
        /// Each active fade calls RecordActionTime on every tick. The result panel fades in at Yv ×
        /// 5 and out at Yv × 2, so it appears 2.5 times faster than it disappears.
        /// </summary>
        public void Tick()
        {
            //show
            if (resultFadeDirection > 0)
            {
                resultAlpha += device.Yv * 5;
                if (resultAlpha >= 1)
                {
                    resultAlpha = 1;
                    resultFadeDirection = 0;
                }

                table.RecordActionTime();
            }
            else if (resultFadeDirection < 0)
            {
                resultAlpha -= device.Yv * 2;
                if (resultAlpha <= 0)
                {
                    resultAlpha = 0;
                    resultFadeDirection = 0;
                }

                table.RecordActionTime();
            }

            if (statusFadeDirection > 0)
            {
                statusAlpha += device.Yv * 2;
                if (statusAlpha >= 1)
                {
                    statusAlpha = 1;
                    statusFadeDirection = 0;
                }

                // While fading in, the footer alpha follows the scoreboard alpha exactly, so it
                // reaches 1 on the same tick.
                scoreboardAlpha = statusAlpha;

                table.RecordActionTime();
            }
            else if (statusFadeDirection < 0)
            {
                statusAlpha -= device.Yv * 2;
                if (statusAlpha <= 0)
                {
                    statusAlpha = 0;
                    statusFadeDirection = 0;
                    // Finishing the fade-out clears the hide schedule, so the next show can
                    // schedule again.
                    scoreboardHideTime = 0;
                }

                if (scoreboardAlpha > statusAlpha)
                {
                    scoreboardAlpha = statusAlpha;
                }

                table.RecordActionTime();
            }

            if (scoreboardAlpha > 0)
            {
                // The first tick with the footer at full alpha schedules its hide 10 units after
                // device.yl while the phase is active, and 3 otherwise. Once the footer has faded
                // to 0 the schedule stays set, so it does not return until a fade-out or
                // ResetSweep clears it.
                if (scoreboardAlpha >= 1
                    && scoreboardHideTime == 0.0d)
                {
                    if (table.IsPhaseActive())
                    {
                        scoreboardHideTime = device.yl + 10d;
                    }
                    else
                    {
                        scoreboardHideTime = device.yl + 3d;
                    }
                }
                else
                {
                    if (device.yl >= scoreboardHideTime)
                    {
                        scoreboardAlpha -= device.Yv * 2;
                        if (scoreboardAlpha <= 0)
                        {
                            scoreboardAlpha = 0;
                        }
                    }
                }

                table.RecordActionTime();
            }

            // A running scroll effect is advanced once per Tick.
            if (scrollEffect.A())
            {
                scrollEffect.F();
            }
        }

        public void Draw()
        {
            // The scoreboard is drawn second, so it lies over the result panel where the two
            // overlap.
            RenderRoundResultPanels();
            RenderScoreboardPanel();
        }

        private void RenderRoundResultPanels()
        {
            if (!context.A(false))
            {
                return;
            }

            // Skipped when fully faded, except in the Dealt end state, which draws at full alpha
            // regardless of resultAlpha.
            if (resultAlpha <= 0 && context.b().PlayingVars.EndRoundState
                != RoundController.EndState.Dealt)
            {
                return;
            }

            App.Display.Font roundRenderer = table.GetChatPanel();
            if (roundRenderer == null)
            {
                return;
            }

            CardGame.TableController.LayoutValues sizeConst = table.g();
            CardGame.TableController.LayoutRects sizeConstNow = table.H();

            // These Yo calls are paired with the L and aL calls at the end of the method. Any new
            // early return placed between them would leave that pairing unfinished.
            this.device.Yo.F(true);
            this.device.Yo.k();

            float alpha;
            if (context.b().PlayingVars.EndRoundState
                == RoundController.EndState.Dealt)
            {
                alpha = 1f;
            }
            else
            {
                alpha = resultAlpha;
            }

            var ui = table.f().O();

            // The background texture is drawn only when the hud renderer exists; the text rows are
            // drawn either way.
            if (ui != null)
            {
                this.device.Yo.A(false, false);
                var colorCopy = ColourRGBA.a(alpha);
                ui.A(CardGame.HudRenderer.TextureIds.WinBack, CardGame.HudRenderer.State.Normal, barBounds, colorCopy);
                this.device.Yo.p();
            }

            roundRenderer.a(in sizeConstNow.SpreadOffsets[0]);
            roundRenderer.A(global::App.Layouts2.GameHudScreen.GreyColour, alpha);
            roundRenderer.a(1, true);

            float scoreboardYPosition = barBounds.Y + 6f;
            // Rows follow the seat order from context.a().A(i). The slot's CCY selects which text
            // arrays to read, so the row order can differ from player order.
            for (int i = 0; i < context.d().SeatCount; i++)
            {
                HeartsRules.SeatOrder.PlayerSlot Points
                    = context.a()
                        .A(i);
                int index = Points.CCY;

                roundRenderer.a(in sizeConstNow.SpreadOffsets[0]);
                ColourRGBA playerColour = Points.CCz.C(alpha);
                roundRenderer.A(in playerColour);
                roundRenderer.A(
                    barBounds.X + sbcxval[0],
                    scoreboardYPosition, App.Display.Font.Palette.Byg,
                    App.Display.Font.Alignment.ByI,
                    tricks_txt[index], false);
                roundRenderer.A(
                    barBounds.X + barBounds.W
                    - sbcxval[1],
                    scoreboardYPosition, App.Display.Font.Palette.Byh,
                    App.Display.Font.Alignment.ByI,
                    players_txt[index], false);

                // The score is drawn in the second spread offset at 0.7 of the row alpha. It sits
                // pointsOffset to the left of the value column and is shifted down by
                // ScoresSmallBoxTextSizes[2].
                roundRenderer.a(in sizeConstNow.SpreadOffsets[1]);
                playerColour = Points.CCz.C(alpha
                    * sPlayerAIColourAlpha);
                roundRenderer.A(in playerColour);
                roundRenderer.A(
                    barBounds.X + barBounds.W
                    - sbcxval[1]
                    - pointsOffset,
                    scoreboardYPosition
                    + sizeConst.ScoresSmallBoxTextSizes[2], App.Display.Font.Palette.Byh,
                    App.Display.Font.Alignment.ByI,
                    pointsTotal_txt[index], false);

                scoreboardYPosition += resultRowHeight;
            }

            roundRenderer.I();

            this.device.Yo.L();
            this.device.Yo.aL();
        }

        private void RenderScoreboardPanel()
        {
            if (!context.A(false))
            {
                return;
            }

            // Outside an active phase, the scoreboard is drawn only when Trump is Rank5 or Rank6
            // and the end state is at least Won.
            if (!table.IsPhaseActive())
            {
                if (context.d().Trump != CardRules.CardRank.Rank5
                    && context.d().Trump != CardRules.CardRank.Rank6
                    || context.b().PlayingVars.EndRoundState
                    < RoundController.EndState.Won)
                {
                    return;
                }
            }

            if (statusAlpha <= 0)
            {
                return;
            }

            App.Display.Font roundRenderer = table.GetChatPanel();
            if (roundRenderer == null)
            {
                return;
            }

            CardGame.TableController.LayoutValues sizeConst = table.g();
            CardGame.TableController.LayoutRects sizeConstNow = table.H();

            this.device.Yo.F(true);
            this.device.Yo.k();

            this.device.Yo.A(false, false);
            float alpha = 1f;
            // The three background pieces are tinted white at 0.8 of statusAlpha.
            table.PrimaryCooldown.A(alpha, alpha, alpha, statusAlpha * 0.8f);
            table.PrimaryCooldown.B(in leftEdgeBounds);
            table.PrimaryCooldown.B(in leftEdgeUv, false);
            table.PrimaryCooldown.B(in centreBounds);
            table.PrimaryCooldown.B(in centreUv, false);
            table.PrimaryCooldown.B(in rightEdgeBounds);
            table.PrimaryCooldown.B(in rightEdgeUv, false);

            // One divider sits under the header. The second sits below the visible rows, which are
            // capped at ten.
            float scoreboardTitleEndY = listBounds.Y
                                        + sizeConst.ScoresInGameRenderValues[0];
            table.PrimaryCooldown.a(centreBounds.X, scoreboardTitleEndY, centreBounds.W,
                sizeConst.ScoresInGameRenderValues[1]);
            table.PrimaryCooldown.B(in dividerUv, false);

            int columnCount = context.d().Score;
            if (columnCount > 10)
            {
                columnCount = 10;
            }

            float sbcy = scoreboardTitleEndY + columnCount * rowHeight
                         + sizeConst.ScoresInGameRenderValues[2];
            table.PrimaryCooldown.a(centreBounds.X, sbcy, centreBounds.W,
                sizeConst.ScoresInGameRenderValues[1]);
            table.PrimaryCooldown.B(in dividerUv, false);

            table.PrimaryCooldown.I();
            this.device.Yo.p();

            float playerAlphaRed
                = playerColoursUI[0]
                  * statusAlpha;
            float playerAlphaGreen
                = playerColoursUI[1]
                  * statusAlpha;
            float playerAlphaBlue
                = playerColoursUI[2]
                  * statusAlpha;

            if (alpha != 1)
            {
                playerAlphaRed *= alpha;
                playerAlphaGreen *= alpha;
                playerAlphaBlue *= alpha;
            }

            // Four shades of the base colour, all at statusAlpha: 0.7 for the default text colour,
            // 0.3 for labels and row numbers, 0.5 for the totals label, and full for totals.
            Engine.ColourRGBA playerBackupAIColour
                = new Engine.ColourRGBA(playerAlphaRed
                    * sPlayerAIColourAlpha,
                    playerAlphaGreen
                    * sPlayerAIColourAlpha,
                    playerAlphaBlue
                    * sPlayerAIColourAlpha, statusAlpha);
            Engine.ColourRGBA playerDark
                = new Engine.ColourRGBA(playerAlphaRed
                    * 0.3f,
                    playerAlphaGreen * 0.3f,
                    playerAlphaBlue * 0.3f,
                    statusAlpha);
            Engine.ColourRGBA playerMiddle
                = new Engine.ColourRGBA(playerAlphaRed
                    * 0.5f,
                    playerAlphaGreen
                    * 0.5f,
                    playerAlphaBlue
                    * 0.5f, statusAlpha);
            Engine.ColourRGBA playerNormal
                = new Engine.ColourRGBA(playerAlphaRed,
                    playerAlphaGreen,
                    playerAlphaBlue,
                    statusAlpha);

            this.device.Yo.a(global::App.Display.aZ.cuc.BZd);

            roundRenderer.a(in sizeConstNow.SpreadOffsetsMirror[0]);
            roundRenderer.a(1, false);

            float roundRowY = listBounds.Y + sizeConst.ScoresInGameRenderValues[3];
            // This is negative when there are ten rows or fewer. In that case the window starts at
            // row 0 and the totals row stays put.
            int tricksBackStart
                = context.d().Score - 10;
            int tricksCurrentStart = 0;
            if (context.d().Score > 10)
            {
                tricksCurrentStart = tricksBackStart;
            }

            float roundTextY = roundRowY;
            // With Score 14 the start becomes the value ba.a returns for the scroll position. If
            // C() is 2.4 and ba.a gives 2, rows start at 2 and the text shifts up 0.4 of a row.
            if (scrollEffect.A())
            {
                int autoScrollInt = global::App.Packing.ba.a(scrollEffect.C());
                tricksCurrentStart
                    += autoScrollInt
                       - tricksBackStart;

                float autoScrollDiff = scrollEffect.C()
                                  - autoScrollInt;
                roundTextY -= rowHeight
                              * autoScrollDiff;
            }

            // The window shows ten rows and is capped at Score. The row loop below also covers one
            // row before the start and the end row itself, so partly scrolled rows are drawn at
            // both edges.
            int tricksCurrentEnd
                = tricksCurrentStart + 10;
            if (tricksCurrentEnd > 0
                && tricksCurrentEnd > context.d().Score)
            {
                tricksCurrentEnd = context.d().Score;
            }

            int tricksBackEnd = 10;
            if (tricksBackEnd > context.d().Score)
            {
                tricksBackEnd = context.d().Score;
            }

            // The totals row is placed below the header and at most ten rows, plus twice the
            // spacing value, so it does not move while scrolling.
            float tricksBackRowY
                = roundRowY
                  + rowHeight * (tricksBackEnd + 1)
                  + sizeConst.ScoresInGameRenderValues[4] * 2;

            // Header row: the label column gets roundLabel_txt in the dark shade, and each seat
            // column gets that seat's first text.
            for (int i = -1; i < context.d().SeatCount; i++)
            {
                int index = i;
                if (i >= 0)
                {
                    index = context.a().A(i)
                        .CCY;
                }

                float x = x_list[i + 1];
                if (index == -1)
                {
                    roundRenderer.A(in playerDark);
                    roundRenderer.A(
                        x, roundRowY, App.Display.Font.Palette.ByH,
                        App.Display.Font.Alignment.ByI,
                        roundLabel_txt, false);
                    roundRenderer.A(in playerBackupAIColour);
                }
                else
                {
                    roundRenderer.A(x, roundRowY, App.Display.Font.Palette.ByH,
                        App.Display.Font.Alignment.ByI,
                        tricks_txt[index], false);
                }
            }

            float cutoff
                = roundRowY + rowHeight
                            + sizeConst.ScoresInGameRenderValues[4] / 2;
            // The rectangle passed to Yo.a runs from just below the header row to just above the
            // totals row. It is paired with the Yo.n call after the row loop.
            this.device.Yo.a(0, cutoff,
                this.device.k().W, tricksBackRowY - cutoff
                                                    - sizeConst.ScoresInGameRenderValues[4]);

            roundRowY += sizeConst.ScoresInGameRenderValues[4];
            roundTextY += sizeConst.ScoresInGameRenderValues[4];

            for (int currentTrickIndex
                 = tricksCurrentStart - 1;
                 currentTrickIndex <= tricksCurrentEnd;
                 currentTrickIndex++)
            {
                for (int team = -1; team < context.d().SeatCount; team++)
                {
                    int index = team;
                    if (team >= 0)
                    {
                        index = context.a().A(team)
                            .CCY;
                    }

                    float x = x_list[team + 1];
                    // Rows outside 0 to Score − 1, which the extra edge rows can reach, are
                    // skipped.
                    if (currentTrickIndex >= 0
                        && currentTrickIndex
                        < context.d().Score)
                    {
                        if (index == -1)
                        {
                            // Rows are numbered from Limit − Score + 1. With Limit 13 and Score 13
                            // they run 1 to 13; with Limit 20 and Score 5 they run 16 to 20.
                            App.Packing.TextLine trickNumber
                                = new
                                    App.Packing.TextLine((currentTrickIndex
                                          + 1
                                          + context.d().Limit
                                          - context.d().Score)
                                         .ToString());

                            roundRenderer.A(in playerDark);
                            roundRenderer.A(
                                x, roundTextY, App.Display.Font.Palette.ByH,
                                App.Display.Font.Alignment.ByI,
                                trickNumber, false);
                            roundRenderer.A(in
                                playerBackupAIColour);
                        }
                        else
                        {
                            // A value is printed when aQO.F() is non-zero or the value is
                            // positive. Otherwise noScore_txt is printed.
                            if (context.aQO.F() != 0
                                || context.d().Players[index]
                                           .bZW[currentTrickIndex]
                                > 0)
                            {
                                App.Packing.TextLine trickScore
                                    = new
                                        App.Packing.TextLine(context.d()
                                             .Players[index]
                                             .bZW[currentTrickIndex]
                                             .ToString());
                                roundRenderer.A(
                                    x
                                    , roundTextY,
                                    App.Display.Font.Palette.ByH,
                                    App.Display.Font.Alignment.ByI,
                                    trickScore, false);
                            }
                            else
                            {
                                roundRenderer.A(x,
                                    roundTextY,
                                    App.Display.Font.Palette.ByH,
                                    App.Display.Font.Alignment.ByI,
                                    noScore_txt, false);
                            }
                        }
                    }
                }

                roundTextY += rowHeight;
                roundRowY += rowHeight;
            }

            this.device.Yo.n();

            for (int position = -1;
                 position < context.d().SeatCount;
                 position++)
            {
                int index = position;
                if (position >= 0)
                {
                    index = context.a()
                        .A(position)
                        .CCY;
                }

                float x = x_list[position + 1];
                if (index == -1)
                {
                    roundRenderer.A(in
                        playerMiddle);
                    roundRenderer.A(x, tricksBackRowY,
                        App.Display.Font.Palette.ByH,
                        App.Display.Font.Alignment.ByI,
                        totalLabel_txt, false);
                    roundRenderer.A(in playerBackupAIColour);
                }
                else
                {
                    roundRenderer.A(in playerNormal);
                    // The totals cell shows bZv when aQO.F() is non-zero or bZv is at least 0, and
                    // noScore_txt otherwise.
                    if (context.aQO.F() != 0
                        || context.d()
                               .Players[index]
                               .bZv
                        >= 0)
                    {
                        App.Packing.TextLine trickNumber
                            = new
                                App.Packing.TextLine(context.d()
                                     .Players[index]
                                     .bZv
                                     .ToString());
                        roundRenderer.A(x, tricksBackRowY,
                            App.Display.Font.Palette.ByH,
                            App.Display.Font.Alignment.ByI,
                            trickNumber, false);
                    }
                    else
                    {
                        roundRenderer.A(x, tricksBackRowY,
                            App.Display.Font.Palette.ByH,
                            App.Display.Font.Alignment.ByI,
                            noScore_txt, false);
                    }

                    roundRenderer.A(in playerBackupAIColour);
                }
            }

            roundRenderer.I();
            this.device.Yo.L();

            // The footer is skipped during a fade-out or once its own alpha reaches 0. This early
            // return still makes the closing aL call.
            if (statusFadeDirection < 0 || scoreboardAlpha <= 0)
            {
                this.device.Yo.aL();
                return;
            }

            float extendScoreAlpha = scoreboardAlpha;
            float extendScoreTimerY
                = tricksBackRowY + rowHeight
                                 + sizeConst.ScoresInGameRenderValues[5];
            App.Packing.TextLine scoreMode;
            string pointsTxt = StringResources.StringTable.BFI();
            string renegTxt = StringResources.StringTable.BFi();
            string bothTxt = StringResources.StringTable.BFJ();
            string bidTxt = StringResources.StringTable.BFj();

            // The label text is chosen by phase: active and playing, active only, passing, or none
            // of these.
            if (table.IsPhaseActive() && table.IsPlayingPhase())
            {
                scoreMode = new App.Packing.TextLine(bothTxt);
            }
            else if (table.IsPhaseActive())
            {
                scoreMode = new App.Packing.TextLine(renegTxt);
            }
            else if (table.IsPassingPhase())
            {
                scoreMode = new App.Packing.TextLine(bidTxt);
            }
            else
            {
                scoreMode = new App.Packing.TextLine(pointsTxt);
            }

            // Both the footer box and its grey text use 0.7 of the footer alpha.
            extendScoreAlpha *= 0.7f;

            float extendScoreWidth = 0.7f;

            roundRenderer.a(in
                sizeConstNow.SpreadOffsetsMirror[1]);
            // The box is the measured width plus 10, widened by 1.1 and centred on YO.B().X. A
            // measured 90 gives a box 110 wide starting 55 left of centre.
            var measureString
                = roundRenderer.A(
                    scoreMode.COL, true, true) + 10;
            float measureStringY = roundRenderer.A();
            var scoreModeDimension
                = new Engine.Dimension(
                    device.YO.B().X - (measureString * 1.1f)
                    / 2, extendScoreTimerY
                         - sizeConst.ScoresInGameRenderValues[6],
                    measureString * 1.1f,
                    measureStringY
                    + sizeConst.ScoresInGameRenderValues[7]);
            Engine.ColourRGB White
                = Engine.Colour.White;
            HeartsRules rules
                = this.context;
            var whiteDimension1
                = scoreModeDimension;
            var backgroundColour
                = new Engine.ColourRGBA(in White,
                    extendScoreAlpha);
            rules.A(in whiteDimension1,
                backgroundColour);

            roundRenderer.a(1, true);
            roundRenderer.A(extendScoreWidth,
                extendScoreWidth, extendScoreWidth,
                extendScoreAlpha);
            roundRenderer.A(device.YO.B().X, extendScoreTimerY,
                App.Display.Font.Palette.ByH,
                App.Display.Font.Alignment.ByI, scoreMode, false);
            roundRenderer.I();

            this.device.Yo.aL();
        }

        /// <summary>
        /// Input goes to the scroll effect only while the scoreboard is showing and a scroll is
        /// running. Otherwise it is reported as unhandled (false).
        /// </summary>
        public bool HandleEvent(in App.Display.az.InputEvent e)
        {
            return (!IsSweeping()
                   || !scrollEffect.A())
                   ? false
                   : scrollEffect.A(in e);
        }
    }
}
