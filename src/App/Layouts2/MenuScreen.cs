/*
 * Runs the main menu page: a title, seven button rows and a status label built once, then
 * rearranged by OnDataChanged whenever the page's data changes. OnDataChanged can name the last
 * loaded profile through SetCurrentPage, which schedules an automatic load. OnUpdate fires that
 * load once a short delay and a count of input events from OnEvent allow it. Buttons route through
 * OnControlEvent, and the language flag opens a picker whose close handler applies the language,
 * restarts the title sounds and animations through Menu and ApplyBindings, and refreshes the page.
 */
using System;
using Engine;
using App.Display;
using App.Chat;
using App.Packing;
using Layouts;
using CardGame;
using CardGame2;
using StringResources;

namespace App.Layouts2
{
	public class MenuScreen : cV
	{
		public delegate void CompletionCallback();

		private readonly MainMenuScreen mainMenu;

		private readonly UserFileManager userFiles;

		private readonly ScreenHost host;

		private readonly Measure primaryAnimation;

		private readonly ActionCooldown primarySound;

		private readonly ActionCooldown secondarySound;

		private readonly Measure secondaryAnimation;

		/// <summary>
		/// pendingLoadTime and pendingLoadTicks gate the automatic load. SetCurrentPage sets them,
		/// OnEvent counts ticks, and OnDataChanged or OnUpdate clears them.
		/// </summary>
		private DateTime? pendingLoadTime;

		private int pendingLoadTicks;

		/// <summary>
		/// Null until needed; OnDataChanged sets it true when a language must be chosen first, and
		/// OnUpdate opens the picker once and then sets it false.
		/// </summary>
		private bool? showLanguagePrompt;

		/// <summary>
		/// Set one second ahead after a language change; until then OnUpdate returns early and no
		/// automatic load can fire.
		/// </summary>
		private DateTime? resumeTime;

		private string pendingUserName;

		/// <summary>
		/// Shared with the picker dialog: ShowPageList seeds it, OnLanguageSelected updates it, and
		/// OnLanguageDialogClosed applies it.
		/// </summary>
		private IntHolder selectedLanguage;

		private CompletionCallback languageCallback;

		/// <summary>The device of the session.</summary>
		private DeviceProfile BNl => aJR?.aHW;

		/// <summary>The menu's panel (TryBuildPage).</summary>
		private Panel BNm;

		/// <summary>The title image or animation (StyleWidget).</summary>
		public TextBox BNQ;

		/// <summary>The buttons: play (BNN), the second play button (BNn), load (BNo), two more hidden ones (BNO, BNP), quit (BNp) and the language flag (BNR).</summary>
		public TextBox BNN, BNn, BNo, BNO, BNP, BNp, BNR;

		/// <summary>The line that names the profile being loaded (ApplyPageLabel).</summary>
		public TextBox BNq;

		/// <summary>
		/// host must not be null, because its session supplies the main menu and user file manager
		/// used throughout.
		/// </summary>
		public MenuScreen(PageRequest i, HostContext j, ScreenHost k)
			: base(i, j)
		{
			Logger.B(k != null, StringTable.bnt());
			host = k;
			mainMenu = k.GetSession();
			userFiles = mainMenu.Screen;
			primaryAnimation = new Measure(BNl);
			primarySound = new ActionCooldown(BNl);
			secondarySound = new ActionCooldown(BNl);
			secondaryAnimation = new Measure(BNl);
		}

