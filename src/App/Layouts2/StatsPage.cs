/*
 * Shows game statistics for the local player and the other players found in recorded games. The
 * page has a summary table of eleven figures, a ranking of players by the chosen figure, and a
 * chart of that figure over a date window or over the last games. Build creates the controls;
 * OnDataChanged configures them and calls OnGameTypeChanged, which sets the scorekeeper's game
 * type and runs RebuildStats. RebuildStats runs in a fixed order: ComputeRange sets the window,
 * SelectGames fills games, GroupPlayers fills groups, and the sort, totals, ranking and chart then
 * read that shared state. Every selection is stored in btY fields of the round data, so it
 * outlives the page.
 */
using App.Display;
using App.Layouts;
using App.Packing;
using CardGame;
using Engine;
using Layouts;
using StringResources;
using System;
using System.Collections.Generic;
using System.Linq;
using static CardGame2.MatchHistory;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;

namespace App.Layouts2
{
	public class StatsPage : ScreenBase
	{
		/// <summary>
		/// Order matches the summary rows, statLabels and the value cases in GetSummaryCell. The
		/// stored row index bTZ is cast straight to this enum, so reordering it changes which stat
		/// drives the ranking and the chart.
		/// </summary>
		private enum ShowType : sbyte
		{
			NumGamesPlayed = 0,
			NumGamesWon = 1,
			PercGamesWon = 2,
			NumGamesPlaced = 3,
			PercGamesPlaced = 4,
			NumGamesLost = 5,
			PercGamesLost = 6,
			PercPointsPerGame = 7,
			NumHandsPlayed = 8,
			NumTimesYouShot = 9,
			PercTimesYouShot = 10
		}

		/// <summary>
		/// Stored as bTz in the round data. Its names fill the first selector, and it decides how
		/// ComputeRange, FillRangeList, SelectGames and DrawChart treat the window.
		/// </summary>
		private enum RangeType : sbyte
		{
			Range = 0,
			Month = 1,
			Year = 2,
			Games = 3
		}

		/// <summary>
		/// Stored as btA and used only when the range type is Range. AllTime sets no start date, so
		/// every game is kept and the chart uses 100 buckets.
		/// </summary>
		private enum DateRange : sbyte
		{
			Last7Days = 0,
			Last30Days = 1,
			Last52Weeks = 2,
			Last60Months = 3,
			AllTime = 4
		}

		/// <summary>
		/// Stored as btb. ComputeRange maps each value to a fixed game limit: 1, 10, 50, 100 or
		/// 200.
		/// </summary>
		private enum GameRange : sbyte
		{
			LastGame = 0,
			Last10Games = 1,
			Last50Games = 2,
			Last100Games = 3,
			Last200Games = 4
		}

		/// <summary>
		/// Stored as btC. The same index picks the scorekeeper game type in OnGameTypeChanged: 0 is
		/// Comp, 1 is MpCasual and 2 is MpPrivate.
		/// </summary>
		private enum GameTypeSet : sbyte
		{
			LocalGames = 0,
			OnlinePublicGames = 1,
			OnlinePrivateGames = 2
		}

		/// <summary>
		/// Accumulator for one set of games. AddGame adds counts for each game's focus player, and
		/// FinishTotals derives the percentages and display strings. The page keeps one instance
		/// for the summary, and DrawChart builds a fresh one for each chart point.
		/// </summary>
		public struct StatsTotals
		{
			public sbyte PlayerCount;
			public uint GamesPlayed;
			public string GamesPlayedText;
			public uint GamesWon;
			public string GamesWonText;
			public float PercWon;
			public string PercWonText;
			public uint GamesPlaced;
			public string GamesPlacedText;
			public float PercPlaced;
			public string PercPlacedText;
			public uint GamesLost;
			public string GamesLostText;
			public float PercLost;
			public string PercLostText;
			public float PointsSum;
			public float PointsPerGame;
			public string PointsPerGameText;
			public uint HandsPlayed;
			public string HandsPlayedText;
			public uint TimesShot;
			public string TimesShotText;
			public float PercTimesShot;
			public string PercTimesShotText;
		}

		/// <summary>
		/// All selected games in which one player took part. The self group collects focus slots,
		/// and other groups are keyed by player id and name.
		/// </summary>
		private class PlayerGroup
		{
			public PlayerKey Player;

			public List<GameRecord> Games2;

			public PlayerGroup(PlayerRecord p)
			{
				Player = new PlayerKey(p);
				Games2 = new List<GameRecord>();
			}

			public bool IsSelf()
			{
				return Player.IsSelf;
			}

