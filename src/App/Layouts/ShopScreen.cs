/*
 * Creates one screen: a page from a factory, one panel on that page, and 106 numbered controls on
 * the panel, each kept in its own field. Both constructors clear every reference, bind the session
 * when a context is given, and copy Profile. TryBuildPage calls CreateView, which gets a page and
 * calls BuildPanel. BuildPanel creates the panel from fixed options, applies fixed settings, calls
 * BuildControls, and then passes this screen to the panel. BuildControls resets every control
 * field, then creates each control with hard-coded StringTable values and numbers. A control that
 * comes back null is recorded and the rest are still built. The event overrides leave the controls
 * unchanged after the build.
 */
using App.Display;
using App.Packing;
using StringResources;

namespace App.Layouts
{
    /// <summary>
    /// Derives from CardGame.PageBase and overrides ClearControls, TryBuildPage and four event
    /// hooks. The hooks are left empty, or return false, so the building methods hold all of the
    /// behaviour.
    /// </summary>
    public class ShopScreen : CardGame.PageBase
    {
        /// <summary>
        /// Set to null at construction and then filled from aJR.aHW, both by BindSession and by the
        /// constructors. If a constructor gets a null context, it skips BindSession but still
        /// copies aJR.aHW when aJR is already non-null. BuildPanel reads it only after a null
        /// check, so a null Profile just skips one panel call.
        /// </summary>
        public global::Layouts.DeviceProfile Profile;
        /// <summary>
        /// Has no storage of its own and returns the same reference as Profile. Any assignment to
        /// Profile therefore also changes what Buy yields.
        /// </summary>
        public global::Layouts.DeviceProfile Buy => Profile;
        /// <summary>
        /// Holds the page from the last CreateView that produced one. CreateView nulls it first, so
        /// any failed call leaves it null rather than holding an older page. ClearControls also
        /// nulls it.
        /// </summary>
        public CardGame.Page ActiveView;
        /// <summary>
        /// Holds the panel made by the last BuildPanel, or null if that creation failed. ShowPanel
        /// and BuildControls can work on other panels without changing this field.
        /// </summary>
        public CardGame.Panel ActivePanel;
        /// <summary>
        /// Each numbered field holds the control that the last BuildControls call created, or null
        /// in three cases: that creation returned null, the panel given was null, or no build has
        /// run. BuildControls and ClearControls both null every field before anything else.
        /// </summary>
        public CardGame.TextBox ShopControl01;
        public CardGame.TextBox ShopControl02;
        public CardGame.TextBox ShopControl03;
        public CardGame.TextBox ShopControl04;
        public CardGame.TextBox ShopControl05;
        public CardGame.TextBox ShopControl06;
        public CardGame.TextBox ShopControl07;
        /// <summary>
        /// Each of the 11 ShapeControl fields comes from Bm().C with six arguments. The numbers
        /// given to each shape span the numbers of the controls built after it, up to the next
        /// shape, as traced at each creation.
        /// </summary>
        public ShapeControl ShopShapeControl08;
        /// <summary>
        /// The fields typed TextBox without the CardGame prefix come from the seven-argument
        /// Bm().A, which takes no Slot argument. They are cast to CardGame.TextBox to apply their
        /// palette.
        /// </summary>
        public TextBox ShopTextControl09;
        public CardGame.TextBox ShopControl10;
        public TextBox ShopTextControl11;
        public CardGame.TextBox ShopControl12;
        public CardGame.TextBox ShopControl13;
        public CardGame.TextBox ShopControl14;
        public TextBox ShopTextControl15;
        public CardGame.TextBox ShopControl16;
        public ShapeControl ShopShapeControl17;
        public CardGame.TextBox ShopControl18;
        /// <summary>
        /// The six ButtonControl fields come from Bm().b with six arguments. Like the plain TextBox
        /// fields, they are cast to CardGame.TextBox for the palette call and always get
        /// Font.Palette.ByH.
        /// </summary>
        public ButtonControl ShopButtonControl19;
        public TextBox ShopTextControl20;
        public TextBox ShopTextControl21;
        public CardGame.TextBox ShopControl22;
        public CardGame.TextBox ShopControl23;
        public TextBox ShopTextControl24;
        public CardGame.TextBox ShopControl25;
        public CardGame.TextBox ShopControl26;
        public TextBox ShopTextControl27;
        public ShapeControl ShopShapeControl28;
        public CardGame.TextBox ShopControl29;
        public CardGame.TextBox ShopControl30;
        public CardGame.TextBox ShopControl31;
        public CardGame.TextBox ShopControl32;
        public CardGame.TextBox ShopControl33;
        public CardGame.TextBox ShopControl34;
        public CardGame.TextBox ShopControl35;
        public CardGame.TextBox ShopControl36;
        public ButtonControl ShopButtonControl37;
        public CardGame.TextBox ShopControl38;
        public TextBox ShopTextControl39;
        public TextBox ShopTextControl40;
        public ShapeControl ShopShapeControl41;
        public CardGame.TextBox ShopControl42;
        public CardGame.TextBox ShopControl43;
        public CardGame.TextBox ShopControl44;
        public ButtonControl ShopButtonControl45;
        public CardGame.TextBox ShopControl46;
        public TextBox ShopTextControl47;
        public TextBox ShopTextControl48;
        public ShapeControl ShopShapeControl49;
        public CardGame.TextBox ShopControl50;
        public CardGame.TextBox ShopControl51;
        public CardGame.TextBox ShopControl52;
        public TextBox ShopTextControl53;
        public TextBox ShopTextControl54;
        public CardGame.TextBox ShopControl55;
        public TextBox ShopTextControl56;
        public ShapeControl ShopShapeControl57;
        public CardGame.TextBox ShopControl58;
        public CardGame.TextBox ShopControl59;
        public CardGame.TextBox ShopControl60;
        public TextBox ShopTextControl61;
        public CardGame.TextBox ShopControl62;
        public TextBox ShopTextControl63;
        public CardGame.TextBox ShopControl64;
        public TextBox ShopTextControl65;
        public ShapeControl ShopShapeControl66;
        public CardGame.TextBox ShopControl67;
        public TextBox ShopTextControl68;
        public CardGame.TextBox ShopControl69;
        public TextBox ShopTextControl70;
        public CardGame.TextBox ShopControl71;
        public TextBox ShopTextControl72;
        public CardGame.TextBox ShopControl73;
        public TextBox ShopTextControl74;
        public ShapeControl ShopShapeControl75;
        public CardGame.TextBox ShopControl76;
        public CardGame.TextBox ShopControl77;
        public CardGame.TextBox ShopControl78;
        public TextBox ShopTextControl79;
        public CardGame.TextBox ShopControl80;
        public TextBox ShopTextControl81;
        public ShapeControl ShopShapeControl82;
        public CardGame.TextBox ShopControl83;
        public CardGame.TextBox ShopControl84;
        public CardGame.TextBox ShopControl85;
        public CardGame.TextBox ShopControl86;
        public CardGame.TextBox ShopControl87;
        public TextBox ShopTextControl88;
        public TextBox ShopTextControl89;
        public ShapeControl ShopShapeControl90;
        public CardGame.TextBox ShopControl91;
        public CardGame.TextBox ShopControl92;
        public CardGame.TextBox ShopControl93;
        public ButtonControl ShopButtonControl94;
        public TextBox ShopTextControl95;
        public CardGame.TextBox ShopControl96;
        public TextBox ShopTextControl97;
        public ShapeControl ShopShapeControl98;
        public CardGame.TextBox ShopControl99;
        public CardGame.TextBox ShopControl100;
        public CardGame.TextBox ShopControl101;
        public ButtonControl ShopButtonControl102;
        public CardGame.TextBox ShopControl103;
        public CardGame.TextBox ShopControl104;
        public CardGame.TextBox ShopControl105;
        public ButtonControl ShopButtonControl106;

        /// <summary>
        /// コンストラクタ情報
        /// </summary>
        public ShopScreen(CardGame.PageRequest request,CardGame.HostContext context)
            : base(request,context)
        {
            //変数初期化
            this.Profile = null;

            //オブジェクト初期化
            this.ClearControls();

            //クラス初期化
            if(context!=null)this.BindSession(context);

            //オプションオブジェクト取得
            if(this.aJR!=null)this.Profile=this.aJR.aHW;
        }

        /// <summary>
        /// コンストラクタ情報
        /// </summary>
        public ShopScreen(CardGame.HostContext context)
            : base(context)
        {
            //変数初期化
            this.Profile = null;

            //オブジェクト初期化
            this.ClearControls();

            //クラス初期化
            if(context!=null)this.BindSession(context);

            //オプションオブジェクト取得
            if(this.aJR!=null)this.Profile=this.aJR.aHW;
        }

        /// <summary>
        /// クラス初期化
        /// </summary>
        public void BindSession(CardGame.HostContext context)
        {
            //引数チェック
            Logger.B(context!=null&&context.C()!=null,StringTable.GetString17());

            // The base class's A receives the context before aJR and Profile are taken from it.
            // The check above requires both context and context.C() to be non-null, and the two
            // lines below rely on that.
            base.A(context);

            //メンバ変数初期化
            this.aJR=context.C();
            // Profile is read from the aJR just assigned. The constructors repeat this copy after
            // BindSession returns, which gives the same reference unless aJR.aHW changes in
            // between.
            this.Profile=this.aJR.aHW;
        }

        /// <summary>
        /// Binds exactly as BindSession does, then passes args and this screen to context.A. The
        /// bool returned is whatever context.A returns; this method adds no logic of its own.
        /// </summary>
        public bool BindSessionWithInput(CardGame.HostContext context,global::Layouts.ActionArgs args)
        {
            //引数チェック
            Logger.B(context!=null,StringTable.GetString17());

            //クラス初期化
            this.BindSession(context);
            // BindSession has already run at this point, so context.A is given a screen whose aJR
            // and Profile come from this same context.
            return context.A(args,(CardGame.PageBase)this);
        }

        /// <summary>
        /// Ignores the message, so no control built by BuildControls is updated by data changes
        /// through this screen.
        /// </summary>
        public override void OnDataChanged(object message)
        {
        }

