using App.Packing;
using static StringResources.StringTable;

namespace CardGame
{
    /// <summary>
    /// Defines data resources to be loaded from a file and passed to the ResourceManager.
    /// </summary>
    public class AudioAssets
    {
        /// <summary>
        /// A bare file name with no folder, unlike the Content-relative constants below, so the
        /// caller has to supply the location.
        /// </summary>
        public const string ButtonsImage = "Buttons.png";

        /// <summary>
        /// Declared null, so any code that loads or concatenates this constant has to handle the
        /// null itself.
        /// </summary>
        public const string ReservedImagePath = null;

        #region Asset Paths
        /// <summary>
        /// The root folder of the content files.
        /// </summary>
        public static readonly string ContentRootPath = AppEnvironment.ContentRoot;

        /// <summary>
        /// Each resolved path is the content root with a file name appended, built once when the
        /// class is first touched. string.Concat adds no separator, so the root must end with one
        /// or the file name must start with one.
        /// </summary>
        public static readonly string ResolvedAssetPath1 = string.Concat(AppEnvironment.ContentRoot, AssetFileName1());

        public static readonly string ResolvedAssetPath2 = string.Concat(AppEnvironment.ContentRoot, AssetFileName2());

        public static readonly string ResolvedAssetPath3 = string.Concat(AppEnvironment.ContentRoot, AssetFileName3());

        public static readonly string ResolvedAssetPath4 = string.Concat(AppEnvironment.ContentRoot, AssetFileName4());

        public static readonly string ResolvedAssetPath5 = string.Concat(AppEnvironment.ContentRoot, AssetFileName5());

        public static readonly string ResolvedAssetPath6 = string.Concat(AppEnvironment.ContentRoot, AssetFileName6());

        /// <summary>
        /// Holds the same string as ResolvedAssetPath6, not a separate file; changing the sixth
        /// file name changes this alias too.
        /// </summary>
        public static readonly string ResolvedAssetAlias = ResolvedAssetPath6;

        /// <summary>
        /// Always null; callers that use this field must handle a null path.
        /// </summary>
        public static readonly string ReservedResolvedPath = null;

        /// <summary>
        /// Static readonly fields are initialised in textual order, so moving an entry above one it
        /// refers to would make that reference read null.
        /// </summary>
        public static readonly string ResolvedAssetPath7 = string.Concat(AppEnvironment.ContentRoot, AssetFileName7());

        public static readonly string ResolvedAssetPath8 = string.Concat(AppEnvironment.ContentRoot, AssetFileName8());

        public static readonly string ResolvedAssetPath9 = string.Concat(AppEnvironment.ContentRoot, AssetFileName9());

        public static readonly string ResolvedAssetPath10 = string.Concat(AppEnvironment.ContentRoot, AssetFileName10());
        #endregion Asset Paths

        /// <summary>
        /// Defines the name of the miscellaneous image file.
        /// </summary>
        public const string MiscImage = "Content/Common/Misc/ME_Misc.png";

        /// <summary>
        /// This constant and the next two are null, so treating them as paths needs a null check.
        /// </summary>
        public const string ReservedPathTwo = null;

        public const string ReservedPathThree = null;

        public const string ReservedPathFour = null;

        /// <summary>
        /// Defines the name of the music played in the menus.
        /// </summary>
        public const string MenuMusicTrack = "Content/Common/Music/MenuMusic";

        /// <summary>
        /// A double and not an integer, so the fractional part is kept wherever this value is used.
        /// </summary>
        public const double DefaultTimeout = 1374.7;

        #region Sounds
        /// <summary>
        /// Defines the name of the first file with the sounds used for cards that are dealt.
        /// </summary>
        public const string DealSound01 = "Content/Cards/Sounds/Deal01.wav";

        /// <summary>
        /// Defines the name of the second file with the sounds used for cards that are dealt.
        /// </summary>
        public const string DealSound02 = "Content/Cards/Sounds/Deal02.wav";

        /// <summary>
        /// Defines the name of the third file with the sounds used for cards that are dealt.
        /// </summary>
        public const string DealSound03 = "Content/Cards/Sounds/Deal03.wav";