			/// <summary>
			/// Decides whether player slot p of a game belongs to this group; q says the slot is
			/// the game's focus player. A focus slot matches a self group and nothing else, and a
			/// non-focus slot never matches a self group. Otherwise a group whose name CardUtil.A
			/// flags matches nothing. A match needs an equal id and names that CardUtil.A accepts
			/// together.
			/// </summary>
			public bool MatchesGame(PlayerRecord p, bool q)
			{
				if (Player.IsSelf & q)
				{
					return true;
				}
				if (Player.IsSelf != q)
				{
					return false;
				}
				if (CardUtil.A(Player.Name))
				{
					return false;
				}
				if (p == null)
				{
					return false;
				}
				if (p.Id == Player.PlayerId && CardUtil.A(p.Name, Player.Name))
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Returns the figure the ranking shows and sets q when it is a percentage. Percentages
			/// are null for groups with fewer than three games, or fewer than three hands for
			/// PercTimesYouShot, so FillRankingTable skips those rows.
			/// </summary>
			public int? GetStatValue(StatsPage.ShowType p, out bool q)
			{
				q = false;
				switch (p)
				{
				case StatsPage.ShowType.NumGamesPlayed:
					return GetGameCount();
				case StatsPage.ShowType.NumGamesWon:
					return GetWonCount();
				case StatsPage.ShowType.PercGamesWon:
					q = true;
					return GetWonPercent();
				case StatsPage.ShowType.NumGamesPlaced:
					return GetPlacedCount();
				case StatsPage.ShowType.PercGamesPlaced:
					q = true;
					return GetPlacedPercent();
				case StatsPage.ShowType.NumGamesLost:
					return GetLostCount();
				case StatsPage.ShowType.PercGamesLost:
					q = true;
					return GetLostPercent();
				case StatsPage.ShowType.PercPointsPerGame:
					q = true;
					return GetPointsPerGamePercent();
				case StatsPage.ShowType.NumHandsPlayed:
					return GetHandsPlayed();
				case StatsPage.ShowType.NumTimesYouShot:
					return GetTimesShot();
				case StatsPage.ShowType.PercTimesYouShot:
					q = true;
					return GetTimesShotPercent();
				default:
					return null;
				}
			}

			/// <summary>
			/// Sort key for SortGroups. A missing value becomes -1000, below any real count or
			/// percentage, so groups without enough games sink to the end of the descending sort.
			/// </summary>
			public int GetStatInt(StatsPage.ShowType p)
			{
				bool q;
				int? num = GetStatValue(p, out q);
				if (!num.HasValue)
				{
					return -1000;
				}
				return num.Value;
			}

			public int GetGameCount()
			{
				if (Games2 == null)
				{
					return 0;
				}
				return Games2.Count;
			}

			public int GetWonCount()
			{
				if (Games2 == null)
				{
					return 0;
				}
				// CountWon returns 1 or 0 per game, so the sum counts the games where the
				// GameRecord test holds for this player.
				return Games2.Sum(CountWon);
			}

			public int GetPlacedCount()
			{
				if (Games2 == null)
				{
					return 0;
				}
				return Games2.Sum(CountPlaced);
			}

			public int GetLostCount()
			{
				if (Games2 == null)
				{
					return 0;
				}
				return Games2.Sum(CountLost);
			}

			/// <summary>
			/// Sum of per-game score ratios from GameRecord; GetPointsPerGamePercent divides it by
			/// the game count.
			/// </summary>
			public float GetPointsTotal()
			{
				if (Games2 == null)
				{
					return 0f;
				}
				return Games2.Sum(ScoreRatio);
			}

			public int? GetWonPercent()
			{
				return ToPercent(GetWonCount());
			}

			public int? GetPlacedPercent()
			{
				return ToPercent(GetPlacedCount());
			}

			public int? GetLostPercent()
			{
				return ToPercent(GetLostCount());
			}

			public int? GetPointsPerGamePercent()
			{
				return ToPercent(GetPointsTotal());
			}

			/// <summary>
			/// Scales a count to a percentage of this group's games; for example, 2 wins over 5
			/// games gives 2*100/5 = 40 before ba.a. With fewer than three games the result is
			/// null.
			/// </summary>
			private int? ToPercent(int p)
			{
				int num = GetGameCount();
				if (num < 3)
				{
					return null;
				}
				return ba.a((float)p * 100f / (float)num);
			}

			/// <summary>
			/// Same as the int overload, but for the summed score ratios: ratios totalling 1.5 over
			/// 3 games give 50 before ba.a.
			/// </summary>
			private int? ToPercent(float p)
			{
				int num = GetGameCount();
				if (num < 3)
				{
					return null;
				}
				return ba.a(p * 100f / (float)num);
			}

			/// <summary>
			/// Sums Turns over the group's games; it is also the denominator for
			/// GetTimesShotPercent.
			/// </summary>
			public int GetHandsPlayed()
			{
				return Games2.Sum((GameRecord p) => p.Turns);
			}

			public int GetTimesShot()
			{
				if (Games2 == null)
				{
					return 0;
				}
				return Games2.Sum(ShotCount);
			}

			/// <summary>
			/// This percentage is per hand, not per game: 6 hits over 40 hands gives 15 before
			/// ba.a. A null list gives 0, and fewer than three hands gives null.
			/// </summary>
			public int? GetTimesShotPercent()
			{
				if (Games2 == null)
				{
					return 0;
				}
				int num = GetHandsPlayed();
				if (num < 3)
				{
					return null;
				}
				return ba.a((float)GetTimesShot() * 100f / (float)num);
			}

			/// <summary>
			/// Returns 1 or 0, so Sum can count the games in which the GameRecord test holds for
			/// this group's player.
			/// </summary>
			private int CountWon(GameRecord p)
			{
				if (!p.HasMinScorePlayer(Player))
				{
					return 0;
				}
				return 1;
			}

			private int CountPlaced(GameRecord p)
			{
				if (!p.HasMidScorePlayer(Player))
				{
					return 0;
				}
				return 1;
			}

			private int CountLost(GameRecord p)
			{
				if (!p.HasMaxScorePlayer(Player))
				{
					return 0;
				}
				return 1;
			}

			private float ScoreRatio(GameRecord p)
			{
				return p.GetPlayerScoreRatio(Player);
			}

			private int ShotCount(GameRecord p)
			{
				return p.GetPlayerHits(Player);
			}
		}

		private const sbyte RangeTypeCount = 4;

		private const sbyte DateRangeCount = 5;

		private const sbyte VisibleGameRanges = 4;

		private const int GameTypeCount = 3;

		/// <summary>
		/// StatCount must equal the number of ShowType values and the length of statLabels, because
		/// FillSummaryTable adds one row per index and GetSummaryCell indexes statLabels with it.
		/// </summary>
		private const int StatCount = 11;

		/// <summary>
		/// FillRangeList builds six entries for each of the month and year lists.
		/// </summary>
		private const int MonthCount = 6;

		private const int YearCount = 6;

		private MainScreen mainScreen;

		private TableController table;

		private FlowController flow;

		private PageRequest pageRequest;

		private TextBox gameTypeBox;

		private TextBox rangeBox;

		private HoverInfo summaryTable;

		private HoverInfo rankingTable;

		private DV chart;

		private DV trendChart;

		private TextBox chartArea;

		private TextBox chartLabel;

		/// <summary>
		/// Index of the game type last applied to the scorekeeper. It is -1 until OnGameTypeChanged
		/// runs and again after ResetState, so the next call always reapplies the type.
		/// </summary>
		private int currentGameType;

		/// <summary>
		/// Records picked by SelectGames for the current window. Later steps check it with ListUtil
		/// before reading it.
		/// </summary>
		private List<GameRecord> games;

		/// <summary>
		/// Player groups built from games and reordered by SortGroups; null when there are no
		/// games.
		/// </summary>
		private List<PlayerGroup> groups;

		/// <summary>
		/// Window set by ComputeRange. Both are null for AllTime and for the Games range type, the
		/// rolling date ranges set only rangeStart, and a chosen month or year sets both.
		/// </summary>
		private Bt? rangeStart;

		private Bt? rangeEnd;

		/// <summary>
		/// Number of chart points for date windows. ComputeRange leaves it unchanged in Games mode,
		/// where gameLimit sets the point count instead.
		/// </summary>
		private int bucketCount;

		private int? gameLimit;

		/// <summary>
		/// One label per ShowType, in enum order, for the first summary column.
		/// </summary>
		private readonly string[] statLabels = new string[11]
		{
			StringTable.bNC(),
			StringTable.bNc(),
			StringTable.bND(),
			StringTable.bNd(),
			StringTable.bNE(),
			StringTable.bNe(),
			StringTable.bNF(),
			StringTable.bNf(),
			StringTable.bNG(),
			StringTable.bNg(),
			StringTable.bNH()
		};

		/// <summary>
		/// Totals of the whole window for the summary table, rebuilt by ComputeTotals.
		/// </summary>
		private StatsTotals totals;

		private static readonly ColourRGB chartMainColor;

		private static readonly ColourRGB chartLineColor;

		private static readonly ColourRGB chartFillColor;

		private static readonly ColourRGBA labelCellColor;

		private static readonly ColourRGBA valueCellColor;