		/// <summary>Makes the menu's controls, one a row; OnDataChanged arranges them.</summary>
		public override bool TryBuildPage(PageRequest i)
		{
			if (!base.TryBuildPage(i))
			{
				return false;
			}
			// Rows sit 40 apart from y = 130, so row 0 is at 130 and row 6 at 370, below the title
			// at 20 and above the status label at 420; only rows 0 and 2 get text here.
			ControlFactory controls = MenuPanels.Create(this);
			BNQ = MenuPanels.AddLabel(controls, null, 20f);
			BNm = BNQ.T();
			TextBox[] buttons = new TextBox[7];
			string[] labels = { StringTable.GetStartText(), null, StringTable.LoadLabel(), null, null, null, null };
			for (int row = 0; row < buttons.Length; row++)
			{
				buttons[row] = MenuPanels.AddLabel(controls, labels[row], 130f + row * 40f);
				buttons[row].SetInteractive(true);
			}
			BNN = buttons[0];
			BNn = buttons[1];
			BNo = buttons[2];
			BNO = buttons[3];
			BNP = buttons[4];
			BNp = buttons[5];
			BNR = buttons[6];
			BNq = MenuPanels.AddLabel(controls, null, 420f);
			return true;
		}

		public override void ClearControls()
		{
			BNm = null;
			BNQ = BNN = BNn = BNo = BNO = BNP = BNp = BNR = BNq = null;
		}

		/// <summary>
		/// Accepts the same four kinds ScreenHost registers; a null request logs and gives false.
		/// </summary>
		public bool IsNavigableWindow(PageRequest i)
		{
			if (i == null)
			{
				Logger.K();
				return false;
			}
			if (i.J() == ScreenHost.MainKind)
			{
				return true;
			}
			if (i.J() == ScreenHost.LoadKind)
			{
				return true;
			}
			if (i.J() == ScreenHost.HelpKind)
			{
				return true;
			}
			if (i.J() == SpriteSheet.st)
			{
				return true;
			}
			return false;
		}

		public override void OnDataChanged(object i)
		{
			BNm?.Z();
			BNm?.Y();
			// Any scheduled automatic load is cancelled before this pass decides again whether to
			// schedule one.
			pendingLoadTime = null;
			pendingLoadTicks = 0;
			string text = null;
			bool flag = false;
			LoadMenu loadMenu = host.GetLoadScreen();
			if (loadMenu != null)
			{
				loadMenu.C();
			}
			else
			{
				Logger.h(StringTable.bOA());
			}
			if (BNo != null)
			{
				BNo.B(!AppEnvironment.d());
				// The load button is enabled only when the load menu reports more than zero
				// entries.
				BNo.A(loadMenu != null && loadMenu.c() > 0);
			}
			else
			{
				Logger.h(StringTable.bOa());
			}
			if (loadMenu != null)
			{
				// When loadMenu.A succeeds, the last loaded user name becomes the candidate, and
				// flag decides whether it is loaded automatically.
				if (loadMenu.A(out flag, out var _))
				{
					text = mainMenu.Module.Tn.LastUserLoaded;
				}
				if (AppEnvironment.V() && loadMenu.c() == 0)
				{
					BNN.A(120f, 400f, 400f, 40f);
				}
			}
			this.SetupCanvas();
			if (mainMenu.UserSettings.Bpg || (mainMenu.UserSettings.BpJ && Localization.g() > 1))
			{
				mainMenu.Overlay?.a();
			}
			this.ApplyBindings();
			this.StyleWidget(BNQ, false);
			this.LayoutWidget(aJR, BNR);
			if (AppEnvironment.X() && BNl.at() && BNQ?.n() == true && BNR?.n() == true)
			{
				BNR.E(BNQ.aG() + 5f);
			}
			if (BNq != null)
			{
				BNq.at();
			}
			if (BNP != null)
			{
				BNP.at();
			}
			BNO?.at();
			// Without page mode, the fallback list takes BNN, BNn, BNo and BNp when n() is true,
			// leaving out BNO, BNP and the flag BNR.
			if (this.CanShowPages())
			{
				ArrangeColumn(BNl, this.GetVisibleButtons(), BNQ);
			}
			else
			{
				System.Collections.Generic.List<TextBox> list = new System.Collections.Generic.List<TextBox>();
				if (BNN?.n() == true)
				{
					list.Add(BNN);
				}
				if (BNn?.n() == true)
				{
					list.Add(BNn);
				}
				if (BNo?.n() == true)
				{
					list.Add(BNo);
				}
				if (BNp?.n() == true)
				{
					list.Add(BNp);
				}
				BNN?.T().A(list, true, false, null);
				BNN?.T().A(list, false, true, 0f);
			}
			BNN?.T().A(this.IsPageListVisible(), 0.1);
			if (this.IsPageListVisible())
			{
				BNQ?.Bx();
			}
			// Automatic load is dropped when Module.d() holds, or when a language is required but
			// none is stored; in that case the language prompt runs first.
			if (mainMenu.Module.d())
			{
				flag = false;
			}
			if (mainMenu.UserSettings.BpJ && CardUtil.A(mainMenu.Module.Tn.LanguageName))
			{
				flag = false;
				showLanguagePrompt = true;
			}
			// Both a name accepted by CardUtil.a and a flag that is still true are needed before
			// SetCurrentPage schedules the load.
			if (CardUtil.a(text) && flag)
			{
				this.SetCurrentPage(text);
			}
			if (mainMenu.Module.d())
			{
				mainMenu.Module.A(aJR);
			}
		}