        /// <summary>
        /// Defines the name of the fourth file with the sounds used for cards that are dealt.
        /// </summary>
        public const string DealSound04 = "Content/Cards/Sounds/Deal04.wav";

        /// <summary>
        /// Defines the name of the fifth file with the sounds used for cards that are dealt.
        /// </summary>
        public const string DealSound05 = "Content/Cards/Sounds/Deal05.wav";

        /// <summary>
        /// Defines the name of the first file with the sounds used for cards that are dropped by a player.
        /// </summary>
        public const string CardDropSound1 = "Content/Cards/Sounds/CardDrop1.wav";

        /// <summary>
        /// Defines the name of the second file with the sounds used for cards that are dropped by a player.
        /// </summary>
        public const string CardDropSound2 = "Content/Cards/Sounds/CardDrop2.wav";

        /// <summary>
        /// Defines the name of the third file with the sounds used for cards that are dropped by a player.
        /// </summary>
        public const string CardDropSound3 = "Content/Cards/Sounds/CardDrop3.wav";

        /// <summary>
        /// Defines the name of the fourth file with the sounds used for cards that are dropped by a player.
        /// </summary>
        public const string CardDropSound4 = "Content/Cards/Sounds/CardDrop4.wav";

        /// <summary>
        /// Defines the name of the fifth file with the sounds used for cards that are dropped by a player.
        /// </summary>
        public const string CardDropSound5 = "Content/Cards/Sounds/CardDrop5.wav";

        /// <summary>
        /// Defines the name of the first file with the sounds used for cards that are picked up by a player.
        /// </summary>
        public const string CardPickupSound1 = "Content/Cards/Sounds/CardPickup1.wav";

        /// <summary>
        /// Defines the name of the second file with the sounds used for cards that are picked up by a player.
        /// </summary>
        public const string CardPickupSound2 = "Content/Cards/Sounds/CardPickup2.wav";

        /// <summary>
        /// Defines the name of the third file with the sounds used for cards that are picked up by a player.
        /// </summary>
        public const string CardPickupSound3 = "Content/Cards/Sounds/CardPickup3.wav";

        /// <summary>
        /// Defines the name of the fourth file with the sounds used for cards that are picked up by a player.
        /// </summary>
        public const string CardPickupSound4 = "Content/Cards/Sounds/CardPickup4.wav";

        /// <summary>
        /// Defines the name of the fifth file with the sounds used for cards that are picked up by a player.
        /// </summary>
        public const string CardPickupSound5 = "Content/Cards/Sounds/CardPickup5.wav";

        /// <summary>
        /// Defines the name of the file with the sound played when hearts are broken.
        /// </summary>
        public const string BrokenHeartSound = "Content/Hearts/Sounds/Broken.wav";

        /// <summary>
        /// Defines the name of the file with the sound played for the black lady.
        /// </summary>
        public const string BlackLadySound = "Content/Hearts/Sounds/BlackLady.wav";

        /// <summary>
        /// Defines the name of the file with the bonus sound.
        /// </summary>
        public const string BonusSound = "Content/Hearts/Sounds/Bonus.wav";

        /// <summary>
        /// Defines the name of the first file with the sounds used when a player shoots the moon.
        /// </summary>
        public const string MoonSound1 = "Content/Hearts/Sounds/Moon1.wav";

        /// <summary>
        /// Defines the name of the second file with the sounds used when a player shoots the moon.
        /// </summary>
        public const string MoonSound2 = "Content/Hearts/Sounds/Moon2.wav";

        /// <summary>
        /// Defines the name of the third file with the sounds used when a player shoots the moon.
        /// </summary>
        public const string MoonSound3 = "Content/Hearts/Sounds/Moon3.wav";

        /// <summary>
        /// Defines the name of the file with the sound played when a game is lost.
        /// </summary>
        public const string LoseGameSound = "Content/Hearts/Sounds/LoseGame.wav";

        /// <summary>
        /// Defines the name of the file with the sound played in the middle of a game.
        /// </summary>
        public const string MiddleGameSound = "Content/Hearts/Sounds/MiddleGame.wav";

        /// <summary>
        /// Defines the name of the file with the sound played when a game is won.
        /// </summary>
        public const string WinGameSound = "Content/Hearts/Sounds/WinGame.wav";
        #endregion Sounds
    }
}