		/// <summary>
		/// Stores the table and flow. currentGameType starts at -1 so the first OnGameTypeChanged
		/// applies a game type.
		/// </summary>
		public StatsPage(TableController e, FlowController p, ActionArgs q)
			: base(p, q)
		{
			table = e;
			flow = p;
			mainScreen = table.A();
			pageRequest = ((HostContext)flow).C();
			currentGameType = -1;
		}

		public bool CanRefresh()
		{
			return true;
		}

		public void ClearState()
		{
		}

		/// <summary>
		/// On the environments flagged by AppEnvironment.u or w, one option is 3 instead of 1 and
		/// the wG string is left out. The action that opens the stats screen is set only when
		/// StatsScreen.IsSupported.
		/// </summary>
		public override ScreenOptions GetOptions()
		{
			bool flag = AppEnvironment.u() || AppEnvironment.w();
			return new ScreenOptions
			{
				bqP = false,
				bqp = 3,
				bqQ = ((!flag) ? 1 : 3),
				bqq = StringTable.bmS(),
				bqr = StringTable.Mq(),
				bqs = (flag ? null : StringTable.wG()),
				bqt = ((!StatsScreen.IsSupported()) ? null : StringTable.bGL()),
				bqu = (StatsScreen.IsSupported() ? new Action(OpenStatsScreen) : ((Action)null))
			};
		}

		/// <summary>
		/// Lays out a 630-wide centre column with the selectors, the summary and ranking tables,
		/// and a chart area. It returns false if a sub-builder cannot be made, which leaves later
		/// fields null; the data methods check those fields and skip work when they are missing.
		/// </summary>
		public override bool Build(LayoutBuilder e)
		{
			bool num = AppEnvironment.u() || AppEnvironment.w();
			float num2 = 20f;
			float num3 = 3f;
			float num4 = 10f;
			float num5 = 5f;
			float num6 = 2f;
			float num7 = 130f;
			float num8 = 170f;
			// On the flagged environments, e.B receives 10 for index 1 and num9 = 20 + 3 + 3 = 26
			// for index 2.
			float num9 = num2 + num3 + num3;
			e.E();
			e.a(0, 0.5f);
			e.A(1, 630f);
			e.a(2, 0.5f);
			e.b(0, 1f);
			if (num)
			{
				e.B(1, num4);
				e.B(2, num ? num9 : 0f);
			}
			LayoutBuilder cM = e.A(1, 0, 3, 3, null);
			if (cM == null)
			{
				return false;
			}
			cM.E();
			cM.F();
			cM.b(0, 1f);
			cM.B(1, num6 - 3f);
			cM.B(2, num7);
			cM.A(0, num8);
			cM.a(1, 0.6f);
			cM.a(2, 0.4f);
			cM.A(StringTable.BGj());
			LayoutBuilder cM2 = cM.A(0, 0, 1, 5, null);
			if (cM2 == null)
			{
				return false;
			}
			cM2.B(0, 20f);
			cM2.B(1, 5f);
			cM2.b(2, 0.625f);
			cM2.B(3, 10f);
			cM2.b(4, 0.375f);
			cM2.a(0, 1f);
			cM2.a(0f, 0f, num5, 0f);
			LayoutBuilder cM3 = cM2;
			int left = 0;
			int top = 0;
			// The first selector lists the RangeType names, with the stored bTz as the current
			// value. Validation stores the new index, and a change refills the range list and
			// rebuilds.
			string[] items = bY.A(typeof(RangeType));
			sbyte bE = table.GetRoundData(true).btY.bTz;
			TextBox.ValidatedHandler ccs = OnRangeTypeValidated;
			TextBox.ChangedHandler changed = OnRangeTypeChanged;
			LayoutBuilder.ElementOptions options = LayoutBuilder.A(num8 - 5f);
			cM3.A<sbyte>(left, top, items, bE, ccs, StringTable.Lv(), StringTable.GetString334(), StringTable.aKW(), null, changed, options);
			// The range and game-type selectors start empty and OnDataChanged fills them. Changing
			// the range runs RebuildStats; changing the game type runs OnGameTypeChanged.
			rangeBox = cM2.A(0, 2, null, null, null, -1, StringTable.Lv(), StringTable.GetString334(), StringTable.aKW(), null, RebuildStats)?.bQs;
			gameTypeBox = cM2.A(0, 4, null, null, null, -1, StringTable.Lv(), StringTable.GetString334(), StringTable.aKW(), null, OnGameTypeChanged)?.bQs;
			summaryTable = (HoverInfo)cM.A(1, 0, null, null, null, null, null, StringTable.GetString334(), StringTable.aKW(), null, OnSummaryRowSelected)?.bQs;
			rankingTable = (HoverInfo)cM.A(2, 0, null, null, null, null, null, StringTable.GetString334(), StringTable.aKW(), null, OnRankingSelected)?.bQs;
			chartArea = cM.A(0, 2, null, StringTable.BGl(), StringTable.GetString334(), StringTable.GetString335(), null, null, new LayoutBuilder.ElementOptions
			{
				bQW = 3
			})?.bQs;
			// The chart, trend chart and label are separate elements, and Relayout places them
			// over chartArea.
			chart = (base.A(true).Bm().a(StringTable.bNh(), StringTable.Mq(), new Dimension(0f, 0f, 100f, 100f)) as DV);
			trendChart = (base.A(true).Bm().a(StringTable.bNI(), StringTable.Mq(), new Dimension(0f, 0f, 100f, 100f)) as DV);
			chartLabel = (base.A(true).Bm().A(StringTable.bNi(), TextBox.Slot.Slot1, StringTable.Mq(), StringTable.bNJ(), new Dimension(0f, 0f, 100f, 100f)) as TextBox);
			chart.N(0.7f);
			chart.A(Colour.Black, 0.6f);
			if (num)
			{
				WindowMetrics.A((DeviceProfile)mainScreen, e, 2, new TextBox.ChangedHandler(NotifyBaseClosed), 1, StringTable.wG());
			}
			else
			{
				base.A(true).A(new TextBox.ElementHandler(OnPanelResized));
			}
			return true;
		}