		/// <summary>
		/// Logs and returns false when the main menu or its settings are missing.
		/// </summary>
		public bool CanShowPages()
		{
			if (mainMenu?.UserSettings == null)
			{
				Logger.R();
				return false;
			}
			return mainMenu.UserSettings.BpN;
		}

		/// <summary>
		/// Stacks the controls in j by a running offset that grows by each control's aE() plus
		/// metrics.Margin; with heights 40 and a margin of 10, rows get offsets 0 and 50 and the
		/// offset ends at 100. An optional l is placed at that final offset. When k is given, the
		/// column is aligned with an offset of minus half of k.aG().
		/// </summary>
		public static void ArrangeColumn(DeviceProfile i, System.Collections.Generic.List<TextBox> j, TextBox k = null, TextBox l = null)
		{
			// j must pass ListUtil.a before list[0] is read further down.
			if (!ListUtil.a(j))
			{
				Logger.K();
				return;
			}
			MainMenuScreen.LayoutMetrics metrics = MainMenuScreen.GetLayout(i);
			float num = 0f;
			foreach (TextBox ci in j)
			{
				ci.E(false);
				ci.d(false);
				ci.e(metrics.PanelWidth);
				ci.F(metrics.RowHeight);
				ci.h(i.t().B().X);
				ci.E(num);
				num += ci.aE() + metrics.Margin;
			}
			if (l?.n() == true)
			{
				l.E(false);
				l.d(false);
				l.e(metrics.ButtonWidth);
				l.F(metrics.ButtonHeight);
				l.h(ListUtil.a(j, true).ag());
				l.E(num);
				l.D(StringTable.aKW());
			}
			System.Collections.Generic.List<TextBox> list = new System.Collections.Generic.List<TextBox>();
			foreach (TextBox ji in j)
			{
				list.Add(ji);
			}
			if (l != null)
			{
				list.Add(l);
			}
			list[0].T().A(list, true, false, 0f);
			if (k != null)
			{
				k.T().A(list, false, true, -k.aG() / 2f);
			}
			else
			{
				list[0].T().A(list, false, true, 0f);
			}
		}

		public bool IsPageListVisible()
		{
			if (mainMenu?.UserSettings == null)
			{
				Logger.R();
				return false;
			}
			return mainMenu.UserSettings.Bpn;
		}

		/// <summary>
		/// Collects the six button rows in top-to-bottom order, skipping null ones and those whose
		/// n() is false; the flag BNR is never included.
		/// </summary>
		private System.Collections.Generic.List<TextBox> GetVisibleButtons()
		{
			TextBox[] array = new TextBox[6] { BNN, BNn, BNo, BNO, BNP, BNp };
			System.Collections.Generic.List<TextBox> list = new System.Collections.Generic.List<TextBox>();
			TextBox[] array2 = array;
			foreach (TextBox ci in array2)
			{
				if (ci?.n() == true)
				{
					list.Add(ci);
				}
			}
			return list;
		}