        /// <summary>
        /// Empty, so each update call does no work on this screen.
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Ignores the input event completely.
        /// </summary>
        public override void OnEvent(CardGame.InputEvent input)
        {
        }

        /// <summary>
        /// Neither box nor record is read, so this returns false for every pair, including null
        /// ones.
        /// </summary>
        public override bool OnControlEvent(CardGame.TextBox box,CardGame.TextBox.EditRecord record)
        {
            return false;
        }

        /// <summary>
        /// Returns true only when CreateView yields a page. request.N() is handed in as the
        /// factory; if that is null, CreateView calls request.N() again and logs that case itself.
        /// </summary>
        public override bool TryBuildPage(CardGame.PageRequest request)
        {
            //引数チェック
            if(request==null){Logger.h(StringTable.GetString313());return false;}

            //オブジェクト初期化
            if(this.CreateView(request,request.N())==null)return false;
            // A failure inside BuildPanel does not reach this result. CreateView ignores
            // BuildPanel's return value, so true can come back while ActivePanel is null.
            return true;
        }

        /// <summary>
        /// Returns the page or null, and ActiveView ends up as the same value. A non-null factory
        /// argument is used as given; request.N() is consulted only when the argument is null.
        /// </summary>
        public CardGame.Page CreateView(CardGame.PageRequest request,CardGame.PageFactory factory)
        {
            //メンバ変数初期化
            this.ActiveView=null;

            //引数チェック
            if(request==null){Logger.h(StringTable.GetString313());return null;}

            // The factory choice has three outcomes. A given factory wins. Otherwise request.N()
            // is used. If both are null, the method logs and returns null with ActiveView still
            // null.
            CardGame.PageFactory source;
            if(factory!=null){source=factory;}else
            {
                source=request.N();
                if(source==null){Logger.h(StringTable.BwO());return null;}//引数チェック
            }

            // The page is requested by the fixed key StringTable.aCk(). If the factory returns
            // null, the else branch logs bGm and returns null without setting ActiveView.
            CardGame.Page page=source.A(StringTable.aCk());
            if(page!=null)
            {
                bool initialized=false;

                // request.b() is applied to the page before any panel exists. BuildPanel then
                // calls page.A with Desktop on the same page, so the last such call always uses
                // Desktop whatever request.b() returned.
                page.A(request.b());
                // The Desktop case and the fallback below both call BuildPanel, and the
                // initialized flag makes it exactly one call. For example, Desktop sets the flag
                // in the case and the fallback is skipped; any other layout skips the case and the
                // fallback runs.
                switch(request.b())
                {
                    case global::Layouts.DeviceProfile.Layout.Desktop:
                        this.BuildPanel(page);initialized=true;
                        break;
                }
                // BuildPanel's return value is discarded here. The page is kept and returned even
                // when BuildPanel logged a failure and left ActivePanel null.
                if(!initialized){this.BuildPanel(page);initialized=true;}
            }else{Logger.h(StringTable.bGm());return null;}

            //メンバ変数初期化
            this.ActiveView=page;

            // The same reference was just stored in ActiveView, so callers and the field share one
            // page.
            return page;
        }

        /// <summary>
        /// Builds the controls onto the given panel without touching ActivePanel or ActiveView.
        /// BuildControls' bool is not read, so any non-null panel gives true even when some
        /// controls failed.
        /// </summary>
        public bool ShowPanel(global::Layouts.DeviceProfile.Layout layout,CardGame.Panel panel)
        {
            // Returns before BuildControls is called. A null panel therefore leaves every control
            // field as it was, unlike BuildControls, which nulls them first.
            if(panel==null){Logger.L(null);return false;}//引数チェック

            bool shown=false;
            // Same pattern as CreateView: every layout value reaches BuildControls exactly once,
            // through the Desktop case or through the fallback.
            switch(layout)
            {
                case global::Layouts.DeviceProfile.Layout.Desktop:
                    this.BuildControls(panel);shown=true;
                    break;
            }
            if(!shown){this.BuildControls(panel);shown=true;}
            // Always true at this point, because both paths set shown.
            return shown;
        }

        /// <summary>
        /// Creates the panel from fixed options and applies fixed settings and controls; returns
        /// ActivePanel, which is null only when panel creation failed. The option values are
        /// hard-coded: 0, 30, 640 and 450 as floats. Four options share StringTable.Lv(). bPk takes
        /// the same GetString334() value used as the page.A key below and passed to every control's
        /// a call. Three options are null.
        /// </summary>
        public CardGame.Panel BuildPanel(CardGame.Page page)
        {
            //メンバ変数初期化
            this.ActivePanel=null;

            //オブジェクト初期化
            CardGame.Panel.PanelOptions options=new CardGame.Panel.PanelOptions()
            {
                bPe=CardGame.Panel.PanelKind.boy,
                bPF=0f,
                bPf=30f,
                bPG=640f,
                bPg=450f,
                bPH=CardGame.Panel.PanelAlignment.box,
                bPh=true,
                bPI=true,
                bPi=true,
                bPj=StringTable.Lv(),
                bPm=StringTable.Lv(),
                bPn=StringTable.Lv(),
                bPK=StringTable.Lv(),
                bPk=StringTable.GetString334(),
                bPJ=StringTable.bGN(),
                bPM=StringTable.BxB(),
                bPN=StringTable.GetString278(),
                bPO=null,
                bPo=null,
                bPP=null,
            };
            // When BuildPanel is called straight from outside CreateView, this is the only page.A
            // layout call. Inside CreateView it runs second and overrides the request's value with
            // Desktop.
            page.A(global::Layouts.DeviceProfile.Layout.Desktop);
            // Nulling ActivePanel at the start of the method means a failed creation here leaves
            // null, not an earlier panel. On that path no control is built, and the control fields
            // keep their earlier values.
            this.ActivePanel=page.A(StringTable.GetString334(),options);
            if(this.ActivePanel==null)
            {
                // Logs BwQ and skips every following step, including passing this screen to the
                // panel.
                Logger.h(StringTable.BwQ());
            }else
            {
                // The panel gets four floats ending in 0.8; each control later gets the same call
                // shape ending in 0.7.
                this.ActivePanel.A(1f,1f,1f,0.8f);
                this.ActivePanel.A(1f,1f);
                // The panel's palette is ByH. Shapes use Byg instead, and CardGame.TextBox
                // controls vary by slot, as noted at their creation.
                this.ActivePanel.A(Font.Palette.ByH);
                // This finishes the panel's fixed settings before any control is added, so
                // BuildControls runs on a fully configured panel.
                this.ActivePanel.B(0f,0f);

                //オブジェクト初期化
                if(!this.BuildControls(this.ActivePanel))
                {
                    // The failure is only logged; the panel is kept and returned. ActivePanel can
                    // therefore be non-null while some control fields are null.
                    Logger.h(StringTable.Bwq());
                }

                // The null check on Profile short-circuits before YO is read. With Profile null,
                // or aCx false, panel.A(true,true) is skipped.
                if(this.Profile!=null&&this.Profile.YO.aCx)
                {
                    // Runs only when Profile.YO.aCx is true, and after all controls exist on the
                    // panel.
                    this.ActivePanel.A(true,true);
                }

                // This screen is handed to the panel last, after the controls and the optional
                // A(true,true) call.
                this.ActivePanel.A((CardGame.PageBase)this);
            }
            // This is either the configured panel or null after a failed creation; the controls'
            // own success is not reflected here.
            return this.ActivePanel;
        }