		/// <summary>
		/// Configures the controls once data is available, then runs the first rebuild through
		/// OnGameTypeChanged. Returns early when the round data or either table is missing.
		/// </summary>
		public override void OnDataChanged(object e)
		{
			if (table?.GetRoundData(true) == null || summaryTable == null || rankingTable == null)
			{
				Logger.R();
				return;
			}
			CanRefresh();
			// The bounds passed to ba.A match each stored selection's list: range type 0–3, date
			// range 0–4, game range 0–3 (four game ranges are listed), game type 0–2 and stat row
			// 0–10.
			ba.A(ref table.GetRoundData(true).btY.bTz, 0, 3);
			ba.A(ref table.GetRoundData(true).btY.btA, 0, 4);
			ba.A(ref table.GetRoundData(true).btY.btb, 0, 3);
			ba.A(ref table.GetRoundData(true).btY.btC, 0, 2);
			ba.A(ref table.GetRoundData(true).btY.bTZ, 0, 10);
			if (gameTypeBox != null)
			{
				gameTypeBox.q();
				// Refilled on every call, so the selector shows the three GameTypeSet names and
				// the stored btC index.
				gameTypeBox.A(3, 3, bY.A(typeof(GameTypeSet)));
				gameTypeBox.A((int)table.GetRoundData(true).btY.btC, 0, 0);
			}
			if (rangeBox != null)
			{
				rangeBox.q();
				FillRangeList();
			}
			summaryTable.A(false, true, false, true, 0);
			summaryTable.A(true, 2f, 2f);
			summaryTable.A(2);
			// Row sizing differs when AppEnvironment.X is set; otherwise all StatCount rows are
			// sized together.
			if (AppEnvironment.X())
			{
				summaryTable.A(HoverInfo.RowSizing.Cjk);
			}
			else
			{
				summaryTable.A(HoverInfo.RowSizing.CjJ, StatCount);
			}
			// The summary columns split 80/20 between label and value; the ranking below splits
			// 70/30 between name and value.
			summaryTable.A(0, 80, true);
			summaryTable.A(1, 20, true);
			summaryTable.A(0, Font.Palette.Byg);
			summaryTable.A(1, Font.Palette.ByH);
			rankingTable.A(false, true, false, false, 0);
			rankingTable.A(true, 2f, 2f);
			rankingTable.A(2);
			rankingTable.A(HoverInfo.RowSizing.Cjj);
			rankingTable.A(0, Font.Palette.Byg);
			rankingTable.A(1, Font.Palette.Byh);
			rankingTable.A(new int[2]
			{
				70,
				30
			});
			// Applies the stored game type, which also rebuilds every figure.
			OnGameTypeChanged();
			base.A(true).A(table.a().UserSettings.Bpn, 0.1, false);
		}

		/// <summary>
		/// Keeps the label, chart and trend chart aligned with chartArea. The chart gets Bz.A's
		/// margins inside the area, and the trend chart takes the chart's rectangle, so both plot
		/// over the same box.
		/// </summary>
		public override void Relayout()
		{
			if (chartLabel == null || chartArea == null || chart == null)
			{
				Logger.R();
			}
			else
			{
				chartLabel.a(chartArea.x());
				chart.a(Bz.A(chartArea.x(), 30f, 15f, 12f, 5f));
				trendChart?.a(chart.x());
			}
		}

		/// <summary>
		/// Rebuilds all rows from totals, colours the label and value cells, then marks the stored
		/// stat row bTZ in the value column.
		/// </summary>
		private void FillSummaryTable()
		{
			if (summaryTable == null)
			{
				Logger.R();
				return;
			}
			summaryTable.J();
			for (int i = 0; i < StatCount; i++)
			{
				summaryTable.A(new string[2]
				{
					GetSummaryCell(i, 0),
					GetSummaryCell(i, 1)
				});
			}
			for (int j = 0; j < StatCount; j++)
			{
				summaryTable.A(j, 0, labelCellColor);
				summaryTable.A(j, 1, valueCellColor);
			}
			summaryTable.A(table.GetRoundData(true).btY.bTZ, 1);
		}

		/// <summary>
		/// Order matters: ComputeRange sets the window that SelectGames filters by, GroupPlayers
		/// needs games, and SortGroups needs groups. ComputeTotals fills the summary, and the
		/// ranking and chart then read the sorted groups and games.
		/// </summary>
		private void RebuildStats()
		{
			ComputeRange();
			games = SelectGames();
			GroupPlayers();
			SortGroups();
			ComputeTotals();
			FillRankingTable();
			DrawChart();
		}

		/// <summary>
		/// Cell text for row e and column p, with rows in ShowType order. Rows or columns out of
		/// range give null, and so do value texts that FinishTotals nulled for an empty window.
		/// </summary>
		private string GetSummaryCell(int e, int p)
		{
			if (p == 0)
			{
				if (e >= 0 && e < StatCount)
				{
					return statLabels[e];
				}
			}
			else if (p == 1)
			{
				switch (e)
				{
				case 0:
					return totals.GamesPlayedText;
				case 1:
					return totals.GamesWonText;
				case 2:
					return totals.PercWonText;
				case 3:
					return totals.GamesPlacedText;
				case 4:
					return totals.PercPlacedText;
				case 5:
					return totals.GamesLostText;
				case 6:
					return totals.PercLostText;
				case 7:
					return totals.PointsPerGameText;
				case 8:
					return totals.HandsPlayedText;
				case 9:
					return totals.TimesShotText;
				case 10:
					return totals.PercTimesShotText;
				}
			}
			return null;
		}

		private void OnRankingSelected()
		{
		}

		/// <summary>
		/// Clicking a summary row switches the shown stat. The totals do not depend on it, so only
		/// the chart, the sort and the ranking are redone.
		/// </summary>
		private void OnSummaryRowSelected()
		{
			table.GetRoundData(true).btY.bTZ = (sbyte)summaryTable.N();
			DrawChart();
			SortGroups();
			FillRankingTable();
		}

		private RangeType GetRangeType()
		{
			return (RangeType)table.GetRoundData(true).btY.bTz;
		}

		private void OnRangeTypeChanged()
		{
			FillRangeList();
			RebuildStats();
		}

		/// <summary>
		/// Clears the window and limit, then derives them from the stored selections. Rolling date
		/// ranges get 7, 30, 52 or 60 buckets, and AllTime gets 100. A month gets one bucket per
		/// day from rangeStart to rangeEnd inclusive, so ends 30 days apart give 31. A year gets
		/// 52.
		/// </summary>
		private void ComputeRange()
		{
			rangeStart = null;
			rangeEnd = null;
			gameLimit = null;
			if ((sbyte)GetRangeType() == 0)
			{
				switch ((DateRange)table.GetRoundData(true).btY.btA)
				{
				case DateRange.Last7Days:
					rangeStart = Bt.K().B(-6);
					bucketCount = 7;
					break;
				case DateRange.Last30Days:
					rangeStart = Bt.K().B(-29);
					bucketCount = 30;
					break;
				case DateRange.Last52Weeks:
					rangeStart = Bt.K().B(-363);
					bucketCount = 52;
					break;
				case DateRange.Last60Months:
					rangeStart = Bt.K().b(-60).B(1);
					bucketCount = 60;
					break;
				case DateRange.AllTime:
					bucketCount = 100;
					break;
				default:
					Logger.M();
					bucketCount = 100;
					break;
				}
			}
			else if (GetRangeType() == RangeType.Month)
			{
				// bta is the list index from FillRangeList, where entry j was labelled with the
				// date j months before now.
				Bt bt = Bt.K().b(-table.GetRoundData(true).btY.bta);
				rangeStart = bt.c();
				rangeEnd = bt.D();
				bucketCount = (int)(rangeEnd.Value.A(true) - rangeStart.Value.A(true)).TotalDays + 1;
			}
			else if (GetRangeType() == RangeType.Year)
			{
				Bt bt2 = Bt.K().C(-table.GetRoundData(true).btY.btB);
				rangeStart = bt2.d();
				rangeEnd = bt2.E();
				bucketCount = 52;
			}
			else if (GetRangeType() == RangeType.Games)
			{
				// Only the game limit is set here. rangeStart stays null, so ComputeTotals counts
				// every selected game.
				switch ((GameRange)table.GetRoundData(true).btY.btb)
				{
				case GameRange.LastGame:
					gameLimit = 1;
					break;
				case GameRange.Last10Games:
					gameLimit = 10;
					break;
				case GameRange.Last50Games:
					gameLimit = 50;
					break;
				case GameRange.Last100Games:
					gameLimit = 100;
					break;
				case GameRange.Last200Games:
					gameLimit = 200;
					break;
				default:
					Logger.M();
					break;
				}
			}
		}

