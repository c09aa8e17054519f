using App.Display;
using CardGame;
using Engine;
using Layouts;

namespace App.Layouts2
{
	/// <summary>
	/// The animation drawn on the main menu between its buttons (MenuScreen.SetupCanvas): a frame
	/// animation with an optional second one drawn over it, set up once, placed in an area of the
	/// 640 by 480 layout, played while shown and drawn only while its page is the one shown.
	/// </summary>
	public class Canvas
	{
		private readonly Measure animation;

		private readonly Measure overlay;

		private PageBase owner;

		private Dimension area;

		private float offsetX;

		private float offsetY;

		private float rate = 1f;

		private bool setUp;

		private bool shown;

		private bool restart;

		public Canvas(DeviceProfile profile, MainMenuScreen mainMenu)
		{
			animation = new Measure(profile);
			overlay = new Measure(profile);
		}

		/// <summary>Whether the animation has been set up.</summary>
		public bool IsSetUp() => setUp;
		public bool D() => IsSetUp();

		/// <summary>
		/// Reads the animation at path (under folder) and, when given, the one drawn over it; offset
		/// moves both from the area, the alphas are their opacities (null: opaque) and rate their
		/// speed (null: as timed). They are drawn only while owner is the page shown.
		/// </summary>
		public void Setup(string folder, string path, string overlayFolder, string overlayPath, float offsetX, float offsetY, float? alpha, float? overlayAlpha, float? rate, PageBase owner)
		{
			setUp = true;
			this.owner = owner;
			this.offsetX = offsetX;
			this.offsetY = offsetY;
			this.rate = rate ?? 1f;
			animation.Load(folder, path, false, true);
			animation.SetAlpha(alpha);
			overlay.Clear();
			if (overlayPath != null)
			{
				overlay.Load(overlayFolder, overlayPath, false, true);
			}
			overlay.SetAlpha(overlayAlpha);
			PlaceAnimations();
		}
		public void A(string folder, string path, string overlayFolder, string overlayPath, float offsetX, float offsetY, float? alpha, float? overlayAlpha, float? rate, PageBase owner) => Setup(folder, path, overlayFolder, overlayPath, offsetX, offsetY, alpha, overlayAlpha, rate, owner);

		/// <summary>Places the animation (canvas units) and shows or hides it.</summary>
		public void SetArea(float x, float y, float width, float height, bool show)
		{
			area = new Dimension(x, y, width, height);
			shown = show;
			PlaceAnimations();
		}
		public void A(float x, float y, float width, float height, bool show) => SetArea(x, y, width, height, show);

		private void PlaceAnimations()
		{
			Dimension placed = new Dimension(area.X + offsetX, area.Y + offsetY, area.W, area.H);
			animation.SetArea(in placed);
			overlay.SetArea(in placed);
		}

		/// <summary>Plays the animation again from its first frame.</summary>
		public void Restart() => restart = true;
		public void A() => Restart();

		public void Show() => shown = true;
		public void a() => Show();

		public void Hide() => shown = false;
		public void d() => Hide();

		/// <summary>Loads the frames' images (with the menu's content).</summary>
		public void LoadContent()
		{
			animation.LoadImages(-1);
			overlay.LoadImages(-1);
		}
		public void B() => LoadContent();

		/// <summary>Releases the frames' images (with the menu's content).</summary>
		public void UnloadContent()
		{
			animation.ReleaseImages();
			overlay.ReleaseImages();
		}
		public void C() => UnloadContent();

		/// <summary>Moves the animation on by one frame of the game.</summary>
		public void Update()
		{
			if (!shown)
			{
				return;
			}
			animation.Advance(rate, restart);
			overlay.Advance(rate, restart);
			restart = false;
		}
		public void c() => Update();

		/// <summary>Draws layer 0 (the animation) or 1 (the one over it) while shown on its page.</summary>
		public void Draw(sbyte layer)
		{
			if (!shown || (owner != null && owner.aJr?.CurrentPage != owner))
			{
				return;
			}
			(layer == 0 ? animation : overlay).Draw();
		}
		public void A(sbyte layer) => Draw(layer);
	}
}