		/// <summary>
		/// Does nothing when Drawing.D() holds or setting Bph is off. The canvas is 240 high and
		/// 240 times BNl.YO.aCN wide, centred on x = 320 and midway between the title's COd value
		/// (default 0) and 10 above the load button (default 480). For example, 100 and 400 give a
		/// centre of 250 and a top of 130; a factor of 1.5 gives a width of 360 and a left edge of
		/// 140.
		/// </summary>
		private void SetupCanvas()
		{
			if (host.Drawing.D() || !mainMenu.UserSettings.Bph)
			{
				return;
			}
			host.Drawing.A(null, MainMenuScreen.MenuAssets.SkinBasePath, null, null, 0f, 0f, null, null, null, this);
			float num = 240f * BNl.YO.aCN;
			float num2 = 240f;
			float num3 = 0f;
			float num4 = 480f;
			if (BNQ != null)
			{
				num3 = BNQ.aGr.COd;
			}
			if (BNo != null)
			{
				num4 = BNo.aD() - 10f;
			}
			float num5 = (num4 - num3) / 2f + num3;
			host.Drawing.A(320f - num / 2f, num5 - num2 / 2f, num, num2, true);
			host.Drawing.A();
			host.Drawing.a();
		}

		/// <summary>
		/// Schedules the load half a second ahead with the tick count reset. The status label is
		/// positioned relative to the load button and shows the name through ApplyPageLabel.
		/// </summary>
		public void SetCurrentPage(string i)
		{
			if (CardUtil.A(i))
			{
				Logger.K();
				return;
			}
			pendingUserName = i;
			BNo?.at();
			BNp?.at();
			BNP?.at();
			BNN?.at();
			BNn?.at();
			BNR?.at();
			BNO?.at();
			if (!AppEnvironment.V())
			{
				host.Drawing.a();
			}
			pendingLoadTime = DateTime.Now.AddSeconds(0.5);
			pendingLoadTicks = 0;
			if (BNq != null)
			{
				BNq.N();
				if (BNo != null)
				{
					BNq.a(BNo, 0f, 0f);
				}
				ApplyPageLabel(BNl, BNq, pendingUserName);
			}
		}

		/// <summary>
		/// On failure, the buttons are restored and OnDataChanged runs again, which clears the
		/// pending state. On success, the loaded slot goes to the host's handler with the k flag.
		/// </summary>
		private void TryLoadPendingProfile()
		{
			if (CardUtil.A(pendingUserName))
			{
				Logger.M();
				return;
			}
			string i;
			bool j;
			bool k;
			SaveSlot l;
			if (!userFiles.TryLoadProfile(pendingUserName, null, false, out i, out j, out k, out l))
			{
				mainMenu.Module.A(null, false, false);
				BNq?.at();
				BNp?.N();
				BNN?.B(!AppEnvironment.d());
				BNn?.N();
				BNo?.B(!AppEnvironment.d());
				BNo?.A(host.GetLoadScreen()?.c() > 0);
				BNR?.B(mainMenu.UserSettings.BpJ && Localization.g() > 1);
				OnDataChanged(null);
			}
			else
			{
				host.TryInvokeHandler(l, k, false);
				host.Drawing.d();
			}
		}

		/// <summary>
		/// A name rejected by CardUtil.a logs and shows fallback text. Otherwise a localized format
		/// is used when its key exists, or plain concatenation when it does not. Tablet portrait
		/// layout gets an extra D call.
		/// </summary>
		public static void ApplyPageLabel(DeviceProfile i, TextBox j, string k)
		{
			if (j == null)
			{
				Logger.K();
				return;
			}
			j.q();
			if (!CardUtil.a(k))
			{
				Logger.g(StringTable.aMT());
				j.B(StringTable.BXn());
				return;
			}
			string text;
			if (Localization.C(StringTable.bOB()))
			{
				text = Localization.A(StringTable.bOB(), k);
			}
			else
			{
				text = StringTable.bOb() + k + StringTable.Es();
			}
			j.B(text);
			if (i.A(DeviceProfile.Layout.Unset) == DeviceProfile.Layout.TabletPortrait)
			{
				j.D(StringTable.Bie());
			}
		}