		/// <summary>
		/// Refills the second selector for the current range type and attaches the handler that
		/// stores the chosen index. Rebuilding is left to the selector's RebuildStats change
		/// handler.
		/// </summary>
		private void FillRangeList()
		{
			if (rangeBox != null)
			{
				if ((sbyte)GetRangeType() == 0)
				{
					rangeBox.A(5, 5, bY.A(typeof(DateRange)));
					rangeBox.a((sbyte)table.GetRoundData(true).btY.btA, OnDateRangeSelected);
				}
				else if (GetRangeType() == RangeType.Month)
				{
					string[] array = new string[6];
					for (int j = 0; j < 6; j++)
					{
						DateTime now = DateTime.Now;
						DateTime dateTime = now.AddMonths(-j);
						// Entries from another year are formatted with bNK, and entries from the
						// current year with bNj.
						array[j] = ((dateTime.Year != DateTime.Now.Year) ? dateTime.ToString(StringTable.bNK()) : dateTime.ToString(StringTable.bNj()));
					}
					rangeBox.A(6, 6, array);
					rangeBox.a((sbyte)table.GetRoundData(true).btY.bta, OnMonthSelected);
				}
				else if (GetRangeType() == RangeType.Year)
				{
					string[] array2 = new string[6];
					for (int k = 0; k < 6; k++)
					{
						DateTime now2 = DateTime.Now;
						DateTime dateTime2 = now2.AddYears(-k);
						array2[k] = dateTime2.ToString(StringTable.bNk());
					}
					rangeBox.A(6, 6, array2);
					rangeBox.a((sbyte)table.GetRoundData(true).btY.btB, OnYearSelected);
				}
				else if (GetRangeType() == RangeType.Games)
				{
					rangeBox.A(4, 4, bY.A(typeof(GameRange)));
					rangeBox.a((sbyte)table.GetRoundData(true).btY.btb, OnGameRangeSelected);
				}
			}
		}

		/// <summary>
		/// Reads the selected game type; a negative index, or no selector at all, does nothing.
		/// When the type differs from currentGameType, the scorekeeper is reset and switched before
		/// rebuilding, because SelectGames reads its game list; otherwise the stats are only
		/// rebuilt.
		/// </summary>
		private void OnGameTypeChanged()
		{
			sbyte b = -1;
			if (gameTypeBox != null)
			{
				b = (sbyte)gameTypeBox.by();
			}
			if (b < 0)
			{
				return;
			}
			if (currentGameType == b)
			{
				RebuildStats();
				return;
			}
			table.GetScorekeeper().ResetState();
			if (b == 0)
			{
				table.GetScorekeeper().TrySetGameType(GameType.Comp);
			}
			else if (b == 1)
			{
				table.GetScorekeeper().TrySetGameType(GameType.MpCasual);
			}
			else if (b == 2)
			{
				table.GetScorekeeper().TrySetGameType(GameType.MpPrivate);
			}
			else
			{
				Logger.M();
				table.GetScorekeeper().TrySetGameType(GameType.Unset);
			}
			currentGameType = b;
			table.GetRoundData(true).btY.btC = b;
			RebuildStats();
		}

		/// <summary>
		/// Selects index e in the selector, then handles it as a user change. Without a selector,
		/// OnGameTypeChanged finds no index and returns.
		/// </summary>
		public bool SetGameTypeIndex(sbyte e)
		{
			if (gameTypeBox != null)
			{
				gameTypeBox.A(e, 0, 0);
			}
			OnGameTypeChanged();
			return true;
		}

		public override void OnEvent(InputEvent e)
		{
			if (e == InputEvent.aJQ)
			{
				table.GetHud()?.dmq();
			}
		}

		/// <summary>
		/// Returns the scorekeeper's records within the window, or null where ListUtil.A flags the
		/// source list or the result.
		/// </summary>
		private List<GameRecord> SelectGames()
		{
			List<GameRecord> list = table.GetScorekeeper().GetGames();
			if (ListUtil.A(list))
			{
				return null;
			}
			List<GameRecord> list2 = null;
			if (GetRangeType() == RangeType.Games)
			{
				// Takes the tail of the list. A limit of 10 with 4 records takes indices 0 to 3,
				// and a limit of 10 with 25 records takes 15 to 24.
				int num = gameLimit ?? 0;
				if (num > 0)
				{
					int num2 = Math.Min(gameLimit.Value, list.Count);
					list2 = new List<GameRecord>();
					for (int i = list.Count - num2; i < list.Count; i++)
					{
						list2.Add(list[i]);
					}
				}
			}
			else if (rangeStart.HasValue && rangeEnd.HasValue)
			{
				list2 = list.Where(IsInDateRange).ToList();
			}
			else if (rangeStart.HasValue)
			{
				list2 = list.Where(IsAfterStart).ToList();
			}
			else
			{
				list2 = new List<GameRecord>();
				foreach (GameRecord item in list)
				{
					list2.Add(item);
				}
			}
			if (ListUtil.A(list2))
			{
				return null;
			}
			// MarkLocalPlayer runs on each selected record before grouping and totals read them.
			foreach (GameRecord item2 in list2)
			{
				item2.MarkLocalPlayer();
			}
			return list2;
		}

		/// <summary>
		/// Assigns each player slot of every game to the first matching group, creating a group
		/// when none matches, so a game appears once in each of its players' groups. The focus slot
		/// matches only a self group.
		/// </summary>
		private void GroupPlayers()
		{
			groups = null;
			if (ListUtil.A(games))
			{
				return;
			}
			groups = new List<PlayerGroup>();
			foreach (GameRecord item in games)
			{
				for (int i = 0; i < item.Players.Length; i++)
				{
					bool currP = i == item.FocusIndex;
					PlayerGroup group = groups.Where((PlayerGroup p) => p.MatchesGame(item.Players[i], currP)).FirstOrDefault();
					if (group == null)
					{
						group = new PlayerGroup(item.Players[i]);
						groups.Add(group);
					}
					group.Games2.Add(item);
				}
			}
			if (ListUtil.A(groups))
			{
				Logger.h(StringTable.bNL());
				groups = null;
			}
		}

