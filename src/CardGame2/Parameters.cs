/*
 * Migrates a settings file from the older edition into the current program. ImportSettings first
 * checks the source and destination paths, then compares the file's byte length with the marshaled
 * size of RulesBlock plus 16. It passes that struct by ref to reader.A and validates the version,
 * sequence number, camera index and build text. It creates and stores a SaveSlot through the
 * UserFileManager, and only after that converts the nested SettingsBlock into a RoundContext.did
 * object and writes it next to the slot. The nested structs use sequential layout with Pack = 1,
 * so their field order, sizes and blank fields together define the expected file layout.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace CardGame2
{
    public static class SettingsImporter
    {
        /// <summary>
        /// Passed with the file's Version to FloatUtil.A; the range test further down also bounds
        /// Version to [2, 3).
        /// </summary>
        const float SupportedVersion = 2f;

        /// <summary>
        /// Returns false from every early check that fails. Once the SaveSlot has been stored it
        /// returns true, even if the settings conversion afterwards throws. The device and menu are
        /// used only as arguments to the SaveSlot constructor.
        /// </summary>
        public static bool ImportSettings(Layouts.DeviceProfile device, App.Display.MainMenuScreen menu, App.Chat.UserFileManager userFiles, App.Packing.ViewHandle reader, string path, string existingPath)
        {
            // The source must pass ResourceBinder.h with true, and existingPath must not pass it
            // with false; otherwise nothing is read or written.
            if (!App.Packing.ResourceBinder.h(path, true))
                return false;
            if (App.Packing.ResourceBinder.h(existingPath, false))
            {
                App.Packing.Logger.h(StringResources.StringTable.BfT() + existingPath);
                return false;
            }

            // A default struct still has a marshaled size, so the expected length can be computed
            // before anything is read; the same value is later passed by ref to reader.A.
            RulesBlock file = default(RulesBlock);
            long size = App.Packing.CoreHelpers.SizeOf(file);
            // A null length aborts with a message rather than being compared against the expected
            // size.
            long? length = App.Packing.ResourceBinder.f(path, true);
            if (!length.HasValue)
            {
                App.Packing.Logger.h(StringResources.StringTable.Bft());
                return false;
            }

            // The file must be exactly the marshaled RulesBlock plus 16 extra bytes, so any change
            // to the structs below shifts this size. On a mismatch the size of each block is
            // logged, followed by the gap: for example, size 9000 and length 9010 log 9000 + 16 −
            // 9010 = −10.
            if (length.Value != size + 16L)
            {
                App.Packing.Logger.b(StringResources.StringTable.BfU() + App.Packing.CoreHelpers.SizeOf(file).ToString());
                App.Packing.Logger.b(StringResources.StringTable.Bfu() + App.Packing.CoreHelpers.SizeOf(default(SettingsBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BfV() + App.Packing.CoreHelpers.SizeOf(default(FileHeader)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.Bfv() + App.Packing.CoreHelpers.SizeOf(default(NetworkBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BfW() + App.Packing.CoreHelpers.SizeOf(default(PlayerSetupBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.Bfw() + App.Packing.CoreHelpers.SizeOf(default(CameraSetupBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BfX() + App.Packing.CoreHelpers.SizeOf(default(TableOptionsBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.Bfx() + App.Packing.CoreHelpers.SizeOf(default(CameraBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BfY() + App.Packing.CoreHelpers.SizeOf(default(LightingBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.Bfy() + App.Packing.CoreHelpers.SizeOf(default(CardBackBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BfZ() + App.Packing.CoreHelpers.SizeOf(default(GameOptionsBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.Bfz() + App.Packing.CoreHelpers.SizeOf(default(DesktopSetsBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BGA() + App.Packing.CoreHelpers.SizeOf(default(PreferenceBlock)).ToString());
                App.Packing.Logger.b(StringResources.StringTable.BfX() + App.Packing.CoreHelpers.SizeOf(default(NameTableBlock)).ToString());
                App.Packing.Logger.h(string.Format(StringResources.StringTable.BGa(), length, size, 16, size + 16L - length));
                return false;
            }

            // The reader is checked only after the length test, so a bad length is reported even
            // when no reader is given.
            if (reader == null)
            {
                App.Packing.Logger.h(StringResources.StringTable.GetString27());
                return false;
            }
            if (!reader.A<RulesBlock>(path, ref file))
                return false;

            // A false result from FloatUtil.A stops the import and puts the stored version in the
            // message.
            if (!App.Packing.FloatUtil.A(file.Version, SupportedVersion))
            {
                App.Packing.Logger.h(StringResources.StringTable.BGB() + file.Version.ToString() + StringResources.StringTable.GetString39());
                return false;
            }
            // Seq must be positive, and the camera index must lie in 0..12 so that the later cast
            // to short keeps it unchanged.
            if (file.Seq <= 0u || file.Version < 2d || file.Version >= 3d || file.OldSettings.Camera.Current < 0 || file.OldSettings.Camera.Current > 12)
            {
                App.Packing.Logger.h(StringResources.StringTable.BGb());
                return false;
            }

            // Time holds the build number as a C string; if CardUtil.A returns true for the text,
            // the import stops without a message.
            string buildText = App.Packing.CoreHelpers.ReadCString(file.Time);
            if (App.Packing.CardUtil.A(buildText))
                return false;
            int build;
            if (!int.TryParse(buildText, NumberStyles.Integer, CultureInfo.InvariantCulture, out build))
            {
                App.Packing.Logger.h(StringResources.StringTable.BGC() + buildText);
                return false;
            }
            // Accepts builds 2000 through 2999, so the gameVersion derived below lies in [2.0,
            // 3.0).
            if (build < 2000 || build >= 3000)
            {
                App.Packing.Logger.h(StringResources.StringTable.BGc() + build.ToString());
                return false;
            }

            // Password and Day are read as C strings and pass the same CardUtil.A test; a failure
            // returns false with no message.
            string password = App.Packing.CoreHelpers.ReadCString(file.Password);
            if (App.Packing.CardUtil.A(password))
                return false;
            string day = App.Packing.CoreHelpers.ReadCString(file.Day);
            if (App.Packing.CardUtil.A(day))
                return false;

            uint feedback = file.Feedback;
            RoundContext.UserExtraData extraData = new RoundContext.UserExtraData();
            App.Chat.SaveSlot slot = new App.Chat.SaveSlot(device, menu, null, password, null, day, feedback, extraData);
            slot.fileVersion = file.Version;
            // For example, build 2200 gives gameVersion 2.2.
            slot.gameVersion = build / 1000f;
            // If the raw sequence number is refused, it is folded into 1..29999 and tried once
            // more: Seq 70000 gives 70000 % 29999 = 10002, plus 1 = 10003. A second refusal aborts
            // before any file is written.
            if (!slot.TrySetLargeUserId(file.Seq))
            {
                App.Packing.Logger.g(StringResources.StringTable.BGD());
                if (!slot.TrySetLargeUserId(file.Seq % 29999u + 1u))
                    return false;
            }
            // Storing the slot is the commit point: once this succeeds, the method returns true
            // whatever happens in the conversion below.
            if (!userFiles.SaveSlot(slot, false, true))
                return false;

            // The settings file is placed in the folder derived from the source path, which is
            // passed to GetFilePath at the end of the block.
            string folder = App.Packing.PathHelper.c(path);
            // Any exception during conversion or writing is logged and swallowed, and the slot
            // stored above stays in place.
            try
            {
                SettingsBlock old = file.OldSettings;

                RoundContext.did settings = new RoundContext.did();
                // Same value as GameConstants.DefaultScale and GameConstants.SettingsVersion.
                settings.btT = 2.84f;
                settings.btt = file.Reply2;
                settings.btU = old.OptionsForCSettingUp;
                // The buffer comes from ToSettingsHeader rather than from a field-by-field copy of
                // Setup.
                settings.btu = FileHeader.ToSettingsHeader(in old.Setup);
                // The sub-screen is fixed here rather than read from the file.
                settings.btV = new App.Display.MainMenuScreen.Options { OptionsSubScreenId = Layouts.ActionArgs.adH };
                // Current was checked to be 0..12 above, so narrowing it to short keeps the value.
                settings.btv = new App.Display.OverlayController.CameraOptions { Current = (short)old.Camera.Current };
                // A System value of 1 maps to Point lighting and every other value maps to
                // Directional. ColourSet is cast straight to the enum, and MainColour's X, Y and Z
                // become the red, green and blue components. AmbientLevel is not carried over.
                settings.btW = new App.Display.SceneLighting.Options
                {
                    ColourSet = (App.Display.SceneLighting.ColourSet)old.Lighting.ColourSet,
                    MainColour = new Engine.ColourRGB(old.Lighting.MainColour.X, old.Lighting.MainColour.Y, old.Lighting.MainColour.Z),
                    System = old.Lighting.System == 1 ? App.Display.SceneLighting.System.Point : App.Display.SceneLighting.System.Directional,
                    DirectionalAmbientLevel = old.Lighting.DirectionalAmbientLevel
                };
                // Setup is forced to true. The desktop, phone and tablet selections take
                // CardBackBlock fields in the pairing written here, and the custom-photo flag is
                // true when the preference block's ColorsNamePrimarily is positive.
                settings.btw = new App.Chat.ZoomController.SetsOptions
                {
                    Setup = true,
                    CurSetDesktop = old.CardDecks.LastSentY,
                    WhichDesktop = old.CardDecks.CompOrDL,
                    WhichMobile = old.CardDecks.SelectedDifGeneral,
                    CurSetPhone = old.CardDecks.BackSelected,
                    CurSetTablet = old.CardDecks.DeckSelected,
                    UsingCustomPhoto = old.Setup4.ColorsNamePrimarily > 0
                };

                // Built with no card set; from the file it gets only the lock flag, the desktop
                // back names, the desktop back, the publish name and the print options.
                App.Display.CardPresenter.DecksOptions decks = new App.Display.CardPresenter.DecksOptions((CardsCore.Cards)null, false);
                decks.LockFourCols = old.ServerEtc.LockFourCols > 0;
                // Only the ten desktop back names are read, each from a 512-byte C-string field;
                // the six mobile back names are left in the file.
                decks.UserCardBacksDesktop = new string[]
                {
                    old.ServerEtc.UserBack1.ReadText(),
                    old.ServerEtc.UserBack2.ReadText(),
                    old.ServerEtc.UserBack3.ReadText(),
                    old.ServerEtc.UserBack4.ReadText(),
                    old.ServerEtc.UserBack5.ReadText(),
                    old.ServerEtc.UserBack6.ReadText(),
                    old.ServerEtc.UserBack7.ReadText(),
                    old.ServerEtc.UserBack8.ReadText(),
                    old.ServerEtc.UserBack9.ReadText(),
                    old.ServerEtc.UserBack10.ReadText()
                };
                // The current deck name comes from the string table, not from the file.
                decks.CurDeckNameDesktop = StringResources.StringTable.aLS();
                decks.CurBackDesktop = old.ServerEtc.BackDesktop;
                // The publish name is read from the 66-byte MyReply2 field of the name table.
                decks.PublishName = App.Packing.CoreHelpers.ReadCString(old.Sent.MyReply2);
                decks.PrintCardsBlurCards = old.AdvancedSetup.PrintBlurCards > 0;
                decks.PrintCardsCardsShape = old.AdvancedSetup.PrintCardsShape;
                decks.PrintCardsImagesSize = old.AdvancedSetup.PrintImagesSize;
                settings.btX = decks;

                // Sbyte flags become true when positive. RoundCorners stays an sbyte but is
                // normalised to 1 or 0, so 5 becomes 1 and −1 becomes 0. TextSize is wrapped in an
                // IntHolder, and the remaining numbers and flags are copied as stored.
                settings.btx = new RoundContext.dia
                {
                    bTH = old.Graphics.Points,
                    bTh = old.Graphics.PointsEnabled > 0,
                    bTI = old.Graphics.FlagHoverEffect,
                    bTi = old.Graphics.DesignDiamondsGo > 0,
                    bTJ = old.Graphics.PointsHoverEffect,
                    bTj = old.Graphics.CardBrightnessDif,
                    bTK = old.Graphics.FlagTransitionsPerSecond,
                    bTk = old.Graphics.PointsTransitionsPerSecond,
                    bTL = old.Graphics.UseCardColors > 0,
                    bTl = old.Graphics.UseCardBorders > 0,
                    bTM = old.Graphics.RoundCorners > 0 ? (sbyte)1 : (sbyte)0,
                    bTm = old.Graphics.HighlightPlayable > 0,
                    bTn = old.Graphics.CardTransitionsPerSecond,
                    bTO = old.Graphics.HideCards,
                    bTo = old.Graphics.WindowedOnStart,
                    bTP = old.Graphics.ScaleAndBorderlessFullscreen_NK,
                    bTp = old.Graphics.SmoothUpscalingsOff,
                    bTQ = old.Graphics.AllowOverlays > 0,
                    bTq = old.Graphics.CardMagLevel,
                    bTr = new Engine.IntHolder(old.Graphics.TextSize),
                    bTS = old.Graphics.AlwaysGoPlay,
                    bTs = old.Graphics.DoInterpolation > 0,
                    bTT = old.Graphics.DoNotPlaySounds
                };
                // Preset data: the back-card colour, the setup-photo text and the default-colours
                // flag, which is true when positive.
                settings.btY = new RoundContext.PresetData
                {
                    bTy = old.Setup4.ColoursBackCard,
                    btc = old.Setup4.SComponentsInSetupPhoto.ReadText(),
                    btD = old.Setup4.ColoursDefault > 0
                };
                // The server address starts as an empty holder, and both sound volumes are fixed
                // at 1 instead of being read. The port and the list text size and alpha are
                // copied, and positive sbyte flags become true. The online name and email fields
                // are not read.
                settings.bty = new App.Chat.IdleTracker.Options
                {
                    ServerIPHolder = new Engine.StringHolder(),
                    PortNum = old.Chat.Port,
                    ShowComingOnline = old.Chat.ShowComingOnline > 0,
                    ShowGoingOffline = old.Chat.ShowGoingOffline > 0,
                    ShowNumberOnline = old.Chat.ShowNumberOnline > 0,
                    ConnSounds = old.Chat.ConnSounds,
                    ConnSoundsVolume = 1f,
                    AutoLogin = old.Chat.AutoLogin > 0,
                    ChatSoundsOn = old.Chat.ChatSoundsOn > 0,
                    ChatSoundsVolume = 1f,
                    ClosePortsOnExit = old.Chat.ClosePortsOnExit > 0,
                    ListsChatTextsSize_100 = old.Chat.ListsChatTextsSize,
                    ListsChatTextsAlpha_100 = old.Chat.ListsChatTextsAlpha,
                    PlayerQuittingGameData = new App.Chat.IdleTracker.PlayerQuittingGameData()
                };
                // The frame header is the PrintCards block of the player-setup section, and the
                // buffer comes from ToSettingsHeader applied to the Blacklisted header.
                settings.btZ = new RecordSet.State2
                {
                    Frame = new RecordSet.Frame { Header = old.Chat.OptionsForUPnP.PrintCards },
                    Buffer = FileHeader.ToSettingsHeader(in old.Chat.Blacklisted)
                };
                // Copies exactly five option values, matching the SizeConst of 5 on
                // PrintCardsOptions; an array shorter than five would throw and be caught below.
                if (old.Chat.OptionsForUPnP.PrintCardsOptions != null)
                {
                    settings.btZ.Frame.Samples = new sbyte[5];
                    for (int i = 0; i < 5; i++)
                        settings.btZ.Frame.Samples[i] = old.Chat.OptionsForUPnP.PrintCardsOptions[i];
                }

                // Writes the assembled settings to the path that GetFilePath builds from the
                // folder and the name RoundContext.A returns for RoundContext.D.btz.
                RoundContext.A(userFiles.GetFilePath(folder, RoundContext.A(RoundContext.D.btz), false, false), settings);
            }
            catch (Exception ex)
            {
                App.Packing.Logger.g(StringResources.StringTable.BGd());
                App.Packing.Logger.A(ex, (string)null);
            }

            return true;
        }

        /// <summary>
        /// Pack = 1 with sequential layout places each field directly after the previous one, so
        /// the marshaled size is the plain sum: 1 + 5 + 32 = 38 bytes for this header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FileHeader
        {
            public sbyte Count;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public sbyte[] Slots;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Data;

            /// <summary>
            /// Builds a new SampleBuffer, passes it by reference to ProfileManager.RandomizeSlots,
            /// and returns it.
            /// </summary>
            public static RecordSet.SampleBuffer ToSettingsHeader(in FileHeader header)
            {
                RecordSet.SampleBuffer buffer = new RecordSet.SampleBuffer();
                ProfileManager.RandomizeSlots(ref buffer);
                return buffer;
            }
        }

        /// <summary>
        /// A 512-byte text field; ReadText turns its bytes into a string through
        /// CoreHelpers.ReadCString.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FixedText
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] bytes;

            public string ReadText() => App.Packing.CoreHelpers.ReadCString(bytes);
        }

        /// <summary>
        /// 565 bytes: nine sbytes, 12 blank bytes, one 512-byte FixedText, one sbyte and 31 blank
        /// bytes. The importer reads ColoursBackCard, ColorsNamePrimarily, SComponentsInSetupPhoto
        /// and ColoursDefault.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PreferenceBlock
        {
            #region Colours

            public sbyte ColoursBackType;
            public sbyte ColorsBackPrimarily;
            public sbyte ColoursName;
            public sbyte ColorsNamePrimarily;
            public sbyte ColoursBackCard;
            public sbyte ColorsBackCardPrimarily;
            public sbyte ColoursMainImage;
            public sbyte ColorsMainImagePrimarily;
            public sbyte ColoursStartImage;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Blank;
            public FixedText SComponentsInSetupPhoto;
            public sbyte ColoursDefault;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
            public byte[] Blank2;

            #endregion
        }

        /// <summary>
        /// 8234 bytes: four shorts (8), the lock flag (1), sixteen FixedText fields (8192), Spare
        /// (1), 31 blank bytes and one padding byte. UserBack1 to UserBack10 are the names the
        /// importer reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TableOptionsBlock
        {
            public short DeckDesktop;
            public short BackDesktop;
            public short DeckMobile;
            public short BackMobile;
            public sbyte LockFourCols;
            public FixedText UserBack1;
            public FixedText UserBack2;
            public FixedText UserBack3;
            public FixedText UserBack4;
            public FixedText UserBack5;
            public FixedText UserBack6;
            public FixedText UserBack7;
            public FixedText UserBack8;
            public FixedText UserBack9;
            public FixedText UserBack10;
            public FixedText UserBackMobile1;
            public FixedText UserBackMobile2;
            public FixedText UserBackMobile3;
            public FixedText UserBackMobile4;
            public FixedText UserBackMobile5;
            public FixedText UserBackMobile6;
            public sbyte Spare;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
            public byte[] Blank;
            private byte Padding;
        }

        /// <summary>
        /// 452 bytes: twelve 32-byte ColourSetBlock records (384), the int Current (4) and 64 blank
        /// bytes. Current is the index the importer requires to be 0..12.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CameraBlock
        {
            #region Camera

            public ColourSetBlock CameraDesktopSettings;
            public ColourSetBlock CameraDesktopSettings2;
            public ColourSetBlock CameraDesktopSettings3;
            public ColourSetBlock CameraDesktopSettings4;
            public ColourSetBlock CameraTabletSettings;
            public ColourSetBlock CameraTabletSettings2;
            public ColourSetBlock CameraTabletSettings3;
            public ColourSetBlock CameraTabletSettings4;
            public ColourSetBlock CameraPhoneSettings;
            public ColourSetBlock CameraPhoneSettings2;
            public ColourSetBlock CameraPhoneSettings3;
            public ColourSetBlock CameraPhoneSettings4;
            public int Current;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] Blank2;

            #endregion
        }

        /// <summary>
        /// 28 bytes; the blank sbytes put MainColour at offset 8 and AmbientLevel at offset 24.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct LightingBlock
        {
            #region Lighting

            public float DirectionalAmbientLevel;
            public sbyte System;
            public sbyte ColourSet;
            sbyte Blank5;
            sbyte Blank6;
            public ColourRgb MainColour;
            sbyte Blank7;
            sbyte Blank8;
            sbyte Blank9;
            sbyte Blank10;
            public float AmbientLevel;

            #endregion
        }

        /// <summary>
        /// Three bytes, copied into the deck print options, with PrintBlurCards treated as true
        /// when positive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DesktopSetsBlock
        {
            public sbyte PrintImagesSize;
            public sbyte PrintCardsShape;
            public sbyte PrintBlurCards;
        }

        /// <summary>
        /// Its size is that of RecordSet.ByteBlock followed by 5 option bytes and 128 blank bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PlayerSetupBlock
        {
            public RecordSet.ByteBlock PrintCards;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public sbyte[] PrintCardsOptions;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] Blank;
        }

        /// <summary>
        /// Its size is the sum of its fields, including the nested PlayerSetupBlock, the 38-byte
        /// Blacklisted header and the 22-byte CameraSetupBlock.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct NetworkBlock
        {
            #region Chat

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] OnlineName;
            public ushort Port;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 227)]
            public byte[] EmailAndPassword;
            public PlayerSetupBlock OptionsForUPnP;
            public FileHeader Blacklisted;
            public sbyte OnlineStateWindowsXP;
            public sbyte ShowComingOnline;
            public sbyte ShowGoingOffline;
            public sbyte ShowNumberOnline;
            public sbyte ConnSounds;
            public sbyte AutoLogin;
            public sbyte ChatSoundsOn;
            public sbyte ClosePortsOnExit;
            public sbyte ListsChatTextsSize;
            public sbyte ListsChatTextsAlpha;
            public CameraSetupBlock IntroducedPeoples;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public byte[] Empty3;
            private byte Blank13;

            #endregion
        }

        /// <summary>
        /// The top-level record matched against the whole file. Version and Seq are checked first,
        /// and Day, Password and Time are fixed byte arrays read as C strings. UserName, GameCode
        /// and Email are not read by the importer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct RulesBlock
        {
            public float Version;
            public uint Seq;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] UserName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 66)]
            public byte[] GameCode;
            public SettingsBlock OldSettings;
            public uint Reply2;
            public uint Feedback;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Day;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
            public byte[] Password;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] Time;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 93)]
            public byte[] Email;
        }

        /// <summary>
        /// 600 bytes. The blank sbytes place every float at an offset that is a multiple of 4, for
        /// example FlagHoverEffect at 4 and CardMagLevel at 48. The importer treats its sbyte flags
        /// as true when positive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct GameOptionsBlock
        {
            public sbyte Points;
            public sbyte PointsEnabled;
            sbyte PointsBlank3;
            sbyte PointsBlank4;
            public float FlagHoverEffect;
            public sbyte DesignDiamondsGo;
            sbyte TitleBlank2;
            sbyte TitleBlank3;
            sbyte TitleBlank4;
            public float PointsHoverEffect;
            public short CardBrightnessDif;
            sbyte TitleBlank8;
            sbyte TitleBlank9;
            public float FlagTransitionsPerSecond;
            public float PointsTransitionsPerSecond;
            public sbyte UseCardColors;
            public sbyte UseCardBorders;
            public sbyte RoundCorners;
            public sbyte HighlightPlayable;
            public sbyte ShowTimePerTrick;
            sbyte TimePerHandBlank2;
            sbyte TimePerHandBlank3;
            sbyte TimePerHandBlank4;
            public float CardTransitionsPerSecond;
            public sbyte HideCards;
            public sbyte WindowedOnStart;
            public sbyte ScaleAndBorderlessFullscreen_NK;
            public sbyte SmoothUpscalingsOff;
            public sbyte HideTableMessagesSmaller;
            public sbyte AllowOverlays;
            sbyte BlankA;
            sbyte BlankB;
            public float CardMagLevel;
            public FixedText _2SizeSetting;
            public short TextSize;
            public sbyte AlwaysGoPlay;
            public sbyte DoInterpolation;
            public sbyte BackupToGamesHistory;
            public sbyte DoNotPlaySounds;
            public sbyte GamesHistoryFolderExists_NK;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
            public byte[] Blank5;
        }

        /// <summary>
        /// 32 bytes: eight floats in the stored order, with look-at and position values interleaved
        /// per axis.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ColourSetBlock
        {
            public float LookAtX;
            public float PositionX;
            public float LookAtY;
            public float PositionY;
            public float LookAtZ;
            public float PositionZ;
            public float UpX;
            public float UpY;
        }

        /// <summary>
        /// 12 bytes; the importer reads X, Y and Z as red, green and blue.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ColourRgb
        {
            public float X;
            public float Y;
            public float Z;
        }

        /// <summary>
        /// 36 bytes: 10 bytes of selections, 25 setup bytes and one padding byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CardBackBlock
        {
            public short LastSentY;
            public sbyte CompOrDL;
            public sbyte SelectedBackGeneral;
            public sbyte SelectedDeckGeneral;
            public sbyte SelectedDifGeneral;
            public short BackSelected;
            public short DeckSelected;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
            public byte[] Setup;
            private byte PaddingSet;
        }

        /// <summary>
        /// 1302 bytes of fixed text buffers: 512 + 512 + 66 + 82 + 130.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct NameTableBlock
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] aLastSent;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] bLastSent;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 66)]
            public byte[] MyReply2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 82)]
            public byte[] MyReply;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 130)]
            public byte[] OtherReply;
        }

        /// <summary>
        /// 22 bytes: two sbytes, 16 blank bytes and four more sbytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CameraSetupBlock
        {
            public sbyte DeckPoints;
            public sbyte HawthornSelected;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Blank5;
            public sbyte BackSelectedPoints;
            public sbyte CutTheDecks;
            sbyte Blank8;
            sbyte Blank9;
        }

        /// <summary>
        /// The settings section nested inside RulesBlock. The private single-byte fields and Blank
        /// arrays carry no data the importer uses, but they keep every later section at its file
        /// offset. Removing one changes SizeOf(RulesBlock) and makes the length check in
        /// ImportSettings fail.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct SettingsBlock
        {
            public RecordSet.ByteBlock OptionsForCSettingUp;
            public FileHeader Setup;
            private byte Setup2;
            public TableOptionsBlock ServerEtc;
            private byte Setup3;
            private byte Blank6;
            public CameraBlock Camera;
            public LightingBlock Lighting;
            public CardBackBlock CardDecks;
            public GameOptionsBlock Graphics;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 517)]
            public byte[] Blank10;
            public PreferenceBlock Setup4;
            public NetworkBlock Chat;
            public DesktopSetsBlock AdvancedSetup;
            public NameTableBlock Sent;
            private byte Blank11;
            private byte Blank12;
            private byte Blank13;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 168)]
            public byte[] Blank14;
            public sbyte MusicVol;
            public sbyte SoundEffectVol;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 126)]
            public byte[] Blank15;
        }
    }
    /// <summary>
    /// Version and naming constants for the current edition. SettingsVersion equals DefaultScale
    /// (2.84), the value the importer writes into migrated settings, and SaveVersion equals
    /// LatestVersion (3). BuildNumber 3220 relates to ProgramVersion as build / 1000, the same rule
    /// the importer uses for gameVersion.
    /// </summary>
    public class GameConstants
    {
        public const float SteamVersion = 3f;
        /// <summary>
        /// Same value as SaveLoader.RequiredVersion (2.2).
        /// </summary>
        public const float CabinetVersion = 2.2f;
        public const float DefaultScale = 2.84f;
        public const float SettingsVersion = DefaultScale;
        public const float LatestVersion = 3f;
        public const float SaveVersion = LatestVersion;
        public const string EditionName = null;
        public const string ProductName = "Hearts";
        public const string ClassicName = "Hearts";
        public const string ModernName = "HeartsN3";
        public const int BuildNumber = 3220;
        public const string DisplayTitle = "TelriLia' Hearts 3";
        public const string ShortTitle = "TelriLia Hearts";
        public const float ProgramVersion = 3.22f;
        public const float DisplayVersion = 3.22f;
    }
}