		/// <summary>
		/// The flag is set up only when setting BpJ is on and more than one language exists. The
		/// sprite is centred inside the control plus a padding of 1, or 8 when AppEnvironment.u()
		/// holds; a 64 by 48 control with a 32 by 24 icon gets offsets 17 and 13.
		/// </summary>
		public void LayoutWidget(PageRequest i, TextBox j)
		{
			if (i == null || j == null)
			{
				return;
			}
			if (mainMenu.UserSettings.BpJ && Localization.g() > 1)
			{
				j.N();
				int num = SpriteSheet.A(Localization.I(), false);
				if (num >= 0)
				{
					mainMenu.Overlay.A(num, out var texCoords);
					mainMenu.Overlay.A(j.x().COf, true, out var size, out var _);
					j.A(mainMenu.Overlay.E());
					j.A(texCoords);
					float num2 = (j.x().W - size.W) / 2f;
					float num3 = (j.x().H - size.H) / 2f;
					float num4 = 1f;
					if (AppEnvironment.u())
					{
						num4 = 8f;
					}
					j.D(num2 + num4, num3 + num4);
				}
				else
				{
					j.CN();
				}
			}
			else
			{
				j.at();
			}
		}

		/// <summary>
		/// Sounds start for state Selected only when their player's G() is false; animations start
		/// for state Disabled only when D() is at most zero and A accepts the label, then d(-1) is
		/// set. Always returns true.
		/// </summary>
		public bool ApplyBindings()
		{
			mainMenu.Register(null);
			if (mainMenu.UserSettings.Bpc == MainMenuScreen.ButtonState.Selected && mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Unset) != null && !primarySound.G())
			{
				if (mainMenu.UserSettings.BpD)
				{
					string sound = mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Unset);
					if (sound != null)
					{
						if (mainMenu.UserSettings.BpJ)
						{
							string language = Localization.I();
							if (CardUtil.a(language))
							{
								// The localized variant is built from the sound's directory, the
								// language and its file name, and is used only if ResourceBinder.h
								// finds it.
								string fileName = PathHelper.a(sound, true);
								string directory = PathHelper.B(sound, false);
								string localizedSound = directory + StringTable.EP() + language + StringTable.GetString39() + fileName;
								if (ResourceBinder.h(localizedSound, false))
								{
									sound = localizedSound;
								}
							}
						}
						ActionCooldown.SoundPriority bCT = ActionCooldown.SoundPriority.bCT;
						// Sounds whose flag reads bcA or bCZ are played at priority bCt instead of
						// bCT.
						if (ActionCooldown.A(sound, ActionCooldown.SoundFlag.bCy) == ActionCooldown.SoundFlag.bcA || ActionCooldown.A(sound, ActionCooldown.SoundFlag.bCy) == ActionCooldown.SoundFlag.bCZ)
						{
							bCT = ActionCooldown.SoundPriority.bCt;
						}
						primarySound.A(sound, true, bCT);
					}
				}
				else
				{
					primarySound.A(mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Unset), false, ActionCooldown.SoundPriority.bCS);
				}
			}
			if (mainMenu.UserSettings.Bpc == MainMenuScreen.ButtonState.Disabled && mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Primary) != null && primaryAnimation.D() <= 0 && primaryAnimation.A(null, mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Primary)))
			{
				primaryAnimation.d(-1);
			}
			if (mainMenu.UserSettings.BpG == MainMenuScreen.ButtonState.Selected && mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Exit) != null && !secondarySound.G())
			{
				secondarySound.A(mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Exit), false, ActionCooldown.SoundPriority.bCS);
			}
			if (mainMenu.UserSettings.BpG == MainMenuScreen.ButtonState.Disabled && mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Back) != null && secondaryAnimation.D() <= 0 && secondaryAnimation.A(null, mainMenu.GetLabel(MainMenuScreen.MenuItemKind.Back)))
			{
				secondaryAnimation.d(-1);
			}
			if (mainMenu.UserSettings.Bph && !AppEnvironment.V())
			{
				host.Drawing.B();
			}
			return true;
		}

		public bool E() => ApplyBindings();

		public ActionCooldown GetPrimarySoundBank()
		{
			return primarySound;
		}

		public Measure GetSecondarySoundBank()
		{
			return secondaryAnimation;
		}

		/// <summary>
		/// A playing primary sound takes precedence over the animation. An explicit BpM size is
		/// used when both sides are positive; otherwise the size comes from tables indexed by the
		/// layout value, which must be 0 to 4.
		/// </summary>
		public void StyleWidget(TextBox i, bool j)
		{
			if (i != null)
			{
				i.CY();
				if (primarySound.G())
				{
					i.A(primarySound);
				}
				else if (primaryAnimation.D() > 0)
				{
					i.A(primaryAnimation);
				}
				if (mainMenu.UserSettings.BpM.W > 0f && mainMenu.UserSettings.BpM.H > 0f)
				{
					i.a(mainMenu.UserSettings.BpM);
				}
				else
				{
					float[] array = new float[5] { 400f, 620f, 400f, 460f, 360f };
					float[] array2 = new float[5] { 90f, 65f, 90f, 60f, 75f };
					global::Engine.Dimension dimension = i.x();
					dimension.W = array[(int)BNl.A(DeviceProfile.Layout.Unset)];
					dimension.H = array2[(int)BNl.A(DeviceProfile.Layout.Unset)];
					if (mainMenu.UserSettings.BpL > 0f)
					{
						dimension.W *= mainMenu.UserSettings.BpL;
					}
					if (mainMenu.UserSettings.Bpl > 0f)
					{
						// Height is scaled about its centre: Y 100 and H 60 give a centre of 130,
						// so a factor of 2 gives H 120 and Y 70.
						float num = dimension.Y + dimension.H / 2f;
						dimension.H *= mainMenu.UserSettings.Bpl;
						dimension.Y = num - dimension.H / 2f;
					}
					dimension.X = 320f - dimension.W / 2f;
					i.a(dimension);
				}
				if (mainMenu.UserSettings.BpE)
				{
					if (CardUtil.a(mainMenu.UserSettings.Bpe))
					{
						i.e(mainMenu.UserSettings.Bpe);
					}
					if (mainMenu.GetLabel(MainMenuScreen.MenuItemKind.PrimaryAlt) != null)
					{
						i.B(mainMenu.GetLabel(MainMenuScreen.MenuItemKind.PrimaryAlt));
					}
					if (mainMenu.UserSettings.BpF.X != 0f)
					{
						i.b(mainMenu.UserSettings.BpF.X, mainMenu.UserSettings.BpF.Y);
					}
					if (mainMenu.UserSettings.Bpf.dnc > 0f)
					{
						i.A(mainMenu.UserSettings.Bpf);
					}
				}
			}
		}

		public void f() => Menu();

		/// <summary>
		/// Stops the primary and secondary sounds and animations; the language close handler calls
		/// this before ApplyBindings so a localized sound can start again.
		/// </summary>
		public void Menu()
		{
			primarySound.E();
			primaryAnimation.E();
			primaryAnimation.F();
			secondarySound.E();
			secondaryAnimation.F();
			if (!AppEnvironment.V())
			{
				host.Drawing.C();
			}
		}

		public override void OnUpdate()
		{
			if (aJR.J() == ScreenHost.MainKind && !AppEnvironment.V())
			{
				host.Drawing.c();
			}
			// While the prompt is pending, nothing else here runs; the picker opens only once
			// aJR.aN() is false.
			if (showLanguagePrompt.HasValue && showLanguagePrompt.Value)
			{
				if (!aJR.aN())
				{
					ShowPageList(false, true);
					showLanguagePrompt = false;
				}
			}
			else
			{
				if (aJR.aN())
				{
					return;
				}
				if (resumeTime.HasValue)
				{
					if (DateTime.Now < resumeTime.Value)
					{
						return;
					}
					resumeTime = null;
				}
				// The load fires on the main kind once the due time has passed and either two
				// ticks were counted or another half second went by. A SetCurrentPage at t
				// therefore loads after t+0.5 with two ticks, or after t+1.0 in any case, unless
				// BNm.z() is true.
				if (aJR.J() == ScreenHost.MainKind && pendingLoadTime.HasValue && DateTime.Now > pendingLoadTime.Value && (pendingLoadTicks >= 2 || DateTime.Now > pendingLoadTime.Value.AddSeconds(0.5)) && BNm?.z() != true)
				{
					pendingLoadTime = null;
					pendingLoadTicks = 0;
					this.TryLoadPendingProfile();
				}
			}
		}

		/// <summary>
		/// BNO and BNP are not handled here and return false, like any unknown control.
		/// </summary>
		public override bool OnControlEvent(TextBox i, TextBox.EditRecord j)
		{
			if (i == BNN)
			{
				ConfirmAction();
			}
			else if (i == BNn)
			{
				Dismiss();
			}
			else if (i == BNo)
			{
				OpenOptions();
			}
			else if (i == BNR)
			{
				ShowPageList();
			}
			else
			{
				if (i != BNp)
				{
					return false;
				}
				OpenSettings();
			}
			return true;
		}

		public override void OnEvent(InputEvent i)
		{
			if (i != 0 && i == InputEvent.aJQ)
			{
				if (!AppEnvironment.V() && aJR.J() == ScreenHost.MainKind)
				{
					host.Drawing.A((sbyte)0);
				}
				// Ticks count only while a load is scheduled, so stray events before
				// SetCurrentPage have no effect.
				if (pendingLoadTime.HasValue)
				{
					pendingLoadTicks++;
				}
			}
		}

		/// <summary>
		/// The music call depends on whether the second play button is showing; navigation to UX
		/// follows in either case.
		/// </summary>
		public void ConfirmAction()
		{
			if (!AppEnvironment.V())
			{
				host.Drawing.d();
			}
			if (BNn?.n() == true)
			{
				MusicController.C();
			}
			else
			{
				MusicController.b();
			}
			aJR.A(NavigationRequest.UX, StringTable.GetString17());
		}

		public void Dismiss()
		{
			MusicController.c();
			aJR.A(NavigationRequest.UX, StringTable.GetString17());
		}

		public void OpenOptions()
		{
			if (!AppEnvironment.V())
			{
				host.Drawing.d();
			}
			aJR.A(ScreenHost.LoadKind, null);
		}

		/// <summary>
		/// With j set, the entry matching Overlay.c() is preselected, and the last match wins. The
		/// list height is bLq times the language count plus 10, or 100 without metrics. The width
		/// comes from a layout-indexed table, for example 350 for index 1.
		/// </summary>
		public void ShowPageList(bool i = true, bool j = false, CompletionCallback k = null)
		{
			languageCallback = k;
			selectedLanguage = new IntHolder(Localization.J());
			if (j && mainMenu?.Overlay != null && CardUtil.a(mainMenu.Overlay.c()))
			{
				string language = Localization.b(mainMenu.Overlay.c());
				if (CardUtil.a(language))
				{
					for (int l = 0; l < Localization.g(); l++)
					{
						if (CardUtil.A(Localization.A(l), language))
						{
							selectedLanguage.A(l);
						}
					}
				}
			}
			float num = 100f;
			PageRequest.LayoutMetrics metrics = aJR.M();
			if (metrics != null)
			{
				num = metrics.bLq * Localization.g() + 10f;
			}
			int[] array = new int[5] { 200, 350, 250, 250, 200 };
			aJR.A(Localization.B(StringTable.bOC(), StringTable.bOc(), false)?.COL, null, Localization.g(), -1, array[(int)BNl.A(DeviceProfile.Layout.Unset)], num, GetLanguageLabel, true, i, selectedLanguage, OnLanguageSelected, null, OnLanguageDialogClosed);
			TextBox list = aJR.ak();
			if (list != null)
			{
				list.A(Font.Palette.Byg);
				list.A(new TextBox.PaintCallback(DrawLanguageFlag), null);
				if (AppEnvironment.u() && aJR.I()?.h() == ScreenHost.MainKind)
				{
					list.T()?.B(0.7f);
					list.T()?.I(0f);
					aJR.s();
				}
				if (AppEnvironment.F() || aJR.U())
				{
					list.C(true, true);
					list.aGQ.A(list);
				}
			}
		}

		/// <summary>
		/// Uses Localization.a for indices where Localization.b holds, and Localization.A
		/// otherwise.
		/// </summary>
		private string GetLanguageLabel(int i, TextBox j)
		{
			if (Localization.b(i))
			{
				return Localization.a(i);
			}
			return Localization.A(i);
		}

		private void OnLanguageSelected(int i)
		{
			selectedLanguage.A(i);
			if (AppEnvironment.F() || aJR.U() || AppEnvironment.V())
			{
				aJR.@as();
			}
		}

		private void DrawLanguageFlag(TextBox i, in Dimension area, HudRenderer.State state, ColourRGBA? colour, int index, object selected)
		{
			if (i != null && mainMenu != null && mainMenu.Overlay != null && index >= 0)
			{
				Dimension? dimension = i.f(index);
				if (dimension.HasValue)
				{
					mainMenu.Overlay.A(SpriteSheet.A(Localization.B(index), false), dimension.Value);
				}
			}
		}

		/// <summary>
		/// Acts only on result bLF. A change in Localization.i() calls OnReset if set, or else
		/// pushes the language to the device profile. On the main kind, the refresh runs with a
		/// one-second pause before any automatic load.
		/// </summary>
		private void OnLanguageDialogClosed(PageRequest.PopupResult i)
		{
			if (i != PageRequest.PopupResult.bLF)
			{
				return;
			}
			if (aJR == null || !aJR.p())
			{
				Logger.M();
				return;
			}
			aJR.aS();
			bool num = Localization.i();
			Localization.C(selectedLanguage.A());
			Menu();
			ApplyBindings();
			if (Localization.i() != num)
			{
				if (userFiles?.OnReset != null)
				{
					userFiles.OnReset();
				}
				else
				{
					BNl.A(Localization.I());
					BNl?.X();
				}
			}
			aJR.v();
			if (mainMenu?.Module != null)
			{
				mainMenu.Module.Tn.LanguageName = Localization.H();
				mainMenu.Module.Tn.LanguageWasSet = true;
				mainMenu.Module.a(false);
			}
			if (aJR.I()?.j() == true && aJR.I()?.h() == ScreenHost.MainKind)
			{
				resumeTime = DateTime.Now.AddSeconds(1.0);
				OnDataChanged(null);
			}
			else
			{
				aJR.I()?.G();
			}
			// The callback is cleared before it runs so it fires once, even if it opens the picker
			// again and stores a new one.
			CompletionCallback callback = languageCallback;
			languageCallback = null;
			callback?.Invoke();
		}

		/// <summary>
		/// Hides the drawing canvas unless AppEnvironment.V() holds, then opens the settings dialog
		/// for the device with argument 0.
		/// </summary>
		public void OpenSettings()
		{
			if (!AppEnvironment.V())
			{
				host.Drawing.d();
			}
			SettingsDialog.A(BNl, 0);
		}
	}
}
