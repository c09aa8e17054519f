/*
 * Sets up skin data on a PageRequest through three static methods that share no state and can be
 * called in any order. LoadSkin builds a source string from its optional arguments and hands it to
 * e.ahI. It then walks a long list of HUD elements, giving each up to four TexCoords regions, a
 * six-number set, a three-number set and sometimes per-state values, all through overloads of
 * e.ahI.A. It keeps going after a failed step and reports overall success at the end. ApplyShadows
 * passes 25 fixed entries to e.ahi, ConfigureParticles writes fixed values into five entries of
 * e.ahF.bMO, and all three return false for a null e.
 */
using CardGame;
using App.Packing;
using StringResources;
using Layouts;
namespace CardGame2 {
	/// <summary>
	/// Holds no state of its own, so each method works only on the PageRequest it is handed, and
	/// repeating a call repeats the same literal arguments and assignments.
	/// </summary>
	public static class SkinBuilder {
		private static class ButtonTextures {
			public const string FileName = "ButtonsBright_HQ.png";
		}
		/// <summary>
		/// Creates appropriate textures for a bright theme
		/// </summary>
		public static bool LoadSkin(PageRequest e, string f = null, string g = null) {
			// A null request goes to Logger.h with StringTable.GetString313() and is rejected
			// before anything else runs; ApplyShadows uses the same string for the same case.
			if (e == null) {
				Logger.h(StringTable.GetString313());
				return false;
			}
			// Every later call goes through e.ahI, so a null here ends the method before any of
			// them run. The other two methods check different members, ahi and ahF, and do not
			// depend on this one.
			if (e.ahI == null) {
				Logger.h(StringTable.BGE());
				return false;
			}
			// Appends StringTable.GetString48() only when f is non-null and ends with neither XT()
			// nor GetString48(). The appended value is itself an accepted ending, so a second pass
			// over the result leaves it unchanged, and an f already ending in XT() is kept as is.
			// String.EndsWith with a string argument compares using the current culture.
			if (f != null && !f.EndsWith(StringTable.XT()) && !f.EndsWith(StringTable.GetString48())) {
				f += StringTable.GetString48();
			}
			// h starts true and is only ever set to false, never back, so a single failed step
			// decides the return value while the remaining steps still run.
			bool h = true;
			// Chooses the second half of the source string: g itself when CardUtil.a(g) is true,
			// otherwise StringTable.BGe().
			string i = CardUtil.a(g) ? g : StringTable.BGe();
			// Passes f joined with the chosen suffix, together with StringTable.GetString335(),
			// true and ActionCooldown.SoundPriority.bCT. A failure is recorded but does not stop
			// the method. GetString335() reappears in every region call below, just before the
			// first TexCoords, so those calls still run even when this one returned false.
			if (!e.ahI.A(StringTable.GetString335(), f + i, true, ActionCooldown.SoundPriority.bCT)) {
				Logger.h(StringTable.BGF());
				h = false;
			}
			// First of the elements set up under a plain StringTable key. The region overload
			// takes the key and then four pairs of a string and a TexCoords, and its result is
			// compared with null rather than used as a bool. Only the first pair carries
			// coordinates here; the other three pair StringTable.GetString17() with all-zero
			// coordinates, the filler used throughout the file.
			if (e.ahI.A(StringTable.BGf(), StringTable.GetString335(), new Engine.TexCoords(0.25f, 0.000f, 0.500f, 0.25f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGG());
				h = false;
			}
			// The six-number overload takes the key, then an int and two floats twice over. The
			// values here, 2, 0.22, 10.9, 2, 0.239, 9.8, recur unchanged for the BGT() and ayW()
			// keys.
			if (!e.ahI.A(StringTable.BGf(), 2, 0.22f, 10.9f, 2, 0.239f, 9.8f)) {
				Logger.h(StringTable.BGg());
				h = false;
			}
			// A first value of 8.4 recurs in the triples of BGh(), ayW(), aZD(), aZF(), aZG(),
			// aZH(), aZI() and aZJ(), so it is shared by most of the wider elements.
			if (!e.ahI.A(StringTable.BGf(), 8.4f, 5.3f, 4.4f)) {
				Logger.h(StringTable.BGH());
				h = false;
			}
			// BGh() keeps BGf()'s first and third values, 0.25 and 0.5, but moves its second value
			// from 0 to 0.0625. Its six-number set differs from BGf()'s only in the fifth value,
			// 0.309 against 0.239.
			if (e.ahI.A(StringTable.BGh(), StringTable.GetString335(), new Engine.TexCoords(0.25f, 0.0625f, 0.500f, 0.25f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGI());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGh(), 2, 0.22f, 10.9f, 2, 0.309f, 9.8f)) {
				Logger.h(StringTable.BGi());
				h = false;
			}
			// Same triple as BGf() except that the middle value is 0 rather than 5.3.
			if (!e.ahI.A(StringTable.BGh(), 8.4f, 0f, 4.4f)) {
				Logger.h(StringTable.BGJ());
				h = false;
			}
			// BGj() sits just inside the 0.25–0.5 block. Its first and third values are 0.256 and
			// 0.495 and its second and fourth 0.0035 and 0.245, each edge pulled in by a few
			// thousandths.
			if (e.ahI.A(StringTable.BGj(), StringTable.GetString335(), new Engine.TexCoords(0.256f, 0.0035f, 0.495f, 0.245f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGK());
				h = false;
			}
			// Both halves of this six-number set are identical (2, 0.18, 12), unlike BGf()'s and
			// BGh()'s, whose halves differ.
			if (!e.ahI.A(StringTable.BGj(), 2, 0.18f, 12f, 2, 0.18f, 12f)) {
				Logger.h(StringTable.BGk());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGj(), 4f, 2f, 2f)) {
				Logger.h(StringTable.BGL());
				h = false;
			}
			// BGl()'s coordinates match those given later for TextureIds.WinBack except in the
			// second value, 0.0552 here against 0.055 there.
			if (e.ahI.A(StringTable.BGl(), StringTable.GetString335(), new Engine.TexCoords(0.500f, 0.0552f, 0.750f, 0.239f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGM());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGl(), 2, 0.125f, 9.8f, 2, 0.122f, 5.5f)) {
				Logger.h(StringTable.BGm());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGl(), 7.2f, 2.5f, 1.1f)) {
				Logger.h(StringTable.BGN());
				h = false;
			}
			// BGn() takes a small region of about 0.108 by 0.1055: 0.617 − 0.509 in the first and
			// third values, and 0.8655 − 0.760 in the second and fourth.
			if (e.ahI.A(StringTable.BGn(), StringTable.GetString335(), new Engine.TexCoords(0.509f, 0.760f, 0.617f, 0.8655f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGO());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGn(), 2, 0.165f, 7.1f, 2, 0.168f, 4f)) {
				Logger.h(StringTable.BGo());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGn(), 2.8f, 1.5f, 1.8f)) {
				Logger.h(StringTable.BGP());
				h = false;
			}
			// These coordinates, 0.649, 0.774, 0.726, 0.8510, are repeated exactly for
			// TextureIds.Black and almost exactly for BGX() (0.650, 0.7747, 0.7248, 0.8501).
			if (e.ahI.A(StringTable.BGp(), StringTable.GetString335(), new Engine.TexCoords(0.649f, 0.774f, 0.726f, 0.8510f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGQ());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGp(), 2, 0.08f, 3f, 2, 0.09f, 3f)) {
				Logger.h(StringTable.BGq());
				h = false;
			}
			// An all-zero triple, the form most of the small elements use from here on, even where
			// the six-number set above it is non-zero.
			if (!e.ahI.A(StringTable.BGp(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BGR());
				h = false;
			}
			// GetString332()'s region lies inside BGp()'s: 0.6615–0.7105 within 0.649–0.726, and
			// 0.7840–0.8410 within 0.774–0.851.
			if (e.ahI.A(StringTable.GetString332(), StringTable.GetString335(), new Engine.TexCoords(0.6615f, 0.7840f, 0.7105f, 0.8410f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGr());
				h = false;
			}
			// Ints of 1 with zero floats in both halves, the same six-number form used later by
			// the Menu, Info and X overlays.
			if (!e.ahI.A(StringTable.GetString332(), 1, 0f, 0f, 1, 0f, 0f)) {
				Logger.h(StringTable.BGS());
				h = false;
			}
			if (!e.ahI.A(StringTable.GetString332(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BGs());
				h = false;
			}
			// BGT() covers the first 0.25 by 0.25 block, 0 to 0.25 in both directions. It reuses
			// BGf()'s six-number set but has its own triple, 4.5, 2.4, 2.5.
			if (e.ahI.A(StringTable.BGT(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.000f, 0.250f, 0.250f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGt());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGT(), 2, 0.22f, 10.9f, 2, 0.239f, 9.8f)) {
				Logger.h(StringTable.BGU());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGT(), 4.5f, 2.4f, 2.5f)) {
				Logger.h(StringTable.BGu());
				h = false;
			}
			if (e.ahI.A(StringTable.BGV(), StringTable.GetString335(), new Engine.TexCoords(0.001f, 0.3145f, 0.249f, 0.369f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGv());
				h = false;
			}
			// The first six-number set whose ints differ, 2 in the first half and 1 in the second.
			// BGV() is also one of the keys passed to e.ahi in ApplyShadows.
			if (!e.ahI.A(StringTable.BGV(), 2, 0.04f, 3f, 1, 0.18f, 3f)) {
				Logger.h(StringTable.BGW());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGV(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BGw());
				h = false;
			}
			// BGX() follows the same key-based steps and then adds a per-state call. Unlike the
			// later state calls, that call takes the StringTable key rather than a TextureIds
			// value.
			if (e.ahI.A(StringTable.BGX(), StringTable.GetString335(), new Engine.TexCoords(0.650f, 0.7747f, 0.7248f, 0.8501f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BGx());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGX(), 2, 0.139f, 7.6f, 1, 0.03f, 1f)) {
				Logger.h(StringTable.BGY());
				h = false;
			}
			if (!e.ahI.A(StringTable.BGX(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BGy());
				h = false;
			}
			// Only HudRenderer.State.Normal is set for BGX(), with 1, 1, 1 and 0.303. States that
			// are not listed get no call here.
			if (!e.ahI.A(StringTable.BGX(), HudRenderer.State.Normal, 1f, 1f, 1f, 0.303f)) {
				Logger.h(StringTable.BGZ());
				h = false;
			}
			// The first element whose four pairs all name GetString335() with real coordinates.
			// The bands share 0.752–0.998 in the first and third values, start at 0.005, 0.0675,
			// 0.13 and 0.1925 in the second (0.0625 apart), and are each about 0.053 deep.
			if (e.ahI.A(StringTable.GetString334(), StringTable.GetString335(), new Engine.TexCoords(0.752f, 0.005f, 0.998f, 0.058f), StringTable.GetString335(),new Engine.TexCoords(0.752f, 0.0675f, 0.998f, 0.1205f), StringTable.GetString335(),new Engine.TexCoords(0.752f, 0.13f, 0.998f, 0.183f), StringTable.GetString335(),new Engine.TexCoords(0.752f, 0.1925f, 0.998f, 0.246f)) == null) {
				Logger.h(StringTable.BGz());
				h = false;
			}
			if (!e.ahI.A(StringTable.GetString334(), 2, 0.11f, 6f, 2, 0.28f, 4f)) {
				Logger.h(StringTable.BgA());
				h = false;
			}
			if (!e.ahI.A(StringTable.GetString334(), 6f, 1.75f, 1.75f)) {
				Logger.h(StringTable.Bga());
				h = false;
			}
			// Two state calls follow: Normal with 0.874 and Pressed with 0.81 in the first three
			// values. Both pass StringTable.BgB() to Logger.h on failure, so that string alone
			// does not show which of the two failed.
			if (!e.ahI.A(StringTable.GetString334(), HudRenderer.State.Normal, 0.874f, 0.874f, 0.874f, 1f)) {
				Logger.h(StringTable.BgB());
				h = false;
			}
			if (!e.ahI.A(StringTable.GetString334(), HudRenderer.State.Pressed, 0.81f, 0.81f, 0.81f, 1f)) {
				Logger.h(StringTable.BgB());
				h = false;
			}
			// Bgb() repeats its first pair as its fourth (0.501, 0.375, 0.749, 0.436). The second
			// and third pairs use bands at 0.313–0.374 and 0.440–0.499.
			if (e.ahI.A(StringTable.Bgb(), StringTable.GetString335(), new Engine.TexCoords(0.501f, 0.375f, 0.749f, 0.436f), StringTable.GetString335(),new Engine.TexCoords(0.502f, 0.313f, 0.749f, 0.374f), StringTable.GetString335(),new Engine.TexCoords(0.501f, 0.440f, 0.749f, 0.499f), StringTable.GetString335(),new Engine.TexCoords(0.501f, 0.375f, 0.749f, 0.436f)) == null) {
				Logger.h(StringTable.BgC());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bgb(), 2, 0.04f, 4f, 2, 0.07f, 2f)) {
				Logger.h(StringTable.Bgc());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bgb(), 2f, 1.8f, 1.8f)) {
				Logger.h(StringTable.BgD());
				h = false;
			}
			// Bgb() gets only a Disabled entry: 0.475 in each of the first three values and 1 in
			// the fourth.
			if (!e.ahI.A(StringTable.Bgb(), HudRenderer.State.Disabled, 0.475f, 0.475f, 0.475f, 1f)) {
				Logger.h(StringTable.Bgd());
				h = false;
			}
			if (e.ahI.A(StringTable.MD(), StringTable.GetString335(), new Engine.TexCoords(0.879f, 0.752f, 0.997f, 0.870f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BgE());
				h = false;
			}
			// The second half of this set is 0 and two zero floats, so only the first half (2,
			// 0.12, 3) is non-zero.
			if (!e.ahI.A(StringTable.MD(), 2, 0.12f, 3f, 0, 0f, 0f)) {
				Logger.h(StringTable.Bge());
				h = false;
			}
			if (!e.ahI.A(StringTable.MD(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BgF());
				h = false;
			}
			// Bgf() is a different key from BGf(). It shares the 0.001–0.249 range in the first
			// and third values with BGV() and sits at 0.254–0.310 in the second and fourth. Bgf()
			// is also passed to e.ahi in ApplyShadows.
			if (e.ahI.A(StringTable.Bgf(), StringTable.GetString335(), new Engine.TexCoords(0.001f, 0.254f, 0.249f, 0.310f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BgG());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bgf(), 2, 0.18f, 12f, 2, 0.25f, 5f)) {
				Logger.h(StringTable.Bgg());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bgf(), 4f, 2f, 2f)) {
				Logger.h(StringTable.BgH());
				h = false;
			}
			if (e.ahI.A(StringTable.Bgh(), StringTable.GetString335(), new Engine.TexCoords(0.020f, 0.311f, 0.230f, 0.251f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f)) == null) {
				Logger.h(StringTable.BgI());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bgh(), 0, 0.04f, 3f, 0, 0f, 0f)) {
				Logger.h(StringTable.Bgi());
				h = false;
			}
			// Bgh() is the only element whose triple pairs a small non-zero first value, 0.001,
			// with zeros after it.
			if (!e.ahI.A(StringTable.Bgh(), 0.001f, 0f, 0f)) {
				Logger.h(StringTable.BgJ());
				h = false;
			}
			// From here on, each element starts by passing a TextureIds or StdOverlay value alone
			// to e.ahI.A and discarding the result. Next comes the region call, which takes that
			// id plus a new StringTable key. The layout calls that follow use the key, while the
			// state calls use the id, so the id and key stay paired in this order for every
			// element.
			e.ahI.A(HudRenderer.TextureIds.WinBack);
			// In this group the region call's result is tested as a bool rather than compared with
			// null. The id comes first, the key second, and GetString335() third.
			if (!e.ahI.A(HudRenderer.TextureIds.WinBack, StringTable.ayT(), StringTable.GetString335(), new Engine.TexCoords(0.500f, 0.055f, 0.750f, 0.239f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bgj());
				h = false;
			}
			// ayT() has the same triple as BGl(), and its six-number set differs from BGl()'s only
			// in the second and third values: 0.142 and 10.4 against 0.125 and 9.8.
			if (!e.ahI.A(StringTable.ayT(), 2, 0.142f, 10.4f, 2, 0.122f, 5.5f)) {
				Logger.h(StringTable.BgK());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayT(), 7.2f, 2.5f, 1.1f)) {
				Logger.h(StringTable.Bgk());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.WinTitle);
			// WinTitle's region lies in the same 0.5–0.75 range as WinBack's. Its second and
			// fourth values are 0.005–0.054, ending 0.001 before WinBack's 0.055–0.239.
			if (!e.ahI.A(HudRenderer.TextureIds.WinTitle, StringTable.ayU(), StringTable.GetString335(), new Engine.TexCoords(0.500f, 0.005f, 0.750f, 0.054f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BgL());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayU(), 2, 0.102f, 8.3f, 2, 0.447f, 6.1f)) {
				Logger.h(StringTable.Bgl());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayU(), 8.1f, 4.3f, 2.2f)) {
				Logger.h(StringTable.BgM());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ButtonHide);
			// ButtonHide repeats one region, 0.001–0.249 by 0.438–0.498, in all four pairs. The
			// only values that vary for this id come from the Normal, Pressed and Disabled calls
			// after the layout calls.
			if (!e.ahI.A(HudRenderer.TextureIds.ButtonHide, StringTable.ayV(), StringTable.GetString335(), new Engine.TexCoords(0.001f, 0.438f, 0.249f,0.498f), StringTable.GetString335(),new Engine.TexCoords(0.001f, 0.438f, 0.249f,0.498f), StringTable.GetString335(),new Engine.TexCoords(0.001f, 0.438f, 0.249f,0.498f), StringTable.GetString335(),new Engine.TexCoords(0.001f, 0.438f, 0.249f,0.498f))) {
				Logger.h(StringTable.Bgm());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayV(), 2, 0.09f, 6f, 0, 0f, 0f)) {
				Logger.h(StringTable.BgN());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayV(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bgn());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.ButtonHide, HudRenderer.State.Normal, 0.865f, 0.865f, 0.865f, 1f)) {
				Logger.h(StringTable.BgO());
				h = false;
			}
			// Pressed uses 0.974, 0.962, 1 in the first three values, the only unequal triple
			// among ButtonHide's state entries. All three state calls report failure with the same
			// StringTable.BgO().
			if (!e.ahI.A(HudRenderer.TextureIds.ButtonHide, HudRenderer.State.Pressed, 0.974f, 0.962f, 1f, 1f)) {
				Logger.h(StringTable.BgO());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.ButtonHide, HudRenderer.State.Disabled, 0.452f, 0.452f, 0.452f, 1f)) {
				Logger.h(StringTable.BgO());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ButtonBack);
			// ButtonBack repeats BGf() exactly, with the same coordinates, six-number set and
			// triple, but under the separate key ayW().
			if (!e.ahI.A(HudRenderer.TextureIds.ButtonBack, StringTable.ayW(), StringTable.GetString335(), new Engine.TexCoords(0.25f, 0.000f, 0.500f, 0.25f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bgo());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayW(), 2, 0.22f, 10.9f, 2, 0.239f, 9.8f)) {
				Logger.h(StringTable.BgP());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayW(), 8.4f, 5.3f, 4.4f)) {
				Logger.h(StringTable.Bgp());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ButtonBack2);
			// ButtonBack2's coordinates differ from WinBack's only by a thousandth in the second
			// and fourth values (0.056 and 0.240 against 0.055 and 0.239).
			if (!e.ahI.A(HudRenderer.TextureIds.ButtonBack2, StringTable.ayX(), StringTable.GetString335(), new Engine.TexCoords(0.500f, 0.056f, 0.750f, 0.240f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BgQ());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayX(), 2, 0.114f, 4.1f, 2, 0.114f, 2.6f)) {
				Logger.h(StringTable.Bgq());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayX(), 6.1f, 2.4f, 1.6f)) {
				Logger.h(StringTable.BgR());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.LeftArrow);
			// LeftArrow repeats one region, 0.502–0.618 by 0.882–0.994, in all four pairs. Its
			// six-number set is 1 and zeros in the first half, then all zeros in the second.
			if (!e.ahI.A(HudRenderer.TextureIds.LeftArrow, StringTable.ayY(), StringTable.GetString335(), new Engine.TexCoords(0.502f, 0.882f, 0.618f,0.994f), StringTable.GetString335(),new Engine.TexCoords(0.502f, 0.882f, 0.618f,0.994f), StringTable.GetString335(),new Engine.TexCoords(0.502f, 0.882f, 0.618f,0.994f), StringTable.GetString335(),new Engine.TexCoords(0.502f, 0.882f, 0.618f,0.994f))) {
				Logger.h(StringTable.Bgr());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayY(), 1, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BgS());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayY(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bgs());
				h = false;
			}
			// LeftArrow and RightArrow are the only ids that set all four states: Normal, High,
			// Pressed and Disabled. Each id's four calls share one failure string, BgT() here.
			if (!e.ahI.A(HudRenderer.TextureIds.LeftArrow, HudRenderer.State.Normal, 0.829f, 0.829f, 0.829f, 1f)) {
				Logger.h(StringTable.BgT());
				h = false;
			}
			// High is given 1 in all four values. Normal, Pressed and Disabled are 0.829, 0.846
			// and 0.558 in the first three.
			if (!e.ahI.A(HudRenderer.TextureIds.LeftArrow, HudRenderer.State.High, 1f, 1f, 1f, 1f)) {
				Logger.h(StringTable.BgT());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.LeftArrow, HudRenderer.State.Pressed, 0.846f, 0.846f, 0.846f, 1f)) {
				Logger.h(StringTable.BgT());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.LeftArrow, HudRenderer.State.Disabled, 0.558f, 0.558f, 0.558f, 1f)) {
				Logger.h(StringTable.BgT());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.RightArrow);
			// RightArrow mirrors LeftArrow with the region moved to 0.631–0.748 in the first and
			// third values. It keeps the 0.882–0.994 band and the same six-number and triple
			// values.
			if (!e.ahI.A(HudRenderer.TextureIds.RightArrow, StringTable.ayZ(), StringTable.GetString335(), new Engine.TexCoords(0.631f, 0.882f, 0.748f,0.994f), StringTable.GetString335(),new Engine.TexCoords(0.631f, 0.882f, 0.748f,0.994f), StringTable.GetString335(),new Engine.TexCoords(0.631f, 0.882f, 0.748f,0.994f), StringTable.GetString335(),new Engine.TexCoords(0.631f, 0.882f, 0.748f,0.994f))) {
				Logger.h(StringTable.Bgt());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayZ(), 1, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BgU());
				h = false;
			}
			if (!e.ahI.A(StringTable.ayZ(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bgu());
				h = false;
			}
			// RightArrow's values are a little higher than LeftArrow's for Normal (0.883 against
			// 0.829) and Pressed (0.892 against 0.846), but lower for Disabled (0.533 against
			// 0.558). Failures share StringTable.BgV().
			if (!e.ahI.A(HudRenderer.TextureIds.RightArrow, HudRenderer.State.Normal, 0.883f, 0.883f, 0.883f, 1f)) {
				Logger.h(StringTable.BgV());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.RightArrow, HudRenderer.State.High, 1f, 1f, 1f, 1f)) {
				Logger.h(StringTable.BgV());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.RightArrow, HudRenderer.State.Pressed, 0.892f, 0.892f, 0.892f, 1f)) {
				Logger.h(StringTable.BgV());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.RightArrow, HudRenderer.State.Disabled, 0.533f, 0.533f, 0.533f, 1f)) {
				Logger.h(StringTable.BgV());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.UpArrow);
			// UpArrow and DownArrow each take one 0.123-wide square: 0.751–0.874 and 0.876–0.999
			// in the first and third values, both over 0.876–0.999. Both layout overloads get only
			// zeros.
			if (!e.ahI.A(HudRenderer.TextureIds.UpArrow, StringTable.aZA(), StringTable.GetString335(), new Engine.TexCoords(0.751f, 0.876f, 0.874f, 0.999f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bgv());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZA(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BgW());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZA(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bgw());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.DownArrow);
			if (!e.ahI.A(HudRenderer.TextureIds.DownArrow, StringTable.aZB(), StringTable.GetString335(), new Engine.TexCoords(0.876f, 0.876f, 0.999f, 0.999f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BgX());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZB(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.Bgx());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZB(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BgY());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ScrollButton);
			// ScrollButton uses the 0.5–0.625 square in all four pairs. VScrollButton below uses
			// the same square and six-number set but a different triple, 1.4, 3, 3 against 8.6,
			// 1.5, 1.5.
			if (!e.ahI.A(HudRenderer.TextureIds.ScrollButton, StringTable.aZC(), StringTable.GetString335(), new Engine.TexCoords(0.500f, 0.5f, 0.625f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.500f, 0.5f, 0.625f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.500f, 0.5f, 0.625f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.500f, 0.5f, 0.625f, 0.625f))) {
				Logger.h(StringTable.Bgy());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZC(), 2, 0.313f, 9.8f, 2, 0.31f, 7.9f)) {
				Logger.h(StringTable.BgZ());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZC(), 8.6f, 1.5f, 1.5f)) {
				Logger.h(StringTable.Bgz());
				h = false;
			}
			// Normal 0.933, Pressed 0.907 and Disabled 0.716, each repeated across the first three
			// values with 1 last. Every failure reports StringTable.BHA().
			if (!e.ahI.A(HudRenderer.TextureIds.ScrollButton, HudRenderer.State.Normal, 0.933f, 0.933f, 0.933f, 1f)) {
				Logger.h(StringTable.BHA());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.ScrollButton, HudRenderer.State.Pressed, 0.907f, 0.907f, 0.907f, 1f)) {
				Logger.h(StringTable.BHA());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.ScrollButton, HudRenderer.State.Disabled, 0.716f, 0.716f, 0.716f, 1f)) {
				Logger.h(StringTable.BHA());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ScrollBack);
			// ScrollBack puts the 0.75–1 by 0–0.125 region in the first and fourth pairs and
			// leaves the middle two as GetString17() with zero coordinates. VScrollBack below
			// repeats this and differs only in its triple (3.5 against 3) and its Disabled value.
			if (!e.ahI.A(HudRenderer.TextureIds.ScrollBack, StringTable.aZD(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.000f, 1f, 0.125f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.000f, 1f, 0.125f))) {
				Logger.h(StringTable.BHa());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZD(), 2, 0.138f, 7.3f, 2, 0.258f, 6.2f)) {
				Logger.h(StringTable.BHB());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZD(), 8.4f, 3f, 3f)) {
				Logger.h(StringTable.BHb());
				h = false;
			}
			// Only Disabled is set, at 0.443, against 0.447 for VScrollBack.
			if (!e.ahI.A(HudRenderer.TextureIds.ScrollBack, HudRenderer.State.Disabled, 0.443f, 0.443f, 0.443f, 1f)) {
				Logger.h(StringTable.BHC());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.VScrollButton);
			if (!e.ahI.A(HudRenderer.TextureIds.VScrollButton, StringTable.aZE(), StringTable.GetString335(), new Engine.TexCoords(0.500f, 0.500f, 0.625f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.500f, 0.500f, 0.625f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.500f, 0.500f, 0.625f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.500f, 0.500f, 0.625f, 0.625f))) {
				Logger.h(StringTable.BHc());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZE(), 2, 0.313f, 9.8f, 2, 0.31f, 7.9f)) {
				Logger.h(StringTable.BHD());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZE(), 1.4f, 3f, 3f)) {
				Logger.h(StringTable.BHd());
				h = false;
			}
			// VScrollButton's state values are within 0.01 of ScrollButton's: 0.931, 0.909 and
			// 0.706 against 0.933, 0.907 and 0.716.
			if (!e.ahI.A(HudRenderer.TextureIds.VScrollButton, HudRenderer.State.Normal, 0.931f, 0.931f, 0.931f, 1f)) {
				Logger.h(StringTable.BHE());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.VScrollButton, HudRenderer.State.Pressed, 0.909f, 0.909f, 0.909f, 1f)) {
				Logger.h(StringTable.BHE());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.VScrollButton, HudRenderer.State.Disabled, 0.706f, 0.706f, 0.706f, 1f)) {
				Logger.h(StringTable.BHE());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.VScrollBack);
			if (!e.ahI.A(HudRenderer.TextureIds.VScrollBack, StringTable.aZF(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.000f, 1f, 0.125f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.000f, 1f, 0.125f))) {
				Logger.h(StringTable.BHe());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZF(), 2, 0.138f, 7.3f, 2, 0.258f, 6.2f)) {
				Logger.h(StringTable.BHF());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZF(), 8.4f, 3.5f, 3.5f)) {
				Logger.h(StringTable.BHf());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.VScrollBack, HudRenderer.State.Disabled, 0.447f, 0.447f, 0.447f, 1f)) {
				Logger.h(StringTable.BHG());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ListOpenMain);
			if (!e.ahI.A(HudRenderer.TextureIds.ListOpenMain, StringTable.aZG(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.063f, 1f, 0.063f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHg());
				h = false;
			}
			// ListOpenMain's six-number set matches ScrollBack's except the fourth value, 1
			// instead of 2. Its triple keeps only the 8.4.
			if (!e.ahI.A(StringTable.aZG(), 2, 0.138f, 7.3f, 1, 0.258f, 6.2f)) {
				Logger.h(StringTable.BHH());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZG(), 8.4f, 0f, 0f)) {
				Logger.h(StringTable.BHh());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ListOpenTop);
			// ListOpenTop and ListOpenBot split the 0–0.125 range of the 0.75–1 column at 0.063,
			// Top taking 0–0.063 and Bot 0.063–0.125.
			if (!e.ahI.A(HudRenderer.TextureIds.ListOpenTop, StringTable.aZH(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.000f, 1f, 0.063f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHI());
				h = false;
			}
			// Top and Bot share the six-number set 2, 0.138, 7.3, 2, 0.49, 5.6 and the triple 8.4,
			// 4.9, 4.8. ListOpenSel keeps the triple and changes only the fifth value, to 0.173.
			if (!e.ahI.A(StringTable.aZH(), 2, 0.138f, 7.3f, 2, 0.49f, 5.6f)) {
				Logger.h(StringTable.BHi());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZH(), 8.4f, 4.9f, 4.8f)) {
				Logger.h(StringTable.BHJ());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ListOpenBot);
			if (!e.ahI.A(HudRenderer.TextureIds.ListOpenBot, StringTable.aZI(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.063f, 1f, 0.125f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHj());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZI(), 2, 0.138f, 7.3f, 2, 0.49f, 5.6f)) {
				Logger.h(StringTable.BHK());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZI(), 8.4f, 4.9f, 4.8f)) {
				Logger.h(StringTable.BHk());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.ListOpenSel);
			// ListOpenSel takes the 0.625–0.75 by 0.375–0.5 square, which is also the third-pair
			// region of TextEdit and Choice further down.
			if (!e.ahI.A(HudRenderer.TextureIds.ListOpenSel, StringTable.aZJ(), StringTable.GetString335(), new Engine.TexCoords(0.625f, 0.375f, 0.75f, 0.5f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHL());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZJ(), 2, 0.138f, 7.3f, 2, 0.173f, 5.6f)) {
				Logger.h(StringTable.BHl());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZJ(), 8.4f, 4.9f, 4.8f)) {
				Logger.h(StringTable.BHM());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.CheckButton);
			// CheckButton and UncheckButton use neighbouring 0.125 squares, 0.75–0.875 and
			// 0.625–0.75 over 0.5–0.625, filled in the first and fourth pairs only. They share the
			// six-number set 1, 0.337, 9.8, 1, 0.331, 7.9 and differ in Disabled value, 0.519
			// against 0.463.
			if (!e.ahI.A(HudRenderer.TextureIds.CheckButton, StringTable.aZK(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.5f, 0.875f, 0.625f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.5f, 0.875f, 0.625f))) {
				Logger.h(StringTable.BHm());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZK(), 1, 0.337f, 9.8f, 1, 0.331f, 7.9f)) {
				Logger.h(StringTable.BHN());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZK(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BHn());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.CheckButton, HudRenderer.State.Disabled, 0.519f, 0.519f, 0.519f, 1f)) {
				Logger.h(StringTable.BHO());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.UncheckButton);
			if (!e.ahI.A(HudRenderer.TextureIds.UncheckButton, StringTable.aZL(), StringTable.GetString335(), new Engine.TexCoords(0.625f, 0.5f, 0.75f, 0.625f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString335(), new Engine.TexCoords(0.625f, 0.5f, 0.75f, 0.625f))) {
				Logger.h(StringTable.BHo());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZL(), 1, 0.337f, 9.8f, 1, 0.331f, 7.9f)) {
				Logger.h(StringTable.BHP());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZL(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BHp());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.UncheckButton, HudRenderer.State.Disabled, 0.463f, 0.463f, 0.463f, 1f)) {
				Logger.h(StringTable.BHQ());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TabPanelHeading);
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelHeading, StringTable.aZM(), StringTable.GetString335(), new Engine.TexCoords(0.732f, 0.018f, 0.516f, 0.043f), StringTable.GetString335(),new Engine.TexCoords(0.732f, 0.018f, 0.516f, 0.043f), StringTable.GetString335(),new Engine.TexCoords(0.732f, 0.018f, 0.516f, 0.043f), StringTable.GetString335(),new Engine.TexCoords(0.732f, 0.018f, 0.516f, 0.043f))) {
				Logger.h(StringTable.BHq());
				h = false;
			}
			// TabPanelHeading repeats one region in all four pairs, mixes 2 and 1 as the ints of
			// its six-number set, and sets only Disabled, at 0.69.
			if (!e.ahI.A(StringTable.aZM(), 2, 0.1f, 7f, 1, 0.104f, 3.6f)) {
				Logger.h(StringTable.BHR());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZM(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BHr());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelHeading, HudRenderer.State.Disabled, 0.69f, 0.69f, 0.69f, 1f)) {
				Logger.h(StringTable.BHS());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TabPanelVertDiv);
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelVertDiv, StringTable.aZN(), StringTable.GetString335(), new Engine.TexCoords(0.503f, 0.122f, 0.526f, 0.22f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHs());
				h = false;
			}
			// Zero in the first half and 1, 0.21, 4 in the second, the opposite of MD()'s pattern.
			// The Normal entry below has 1, 1, 1 with 0.339 last, close to BGX()'s 0.303.
			if (!e.ahI.A(StringTable.aZN(), 0, 0f, 0f, 1, 0.21f, 4f)) {
				Logger.h(StringTable.BHT());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZN(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BHt());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelVertDiv, HudRenderer.State.Normal, 1f, 1f, 1f, 0.339f)) {
				Logger.h(StringTable.BHU());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TabPanelRowBack1);
			// RowBack1, RowBack2 and RowSel take consecutive bands in the 0.516–0.609 column:
			// 0.253–0.281, 0.287–0.315 and 0.322–0.349, each about 0.028 deep. All three share the
			// six-number set 2, 0.09, 4, 2, 0.208, 2 and the triple 1.3, 0, 0.
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelRowBack1, StringTable.aZO(), StringTable.GetString335(), new Engine.TexCoords(0.516f, 0.253f, 0.609f, 0.281f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHu());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZO(), 2, 0.09f, 4f, 2, 0.208f, 2f)) {
				Logger.h(StringTable.BHV());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZO(), 1.3f, 0f, 0f)) {
				Logger.h(StringTable.BHv());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TabPanelRowBack2);
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelRowBack2, StringTable.aZP(), StringTable.GetString335(), new Engine.TexCoords(0.516f, 0.287f, 0.609f, 0.315f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHW());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZP(), 2, 0.09f, 4f, 2, 0.208f, 2f)) {
				Logger.h(StringTable.BHw());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZP(), 1.3f, 0f, 0f)) {
				Logger.h(StringTable.BHX());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TabPanelRowSel);
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelRowSel, StringTable.aZQ(), StringTable.GetString335(), new Engine.TexCoords(0.516f, 0.322f, 0.609f, 0.349f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHx());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZQ(), 2, 0.09f, 4f, 2, 0.208f, 2f)) {
				Logger.h(StringTable.BHY());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZQ(), 1.3f, 0f, 0f)) {
				Logger.h(StringTable.BHy());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TabPanelRowEmpty);
			// TabPanelRowEmpty reuses RowBack1's region and layout values. What sets it apart is
			// the Normal entry below, 0.379 in the first three values.
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelRowEmpty, StringTable.aZR(), StringTable.GetString335(), new Engine.TexCoords(0.516f, 0.253f, 0.609f, 0.281f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BHZ());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZR(), 2, 0.09f, 4f, 2, 0.208f, 2f)) {
				Logger.h(StringTable.BHz());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZR(), 1.3f, 0f, 0f)) {
				Logger.h(StringTable.BhA());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.TabPanelRowEmpty, HudRenderer.State.Normal, 0.379f, 0.379f, 0.379f, 1f)) {
				Logger.h(StringTable.Bha());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.BackHeading);
			// BackHeading and BackMain share the 0–0.249 range in the first and third values.
			// BackHeading's six-number set is the only one with an int of 3, and both triples
			// begin with 4.011.
			if (!e.ahI.A(HudRenderer.TextureIds.BackHeading, StringTable.aZS(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.256f, 0.249f, 0.329f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BhB());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZS(), 2, 0.18f, 6.9f, 3, 0.49f, 3.1f)) {
				Logger.h(StringTable.Bhb());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZS(), 4.011f, 1.2f, 0f)) {
				Logger.h(StringTable.BhC());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.BackMain);
			if (!e.ahI.A(HudRenderer.TextureIds.BackMain, StringTable.aZT(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.057f, 0.249f, 0.246f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bhc());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZT(), 2, 0.18f, 6.9f, 2, 0.252f, 6.9f)) {
				Logger.h(StringTable.BhD());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZT(), 4.011f, 0f, 1.9f)) {
				Logger.h(StringTable.Bhd());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.PushButton);
			// PushButton gives each pair its own 0.125 band in the 0.75–1 column. In pair order
			// the bands start at 0, 0.125, 0.375 and 0.25, so the third pair's band lies beyond
			// the fourth's. Its triple, 9.9, 5.6, 5, is larger than every other except Outline's,
			// and only Pressed (0.81) gets a state entry.
			if (!e.ahI.A(HudRenderer.TextureIds.PushButton, StringTable.aZU(), StringTable.GetString335(), new Engine.TexCoords(0.75f, 0.000f, 1f, 0.125f), StringTable.GetString335(),new Engine.TexCoords(0.75f, 0.125f, 1f, 0.250f), StringTable.GetString335(),new Engine.TexCoords(0.75f, 0.375f, 1f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.75f, 0.250f, 1f, 0.375f))) {
				Logger.h(StringTable.BhE());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZU(), 2, 0.138f, 9.5f, 2, 0.258f, 7.1f)) {
				Logger.h(StringTable.Bhe());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZU(), 9.9f, 5.6f, 5f)) {
				Logger.h(StringTable.BhF());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.PushButton, HudRenderer.State.Pressed, 0.81f, 0.81f, 0.81f, 1f)) {
				Logger.h(StringTable.Bhf());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.TextEdit);
			// TextEdit and Choice share their regions, six-number set and triple exactly. Pairs
			// one, two and four use 0.5–0.625 by 0.375–0.5, and pair three the neighbouring
			// 0.625–0.75 square. They differ only in state values: High and Disabled are 0.9,
			// 0.965, 1 and 0.625 for TextEdit, against 0.757, 0.78, 0.869 and 0.859 for Choice.
			if (!e.ahI.A(HudRenderer.TextureIds.TextEdit, StringTable.aZV(), StringTable.GetString335(), new Engine.TexCoords(0.5f, 0.375f, 0.625f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.5f, 0.375f, 0.625f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.625f, 0.375f, 0.750f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.5f, 0.375f, 0.625f, 0.500f))) {
				Logger.h(StringTable.BhG());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZV(), 2, 0.156f, 6.5f, 2, 0.153f, 4.7f)) {
				Logger.h(StringTable.Bhg());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZV(), 4.9f, 3f, 3f)) {
				Logger.h(StringTable.BhH());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.TextEdit, HudRenderer.State.High, 0.9f, 0.965f, 1f, 1f)) {
				Logger.h(StringTable.Bhh());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.TextEdit, HudRenderer.State.Disabled, 0.625f, 0.625f, 0.625f, 1f)) {
				Logger.h(StringTable.Bhh());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.Choice);
			if (!e.ahI.A(HudRenderer.TextureIds.Choice, StringTable.aZW(), StringTable.GetString335(), new Engine.TexCoords(0.5f, 0.375f, 0.625f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.5f, 0.375f, 0.625f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.625f, 0.375f, 0.750f, 0.500f), StringTable.GetString335(),new Engine.TexCoords(0.5f, 0.375f, 0.625f, 0.500f))) {
				Logger.h(StringTable.BhI());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZW(), 2, 0.156f, 6.5f, 2, 0.153f, 4.7f)) {
				Logger.h(StringTable.Bhi());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZW(), 4.9f, 3f, 3f)) {
				Logger.h(StringTable.BhJ());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.Choice, HudRenderer.State.High, 0.757f, 0.78f, 0.869f, 1f)) {
				Logger.h(StringTable.Bhj());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.Choice, HudRenderer.State.Disabled, 0.859f, 0.859f, 0.859f, 1f)) {
				Logger.h(StringTable.Bhj());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.Panel);
			// Panel puts RowBack1's band (starting at 0.254 here, 0.253 for the row ids) in the
			// first and fourth pairs and RowSel's band in the second and third. It copies the row
			// ids' six-number set and triple.
			if (!e.ahI.A(HudRenderer.TextureIds.Panel, StringTable.aZX(), StringTable.GetString335(), new Engine.TexCoords(0.516f, 0.254f, 0.609f, 0.281f), StringTable.GetString335(),new Engine.TexCoords(0.516f, 0.322f, 0.609f, 0.349f), StringTable.GetString335(),new Engine.TexCoords(0.516f, 0.322f, 0.609f, 0.349f), StringTable.GetString335(),new Engine.TexCoords(0.516f, 0.254f, 0.609f, 0.281f))) {
				Logger.h(StringTable.BhK());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZX(), 2, 0.09f, 4f, 2, 0.208f, 2f)) {
				Logger.h(StringTable.Bhk());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZX(), 1.3f, 0f, 0f)) {
				Logger.h(StringTable.BhL());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.Panel, HudRenderer.State.Pressed, 0.897f, 0.897f, 0.897f, 1f)) {
				Logger.h(StringTable.Bhl());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.TextureIds.Panel, HudRenderer.State.Disabled, 0.475f, 0.475f, 0.475f, 1f)) {
				Logger.h(StringTable.Bhl());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.Black);
			// Black reuses BGp()'s coordinates, and White takes the 0.774–0.851 square next to
			// them. Both pass 2, 0.08, 1.2 twice as their six-number set and zeros as their
			// triple.
			if (!e.ahI.A(HudRenderer.TextureIds.Black, StringTable.aZY(), StringTable.GetString335(), new Engine.TexCoords(0.649f, 0.774f, 0.726f, 0.8510f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BhM());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZY(), 2, 0.08f, 1.2f, 2, 0.08f, 1.2f)) {
				Logger.h(StringTable.Bhm());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZY(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BhN());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.White);
			if (!e.ahI.A(HudRenderer.TextureIds.White, StringTable.aZZ(), StringTable.GetString335(), new Engine.TexCoords(0.774f, 0.774f, 0.851f, 0.851f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bhn());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZZ(), 2, 0.08f, 1.2f, 2, 0.08f, 1.2f)) {
				Logger.h(StringTable.BhO());
				h = false;
			}
			if (!e.ahI.A(StringTable.aZZ(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bho());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.Progress);
			if (!e.ahI.A(HudRenderer.TextureIds.Progress, StringTable.azA(), StringTable.GetString335(), new Engine.TexCoords(0.79f, 0.774f, 0.823f, 0.851f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BhP());
				h = false;
			}
			// Progress's region is a strip, 0.79–0.823, inside White's 0.774–0.851 in the first
			// and third values. Its non-zero floats appear only in the second half of this set.
			if (!e.ahI.A(StringTable.azA(), 1, 0f, 0f, 2, 0.08f, 1f)) {
				Logger.h(StringTable.Bhp());
				h = false;
			}
			if (!e.ahI.A(StringTable.azA(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BhQ());
				h = false;
			}
			e.ahI.A(HudRenderer.TextureIds.Outline);
			// Outline repeats the 0.875–1 by 0.5–0.625 square in all four pairs and carries the
			// largest triple in the file, 17.4, 9.4, 9.5.
			if (!e.ahI.A(HudRenderer.TextureIds.Outline, StringTable.azB(), StringTable.GetString335(), new Engine.TexCoords(0.875f, 0.500f, 1.000f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.875f, 0.500f, 1.000f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.875f, 0.500f, 1.000f, 0.625f), StringTable.GetString335(),new Engine.TexCoords(0.875f, 0.500f, 1.000f, 0.625f))) {
				Logger.h(StringTable.Bhq());
				h = false;
			}
			if (!e.ahI.A(StringTable.azB(), 2, 0.376f, 10.1f, 2, 0.299f, 7.4f)) {
				Logger.h(StringTable.BhR());
				h = false;
			}
			if (!e.ahI.A(StringTable.azB(), 17.4f, 9.4f, 9.5f)) {
				Logger.h(StringTable.Bhr());
				h = false;
			}
			// The StdOverlay ids follow the same order of calls as the TextureIds ones. Their
			// regions sit on a grid of 0.125 cells covering 0–0.5 in the first and third values
			// and 0.5–1 in the second and fourth. For example, Settings is at 0–0.125 by 0.875–1,
			// with Menu, Close and Info in the next three cells of that band.
			e.ahI.A(HudRenderer.StdOverlay.Menu);
			if (!e.ahI.A(HudRenderer.StdOverlay.Menu, StringTable.BhS(), StringTable.GetString335(), new Engine.TexCoords(0.125f, 0.875f, 0.250f, 1f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bhs());
				h = false;
			}
			if (!e.ahI.A(StringTable.BhS(), 1, 0f, 0f, 1, 0f, 0f)) {
				Logger.h(StringTable.BhT());
				h = false;
			}
			if (!e.ahI.A(StringTable.BhS(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bht());
				h = false;
			}
			// Menu, Settings, Close, Prev, Next, Heart, World and Face each set only Normal, with
			// 1, 1, 1 and either 0.803 or 0.797 last. Info, Question, Correct, X, Star, Trophy,
			// Card and Refresh set no state.
			if (!e.ahI.A(HudRenderer.StdOverlay.Menu, HudRenderer.State.Normal, 1f, 1f, 1f, 0.803f)) {
				Logger.h(StringTable.BhU());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Settings);
			if (!e.ahI.A(HudRenderer.StdOverlay.Settings, StringTable.Bhu(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.875f, 0.125f, 1f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BhV());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bhu(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.Bhv());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bhu(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BhW());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.Settings, HudRenderer.State.Normal, 1f, 1f, 1f, 0.797f)) {
				Logger.h(StringTable.Bhw());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Close);
			if (!e.ahI.A(HudRenderer.StdOverlay.Close, StringTable.BhX(), StringTable.GetString335(), new Engine.TexCoords(0.25f, 0.875f, 0.375f, 1f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bhx());
				h = false;
			}
			if (!e.ahI.A(StringTable.BhX(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BhY());
				h = false;
			}
			if (!e.ahI.A(StringTable.BhX(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bhy());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.Close, HudRenderer.State.Normal, 1f, 1f, 1f, 0.803f)) {
				Logger.h(StringTable.BhZ());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Prev);
			// Prev and Next take the 0.75–0.875 band at 0–0.125 and 0.125–0.25, with Correct and
			// Question filling the next two cells of that band.
			if (!e.ahI.A(HudRenderer.StdOverlay.Prev, StringTable.Bhz(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.750f, 0.125f, 0.875f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIA());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bhz(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIa());
				h = false;
			}
			if (!e.ahI.A(StringTable.Bhz(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIB());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.Prev, HudRenderer.State.Normal, 1f, 1f, 1f, 0.797f)) {
				Logger.h(StringTable.BIb());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Next);
			if (!e.ahI.A(HudRenderer.StdOverlay.Next, StringTable.BIC(), StringTable.GetString335(), new Engine.TexCoords(0.125f, 0.750f, 0.250f, 0.875f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIc());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIC(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BID());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIC(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BId());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.Next, HudRenderer.State.Normal, 1f, 1f, 1f, 0.797f)) {
				Logger.h(StringTable.BIE());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Info);
			if (!e.ahI.A(HudRenderer.StdOverlay.Info, StringTable.BIe(), StringTable.GetString335(), new Engine.TexCoords(0.375f, 0.875f, 0.500f, 1f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIF());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIe(), 1, 0f, 0f, 1, 0f, 0f)) {
				Logger.h(StringTable.BIf());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIe(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIG());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Question);
			if (!e.ahI.A(HudRenderer.StdOverlay.Question, StringTable.BIg(), StringTable.GetString335(), new Engine.TexCoords(0.375f, 0.750f, 0.497f, 0.875f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIH());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIg(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIh());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIg(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BII());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Correct);
			if (!e.ahI.A(HudRenderer.StdOverlay.Correct, StringTable.BIi(), StringTable.GetString335(), new Engine.TexCoords(0.250f, 0.750f, 0.375f, 0.875f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIJ());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIi(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIj());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIi(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIK());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.X);
			if (!e.ahI.A(HudRenderer.StdOverlay.X, StringTable.BIk(), StringTable.GetString335(), new Engine.TexCoords(0.247f, 0.875f, 0.375f, 1f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIL());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIk(), 1, 0f, 0f, 1, 0f, 0f)) {
				Logger.h(StringTable.BIl());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIk(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIM());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Star);
			// Star, Trophy, Heart and World fill the 0.625–0.75 band in 0.125 steps of increasing
			// first value. Face, Card and Refresh take the first three cells of 0.5–0.625.
			if (!e.ahI.A(HudRenderer.StdOverlay.Star, StringTable.BIm(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.625f, 0.125f, 0.750f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIN());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIm(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIn());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIm(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIO());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Trophy);
			if (!e.ahI.A(HudRenderer.StdOverlay.Trophy, StringTable.BIo(), StringTable.GetString335(), new Engine.TexCoords(0.125f, 0.625f, 0.250f, 0.750f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIP());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIo(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIp());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIo(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIQ());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Heart);
			if (!e.ahI.A(HudRenderer.StdOverlay.Heart, StringTable.BIq(), StringTable.GetString335(), new Engine.TexCoords(0.250f, 0.625f, 0.375f, 0.750f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIR());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIq(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIr());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIq(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIS());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.Heart, HudRenderer.State.Normal, 1f, 1f, 1f, 0.797f)) {
				Logger.h(StringTable.BIs());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.World);
			if (!e.ahI.A(HudRenderer.StdOverlay.World, StringTable.BIT(), StringTable.GetString335(), new Engine.TexCoords(0.375f, 0.625f, 0.500f, 0.750f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIt());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIT(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIU());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIT(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIu());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.World, HudRenderer.State.Normal, 1f, 1f, 1f, 0.797f)) {
				Logger.h(StringTable.BIV());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Card);
			if (!e.ahI.A(HudRenderer.StdOverlay.Card, StringTable.BIv(), StringTable.GetString335(), new Engine.TexCoords(0.125f, 0.500f, 0.250f, 0.625f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIW());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIv(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIw());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIv(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIX());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Face);
			if (!e.ahI.A(HudRenderer.StdOverlay.Face, StringTable.BIx(), StringTable.GetString335(), new Engine.TexCoords(0.000f, 0.500f, 0.125f, 0.625f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.BIY());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIx(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BIy());
				h = false;
			}
			if (!e.ahI.A(StringTable.BIx(), 0f, 0f, 0f)) {
				Logger.h(StringTable.BIZ());
				h = false;
			}
			if (!e.ahI.A(HudRenderer.StdOverlay.Face, HudRenderer.State.Normal, 1f, 1f, 1f, 0.797f)) {
				Logger.h(StringTable.BIz());
				h = false;
			}
			e.ahI.A(HudRenderer.StdOverlay.Refresh);
			if (!e.ahI.A(HudRenderer.StdOverlay.Refresh, StringTable.BiA(), StringTable.GetString335(), new Engine.TexCoords(0.250f, 0.500f, 0.375f, 0.625f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f), StringTable.GetString17() , new Engine.TexCoords(0.000f, 0.000f, 0.000f,0.000f), StringTable.GetString17(), new Engine.TexCoords(0.000f, 0.000f, 0.000f, 0.000f))) {
				Logger.h(StringTable.Bia());
				h = false;
			}
			if (!e.ahI.A(StringTable.BiA(), 0, 0f, 0f, 0, 0f, 0f)) {
				Logger.h(StringTable.BiB());
				h = false;
			}
			if (!e.ahI.A(StringTable.BiA(), 0f, 0f, 0f)) {
				Logger.h(StringTable.Bib());
				h = false;
			}
			// Returns the combined flag. A false result means at least one step passed a failure
			// string to Logger.h, though every element after it was still attempted.
			return h;
		}
		/// <summary>
		/// Passes f, which defaults to -1, unchanged as the first argument of all 25 calls. Each
		/// call also takes a StringTable key, two floats and an Engine.ColourRGBA. The calls'
		/// results are ignored, so once e and e.ahi are non-null the method returns true whatever
		/// they do.
		/// </summary>
		public static bool ApplyShadows(PageRequest e, int f = -1) {
			if (e == null) {
				Logger.h(StringTable.GetString313());
				return false;
			}
			// Checks e.ahi, a different member from the e.ahI used by LoadSkin, so this method and
			// LoadSkin can succeed or fail independently of each other.
			if (e.ahi == null) {
				Logger.h(StringTable.BiC());
				return false;
			}
			// Most entries pass black (0, 0, 0) with a fourth value between 0.7 and 0.8 and two
			// equal floats. The exceptions are unequal floats for Bid(), BiE(), Bif() and BiG(),
			// and non-black colours for BiF(), BiG(), Big() and most keys after it.
			e.ahi.A(f, StringTable.GetString335(), 1f, 1f, new Engine.ColourRGBA(0f, 0f, 0f, 0.8f));
			e.ahi.A(f, StringTable.Bgf(), 1.2f, 1.2f, new Engine.ColourRGBA(0f, 0f, 0f, 0.8f));
			e.ahi.A(f, StringTable.aKW(), 0.9f, 0.9f, new Engine.ColourRGBA(0f, 0f, 0f, 0.74f));
			e.ahi.A(f, StringTable.BbN(), 0.8f, 0.8f, new Engine.ColourRGBA(0f, 0f, 0f, 0.74f));
			e.ahi.A(f, StringTable.Bic(), 1.6f, 1.6f, new Engine.ColourRGBA(0f, 0f, 0f, 0.8f));
			e.ahi.A(f, StringTable.BiD(), 1.3f, 1.3f, new Engine.ColourRGBA(0f, 0f, 0f, 0.8f));
			e.ahi.A(f, StringTable.Bid(), 0.75f, 0.9f, new Engine.ColourRGBA(0f, 0f, 0f, 0.7f));
			e.ahi.A(f, StringTable.BiE(), 0.7f, 0.6f, new Engine.ColourRGBA(0f, 0f, 0f, 0.7f));
			e.ahi.A(f, StringTable.Bie(), 0.71f, 0.71f, new Engine.ColourRGBA(0f, 0f, 0f, 0.74f));
			e.ahi.A(f, StringTable.BiF(), 0.8f, 0.8f, new Engine.ColourRGBA(1f, 1f, 1f, 0.82f));
			// Bif() is the only entry with 1 as the fourth value, and its floats, 0.6 and 0.9,
			// differ from each other.
			e.ahi.A(f, StringTable.Bif(), 0.6f, 0.9f, new Engine.ColourRGBA(0f, 0f, 0f, 1f));
			e.ahi.A(f, StringTable.BGV(), 1.8f, 1.8f, new Engine.ColourRGBA(0f, 0f, 0f, 0.8f));
			e.ahi.A(f, StringTable.BiG(), 0.8f, 1f, new Engine.ColourRGBA(1f, 1f, 1f, 0.7f));
			// From Big() on, most entries carry a distinct RGB triple with 0.8 last. Bih() is a
			// 0.09 grey at 0.7, BiI() is white at 0.7, and BiJ() is plain black at 0.8.
			e.ahi.A(f, StringTable.Big(), 1f, 1f, new Engine.ColourRGBA(0.76f, 0.71f, 0f, 0.8f));
			e.ahi.A(f, StringTable.BiH(), 1.3f, 1.3f, new Engine.ColourRGBA(0.69f, 0.67f, 0f, 0.8f));
			e.ahi.A(f, StringTable.Bih(), 1.5f, 1.5f, new Engine.ColourRGBA(0.09f, 0.09f, 0.09f, 0.7f));
			e.ahi.A(f, StringTable.BiI(), 0.7f, 0.7f, new Engine.ColourRGBA(1f, 1f, 1f, 0.7f));
			e.ahi.A(f, StringTable.Bii(), 1.85f, 1.85f, new Engine.ColourRGBA(0f, 0.64f, 0.08f, 0.8f));
			e.ahi.A(f, StringTable.BiJ(), 1.15f, 1.15f, new Engine.ColourRGBA(0f, 0f, 0f, 0.8f));
			e.ahi.A(f, StringTable.Bij(), 1.15f, 1.15f, new Engine.ColourRGBA(1f, 0.68f, 0.24f, 0.8f));
			e.ahi.A(f, StringTable.BiK(), 0.8f, 0.8f, new Engine.ColourRGBA(0.54f, 0.53f, 0.5f, 0.8f));
			e.ahi.A(f, StringTable.Bik(), 1.15f, 1.15f, new Engine.ColourRGBA(0.36f, 0.74f, 1f, 0.8f));
			e.ahi.A(f, StringTable.BiL(), 0.9f, 0.9f, new Engine.ColourRGBA(0.81f, 0.71f, 0f, 0.8f));
			e.ahi.A(f, StringTable.Bil(), 1f, 1f, new Engine.ColourRGBA(0f, 0.36f, 0.65f, 0.8f));
			e.ahi.A(f, StringTable.BiM(), 1f, 1f, new Engine.ColourRGBA(0.95f, 0.56f, 0f, 0.8f));
			// This method returns false only from its two null checks.
			return true;
		}
		/// <summary>
		/// Writes fixed values straight into fields of e.ahF: bMb and bMC first, then the same 35
		/// members, in the same order, for each of bMO[0] to bMO[4]. A null e returns false without
		/// calling Logger.h, unlike the other two methods. e.ahF is not checked, so a null there,
		/// or a bMO with fewer than five entries, throws an exception rather than returning false.
		/// </summary>
		public static bool ConfigureParticles(PageRequest e) {
			if (e == null) {
				return false;
			}
			e.ahF.bMb = true;
			e.ahF.bMC = 0;
			// Entry 0 has the smallest bLn (30, against 35 to 55 for the others) and the smallest
			// bLo.X (50). It is the only entry with a non-zero bLV, 0.01.
			e.ahF.bMO[0].bLn = 30f;
			e.ahF.bMO[0].bLo.X = 50f;
			e.ahF.bMO[0].bLo.Y = 20f;
			// bLU is zero in both parts only for entry 0; entries 1 to 4 use values between 1.05
			// and 2.5.
			e.ahF.bMO[0].bLU.X = 0f;
			e.ahF.bMO[0].bLU.Y = 0f;
			e.ahF.bMO[0].bLQ = 60f;
			e.ahF.bMO[0].bLq = 20f;
			e.ahF.bMO[0].bLu = 4.5f;
			e.ahF.bMO[0].bLV = 0.01f;
			e.ahF.bMO[0].bLv = 7.1f;
			e.ahF.bMO[0].bLw = 12f;
			e.ahF.bMO[0].bLX = 12f;
			e.ahF.bMO[0].bLx = 3f;
			e.ahF.bMO[0].bLY = 14f;
			e.ahF.bMO[0].bLy = 27.1f;
			e.ahF.bMO[0].bLZ = 12.3f;
			e.ahF.bMO[0].bLz = 24.8f;
			e.ahF.bMO[0].blA = 13.7f;
			e.ahF.bMO[0].bla = 17f;
			// blB, blb, bLx and bLR are 3 in every entry, so only the other members tell the five
			// entries apart.
			e.ahF.bMO[0].blB = 3f;
			e.ahF.bMO[0].blb = 3f;
			e.ahF.bMO[0].blD = 12f;
			e.ahF.bMO[0].bld = 15.6f;
			e.ahF.bMO[0].blE = 3f;
			e.ahF.bMO[0].ble = 12f;
			e.ahF.bMO[0].blF = 12f;
			e.ahF.bMO[0].blf = 1f;
			e.ahF.bMO[0].blG = 3f;
			e.ahF.bMO[0].blg = 5.5f;
			e.ahF.bMO[0].bLR = 3f;
			e.ahF.bMO[0].bLr = 3f;
			// blT is never above blt in any entry: 25/30, 30/30, 45/60, 25/25 and 30/40.
			e.ahF.bMO[0].blT = 25f;
			e.ahF.bMO[0].blt = 30f;
			// blU and blu are non-zero only in entries 0 and 2 (3 and 5, then 4 and 5). Entries 1,
			// 3 and 4 set both to 0.
			e.ahF.bMO[0].blU = 3f;
			e.ahF.bMO[0].blu = 5f;
			// Entry 1 holds the largest bLo.X (140), bLQ (150) and bLu (10) of the five entries.
			e.ahF.bMO[1].bLn = 50f;
			e.ahF.bMO[1].bLo.X = 140f;
			e.ahF.bMO[1].bLo.Y = 36f;
			e.ahF.bMO[1].bLU.X = 2.5f;
			e.ahF.bMO[1].bLU.Y = 1.5f;
			e.ahF.bMO[1].bLQ = 150f;
			e.ahF.bMO[1].bLq = 45f;
			e.ahF.bMO[1].bLu = 10f;
			e.ahF.bMO[1].bLV = 0f;
			e.ahF.bMO[1].bLv = 2f;
			// bLw and bLX are equal in entries 0, 1, 2 and 4. Entry 3 is the exception, with 25
			// against 20.
			e.ahF.bMO[1].bLw = 30f;
			e.ahF.bMO[1].bLX = 30f;
			e.ahF.bMO[1].bLx = 3f;
			e.ahF.bMO[1].bLY = 27.1f;
			e.ahF.bMO[1].bLy = 75f;
			e.ahF.bMO[1].bLZ = 40f;
			e.ahF.bMO[1].bLz = 30.1f;
			e.ahF.bMO[1].blA = 42.1f;
			e.ahF.bMO[1].bla = 30.2f;
			e.ahF.bMO[1].blB = 3f;
			e.ahF.bMO[1].blb = 3f;
			e.ahF.bMO[1].blD = 23.2f;
			e.ahF.bMO[1].bld = 25.5f;
			e.ahF.bMO[1].blE = 5.8f;
			e.ahF.bMO[1].ble = 25.3f;
			e.ahF.bMO[1].blF = 13.5f;
			e.ahF.bMO[1].blf = 5.7f;
			e.ahF.bMO[1].blG = 5.2f;
			e.ahF.bMO[1].blg = 6f;
			e.ahF.bMO[1].bLR = 3f;
			e.ahF.bMO[1].bLr = 6f;
			e.ahF.bMO[1].blT = 30f;
			e.ahF.bMO[1].blt = 30f;
			e.ahF.bMO[1].blU = 0f;
			e.ahF.bMO[1].blu = 0f;
			// Entry 2 has the largest bLn (55), bLo.Y (50), bLq (50), blT and blt (45 and 60), and
			// bla (49.8).
			e.ahF.bMO[2].bLn = 55f;
			e.ahF.bMO[2].bLo.X = 100f;
			e.ahF.bMO[2].bLo.Y = 50f;
			e.ahF.bMO[2].bLU.X = 1.7f;
			e.ahF.bMO[2].bLU.Y = 1.8f;
			e.ahF.bMO[2].bLQ = 120f;
			e.ahF.bMO[2].bLq = 50f;
			e.ahF.bMO[2].bLu = 5f;
			e.ahF.bMO[2].bLV = 0f;
			e.ahF.bMO[2].bLv = 6f;
			e.ahF.bMO[2].bLw = 30f;
			e.ahF.bMO[2].bLX = 30f;
			e.ahF.bMO[2].bLx = 3f;
			e.ahF.bMO[2].bLY = 35f;
			e.ahF.bMO[2].bLy = 45.1f;
			e.ahF.bMO[2].bLZ = 40f;
			e.ahF.bMO[2].bLz = 40.9f;
			e.ahF.bMO[2].blA = 42.2f;
			e.ahF.bMO[2].bla = 49.8f;
			e.ahF.bMO[2].blB = 3f;
			e.ahF.bMO[2].blb = 3f;
			e.ahF.bMO[2].blD = 16.7f;
			e.ahF.bMO[2].bld = 32.1f;
			e.ahF.bMO[2].blE = 3f;
			e.ahF.bMO[2].ble = 18.3f;
			e.ahF.bMO[2].blF = 14.3f;
			e.ahF.bMO[2].blf = 3.6f;
			e.ahF.bMO[2].blG = 5f;
			e.ahF.bMO[2].blg = 3f;
			e.ahF.bMO[2].bLR = 3f;
			e.ahF.bMO[2].bLr = 6f;
			e.ahF.bMO[2].blT = 45f;
			e.ahF.bMO[2].blt = 60f;
			e.ahF.bMO[2].blU = 4f;
			e.ahF.bMO[2].blu = 5f;
			e.ahF.bMO[3].bLn = 35f;
			e.ahF.bMO[3].bLo.X = 90f;
			e.ahF.bMO[3].bLo.Y = 25f;
			// Entry 3's bLU has the most uneven parts of the five, 1.87 against 1.05.
			e.ahF.bMO[3].bLU.X = 1.87f;
			e.ahF.bMO[3].bLU.Y = 1.05f;
			e.ahF.bMO[3].bLQ = 100f;
			e.ahF.bMO[3].bLq = 30f;
			e.ahF.bMO[3].bLu = 7f;
			e.ahF.bMO[3].bLV = 0f;
			e.ahF.bMO[3].bLv = 6.6f;
			e.ahF.bMO[3].bLw = 25f;
			e.ahF.bMO[3].bLX = 20f;
			e.ahF.bMO[3].bLx = 3f;
			e.ahF.bMO[3].bLY = 20f;
			e.ahF.bMO[3].bLy = 44.3f;
			e.ahF.bMO[3].bLZ = 28.9f;
			e.ahF.bMO[3].bLz = 40.1f;
			e.ahF.bMO[3].blA = 30.1f;
			e.ahF.bMO[3].bla = 20.7f;
			e.ahF.bMO[3].blB = 3f;
			e.ahF.bMO[3].blb = 3f;
			e.ahF.bMO[3].blD = 20.6f;
			e.ahF.bMO[3].bld = 16.1f;
			e.ahF.bMO[3].blE = 5f;
			e.ahF.bMO[3].ble = 17.3f;
			e.ahF.bMO[3].blF = 9.8f;
			e.ahF.bMO[3].blf = 4.1f;
			e.ahF.bMO[3].blG = 5.7f;
			e.ahF.bMO[3].blg = 6f;
			e.ahF.bMO[3].bLR = 3f;
			e.ahF.bMO[3].bLr = 3f;
			e.ahF.bMO[3].blT = 25f;
			e.ahF.bMO[3].blt = 25f;
			e.ahF.bMO[3].blU = 0f;
			e.ahF.bMO[3].blu = 0f;
			e.ahF.bMO[4].bLn = 40f;
			e.ahF.bMO[4].bLo.X = 80f;
			e.ahF.bMO[4].bLo.Y = 30f;
			// Entry 4's bLU parts are equal (1.4). Its bLr is 3, like entries 0 and 3, while
			// entries 1 and 2 use 6.
			e.ahF.bMO[4].bLU.X = 1.4f;
			e.ahF.bMO[4].bLU.Y = 1.4f;
			e.ahF.bMO[4].bLQ = 80f;
			e.ahF.bMO[4].bLq = 35f;
			e.ahF.bMO[4].bLu = 5f;
			e.ahF.bMO[4].bLV = 0f;
			e.ahF.bMO[4].bLv = 6f;
			e.ahF.bMO[4].bLw = 20f;
			e.ahF.bMO[4].bLX = 20f;
			e.ahF.bMO[4].bLx = 3f;
			e.ahF.bMO[4].bLY = 25f;
			e.ahF.bMO[4].bLy = 45.1f;
			e.ahF.bMO[4].bLZ = 20f;
			e.ahF.bMO[4].bLz = 30.2f;
			e.ahF.bMO[4].blA = 22f;
			e.ahF.bMO[4].bla = 30.1f;
			e.ahF.bMO[4].blB = 3f;
			e.ahF.bMO[4].blb = 3f;
			e.ahF.bMO[4].blD = 16f;
			e.ahF.bMO[4].bld = 32.5f;
			e.ahF.bMO[4].blE = 3f;
			e.ahF.bMO[4].ble = 13.6f;
			e.ahF.bMO[4].blF = 11.2f;
			e.ahF.bMO[4].blf = 3.3f;
			e.ahF.bMO[4].blG = 5.1f;
			e.ahF.bMO[4].blg = 3f;
			e.ahF.bMO[4].bLR = 3f;
			e.ahF.bMO[4].bLr = 3f;
			e.ahF.bMO[4].blT = 30f;
			e.ahF.bMO[4].blt = 40f;
			e.ahF.bMO[4].blU = 0f;
			e.ahF.bMO[4].blu = 0f;
			// Returns true whenever e was non-null and every assignment above completed without
			// throwing.
			return true;
		}
	}
}