        /// <summary>
        /// Returns true only when all 106 creations give non-null controls. Bm() is called again
        /// for each control. Each creation passes fixed StringTable values and four numbers, then
        /// applies the same a, B and b calls plus a palette chosen by control kind.
        /// </summary>
        public bool BuildControls(CardGame.Panel panel)
        {
            //メンバ変数初期化
            this.ShopControl01=null;
            // The reset runs before the panel check. A null panel, or failed creations, therefore
            // leave null in these fields rather than controls from an earlier panel.
            this.ShopControl02=null;
            this.ShopControl03=null;
            this.ShopControl04=null;
            this.ShopControl05=null;
            this.ShopControl06=null;
            this.ShopControl07=null;
            this.ShopShapeControl08=null;
            this.ShopTextControl09=null;
            this.ShopControl10=null;
            this.ShopTextControl11=null;
            this.ShopControl12=null;
            this.ShopControl13=null;
            this.ShopControl14=null;
            this.ShopTextControl15=null;
            this.ShopControl16=null;
            this.ShopShapeControl17=null;
            this.ShopControl18=null;
            this.ShopButtonControl19=null;
            this.ShopTextControl20=null;
            this.ShopTextControl21=null;
            this.ShopControl22=null;
            this.ShopControl23=null;
            this.ShopTextControl24=null;
            this.ShopControl25=null;
            this.ShopControl26=null;
            this.ShopTextControl27=null;
            this.ShopShapeControl28=null;
            this.ShopControl29=null;
            this.ShopControl30=null;
            this.ShopControl31=null;
            this.ShopControl32=null;
            this.ShopControl33=null;
            this.ShopControl34=null;
            this.ShopControl35=null;
            this.ShopControl36=null;
            this.ShopButtonControl37=null;
            this.ShopControl38=null;
            this.ShopTextControl39=null;
            this.ShopTextControl40=null;
            this.ShopShapeControl41=null;
            this.ShopControl42=null;
            this.ShopControl43=null;
            this.ShopControl44=null;
            this.ShopButtonControl45=null;
            this.ShopControl46=null;
            this.ShopTextControl47=null;
            this.ShopTextControl48=null;
            this.ShopShapeControl49=null;
            this.ShopControl50=null;
            this.ShopControl51=null;
            this.ShopControl52=null;
            this.ShopTextControl53=null;
            this.ShopTextControl54=null;
            this.ShopControl55=null;
            this.ShopTextControl56=null;
            this.ShopShapeControl57=null;
            this.ShopControl58=null;
            this.ShopControl59=null;
            this.ShopControl60=null;
            this.ShopTextControl61=null;
            this.ShopControl62=null;
            this.ShopTextControl63=null;
            this.ShopControl64=null;
            this.ShopTextControl65=null;
            this.ShopShapeControl66=null;
            this.ShopControl67=null;
            this.ShopTextControl68=null;
            this.ShopControl69=null;
            this.ShopTextControl70=null;
            this.ShopControl71=null;
            this.ShopTextControl72=null;
            this.ShopControl73=null;
            this.ShopTextControl74=null;
            this.ShopShapeControl75=null;
            this.ShopControl76=null;
            this.ShopControl77=null;
            this.ShopControl78=null;
            this.ShopTextControl79=null;
            this.ShopControl80=null;
            this.ShopTextControl81=null;
            this.ShopShapeControl82=null;
            this.ShopControl83=null;
            this.ShopControl84=null;
            this.ShopControl85=null;
            this.ShopControl86=null;
            this.ShopControl87=null;
            this.ShopTextControl88=null;
            this.ShopTextControl89=null;
            this.ShopShapeControl90=null;
            this.ShopControl91=null;
            this.ShopControl92=null;
            this.ShopControl93=null;
            this.ShopButtonControl94=null;
            this.ShopTextControl95=null;
            this.ShopControl96=null;
            this.ShopTextControl97=null;
            this.ShopShapeControl98=null;
            this.ShopControl99=null;
            this.ShopControl100=null;
            this.ShopControl101=null;
            this.ShopButtonControl102=null;
            this.ShopControl103=null;
            this.ShopControl104=null;
            this.ShopControl105=null;
            // The reset list matches ClearControls except that ActiveView and ActivePanel are not
            // touched here.
            this.ShopButtonControl106=null;
            // When the panel is null, this logs aCh and returns false with every control field
            // already null.
            if(panel==null){Logger.h(StringTable.aCh());return false;}//引数チェック

            //オブジェクト初期化
            bool ok=true;

            // The eight-argument form takes three StringTable values, a Slot and four numbers.
            // ShopControl01 takes Slot2 with BGT() in third place and 430,335 then 109,110, so its
            // sums are 539 and 445. 445 is the largest second-plus-fourth sum in the layout.
            this.ShopControl01=panel.Bm().A(
                StringTable.bGn(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.BGT(),
                StringTable.GetString17(),
                430f,335f,
                109f,110f
            );
            // The null-check pattern repeats for every control. A null result sets ok false but
            // does not stop the build, so each later control is still created.
            if(this.ShopControl01!=null)
            {
                // Every control gets the same three calls in this order: a with GetString334(), B
                // with 1,1,1,0.7, and b with 0.8,0.8. Only the palette call after them differs
                // between controls.
                this.ShopControl01.a(StringTable.GetString334());
                this.ShopControl01.B(1f,1f,1f,0.7f);
                this.ShopControl01.b(0.8f,0.8f);
                // ShopControl01 and ShopControl02 are the only Slot2 controls given Byg. They are
                // also the only Slot2 controls without Mq() in third place.
                this.ShopControl01.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl02's first pair is 01's plus 5 each (435,340), and its second pair is
            // 100,100. Its sums, 535 and 440, stay inside 01's 539 and 445.
            this.ShopControl02=panel.Bm().A(
                StringTable.bGO(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.aZZ(),
                StringTable.GetString17(),
                435f,340f,
                100f,100f
            );
            if(this.ShopControl02!=null)
            {
                this.ShopControl02.a(StringTable.GetString334());
                this.ShopControl02.B(1f,1f,1f,0.7f);
                this.ShopControl02.b(0.8f,0.8f);
                this.ShopControl02.A(Font.Palette.Byg);
                // ShopControl02 is the only control given a second b call with four floats
                // (0.62,0.62,0.62,0.48), applied after its palette.
                this.ShopControl02.b(0.62f,0.62f,0.62f,0.48f);
            }else{ok=false;}

            // ShopControl03 is one of four Slot1 controls, all at 550 with 85,20. Unlike
            // ShopControl04 to ShopControl06, it passes different values first and fourth (bGo and
            // bGP).
            this.ShopControl03=panel.Bm().A(
                StringTable.bGo(),
                CardGame.TextBox.Slot.Slot1,
                StringTable.Lv(),
                StringTable.bGP(),
                550f,345f,
                85f,20f
            );
            if(this.ShopControl03!=null)
            {
                this.ShopControl03.a(StringTable.GetString334());
                this.ShopControl03.B(1f,1f,1f,0.7f);
                this.ShopControl03.b(0.8f,0.8f);
                // The Slot1 controls all use ByH, as the panel itself does.
                this.ShopControl03.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl04 passes bGp both first and fourth, and ShopControl05 and 06 follow the
            // same pattern. Its second number, 420, is the largest of the four Slot1 controls.
            this.ShopControl04=panel.Bm().A(
                StringTable.bGp(),
                CardGame.TextBox.Slot.Slot1,
                StringTable.Lv(),
                StringTable.bGp(),
                550f,420f,
                85f,20f
            );
            if(this.ShopControl04!=null)
            {
                this.ShopControl04.a(StringTable.GetString334());
                this.ShopControl04.B(1f,1f,1f,0.7f);
                this.ShopControl04.b(0.8f,0.8f);
                this.ShopControl04.A(Font.Palette.ByH);
            }else{ok=false;}

            // The Slot1 controls are created in second-number order 345, 420, 370 and 395, not
            // sorted. The four values step by 25 from 345 to 420.
            this.ShopControl05=panel.Bm().A(
                StringTable.bGQ(),
                CardGame.TextBox.Slot.Slot1,
                StringTable.Lv(),
                StringTable.bGQ(),
                550f,370f,
                85f,20f
            );
            if(this.ShopControl05!=null)
            {
                this.ShopControl05.a(StringTable.GetString334());
                this.ShopControl05.B(1f,1f,1f,0.7f);
                this.ShopControl05.b(0.8f,0.8f);
                this.ShopControl05.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl06 at 395 fills the remaining step between 370 and 420 in the Slot1
            // group.
            this.ShopControl06=panel.Bm().A(
                StringTable.bGq(),
                CardGame.TextBox.Slot.Slot1,
                StringTable.Lv(),
                StringTable.bGq(),
                550f,395f,
                85f,20f
            );
            if(this.ShopControl06!=null)
            {
                this.ShopControl06.a(StringTable.GetString334());
                this.ShopControl06.B(1f,1f,1f,0.7f);
                this.ShopControl06.b(0.8f,0.8f);
                this.ShopControl06.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl07 is the one Slot9 control built before any shape, at 5,5 with 245,35.
            // Like most Slot9 controls, it passes Lv() and GetString17() and gets Byg.
            this.ShopControl07=panel.Bm().A(
                StringTable.bGR(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                5f,5f,
                245f,35f
            );
            if(this.ShopControl07!=null)
            {
                this.ShopControl07.a(StringTable.GetString334());
                this.ShopControl07.B(1f,1f,1f,0.7f);
                this.ShopControl07.b(0.8f,0.8f);
                this.ShopControl07.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopShapeControl08 gets 5,40 and 80,170, so it covers 5..85 and 40..210. It is one
            // of two shapes whose first and third keys differ (bGr and bGS). ShopTextControl09 to
            // ShopControl16 fall inside those ranges.
            this.ShopShapeControl08=panel.Bm().C(
                StringTable.bGr(),
                StringTable.Lv(),
                StringTable.bGS(),
                5f,40f,
                80f,170f
            );
            if(this.ShopShapeControl08!=null)
            {
                this.ShopShapeControl08.a(StringTable.GetString334());
                this.ShopShapeControl08.B(1f,1f,1f,0.7f);
                this.ShopShapeControl08.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl08).A(Font.Palette.Byg);
            }else{ok=false;}

            // The seven-argument form has no Slot. Every such text control passes Lv() and
            // GetString17() and gets ByH. ShopTextControl09 at 45,75 shares 35,25 with
            // ShopControl10 at 10,75.
            this.ShopTextControl09=panel.Bm().A(
                StringTable.bGs(),
                StringTable.Lv(),
                StringTable.GetString17(),
                45f,75f,
                35f,25f
            );
            if(this.ShopTextControl09!=null)
            {
                this.ShopTextControl09.a(StringTable.GetString334());
                this.ShopTextControl09.B(1f,1f,1f,0.7f);
                this.ShopTextControl09.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl09).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl10's first key, bGT(), is the same value ShopControl01 passed third. It
            // is the first Slot2 control with Mq() in third place.
            this.ShopControl10=panel.Bm().A(
                StringTable.bGT(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGt(),
                10f,75f,
                35f,25f
            );
            if(this.ShopControl10!=null)
            {
                this.ShopControl10.a(StringTable.GetString334());
                this.ShopControl10.B(1f,1f,1f,0.7f);
                this.ShopControl10.b(0.8f,0.8f);
                // Every Slot2 control that passes Mq() gets Byh. In this document that is every
                // Slot2 control except 01 and 02.
                this.ShopControl10.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl11 at 45,140 pairs with ShopControl12 at 10,140, with the same 35,25
            // as the 75 pair.
            this.ShopTextControl11=panel.Bm().A(
                StringTable.bGU(),
                StringTable.Lv(),
                StringTable.GetString17(),
                45f,140f,
                35f,25f
            );
            if(this.ShopTextControl11!=null)
            {
                this.ShopTextControl11.a(StringTable.GetString334());
                this.ShopTextControl11.B(1f,1f,1f,0.7f);
                this.ShopTextControl11.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl11).A(Font.Palette.ByH);
            }else{ok=false;}

            // The second numbers in this group are created in the order 75, 140, 110, 175, not
            // sorted.
            this.ShopControl12=panel.Bm().A(
                StringTable.bGu(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGV(),
                10f,140f,
                35f,25f
            );
            if(this.ShopControl12!=null)
            {
                this.ShopControl12.a(StringTable.GetString334());
                this.ShopControl12.B(1f,1f,1f,0.7f);
                this.ShopControl12.b(0.8f,0.8f);
                this.ShopControl12.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl13 is a Slot9 control at 45,110, placed where the other pairs put a text
            // control, and gets Byg.
            this.ShopControl13=panel.Bm().A(
                StringTable.bGv(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                45f,110f,
                35f,25f
            );
            if(this.ShopControl13!=null)
            {
                this.ShopControl13.a(StringTable.GetString334());
                this.ShopControl13.B(1f,1f,1f,0.7f);
                this.ShopControl13.b(0.8f,0.8f);
                this.ShopControl13.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl14 at 10,110 completes the 110 pair with Slot2 and Mq().
            this.ShopControl14=panel.Bm().A(
                StringTable.bGW(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGw(),
                10f,110f,
                35f,25f
            );
            if(this.ShopControl14!=null)
            {
                this.ShopControl14.a(StringTable.GetString334());
                this.ShopControl14.B(1f,1f,1f,0.7f);
                this.ShopControl14.b(0.8f,0.8f);
                this.ShopControl14.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl15 at 45,175 reaches 45+35=80 and 175+25=200, still inside
            // ShopShapeControl08's 85 and 210.
            this.ShopTextControl15=panel.Bm().A(
                StringTable.bGX(),
                StringTable.Lv(),
                StringTable.GetString17(),
                45f,175f,
                35f,25f
            );
            if(this.ShopTextControl15!=null)
            {
                this.ShopTextControl15.a(StringTable.GetString334());
                this.ShopTextControl15.B(1f,1f,1f,0.7f);
                this.ShopTextControl15.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl15).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl16 closes the ShopShapeControl08 group. The group's first numbers run
            // 10..80 and its second numbers 75..200.
            this.ShopControl16=panel.Bm().A(
                StringTable.bGx(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGY(),
                10f,175f,
                35f,25f
            );
            if(this.ShopControl16!=null)
            {
                this.ShopControl16.a(StringTable.GetString334());
                this.ShopControl16.B(1f,1f,1f,0.7f);
                this.ShopControl16.b(0.8f,0.8f);
                this.ShopControl16.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopShapeControl17 gets 5,210 and 80,235, covering 5..85 and 210..445. It starts
            // where ShopShapeControl08 ends (40+170=210). ShopControl18 to ShopTextControl27 fall
            // inside it.
            this.ShopShapeControl17=panel.Bm().C(
                StringTable.bGy(),
                StringTable.Lv(),
                StringTable.bGy(),
                5f,210f,
                80f,235f
            );
            if(this.ShopShapeControl17!=null)
            {
                this.ShopShapeControl17.a(StringTable.GetString334());
                this.ShopShapeControl17.B(1f,1f,1f,0.7f);
                this.ShopShapeControl17.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl17).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl18 at 10,250 with 20,25 passes bGz fourth. ShopControl38 and
            // ShopControl52 pass the same value.
            this.ShopControl18=panel.Bm().A(
                StringTable.bGZ(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGz(),
                10f,250f,
                20f,25f
            );
            if(this.ShopControl18!=null)
            {
                this.ShopControl18.a(StringTable.GetString334());
                this.ShopControl18.B(1f,1f,1f,0.7f);
                this.ShopControl18.b(0.8f,0.8f);
                this.ShopControl18.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopButtonControl19 starts at 30, which is ShopControl18's 10 plus its 20. It uses
            // the six-argument b form with 45,25.
            this.ShopButtonControl19=panel.Bm().b(
                StringTable.bgA(),
                StringTable.Lv(),
                StringTable.GetString17(),
                30f,250f,
                45f,25f
            );
            if(this.ShopButtonControl19!=null)
            {
                this.ShopButtonControl19.a(StringTable.GetString334());
                this.ShopButtonControl19.B(1f,1f,1f,0.7f);
                this.ShopButtonControl19.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopButtonControl19).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopTextControl20 at 30,280 and ShopTextControl21 at 55,280 each get 20,25, so
            // 30+20=50 leaves 5 before 55.
            this.ShopTextControl20=panel.Bm().A(
                StringTable.bga(),
                StringTable.Lv(),
                StringTable.GetString17(),
                30f,280f,
                20f,25f
            );
            if(this.ShopTextControl20!=null)
            {
                this.ShopTextControl20.a(StringTable.GetString334());
                this.ShopTextControl20.B(1f,1f,1f,0.7f);
                this.ShopTextControl20.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl20).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopTextControl21 ends at 55+20=75, the same first-number end as ShopButtonControl19
            // (30+45).
            this.ShopTextControl21=panel.Bm().A(
                StringTable.bgB(),
                StringTable.Lv(),
                StringTable.GetString17(),
                55f,280f,
                20f,25f
            );
            if(this.ShopTextControl21!=null)
            {
                this.ShopTextControl21.a(StringTable.GetString334());
                this.ShopTextControl21.B(1f,1f,1f,0.7f);
                this.ShopTextControl21.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl21).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl22 at 10,315 repeats ShopControl18's 20,25 with bGC fourth.
            this.ShopControl22=panel.Bm().A(
                StringTable.bgb(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgC(),
                10f,315f,
                20f,25f
            );
            if(this.ShopControl22!=null)
            {
                this.ShopControl22.a(StringTable.GetString334());
                this.ShopControl22.B(1f,1f,1f,0.7f);
                this.ShopControl22.b(0.8f,0.8f);
                this.ShopControl22.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl23 is Slot9 at 30,315 with 45,25 and gets Byg.
            this.ShopControl23=panel.Bm().A(
                StringTable.bgc(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                30f,315f,
                45f,25f
            );
            if(this.ShopControl23!=null)
            {
                this.ShopControl23.a(StringTable.GetString334());
                this.ShopControl23.B(1f,1f,1f,0.7f);
                this.ShopControl23.b(0.8f,0.8f);
                this.ShopControl23.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopTextControl24 at 30,345 takes the same 45,25 as ShopControl23 above it.
            this.ShopTextControl24=panel.Bm().A(
                StringTable.bgD(),
                StringTable.Lv(),
                StringTable.GetString17(),
                30f,345f,
                45f,25f
            );
            if(this.ShopTextControl24!=null)
            {
                this.ShopTextControl24.a(StringTable.GetString334());
                this.ShopTextControl24.B(1f,1f,1f,0.7f);
                this.ShopTextControl24.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl24).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl25 at 10,380 starts the last pair of this group, with bgE fourth.
            this.ShopControl25=panel.Bm().A(
                StringTable.bgd(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgE(),
                10f,380f,
                20f,25f
            );
            if(this.ShopControl25!=null)
            {
                this.ShopControl25.a(StringTable.GetString334());
                this.ShopControl25.B(1f,1f,1f,0.7f);
                this.ShopControl25.b(0.8f,0.8f);
                this.ShopControl25.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl26 is Slot9 at 30,380, matching ShopControl23's numbers apart from its
            // second number.
            this.ShopControl26=panel.Bm().A(
                StringTable.bge(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                30f,380f,
                45f,25f
            );
            if(this.ShopControl26!=null)
            {
                this.ShopControl26.a(StringTable.GetString334());
                this.ShopControl26.B(1f,1f,1f,0.7f);
                this.ShopControl26.b(0.8f,0.8f);
                this.ShopControl26.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopTextControl27 at 30,410 reaches 435, inside ShopShapeControl17's 445.
            this.ShopTextControl27=panel.Bm().A(
                StringTable.bgF(),
                StringTable.Lv(),
                StringTable.GetString17(),
                30f,410f,
                45f,25f
            );
            if(this.ShopTextControl27!=null)
            {
                this.ShopTextControl27.a(StringTable.GetString334());
                this.ShopTextControl27.B(1f,1f,1f,0.7f);
                this.ShopTextControl27.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl27).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl28 gets 90,40 and 90,325, covering 90..180 and 40..365, and passes
            // zA() both first and third. ShopControl29 to ShopTextControl40 fall inside it.
            this.ShopShapeControl28=panel.Bm().C(
                StringTable.zA(),
                StringTable.Lv(),
                StringTable.zA(),
                90f,40f,
                90f,325f
            );
            if(this.ShopShapeControl28!=null)
            {
                this.ShopShapeControl28.a(StringTable.GetString334());
                this.ShopShapeControl28.B(1f,1f,1f,0.7f);
                this.ShopShapeControl28.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl28).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl29 at 95,75 with 20,25 precedes the 115 controls that share its second
            // number.
            this.ShopControl29=panel.Bm().A(
                StringTable.bgf(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgG(),
                95f,75f,
                20f,25f
            );
            if(this.ShopControl29!=null)
            {
                this.ShopControl29.a(StringTable.GetString334());
                this.ShopControl29.B(1f,1f,1f,0.7f);
                this.ShopControl29.b(0.8f,0.8f);
                this.ShopControl29.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl30 to 34 and ShopControl36 are the only Slot9 controls given ByH; every
            // other Slot9 control gets Byg.
            this.ShopControl30=panel.Bm().A(
                StringTable.bgg(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,75f,
                60f,35f
            );
            if(this.ShopControl30!=null)
            {
                this.ShopControl30.a(StringTable.GetString334());
                this.ShopControl30.B(1f,1f,1f,0.7f);
                this.ShopControl30.b(0.8f,0.8f);
                this.ShopControl30.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl30 to 34 have second numbers 75, 110, 145, 180 and 215. Each step is 35,
            // equal to their fourth number.
            this.ShopControl31=panel.Bm().A(
                StringTable.bgH(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,110f,
                60f,35f
            );
            if(this.ShopControl31!=null)
            {
                this.ShopControl31.a(StringTable.GetString334());
                this.ShopControl31.B(1f,1f,1f,0.7f);
                this.ShopControl31.b(0.8f,0.8f);
                this.ShopControl31.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl32 at 115,145 keeps the 60,35 shared by this Slot9 run.
            this.ShopControl32=panel.Bm().A(
                StringTable.bgh(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,145f,
                60f,35f
            );
            if(this.ShopControl32!=null)
            {
                this.ShopControl32.a(StringTable.GetString334());
                this.ShopControl32.B(1f,1f,1f,0.7f);
                this.ShopControl32.b(0.8f,0.8f);
                this.ShopControl32.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl33 at 180 is the fourth of the five Slot9 controls in this run.
            this.ShopControl33=panel.Bm().A(
                StringTable.bgI(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,180f,
                60f,35f
            );
            if(this.ShopControl33!=null)
            {
                this.ShopControl33.a(StringTable.GetString334());
                this.ShopControl33.B(1f,1f,1f,0.7f);
                this.ShopControl33.b(0.8f,0.8f);
                this.ShopControl33.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl34 at 215 ends the run, at 215+35=250.
            this.ShopControl34=panel.Bm().A(
                StringTable.bgi(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,215f,
                60f,35f
            );
            if(this.ShopControl34!=null)
            {
                this.ShopControl34.a(StringTable.GetString334());
                this.ShopControl34.B(1f,1f,1f,0.7f);
                this.ShopControl34.b(0.8f,0.8f);
                this.ShopControl34.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl35 at 95,265 passes bgj fourth, and ShopControl36 passes the same value.
            this.ShopControl35=panel.Bm().A(
                StringTable.bgJ(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgj(),
                95f,265f,
                20f,25f
            );
            if(this.ShopControl35!=null)
            {
                this.ShopControl35.a(StringTable.GetString334());
                this.ShopControl35.B(1f,1f,1f,0.7f);
                this.ShopControl35.b(0.8f,0.8f);
                this.ShopControl35.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl36 is one of two Slot9 controls not passing GetString17() fourth; it uses
            // bgj. The other is ShopControl92.
            this.ShopControl36=panel.Bm().A(
                StringTable.bgK(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.bgj(),
                115f,265f,
                60f,25f
            );
            if(this.ShopControl36!=null)
            {
                this.ShopControl36.a(StringTable.GetString334());
                this.ShopControl36.B(1f,1f,1f,0.7f);
                this.ShopControl36.b(0.8f,0.8f);
                this.ShopControl36.A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopButtonControl37 at 115,300 uses 60,25, the same width pair as the Slot9 run
            // above.
            this.ShopButtonControl37=panel.Bm().b(
                StringTable.bgk(),
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,300f,
                60f,25f
            );
            if(this.ShopButtonControl37!=null)
            {
                this.ShopButtonControl37.a(StringTable.GetString334());
                this.ShopButtonControl37.B(1f,1f,1f,0.7f);
                this.ShopButtonControl37.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopButtonControl37).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl38 at 95,300 passes bGz fourth, as ShopControl18 does.
            this.ShopControl38=panel.Bm().A(
                StringTable.bgL(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGz(),
                95f,300f,
                20f,25f
            );
            if(this.ShopControl38!=null)
            {
                this.ShopControl38.a(StringTable.GetString334());
                this.ShopControl38.B(1f,1f,1f,0.7f);
                this.ShopControl38.b(0.8f,0.8f);
                this.ShopControl38.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl39 at 115,330 and ShopTextControl40 at 150,330 each get 25,25.
            // 115+25=140 leaves 10 before 150, and 150+25=175 stays inside 180.
            this.ShopTextControl39=panel.Bm().A(
                StringTable.bgl(),
                StringTable.Lv(),
                StringTable.GetString17(),
                115f,330f,
                25f,25f
            );
            if(this.ShopTextControl39!=null)
            {
                this.ShopTextControl39.a(StringTable.GetString334());
                this.ShopTextControl39.B(1f,1f,1f,0.7f);
                this.ShopTextControl39.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl39).A(Font.Palette.ByH);
            }else{ok=false;}

            this.ShopTextControl40=panel.Bm().A(
                StringTable.bgM(),
                StringTable.Lv(),
                StringTable.GetString17(),
                150f,330f,
                25f,25f
            );
            if(this.ShopTextControl40!=null)
            {
                this.ShopTextControl40.a(StringTable.GetString334());
                this.ShopTextControl40.B(1f,1f,1f,0.7f);
                this.ShopTextControl40.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl40).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl41 gets 185,45 and 110,140, covering 185..295 and 45..185.
            // ShopControl42 to ShopTextControl48 fall inside it.
            this.ShopShapeControl41=panel.Bm().C(
                StringTable.bgm(),
                StringTable.Lv(),
                StringTable.bgm(),
                185f,45f,
                110f,140f
            );
            if(this.ShopShapeControl41!=null)
            {
                this.ShopShapeControl41.a(StringTable.GetString334());
                this.ShopShapeControl41.B(1f,1f,1f,0.7f);
                this.ShopShapeControl41.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl41).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl42 passes wd() fourth. ShopControl50, 58, 76 and 91 pass the same value.
            this.ShopControl42=panel.Bm().A(
                StringTable.bgN(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.wd(),
                190f,80f,
                35f,25f
            );
            if(this.ShopControl42!=null)
            {
                this.ShopControl42.a(StringTable.GetString334());
                this.ShopControl42.B(1f,1f,1f,0.7f);
                this.ShopControl42.b(0.8f,0.8f);
                this.ShopControl42.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl43 is Slot9 at 225,80 with 65,25, reaching 290 inside 295.
            this.ShopControl43=panel.Bm().A(
                StringTable.bgn(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                225f,80f,
                65f,25f
            );
            if(this.ShopControl43!=null)
            {
                this.ShopControl43.a(StringTable.GetString334());
                this.ShopControl43.B(1f,1f,1f,0.7f);
                this.ShopControl43.b(0.8f,0.8f);
                this.ShopControl43.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl44 passes bgo() fourth. ShopControl87, 93, 101 and 105 pass the same
            // value.
            this.ShopControl44=panel.Bm().A(
                StringTable.bgO(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgo(),
                190f,115f,
                35f,25f
            );
            if(this.ShopControl44!=null)
            {
                this.ShopControl44.a(StringTable.GetString334());
                this.ShopControl44.B(1f,1f,1f,0.7f);
                this.ShopControl44.b(0.8f,0.8f);
                this.ShopControl44.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopButtonControl45 at 225,115 takes the same 65,25 as ShopControl43.
            this.ShopButtonControl45=panel.Bm().b(
                StringTable.bgP(),
                StringTable.Lv(),
                StringTable.GetString17(),
                225f,115f,
                65f,25f
            );
            if(this.ShopButtonControl45!=null)
            {
                this.ShopButtonControl45.a(StringTable.GetString334());
                this.ShopButtonControl45.B(1f,1f,1f,0.7f);
                this.ShopButtonControl45.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopButtonControl45).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl46 passes BYM() fourth, as ShopControl55 does.
            this.ShopControl46=panel.Bm().A(
                StringTable.bgp(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.BYM(),
                190f,150f,
                35f,25f
            );
            if(this.ShopControl46!=null)
            {
                this.ShopControl46.a(StringTable.GetString334());
                this.ShopControl46.B(1f,1f,1f,0.7f);
                this.ShopControl46.b(0.8f,0.8f);
                this.ShopControl46.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl47 at 260,150 is created before ShopTextControl48 at 225,150, so
            // creation order runs against first-number order here.
            this.ShopTextControl47=panel.Bm().A(
                StringTable.bgQ(),
                StringTable.Lv(),
                StringTable.GetString17(),
                260f,150f,
                30f,25f
            );
            if(this.ShopTextControl47!=null)
            {
                this.ShopTextControl47.a(StringTable.GetString334());
                this.ShopTextControl47.B(1f,1f,1f,0.7f);
                this.ShopTextControl47.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl47).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopTextControl48 at 225 plus 30 meets ShopTextControl47's 260 with 5 to spare.
            this.ShopTextControl48=panel.Bm().A(
                StringTable.bgq(),
                StringTable.Lv(),
                StringTable.GetString17(),
                225f,150f,
                30f,25f
            );
            if(this.ShopTextControl48!=null)
            {
                this.ShopTextControl48.a(StringTable.GetString334());
                this.ShopTextControl48.B(1f,1f,1f,0.7f);
                this.ShopTextControl48.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl48).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl49 gets 185,195 and 80,130, covering 185..265 and 195..325. That
            // starts 10 after ShopShapeControl41 ends at 185.
            this.ShopShapeControl49=panel.Bm().C(
                StringTable.bgR(),
                StringTable.Lv(),
                StringTable.bgR(),
                185f,195f,
                80f,130f
            );
            if(this.ShopShapeControl49!=null)
            {
                this.ShopShapeControl49.a(StringTable.GetString334());
                this.ShopShapeControl49.B(1f,1f,1f,0.7f);
                this.ShopShapeControl49.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl49).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl50 at 190,230 with 30,25 passes wd(), like ShopControl42 in the shape
            // above.
            this.ShopControl50=panel.Bm().A(
                StringTable.bgr(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.wd(),
                190f,230f,
                30f,25f
            );
            if(this.ShopControl50!=null)
            {
                this.ShopControl50.a(StringTable.GetString334());
                this.ShopControl50.B(1f,1f,1f,0.7f);
                this.ShopControl50.b(0.8f,0.8f);
                this.ShopControl50.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl51 is Slot9 at 220,230 with 40,25, ending at 260, the shape's edge.
            this.ShopControl51=panel.Bm().A(
                StringTable.bgS(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                220f,230f,
                40f,25f
            );
            if(this.ShopControl51!=null)
            {
                this.ShopControl51.a(StringTable.GetString334());
                this.ShopControl51.B(1f,1f,1f,0.7f);
                this.ShopControl51.b(0.8f,0.8f);
                this.ShopControl51.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl52 passes bGz fourth, as ShopControl18 and ShopControl38 do.
            this.ShopControl52=panel.Bm().A(
                StringTable.bgs(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bGz(),
                190f,260f,
                30f,25f
            );
            if(this.ShopControl52!=null)
            {
                this.ShopControl52.a(StringTable.GetString334());
                this.ShopControl52.B(1f,1f,1f,0.7f);
                this.ShopControl52.b(0.8f,0.8f);
                this.ShopControl52.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl53 at 220,260 and ShopTextControl54 at 245,260 each get 15,25. That
            // gives 220..235 and 245..260.
            this.ShopTextControl53=panel.Bm().A(
                StringTable.bgT(),
                StringTable.Lv(),
                StringTable.GetString17(),
                220f,260f,
                15f,25f
            );
            if(this.ShopTextControl53!=null)
            {
                this.ShopTextControl53.a(StringTable.GetString334());
                this.ShopTextControl53.B(1f,1f,1f,0.7f);
                this.ShopTextControl53.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl53).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopTextControl54 ends at 245+15=260, matching ShopShapeControl49's end.
            this.ShopTextControl54=panel.Bm().A(
                StringTable.bgt(),
                StringTable.Lv(),
                StringTable.GetString17(),
                245f,260f,
                15f,25f
            );
            if(this.ShopTextControl54!=null)
            {
                this.ShopTextControl54.a(StringTable.GetString334());
                this.ShopTextControl54.B(1f,1f,1f,0.7f);
                this.ShopTextControl54.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl54).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl55 passes BYM() fourth, as ShopControl46 does.
            this.ShopControl55=panel.Bm().A(
                StringTable.bgU(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.BYM(),
                190f,290f,
                30f,25f
            );
            if(this.ShopControl55!=null)
            {
                this.ShopControl55.a(StringTable.GetString334());
                this.ShopControl55.B(1f,1f,1f,0.7f);
                this.ShopControl55.b(0.8f,0.8f);
                this.ShopControl55.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl56 at 220,290 reaches 315, inside ShopShapeControl49's 325.
            this.ShopTextControl56=panel.Bm().A(
                StringTable.bgu(),
                StringTable.Lv(),
                StringTable.GetString17(),
                220f,290f,
                40f,25f
            );
            if(this.ShopTextControl56!=null)
            {
                this.ShopTextControl56.a(StringTable.GetString334());
                this.ShopTextControl56.B(1f,1f,1f,0.7f);
                this.ShopTextControl56.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl56).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl57 gets 395,5 and 90,160, covering 395..485 and 5..165.
            // ShopControl58 to ShopTextControl65 fall inside it.
            this.ShopShapeControl57=panel.Bm().C(
                StringTable.bgV(),
                StringTable.Lv(),
                StringTable.bgV(),
                395f,5f,
                90f,160f
            );
            if(this.ShopShapeControl57!=null)
            {
                this.ShopShapeControl57.a(StringTable.GetString334());
                this.ShopShapeControl57.B(1f,1f,1f,0.7f);
                this.ShopShapeControl57.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl57).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl58 at 400,40 passes wd() fourth.
            this.ShopControl58=panel.Bm().A(
                StringTable.bgv(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.wd(),
                400f,40f,
                35f,25f
            );
            if(this.ShopControl58!=null)
            {
                this.ShopControl58.a(StringTable.GetString334());
                this.ShopControl58.B(1f,1f,1f,0.7f);
                this.ShopControl58.b(0.8f,0.8f);
                this.ShopControl58.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl59 is Slot9 at 435,40 with 45,25 and gets Byg.
            this.ShopControl59=panel.Bm().A(
                StringTable.bgW(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,40f,
                45f,25f
            );
            if(this.ShopControl59!=null)
            {
                this.ShopControl59.a(StringTable.GetString334());
                this.ShopControl59.B(1f,1f,1f,0.7f);
                this.ShopControl59.b(0.8f,0.8f);
                this.ShopControl59.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl60 to ShopTextControl65 step the second number by 30: 70, 100 and 130.
            this.ShopControl60=panel.Bm().A(
                StringTable.bgw(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgX(),
                400f,70f,
                35f,25f
            );
            if(this.ShopControl60!=null)
            {
                this.ShopControl60.a(StringTable.GetString334());
                this.ShopControl60.B(1f,1f,1f,0.7f);
                this.ShopControl60.b(0.8f,0.8f);
                this.ShopControl60.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl61 at 435,70 takes the 45,25 shared by every text control in this
            // group.
            this.ShopTextControl61=panel.Bm().A(
                StringTable.bgx(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,70f,
                45f,25f
            );
            if(this.ShopTextControl61!=null)
            {
                this.ShopTextControl61.a(StringTable.GetString334());
                this.ShopTextControl61.B(1f,1f,1f,0.7f);
                this.ShopTextControl61.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl61).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl62 at 400,100 passes bgy fourth.
            this.ShopControl62=panel.Bm().A(
                StringTable.bgY(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgy(),
                400f,100f,
                35f,25f
            );
            if(this.ShopControl62!=null)
            {
                this.ShopControl62.a(StringTable.GetString334());
                this.ShopControl62.B(1f,1f,1f,0.7f);
                this.ShopControl62.b(0.8f,0.8f);
                this.ShopControl62.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl63 at 435,100 pairs with ShopControl62.
            this.ShopTextControl63=panel.Bm().A(
                StringTable.bgZ(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,100f,
                45f,25f
            );
            if(this.ShopTextControl63!=null)
            {
                this.ShopTextControl63.a(StringTable.GetString334());
                this.ShopTextControl63.B(1f,1f,1f,0.7f);
                this.ShopTextControl63.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl63).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl64 passes bHA() fourth. ShopControl69 and ShopControl78 pass the same
            // value.
            this.ShopControl64=panel.Bm().A(
                StringTable.bgz(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHA(),
                400f,130f,
                35f,25f
            );
            if(this.ShopControl64!=null)
            {
                this.ShopControl64.a(StringTable.GetString334());
                this.ShopControl64.B(1f,1f,1f,0.7f);
                this.ShopControl64.b(0.8f,0.8f);
                this.ShopControl64.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl65 at 435,130 ends at 155, inside 165.
            this.ShopTextControl65=panel.Bm().A(
                StringTable.bHa(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,130f,
                45f,25f
            );
            if(this.ShopTextControl65!=null)
            {
                this.ShopTextControl65.a(StringTable.GetString334());
                this.ShopTextControl65.B(1f,1f,1f,0.7f);
                this.ShopTextControl65.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl65).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl66 repeats ShopShapeControl57's first, third and fourth numbers,
            // with its second number 165 further on at 170. It covers 395..485 and 170..330.
            this.ShopShapeControl66=panel.Bm().C(
                StringTable.bHB(),
                StringTable.Lv(),
                StringTable.bHB(),
                395f,170f,
                90f,160f
            );
            if(this.ShopShapeControl66!=null)
            {
                this.ShopShapeControl66.a(StringTable.GetString334());
                this.ShopShapeControl66.B(1f,1f,1f,0.7f);
                this.ShopShapeControl66.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl66).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl67 passes baP() fourth. ShopControl80 and ShopControl96 pass the same
            // value.
            this.ShopControl67=panel.Bm().A(
                StringTable.bHb(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.baP(),
                400f,205f,
                35f,25f
            );
            if(this.ShopControl67!=null)
            {
                this.ShopControl67.a(StringTable.GetString334());
                this.ShopControl67.B(1f,1f,1f,0.7f);
                this.ShopControl67.b(0.8f,0.8f);
                this.ShopControl67.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl68 at 435,205 pairs with ShopControl67.
            this.ShopTextControl68=panel.Bm().A(
                StringTable.bHC(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,205f,
                45f,25f
            );
            if(this.ShopTextControl68!=null)
            {
                this.ShopTextControl68.a(StringTable.GetString334());
                this.ShopTextControl68.B(1f,1f,1f,0.7f);
                this.ShopTextControl68.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl68).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl69 passes bHA(), as ShopControl64 does.
            this.ShopControl69=panel.Bm().A(
                StringTable.bHc(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHA(),
                400f,235f,
                35f,25f
            );
            if(this.ShopControl69!=null)
            {
                this.ShopControl69.a(StringTable.GetString334());
                this.ShopControl69.B(1f,1f,1f,0.7f);
                this.ShopControl69.b(0.8f,0.8f);
                this.ShopControl69.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl70 at 435,235 follows the 30 step, as in ShopShapeControl57's group.
            this.ShopTextControl70=panel.Bm().A(
                StringTable.bHD(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,235f,
                45f,25f
            );
            if(this.ShopTextControl70!=null)
            {
                this.ShopTextControl70.a(StringTable.GetString334());
                this.ShopTextControl70.B(1f,1f,1f,0.7f);
                this.ShopTextControl70.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl70).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl71 at 400,265 passes bHE fourth.
            this.ShopControl71=panel.Bm().A(
                StringTable.bHd(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHE(),
                400f,265f,
                35f,25f
            );
            if(this.ShopControl71!=null)
            {
                this.ShopControl71.a(StringTable.GetString334());
                this.ShopControl71.B(1f,1f,1f,0.7f);
                this.ShopControl71.b(0.8f,0.8f);
                this.ShopControl71.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl72 at 435,265 pairs with ShopControl71.
            this.ShopTextControl72=panel.Bm().A(
                StringTable.bHe(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,265f,
                45f,25f
            );
            if(this.ShopTextControl72!=null)
            {
                this.ShopTextControl72.a(StringTable.GetString334());
                this.ShopTextControl72.B(1f,1f,1f,0.7f);
                this.ShopTextControl72.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl72).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl73 at 400,295 passes bHf fourth.
            this.ShopControl73=panel.Bm().A(
                StringTable.bHF(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHf(),
                400f,295f,
                35f,25f
            );
            if(this.ShopControl73!=null)
            {
                this.ShopControl73.a(StringTable.GetString334());
                this.ShopControl73.B(1f,1f,1f,0.7f);
                this.ShopControl73.b(0.8f,0.8f);
                this.ShopControl73.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl74 at 435,295 ends at 320, inside 330.
            this.ShopTextControl74=panel.Bm().A(
                StringTable.bHG(),
                StringTable.Lv(),
                StringTable.GetString17(),
                435f,295f,
                45f,25f
            );
            if(this.ShopTextControl74!=null)
            {
                this.ShopTextControl74.a(StringTable.GetString334());
                this.ShopTextControl74.B(1f,1f,1f,0.7f);
                this.ShopTextControl74.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl74).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl75 gets 515,5 and 120,130, covering 515..635 and 5..135. 635 is the
            // largest first-plus-third sum in the layout.
            this.ShopShapeControl75=panel.Bm().C(
                StringTable.bHg(),
                StringTable.Lv(),
                StringTable.bHg(),
                515f,5f,
                120f,130f
            );
            if(this.ShopShapeControl75!=null)
            {
                this.ShopShapeControl75.a(StringTable.GetString334());
                this.ShopShapeControl75.B(1f,1f,1f,0.7f);
                this.ShopShapeControl75.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl75).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl76 at 520,40 uses 45,25 and wd().
            this.ShopControl76=panel.Bm().A(
                StringTable.bHH(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.wd(),
                520f,40f,
                45f,25f
            );
            if(this.ShopControl76!=null)
            {
                this.ShopControl76.a(StringTable.GetString334());
                this.ShopControl76.B(1f,1f,1f,0.7f);
                this.ShopControl76.b(0.8f,0.8f);
                this.ShopControl76.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl77 is Slot9 at 565,40 with 65,25, ending at 630.
            this.ShopControl77=panel.Bm().A(
                StringTable.bHh(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                565f,40f,
                65f,25f
            );
            if(this.ShopControl77!=null)
            {
                this.ShopControl77.a(StringTable.GetString334());
                this.ShopControl77.B(1f,1f,1f,0.7f);
                this.ShopControl77.b(0.8f,0.8f);
                this.ShopControl77.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl78 at 520,100 is created before ShopControl80 at 520,70, so creation
            // order is not second-number order.
            this.ShopControl78=panel.Bm().A(
                StringTable.bHI(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHA(),
                520f,100f,
                45f,25f
            );
            if(this.ShopControl78!=null)
            {
                this.ShopControl78.a(StringTable.GetString334());
                this.ShopControl78.B(1f,1f,1f,0.7f);
                this.ShopControl78.b(0.8f,0.8f);
                this.ShopControl78.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl79 at 565,100 pairs with ShopControl78.
            this.ShopTextControl79=panel.Bm().A(
                StringTable.bHi(),
                StringTable.Lv(),
                StringTable.GetString17(),
                565f,100f,
                65f,25f
            );
            if(this.ShopTextControl79!=null)
            {
                this.ShopTextControl79.a(StringTable.GetString334());
                this.ShopTextControl79.B(1f,1f,1f,0.7f);
                this.ShopTextControl79.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl79).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl80 passes baP(), as ShopControl67 does.
            this.ShopControl80=panel.Bm().A(
                StringTable.bHJ(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.baP(),
                520f,70f,
                45f,25f
            );
            if(this.ShopControl80!=null)
            {
                this.ShopControl80.a(StringTable.GetString334());
                this.ShopControl80.B(1f,1f,1f,0.7f);
                this.ShopControl80.b(0.8f,0.8f);
                this.ShopControl80.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl81 at 565,70 pairs with ShopControl80.
            this.ShopTextControl81=panel.Bm().A(
                StringTable.bHj(),
                StringTable.Lv(),
                StringTable.GetString17(),
                565f,70f,
                65f,25f
            );
            if(this.ShopTextControl81!=null)
            {
                this.ShopTextControl81.a(StringTable.GetString334());
                this.ShopTextControl81.B(1f,1f,1f,0.7f);
                this.ShopTextControl81.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl81).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl82 gets 510,145 and 120,130, covering 510..630 and 145..275. It is
            // the second shape whose first and third keys differ (bHK and bHk).
            this.ShopShapeControl82=panel.Bm().C(
                StringTable.bHK(),
                StringTable.Lv(),
                StringTable.bHk(),
                510f,145f,
                120f,130f
            );
            if(this.ShopShapeControl82!=null)
            {
                this.ShopShapeControl82.a(StringTable.GetString334());
                this.ShopShapeControl82.B(1f,1f,1f,0.7f);
                this.ShopShapeControl82.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl82).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl83 passes bHl fourth. ShopControl84 passes that same value first.
            this.ShopControl83=panel.Bm().A(
                StringTable.bHL(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHl(),
                515f,180f,
                45f,25f
            );
            if(this.ShopControl83!=null)
            {
                this.ShopControl83.a(StringTable.GetString334());
                this.ShopControl83.B(1f,1f,1f,0.7f);
                this.ShopControl83.b(0.8f,0.8f);
                this.ShopControl83.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl84 is Slot9 at 560,180 and takes its first key from the value
            // ShopControl83 passed fourth.
            this.ShopControl84=panel.Bm().A(
                StringTable.bHl(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                560f,180f,
                65f,25f
            );
            if(this.ShopControl84!=null)
            {
                this.ShopControl84.a(StringTable.GetString334());
                this.ShopControl84.B(1f,1f,1f,0.7f);
                this.ShopControl84.b(0.8f,0.8f);
                this.ShopControl84.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl85 and ShopControl86 repeat the ShopControl83 and ShopControl84 pattern
            // with bHm.
            this.ShopControl85=panel.Bm().A(
                StringTable.bHM(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHm(),
                515f,210f,
                45f,25f
            );
            if(this.ShopControl85!=null)
            {
                this.ShopControl85.a(StringTable.GetString334());
                this.ShopControl85.B(1f,1f,1f,0.7f);
                this.ShopControl85.b(0.8f,0.8f);
                this.ShopControl85.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl86 is Slot9 at 560,210 with 65,25, ending at 625.
            this.ShopControl86=panel.Bm().A(
                StringTable.bHm(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                560f,210f,
                65f,25f
            );
            if(this.ShopControl86!=null)
            {
                this.ShopControl86.a(StringTable.GetString334());
                this.ShopControl86.B(1f,1f,1f,0.7f);
                this.ShopControl86.b(0.8f,0.8f);
                this.ShopControl86.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl87 at 515,240 passes bgo().
            this.ShopControl87=panel.Bm().A(
                StringTable.bHN(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgo(),
                515f,240f,
                45f,25f
            );
            if(this.ShopControl87!=null)
            {
                this.ShopControl87.a(StringTable.GetString334());
                this.ShopControl87.B(1f,1f,1f,0.7f);
                this.ShopControl87.b(0.8f,0.8f);
                this.ShopControl87.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl88 at 560,240 and ShopTextControl89 at 595,240 each get 30,25.
            // 560+30=590 leaves 5 before 595.
            this.ShopTextControl88=panel.Bm().A(
                StringTable.bHn(),
                StringTable.Lv(),
                StringTable.GetString17(),
                560f,240f,
                30f,25f
            );
            if(this.ShopTextControl88!=null)
            {
                this.ShopTextControl88.a(StringTable.GetString334());
                this.ShopTextControl88.B(1f,1f,1f,0.7f);
                this.ShopTextControl88.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl88).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopTextControl89 ends at 625, inside ShopShapeControl82's 630.
            this.ShopTextControl89=panel.Bm().A(
                StringTable.bHO(),
                StringTable.Lv(),
                StringTable.GetString17(),
                595f,240f,
                30f,25f
            );
            if(this.ShopTextControl89!=null)
            {
                this.ShopTextControl89.a(StringTable.GetString334());
                this.ShopTextControl89.B(1f,1f,1f,0.7f);
                this.ShopTextControl89.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl89).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl90 is created after ShopShapeControl82 but gets lower first numbers:
            // 280,210 and 110,165, covering 280..390 and 210..375.
            this.ShopShapeControl90=panel.Bm().C(
                StringTable.bHo(),
                StringTable.Lv(),
                StringTable.bHo(),
                280f,210f,
                110f,165f
            );
            if(this.ShopShapeControl90!=null)
            {
                this.ShopShapeControl90.a(StringTable.GetString334());
                this.ShopShapeControl90.B(1f,1f,1f,0.7f);
                this.ShopShapeControl90.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl90).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl91 at 285,245 passes wd().
            this.ShopControl91=panel.Bm().A(
                StringTable.bHP(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.wd(),
                285f,245f,
                35f,25f
            );
            if(this.ShopControl91!=null)
            {
                this.ShopControl91.a(StringTable.GetString334());
                this.ShopControl91.B(1f,1f,1f,0.7f);
                this.ShopControl91.b(0.8f,0.8f);
                this.ShopControl91.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl92 is one of two Slot9 controls not passing GetString17() fourth. It
            // passes bHo, the key ShopShapeControl90 uses first and third.
            this.ShopControl92=panel.Bm().A(
                StringTable.bHp(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.bHo(),
                320f,245f,
                65f,25f
            );
            if(this.ShopControl92!=null)
            {
                this.ShopControl92.a(StringTable.GetString334());
                this.ShopControl92.B(1f,1f,1f,0.7f);
                this.ShopControl92.b(0.8f,0.8f);
                this.ShopControl92.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl93 at 285,280 passes bgo().
            this.ShopControl93=panel.Bm().A(
                StringTable.bHQ(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgo(),
                285f,280f,
                35f,25f
            );
            if(this.ShopControl93!=null)
            {
                this.ShopControl93.a(StringTable.GetString334());
                this.ShopControl93.B(1f,1f,1f,0.7f);
                this.ShopControl93.b(0.8f,0.8f);
                this.ShopControl93.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopButtonControl94 at 320,280 uses 65,25, the same as ShopControl92 above it.
            this.ShopButtonControl94=panel.Bm().b(
                StringTable.bHq(),
                StringTable.Lv(),
                StringTable.GetString17(),
                320f,280f,
                65f,25f
            );
            if(this.ShopButtonControl94!=null)
            {
                this.ShopButtonControl94.a(StringTable.GetString334());
                this.ShopButtonControl94.B(1f,1f,1f,0.7f);
                this.ShopButtonControl94.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopButtonControl94).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopTextControl95 at 320,310 has no Slot2 control sharing its second number.
            this.ShopTextControl95=panel.Bm().A(
                StringTable.bHR(),
                StringTable.Lv(),
                StringTable.GetString17(),
                320f,310f,
                65f,25f
            );
            if(this.ShopTextControl95!=null)
            {
                this.ShopTextControl95.a(StringTable.GetString334());
                this.ShopTextControl95.B(1f,1f,1f,0.7f);
                this.ShopTextControl95.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl95).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl96 passes baP(), as ShopControl67 and ShopControl80 do.
            this.ShopControl96=panel.Bm().A(
                StringTable.bHr(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.baP(),
                285f,340f,
                35f,25f
            );
            if(this.ShopControl96!=null)
            {
                this.ShopControl96.a(StringTable.GetString334());
                this.ShopControl96.B(1f,1f,1f,0.7f);
                this.ShopControl96.b(0.8f,0.8f);
                this.ShopControl96.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopTextControl97 at 320,340 ends at 365, inside 375.
            this.ShopTextControl97=panel.Bm().A(
                StringTable.bHS(),
                StringTable.Lv(),
                StringTable.GetString17(),
                320f,340f,
                65f,25f
            );
            if(this.ShopTextControl97!=null)
            {
                this.ShopTextControl97.a(StringTable.GetString334());
                this.ShopTextControl97.B(1f,1f,1f,0.7f);
                this.ShopTextControl97.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopTextControl97).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopShapeControl98 gets 310,5 and 80,205, covering 310..390 and 5..210. It ends at
            // 210, where ShopShapeControl90 begins, and shares its first end of 390.
            this.ShopShapeControl98=panel.Bm().C(
                StringTable.ZX(),
                StringTable.Lv(),
                StringTable.ZX(),
                310f,5f,
                80f,205f
            );
            if(this.ShopShapeControl98!=null)
            {
                this.ShopShapeControl98.a(StringTable.GetString334());
                this.ShopShapeControl98.B(1f,1f,1f,0.7f);
                this.ShopShapeControl98.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopShapeControl98).A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl99 at 315,40 with 25,25 passes bHT fourth.
            this.ShopControl99=panel.Bm().A(
                StringTable.bHs(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHT(),
                315f,40f,
                25f,25f
            );
            if(this.ShopControl99!=null)
            {
                this.ShopControl99.a(StringTable.GetString334());
                this.ShopControl99.B(1f,1f,1f,0.7f);
                this.ShopControl99.b(0.8f,0.8f);
                this.ShopControl99.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl100 is Slot9 at 340,40 with 45,25.
            this.ShopControl100=panel.Bm().A(
                StringTable.bHt(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                340f,40f,
                45f,25f
            );
            if(this.ShopControl100!=null)
            {
                this.ShopControl100.a(StringTable.GetString334());
                this.ShopControl100.B(1f,1f,1f,0.7f);
                this.ShopControl100.b(0.8f,0.8f);
                this.ShopControl100.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl101 gets 25,30, one of two Slot2 controls here with 30 in fourth place.
            this.ShopControl101=panel.Bm().A(
                StringTable.bHU(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgo(),
                315f,70f,
                25f,30f
            );
            if(this.ShopControl101!=null)
            {
                this.ShopControl101.a(StringTable.GetString334());
                this.ShopControl101.B(1f,1f,1f,0.7f);
                this.ShopControl101.b(0.8f,0.8f);
                this.ShopControl101.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopButtonControl102 gets 45,45. It and ShopButtonControl106 are the only buttons
            // whose fourth number is not 25.
            this.ShopButtonControl102=panel.Bm().b(
                StringTable.bHu(),
                StringTable.Lv(),
                StringTable.GetString17(),
                340f,70f,
                45f,45f
            );
            if(this.ShopButtonControl102!=null)
            {
                this.ShopButtonControl102.a(StringTable.GetString334());
                this.ShopButtonControl102.B(1f,1f,1f,0.7f);
                this.ShopButtonControl102.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopButtonControl102).A(Font.Palette.ByH);
            }else{ok=false;}

            // ShopControl103 at 315,125 passes bHv fourth.
            this.ShopControl103=panel.Bm().A(
                StringTable.bHV(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bHv(),
                315f,125f,
                25f,25f
            );
            if(this.ShopControl103!=null)
            {
                this.ShopControl103.a(StringTable.GetString334());
                this.ShopControl103.B(1f,1f,1f,0.7f);
                this.ShopControl103.b(0.8f,0.8f);
                this.ShopControl103.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopControl104 is Slot9 at 340,125, taking the same numbers as ShopControl100 except
            // the second.
            this.ShopControl104=panel.Bm().A(
                StringTable.bHW(),
                CardGame.TextBox.Slot.Slot9,
                StringTable.Lv(),
                StringTable.GetString17(),
                340f,125f,
                45f,25f
            );
            if(this.ShopControl104!=null)
            {
                this.ShopControl104.a(StringTable.GetString334());
                this.ShopControl104.B(1f,1f,1f,0.7f);
                this.ShopControl104.b(0.8f,0.8f);
                this.ShopControl104.A(Font.Palette.Byg);
            }else{ok=false;}

            // ShopControl105 repeats ShopControl101's 25,30 and bgo() at 315,155.
            this.ShopControl105=panel.Bm().A(
                StringTable.bHw(),
                CardGame.TextBox.Slot.Slot2,
                StringTable.Mq(),
                StringTable.bgo(),
                315f,155f,
                25f,30f
            );
            if(this.ShopControl105!=null)
            {
                this.ShopControl105.a(StringTable.GetString334());
                this.ShopControl105.B(1f,1f,1f,0.7f);
                this.ShopControl105.b(0.8f,0.8f);
                this.ShopControl105.A(Font.Palette.Byh);
            }else{ok=false;}

            // ShopButtonControl106 is the last creation, at 340,155 with 45,45. It reaches 200,
            // inside ShopShapeControl98's 210.
            this.ShopButtonControl106=panel.Bm().b(
                StringTable.bHX(),
                StringTable.Lv(),
                StringTable.GetString17(),
                340f,155f,
                45f,45f
            );
            if(this.ShopButtonControl106!=null)
            {
                this.ShopButtonControl106.a(StringTable.GetString334());
                this.ShopButtonControl106.B(1f,1f,1f,0.7f);
                this.ShopButtonControl106.b(0.8f,0.8f);
                ((CardGame.TextBox)this.ShopButtonControl106).A(Font.Palette.ByH);
            }else{ok=false;}

            //オブジェクト初期化
            if(!ok){Logger.h(StringTable.BwW());return false;}
            // Reached only when every creation was non-null. A single null means BwW is logged and
            // false is returned, while all the other controls stay created and assigned.
            return true;
        }

        /// <summary>
        /// Both constructors call this before BindSession. It drops the page, panel and control
        /// references but leaves Profile as set.
        /// </summary>
        public override void ClearControls()
        {
            // Unlike the reset in BuildControls, this also clears ActiveView and ActivePanel, so
            // nothing from an earlier build stays reachable through fields.
            this.ActiveView=null;
            this.ActivePanel=null;
            this.ShopControl01=null;
            this.ShopControl02=null;
            this.ShopControl03=null;
            this.ShopControl04=null;
            this.ShopControl05=null;
            this.ShopControl06=null;
            this.ShopControl07=null;
            this.ShopShapeControl08=null;
            this.ShopTextControl09=null;
            this.ShopControl10=null;
            this.ShopTextControl11=null;
            this.ShopControl12=null;
            this.ShopControl13=null;
            this.ShopControl14=null;
            this.ShopTextControl15=null;
            this.ShopControl16=null;
            this.ShopShapeControl17=null;
            this.ShopControl18=null;
            this.ShopButtonControl19=null;
            this.ShopTextControl20=null;
            this.ShopTextControl21=null;
            this.ShopControl22=null;
            this.ShopControl23=null;
            this.ShopTextControl24=null;
            this.ShopControl25=null;
            this.ShopControl26=null;
            this.ShopTextControl27=null;
            this.ShopShapeControl28=null;
            this.ShopControl29=null;
            this.ShopControl30=null;
            this.ShopControl31=null;
            this.ShopControl32=null;
            this.ShopControl33=null;
            this.ShopControl34=null;
            this.ShopControl35=null;
            this.ShopControl36=null;
            this.ShopButtonControl37=null;
            this.ShopControl38=null;
            this.ShopTextControl39=null;
            this.ShopTextControl40=null;
            this.ShopShapeControl41=null;
            this.ShopControl42=null;
            this.ShopControl43=null;
            this.ShopControl44=null;
            this.ShopButtonControl45=null;
            this.ShopControl46=null;
            this.ShopTextControl47=null;
            this.ShopTextControl48=null;
            this.ShopShapeControl49=null;
            this.ShopControl50=null;
            this.ShopControl51=null;
            this.ShopControl52=null;
            this.ShopTextControl53=null;
            this.ShopTextControl54=null;
            this.ShopControl55=null;
            this.ShopTextControl56=null;
            this.ShopShapeControl57=null;
            this.ShopControl58=null;
            this.ShopControl59=null;
            this.ShopControl60=null;
            this.ShopTextControl61=null;
            this.ShopControl62=null;
            this.ShopTextControl63=null;
            this.ShopControl64=null;
            this.ShopTextControl65=null;
            this.ShopShapeControl66=null;
            this.ShopControl67=null;
            this.ShopTextControl68=null;
            this.ShopControl69=null;
            this.ShopTextControl70=null;
            this.ShopControl71=null;
            this.ShopTextControl72=null;
            this.ShopControl73=null;
            this.ShopTextControl74=null;
            this.ShopShapeControl75=null;
            this.ShopControl76=null;
            this.ShopControl77=null;
            this.ShopControl78=null;
            this.ShopTextControl79=null;
            this.ShopControl80=null;
            this.ShopTextControl81=null;
            this.ShopShapeControl82=null;
            this.ShopControl83=null;
            this.ShopControl84=null;
            this.ShopControl85=null;
            this.ShopControl86=null;
            this.ShopControl87=null;
            this.ShopTextControl88=null;
            this.ShopTextControl89=null;
            this.ShopShapeControl90=null;
            this.ShopControl91=null;
            this.ShopControl92=null;
            this.ShopControl93=null;
            this.ShopButtonControl94=null;
            this.ShopTextControl95=null;
            this.ShopControl96=null;
            this.ShopTextControl97=null;
            this.ShopShapeControl98=null;
            this.ShopControl99=null;
            this.ShopControl100=null;
            this.ShopControl101=null;
            this.ShopButtonControl102=null;
            this.ShopControl103=null;
            this.ShopControl104=null;
            this.ShopControl105=null;
            // Last of the control fields, in the same order as their declarations and as the reset
            // in BuildControls.
            this.ShopButtonControl106=null;
        }
    }
}