		/// <summary>
		/// Orders groups by the selected stat, highest first. Ties put a self group first, then
		/// compare names with CompareTo. GetStatInt recomputes the figure on every comparison.
		/// </summary>
		private void SortGroups()
		{
			if (groups != null)
			{
				ShowType currShowType = (ShowType)table.GetRoundData(true).btY.bTZ;
				groups.Sort(delegate(PlayerGroup p, PlayerGroup q)
				{
					int num = p.GetStatInt(currShowType);
					int num2 = q.GetStatInt(currShowType);
					if (num != num2)
					{
						return num2.CompareTo(num);
					}
					return (p.IsSelf() != q.IsSelf()) ? q.IsSelf().CompareTo(p.IsSelf()) : p.Player.Name.CompareTo(q.Player.Name);
				});
			}
		}

		/// <summary>
		/// Leaves the table untouched when rankingTable.l() is below 1. Rows are added only for
		/// groups that have a value for the stat, so groups under the three-game minimum for
		/// percentages are left out. The first self row is passed to rankingTable.b after the loop.
		/// </summary>
		private void FillRankingTable()
		{
			if (rankingTable == null)
			{
				Logger.R();
			}
			else
			{
				if (rankingTable.l() < 1)
				{
					return;
				}
				rankingTable.J();
				if (ListUtil.A(groups))
				{
					return;
				}
				ShowType p = (ShowType)table.GetRoundData(true).btY.bTZ;
				int? num = null;
				for (int i = 0; i < groups.Count; i++)
				{
					PlayerGroup group = groups[i];
					bool isPercent;
					int? num2 = group.GetStatValue(p, out isPercent);
					if (!num2.HasValue)
					{
						continue;
					}
					int num3 = rankingTable.A(new string[2]
					{
						group.IsSelf() ? StringTable.BBJ() : group.Player.Name,
						num2.ToString() + (isPercent ? StringTable.zo() : StringTable.GetString17())
					});
					if (group.IsSelf())
					{
						rankingTable.a(num3, Colours.GreenGlow);
					}
					if (group.IsSelf() && !num.HasValue)
					{
						num = num3;
					}
				}
				if (num.HasValue)
				{
					rankingTable.b(num.Value);
				}
			}
		}

		/// <summary>
		/// Plots the selected stat as num points. In Games mode each point is one game taken from
		/// the end of the list. Otherwise games are spread over bucketCount date buckets between
		/// the window start, or the first game's date, and the window end. Each point is a
		/// StatsTotals built from its own games, so percentages are per point.
		/// </summary>
		private void DrawChart()
		{
			if (chart == null)
			{
				return;
			}
			if (ListUtil.A(games))
			{
				ClearChart();
				return;
			}
			ShowType showType = (ShowType)table.GetRoundData(true).btY.bTZ;
			DateTime? dateTime = null;
			DateTime? dateTime2 = null;
			List<GameRecord>[] array = null;
			int num = 0;
			if (GetRangeType() == RangeType.Games)
			{
				dateTime = games[0].Date.A(true);
				dateTime2 = games[games.Count - 1].Date.A(true);
				if (gameLimit.HasValue)
				{
					num = gameLimit.Value;
				}
			}
			else
			{
				num = bucketCount;
				array = new List<GameRecord>[bucketCount];
				dateTime = (rangeStart.HasValue ? rangeStart.Value.A(true) : games[0].Date.A(true));
				dateTime2 = (rangeEnd.HasValue ? rangeEnd.Value.A(true) : Bt.K().A(true));
				// Bucket width in days: a 7-day span with 7 buckets gives 1.0, and a game 3.5 days
				// after the start goes to bucket (int)3.5 = 3. Games whose index falls outside the
				// buckets are dropped.
				double num2 = (dateTime2.Value - dateTime.Value).TotalDays + 1.0;
				double num3 = num2 / (double)bucketCount;
				DateTime[] array2 = new DateTime[bucketCount + 1];
				array2[0] = dateTime.Value;
				for (int i = 0; i < bucketCount; i++)
				{
					array[i] = new List<GameRecord>();
					array2[i + 1] = array2[i].AddDays(num3);
				}
				foreach (GameRecord item in games)
				{
					int num4 = (int)((item.Date.A(true) - dateTime.Value).TotalDays / num3);
					if (num4 >= 0 && num4 < bucketCount)
					{
						array[num4].Add(item);
					}
				}
			}
			// In Games mode num is zero when gameLimit is null, and the chart is then cleared.
			if (num <= 0)
			{
				Logger.M();
				ClearChart();
			}
			else
			{
				chartLabel.at();
				// The minimum and maximum both start at 0, so the vertical range always includes
				// zero. This first pass only finds the range.
				double num5 = 0.0;
				double num6 = 0.0;
				for (int j = 0; j < num; j++)
				{
					StatsTotals e = default(StatsTotals);
					if (GetRangeType() == RangeType.Games)
					{
						// Point j maps to game Count - num + j. With a limit of 10 and 4 games,
						// points 0 to 5 get negative indices and stay empty, and points 6 to 9
						// show the four games.
						int num7 = games.Count - num + j;
						if (num7 >= 0 && num7 < games.Count)
						{
							AddGame(ref e, games[num7]);
						}
					}
					if (array != null)
					{
						foreach (GameRecord item2 in array[j])
						{
							AddGame(ref e, item2);
						}
					}
					FinishTotals(ref e);
					GetShownValue(ref e, showType, out uint? num8, out float? num9);
					if (num8.HasValue)
					{
						if (num8 > num6)
						{
							num6 = num8.Value;
						}
						if (num8 < num5)
						{
							num5 = num8.Value;
						}
					}
					if (!num9.HasValue)
					{
						continue;
					}
					if (num9 > num6)
					{
						num6 = num9.Value;
					}
					if (num9 < num5)
					{
						num5 = num9.Value;
					}
				}
				// The second pass rebuilds each point's totals and stores its value; a point with
				// no value stays 0.
				decimal[] array3 = new decimal[num];
				for (int k = 0; k < num; k++)
				{
					StatsTotals e2 = default(StatsTotals);
					if (GetRangeType() == RangeType.Games)
					{
						int num10 = games.Count - num + k;
						if (num10 >= 0 && num10 < games.Count)
						{
							AddGame(ref e2, games[num10]);
						}
					}
					if (array != null)
					{
						foreach (GameRecord item3 in array[k])
						{
							AddGame(ref e2, item3);
						}
					}
					FinishTotals(ref e2);
					GetShownValue(ref e2, showType, out uint? num11, out float? num12);
					if (num11.HasValue)
					{
						array3[k] = (decimal)num11.Value;
					}
					if (num12.HasValue)
					{
						array3[k] = (decimal)num12.Value;
					}
				}
				DV dV = chart;
				if (dV != null)
				{
					dV.A(new DV.C
					{
						CiR = (ColourRGBA)chartMainColor,
						CiS = (ColourRGBA)chartMainColor,
						Cir = (ColourRGBA)chartFillColor
					});
					dV.A(DV.ddw.CiG, null, DV.ddx.CiH, null, null, null, 2f, 0f, 0.5f);
					((TextBox)dV).N();
					dV.A(decimal.Zero, num - 1, num, (decimal)num5, (decimal)num6);
					string text = ((long)num6).ToString();
					string text2 = ((long)num5).ToString();
					// For small ranges (maximum under 10, minimum not below -10) where either
					// bound differs from its ba.a value, the axis labels use the aTA format
					// instead of whole numbers.
					if (num6 > 0.0 && num6 < 10.0 && num5 >= -10.0 && (ba.a(num6) != num6 || ba.a(num5) != num5))
					{
						text = num6.ToString(StringTable.aTA());
						text2 = num5.ToString(StringTable.aTA());
					}
					// Percentage stats get the zo suffix on both axis labels, the same suffix
					// FinishTotals appends to percentage texts.
					if (showType == ShowType.PercGamesWon || showType == ShowType.PercGamesLost || showType == ShowType.PercPointsPerGame || showType == ShowType.PercTimesYouShot)
					{
						text += StringTable.zo();
						text2 += StringTable.zo();
					}
					// The horizontal axis labels are the first and last dates, formatted with
					// table.b().N.
					string ax = new Bt(dateTime.Value).a(table.b().N);
					string ax2 = new Bt(dateTime2.Value).a(table.b().N);
					dV.A(text, text2, ax, ax2);
					dV.j();
					dV.A(null, (ColourRGBA)chartFillColor, (ColourRGBA)chartLineColor, null, null);
					dV.n();
					for (int l = 0; l < num; l++)
					{
						dV.A(0, l, array3[l]);
					}
					dV.B();
					// The smoothed line needs at least 6 points. With 30 or more points each value
					// averages five neighbours, otherwise three, and points near the ends average
					// only the neighbours that exist. For example, the first point of three-point
					// smoothing averages array3[0] and array3[1].
					if (num >= 6 && trendChart != null)
					{
						trendChart.A(DV.ddw.Cie, false, DV.ddx.CiH, false, null, null, null, null, null);
						((TextBox)trendChart).N();
						trendChart.A(decimal.Zero, num - 1, num, (decimal)num5, (decimal)num6);
						trendChart.j();
						trendChart.A(1.5f, new ColourRGBA(Colour.AeroBlue, 0.6f), null, null, null);
						trendChart.n();
						for (int m = 0; m < num; m++)
						{
							decimal? num13;
							decimal? num14;
							decimal? num15;
							decimal? num16;
							if (num >= 30)
							{
								num13 = ((m <= 1) ? ((decimal?)null) : new decimal?(array3[m - 2]));
								num14 = ((m <= 0) ? ((decimal?)null) : new decimal?(array3[m - 1]));
								num15 = new decimal?(array3[m]);
								num16 = ((m >= num - 1) ? ((decimal?)null) : new decimal?(array3[m + 1]));
								decimal? num17 = (m >= num - 2) ? ((decimal?)null) : new decimal?(array3[m + 2]);
								decimal value = AverageOfFive(num13, num14, num15, num16, num17);
								trendChart.A(0, m, value);
								continue;
							}
							num14 = ((m <= 0) ? ((decimal?)null) : new decimal?(array3[m - 1]));
							num15 = new decimal?(array3[m]);
							num16 = ((m >= num - 1) ? ((decimal?)null) : new decimal?(array3[m + 1]));
							decimal value2 = AverageOfThree(num14, num15, num16);
							trendChart.A(0, m, value2);
						}
						trendChart.B();
					}
					else
					{
						trendChart?.j();
						trendChart?.at();
					}
				}
			}
		}

		/// <summary>
		/// Puts the stat into q for counts or into r for percentages, leaving the other null; both
		/// stay null for a value outside ShowType.
		/// </summary>
		private void GetShownValue(ref StatsTotals e, ShowType p, out uint? q, out float? r)
		{
			q = null;
			if ((sbyte)p == 0)
			{
				q = e.GamesPlayed;
			}
			else if (p == ShowType.NumGamesWon)
			{
				q = e.GamesWon;
			}
			else if (p == ShowType.NumGamesPlaced)
			{
				q = e.GamesPlaced;
			}
			else if (p == ShowType.NumGamesLost)
			{
				q = e.GamesLost;
			}
			else if (p == ShowType.NumHandsPlayed)
			{
				q = e.HandsPlayed;
			}
			else if (p == ShowType.NumTimesYouShot)
			{
				q = e.TimesShot;
			}
			r = null;
			if (p == ShowType.PercGamesWon)
			{
				r = e.PercWon;
			}
			else if (p == ShowType.PercGamesPlaced)
			{
				r = e.PercPlaced;
			}
			else if (p == ShowType.PercGamesLost)
			{
				r = e.PercLost;
			}
			else if (p == ShowType.PercPointsPerGame)
			{
				r = e.PointsPerGame;
			}
			else if (p == ShowType.PercTimesYouShot)
			{
				r = e.PercTimesShot;
			}
		}

		/// <summary>
		/// Blanks the labels, sets a 0 to 1 range with 2 points and clears both charts. Used when
		/// there are no games or no points to plot.
		/// </summary>
		private void ClearChart()
		{
			if (chart != null)
			{
				chart.A((string)null, null, null, null);
				chart.A(decimal.Zero, decimal.One, 2, decimal.Zero, decimal.One);
				chart.j();
				chart.at();
			}
			if (trendChart != null)
			{
				trendChart.j();
				trendChart.at();
			}
			chartLabel?.N();
		}

		/// <summary>
		/// Rebuilds the window totals for the summary table, keeping games dated on or after
		/// rangeStart; with no start every selected game counts. Skipped when summaryTable is
		/// missing, which leaves the old totals.
		/// </summary>
		private void ComputeTotals()
		{
			if (summaryTable == null)
			{
				return;
			}
			totals = default(StatsTotals);
			if (ListUtil.a(games))
			{
				for (int i = 0; i < games.Count; i++)
				{
					if (!rangeStart.HasValue || games[i].Date >= rangeStart.Value)
					{
						AddGame(ref totals, games[i]);
					}
				}
			}
			FinishTotals(ref totals);
			FillSummaryTable();
		}

		/// <summary>
		/// Adds one game for its focus player: a GetRankAdjustment above zero counts a win, below
		/// zero a loss, and zero a placing. The score ratio is score over MaxScore, or 0 when
		/// MaxScore is not positive; 30 of 120 adds 0.25 to PointsSum. An out-of-range FocusIndex
		/// still counts the game and its turns.
		/// </summary>
		private bool AddGame(ref StatsTotals e, GameRecord p)
		{
			e.PlayerCount = p.PlayerCount();
			e.GamesPlayed++;
			e.HandsPlayed = (uint)((int)e.HandsPlayed + p.Turns);
			if (p.FocusIndex >= 0 && p.FocusIndex < p.PlayerCount())
			{
				PlayerRecord player = p.Players[p.FocusIndex];
				sbyte b = table.GetScorekeeper().GetRankAdjustment(p, p.FocusIndex);
				if (b > 0)
				{
					e.GamesWon++;
				}
				else if (b < 0)
				{
					e.GamesLost++;
				}
				else
				{
					e.GamesPlaced++;
				}
				short b2 = p.MaxScore();
				float num = 0f;
				if (b2 > 0)
				{
					num = (float)player.Score / (float)b2;
				}
				e.PointsSum += num;
				e.TimesShot += player.Hits;
			}
			else
			{
				Logger.M();
			}
			return true;
		}

		/// <summary>
		/// Derives percentages and texts when games, hands and player count are all above zero. For
		/// example, 3 wins of 12 games gives 25 before ba.a, PointsSum 3 over 12 games gives 25,
		/// and 6 hits over 40 hands gives 15. Otherwise every text except GamesPlayedText becomes
		/// null, and the percentages keep their previous values.
		/// </summary>
		private bool FinishTotals(ref StatsTotals e)
		{
			for (int i = 0; i < 5; i++)
			{
				e.GamesPlayedText = e.GamesPlayed.ToString();
				e.HandsPlayedText = e.HandsPlayed.ToString();
				if (e.GamesPlayed > 0 && e.HandsPlayed > 0 && e.PlayerCount > 0)
				{
					e.PercWon = ba.a((float)e.GamesWon * 100f / (float)e.GamesPlayed);
					e.PercPlaced = ba.a((float)e.GamesPlaced * 100f / (float)e.GamesPlayed);
					e.PercLost = ba.a((float)e.GamesLost * 100f / (float)e.GamesPlayed);
					e.PointsPerGame = ba.a(e.PointsSum * 100f / (float)e.GamesPlayed);
					e.PercTimesShot = ba.a((float)e.TimesShot * 100f / (float)e.HandsPlayed);
					e.GamesWonText = e.GamesWon.ToString();
					e.GamesPlacedText = e.GamesPlaced.ToString();
					e.GamesLostText = e.GamesLost.ToString();
					e.PercWonText = ((int)e.PercWon).ToString() + StringTable.zo();
					e.PercPlacedText = ((int)e.PercPlaced).ToString() + StringTable.zo();
					e.PercLostText = ((int)e.PercLost).ToString() + StringTable.zo();
					e.PointsPerGameText = ((int)e.PointsPerGame).ToString() + StringTable.zo();
					e.TimesShotText = e.TimesShot.ToString();
					e.PercTimesShotText = ((int)e.PercTimesShot).ToString() + StringTable.zo();
				}
				else
				{
					e.GamesWonText = null;
					e.GamesPlacedText = null;
					e.GamesLostText = null;
					e.PercWonText = null;
					e.PercPlacedText = null;
					e.PercLostText = null;
					e.PointsPerGameText = null;
					e.HandsPlayedText = null;
					e.TimesShotText = null;
					e.PercTimesShotText = null;
				}
			}
			return true;
		}

		public override void OnUpdate()
		{
		}

		/// <summary>
		/// Chart colours. The value cells use the fill colour at full opacity, and the label cells
		/// use Gray4 at 0.8 alpha.
		/// </summary>
		static StatsPage()
		{
			chartMainColor = new ColourRGB(116f / 255f, 91f / 255f, 65f / 255f);
			chartLineColor = Colour.GreenC3;
			chartFillColor = Colour.GreenC2;
			ColourRGB colourRGB = Colour.Gray4;
			labelCellColor = new ColourRGBA(colourRGB, 0.8f);
			valueCellColor = new ColourRGBA(chartFillColor, 1f);
		}

		private void OpenStatsScreen()
		{
			table.h().E();
		}

		/// <summary>
		/// Drops every control reference, so the data methods skip work until Build runs again. It
		/// also resets the scorekeeper and currentGameType, so the next OnGameTypeChanged reapplies
		/// the type.
		/// </summary>
		public override void ResetState(ActionArgs? e)
		{
			gameTypeBox = null;
			rangeBox = null;
			rankingTable = null;
			summaryTable = null;
			chart = null;
			trendChart = null;
			chartArea = null;
			chartLabel = null;
			ClearState();
			table.GetScorekeeper().ResetState();
			currentGameType = -1;
		}

		public void NotifyBaseClosed()
		{
			base.M();
		}

		/// <summary>
		/// Stores the chosen range type index; FillRangeList and ComputeRange read it back through
		/// GetRangeType.
		/// </summary>
		private void OnRangeTypeValidated(TextBox e)
		{
			table.GetRoundData(true).btY.bTz = e.bE();
		}

		private void OnPanelResized(Panel e)
		{
			base.M();
		}

		/// <summary>
		/// Stores the second selector's index in the field for the Range type; ComputeRange reads
		/// it on the next rebuild. The month, year and game-range handlers below do the same for
		/// their fields.
		/// </summary>
		private void OnDateRangeSelected(TextBox e)
		{
			table.GetRoundData(true).btY.btA = (sbyte)e.by();
		}

		private void OnMonthSelected(TextBox e)
		{
			table.GetRoundData(true).btY.bta = (sbyte)e.by();
		}

		private void OnYearSelected(TextBox e)
		{
			table.GetRoundData(true).btY.btB = (sbyte)e.by();
		}

		private void OnGameRangeSelected(TextBox e)
		{
			table.GetRoundData(true).btY.btb = (sbyte)e.by();
		}

		/// <summary>
		/// Inclusive at both ends; only called when both rangeStart and rangeEnd have values.
		/// </summary>
		private bool IsInDateRange(GameRecord e)
		{
			if (e.Date >= rangeStart.Value)
			{
				return e.Date <= rangeEnd.Value;
			}
			return false;
		}

		private bool IsAfterStart(GameRecord e)
		{
			return e.Date >= rangeStart.Value;
		}

		/// <summary>
		/// Mean of the values present, or 0 when none are: (null, 4, 8) gives 6. This lets end
		/// points of the trend line average fewer values.
		/// </summary>
		internal static decimal AverageOfThree(decimal? e, decimal? p, decimal? q)
		{
			int num = 0;
			decimal d = default(decimal);
			if (e.HasValue)
			{
				d += e.Value;
				num++;
			}
			if (p.HasValue)
			{
				d += p.Value;
				num++;
			}
			if (q.HasValue)
			{
				d += q.Value;
				num++;
			}
			if (num == 0)
			{
				return decimal.Zero;
			}
			return d / (decimal)num;
		}

		/// <summary>
		/// Five-value form used for charts with 30 or more points: (null, null, 3, 5, 7) gives 5.
		/// </summary>
		internal static decimal AverageOfFive(decimal? e, decimal? p, decimal? q, decimal? r, decimal? s)
		{
			int num = 0;
			decimal d = default(decimal);
			if (e.HasValue)
			{
				d += e.Value;
				num++;
			}
			if (p.HasValue)
			{
				d += p.Value;
				num++;
			}
			if (q.HasValue)
			{
				d += q.Value;
				num++;
			}
			if (r.HasValue)
			{
				d += r.Value;
				num++;
			}
			if (s.HasValue)
			{
				d += s.Value;
				num++;
			}
			if (num == 0)
			{
				return decimal.Zero;
			}
			return d / (decimal)num;
		}
	}
}
