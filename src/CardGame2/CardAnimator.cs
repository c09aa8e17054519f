/*
 * Runs four short visual effects over the card table: a pulse, a rotation, a ripple and a flash.
 * Their positions, progress values and active flags live in the `aQu` struct of the HeartsRules
 * object reached through the table controller, so every method edits that shared struct by
 * reference. Each Start method seeds one effect, Update advances the progress of every active
 * effect and clears it when it finishes, and Draw renders the active ones with two sprite helpers.
 * A round mode `bTj` of 3 blocks every start, and each active effect calls RecordActionTime every
 * frame.
 */
using System;
using Layouts;
using CardGame;
using Engine;
using App.Packing;
using Microsoft.Xna.Framework;

namespace CardGame2
{
	public class CardAnimator
	{
		private DeviceProfile device;
		private TableController table;
		private HeartsRules rules;
		/// <summary>
		/// Sprite helper for the pulse, ripple and flash; rotationEffect draws only the rotation
		/// effect.
		/// </summary>
		private ActionCooldown primaryEffect;
		private ActionCooldown rotationEffect;
		/// <summary>
		/// Spin angle for the ripple. It lives here rather than in the shared struct, so it carries
		/// over from one ripple to the next, and only Z changes.
		/// </summary>
		private Vector3 rippleRotation;
		/// <summary>
		/// The table comes from the rules object and the device from the table, so these two
		/// lookups must run in this order.
		/// </summary>
		public CardAnimator(HeartsRules owner)
		{
			rules = owner;
			table = rules.A();
			device = table.A();
			primaryEffect = new ActionCooldown(device, null, false);
			rotationEffect = new ActionCooldown(device, null, false);
			rippleRotation = new Vector3(0f, 0f, 0f);
		}
		/// <summary>
		/// Stops at the first helper whose A call with its asset path returns false, so the
		/// rotation helper is not tried if the primary one fails.
		/// </summary>
		public bool IsReady()
		{
			if (!primaryEffect.A(AudioAssets.ResolvedAssetPath4, true, ActionCooldown.SoundPriority.bCT))
			{
				return false;
			}
			if (!rotationEffect.A(AudioAssets.ResolvedAssetPath5, true, ActionCooldown.SoundPriority.bCT))
			{
				return false;
			}
			return true;
		}
		public void ResetSprites()
		{
			primaryEffect.E();
			rotationEffect.E();
		}
		/// <summary>
		/// Mode 3 ignores the call. Modes 0 and 1 show the effect, while mode 2 only stores the
		/// position. Modes 0 and 2 make persistence call A(15). The other Start methods follow the
		/// same pattern with their own fields.
		/// </summary>
		public void StartPulse(Vector3? position)
		{
			if (table.GetRoundData(true).btx.bTj == 3)
			{
				return;
			}
			// The ref local aliases the field inside HeartsRules, so these writes change the
			// stored state and not a copy.
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			if (position != null)
			{
				state.Cap = position.Value;
			}
			else
			{
				state.Cap = new Vector3(0f, 0f, 0f);
			}
			// Progress restarts at 0 even if a pulse is already running, so a second call restarts
			// the animation.
			state.CaP = 0f;
			if (table.GetRoundData(true).btx.bTj <= 1)
			{
				state.Cao = true;
			}
			if (table.GetRoundData(true).btx.bTj == 0 || table.GetRoundData(true).btx.bTj == 2)
			{
				table.GetPersistence().A(15);
			}
			table.RecordActionTime();
		}
		/// <summary>
		/// Short aliases that forward to the named Start methods.
		/// </summary>
		public void A(Vector3? position) => StartPulse(position);
		public void A(Vector3? position, float angle) => StartRotation(position, angle);
		public void a(Vector3? position) => StartRipple(position);
		public void StartRotation(Vector3? position, float angle)
		{
			if (table.GetRoundData(true).btx.bTj == 3)
			{
				return;
			}
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			if (position != null)
			{
				state.Cas = position.Value;
			}
			else
			{
				state.Cas = new Vector3(0f, 0f, 0f);
			}
			// Draw uses this angle as the Z rotation of the sprite.
			state.CaT = angle;
			state.CaS = 0f;
			if (table.GetRoundData(true).btx.bTj <= 1)
			{
				state.Car = true;
			}
			if (table.GetRoundData(true).btx.bTj == 0 || table.GetRoundData(true).btx.bTj == 2)
			{
				table.GetPersistence().A(16);
			}
			table.RecordActionTime();
		}
		public void StartRipple(Vector3? position)
		{
			if (table.GetRoundData(true).btx.bTj == 3)
			{
				return;
			}
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			if (position != null)
			{
				state.CaR = position.Value;
			}
			else
			{
				state.CaR = new Vector3(0f, 0f, 0f);
			}
			state.Caq = 0f;
			if (table.GetRoundData(true).btx.bTj <= 1)
			{
				state.CaQ = true;
			}
			if (table.GetRoundData(true).btx.bTj == 0 || table.GetRoundData(true).btx.bTj == 2)
			{
				table.GetPersistence().A(17);
			}
			table.RecordActionTime();
		}
		public void StartFlash(Vector3? position)
		{
			if (table.GetRoundData(true).btx.bTj == 3)
			{
				return;
			}
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			if (position != null)
			{
				state.Cau = position.Value;
			}
			else
			{
				state.Cau = new Vector3(0f, 0f, 0f);
			}
			state.CaU = 0f;
			if (table.GetRoundData(true).btx.bTj <= 1)
			{
				state.Cat = true;
			}
			// Unlike the other effects, the flash calls d() on persistence instead of A with a
			// code.
			if (table.GetRoundData(true).btx.bTj == 0 || table.GetRoundData(true).btx.bTj == 2)
			{
				table.GetPersistence().d();
			}
			table.RecordActionTime();
		}
		/// <summary>
		/// Progress rates per unit of `Yv` are 2 for the pulse (up to 2), 0.75 for the rotation and
		/// ripple (up to 1), and 0.2 for the flash (up to 1). An effect therefore lasts about 1,
		/// 1.33, 1.33 or 5 units of accumulated `Yv`. On the frame it reaches its limit, the
		/// progress goes back to 0 and the flag is cleared.
		/// </summary>
		public void Update()
		{
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			if (state.Cao)
			{
				if (state.CaP < 2f)
				{
					// With `Yv` at 0.016, CaP grows by 0.032 per call, so the pulse ends after
					// about 63 calls.
					state.CaP += 2f * device.Yv;
					if (state.CaP >= 2f)
					{
						state.CaP = 0f;
						state.Cao = false;
					}
				}
				table.RecordActionTime();
			}
			if (state.Car)
			{
				if (state.CaS < 1f)
				{
					state.CaS += 0.75f * device.Yv;
					if (state.CaS >= 1f)
					{
						state.CaS = 0f;
						state.Car = false;
					}
				}
				table.RecordActionTime();
			}
			if (state.CaQ)
			{
				if (state.Caq < 1f)
				{
					state.Caq += 0.75f * device.Yv;
					if (state.Caq >= 1f)
					{
						state.Caq = 0f;
						state.CaQ = false;
					}
				}
				table.RecordActionTime();
			}
			if (state.Cat)
			{
				if (state.CaU < 1f)
				{
					state.CaU += 0.2f * device.Yv;
					if (state.CaU >= 1f)
					{
						state.CaU = 0f;
						state.Cat = false;
					}
				}
				table.RecordActionTime();
			}
		}
		public void Draw()
		{
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			if (state.Cao)
			{
				// At CaP = 1, scale is 0.4, width is 3.2, height is 4.8, shrink is 1, offset is
				// 0.6 and spread is 0.9. The cubic shrink pulls the halves inward faster late in
				// the pulse.
				float scale = state.CaP * 0.4f;
				float shrink = state.CaP * state.CaP * state.CaP;
				float width = 8f * scale;
				float offset = width / 2f - shrink;
				float height = 12f * scale;
				float spread = 2.25f * scale;
				// This skips drawing on the first frame, when CaP is 0 and every size is 0.
				if (width > 0f && height > 0f)
				{
					device.Yo.k();
					device.Yo.A(false, false);
					float alpha;
					// Alpha climbs to 0.5 at CaP = 0.5. After that, (2 - CaP) / 3 also gives 0.5
					// at that point and falls to 0 at CaP = 2, so the fade has no jump.
					if (state.CaP < 0.5f)
					{
						alpha = state.CaP;
					}
					else
					{
						alpha = (2f - state.CaP) / 3f;
					}
					primaryEffect.A(1f, 1f, 1f, alpha * 1.5f);
					// The left and right halves of the texture are drawn as separate quads, moved
					// apart by spread on X around the pulse position.
					primaryEffect.B(-width + offset, -height / 2f, width, height);
					device.Yo.B(state.Cap.X - spread, state.Cap.Y, state.Cap.Z);
					primaryEffect.B(new TexCoords(0.125f, 0.001f, 0.48f, 0.5f), false);
					primaryEffect.B(0f - offset, -height / 2f, width, height);
					device.Yo.B(state.Cap.X + spread, state.Cap.Y, state.Cap.Z);
					primaryEffect.B(new TexCoords(0.52f, 0.001f, 0.875f, 0.5f), false);
					device.Yo.p();
					device.Yo.L();
				}
			}
			if (state.Car)
			{
				// The quad grows from 2.1×2.7 at the start to 9.1×11.7 at the end while alpha
				// fades from 0.9 to 0.
				float width = (state.CaS + 0.3f) * 7f;
				float height = (state.CaS + 0.3f) * 9f;
				if (width > 0f && height > 0f)
				{
					device.Yo.k();
					device.Yo.A(false, false);
					float alpha = 1f - state.CaS;
					rotationEffect.A(1f, 1f, 1f, alpha * 0.9f);
					rotationEffect.B(-width / 2f, -height / 2f, width, height);
					var rotation = new Vector3(0f, 0f, state.CaT);
					device.Yo.A(state.Cas, rotation);
					rotationEffect.B(new TexCoords(0.1f, 0.1f, 0.9f, 0.9f), false);
					device.Yo.p();
					device.Yo.L();
				}
			}
			if (state.CaQ)
			{
				float size;
				// The ripple uses a larger size multiplier when AppEnvironment.V() is true.
				if (AppEnvironment.V())
				{
					size = state.Caq * 7f;
				}
				else
				{
					size = state.Caq * 4f;
				}
				if (size > 0f)
				{
					device.Yo.k();
					device.Yo.A(false, false);
					float alpha = 1f - state.Caq;
					primaryEffect.A(1f, 1f, 1f, alpha * 1.5f);
					primaryEffect.B(-size / 2f, -size / 2f, size, size);
					rippleRotation.Z += 6f * device.Yv;
					// Subtracting 2π keeps the spin angle in the range 0 to 2π no matter how many
					// frames it runs.
					if (rippleRotation.Z >= 6.2831855f)
					{
						rippleRotation.Z -= 6.2831855f;
					}
					device.Yo.A(state.CaR, rippleRotation);
					primaryEffect.B(new TexCoords(0.01f, 0.51f, 0.49f, 0.99f), false);
					device.Yo.p();
					device.Yo.L();
				}
			}
			if (state.Cat)
			{
				// The sine gives a size that rises from 0 to 30 at CaU = 0.5 and shrinks back to 0
				// at CaU = 1.
				float wave = (float)Math.Sin(state.CaU * 3.1415927f);
				float size = 0f + 30f * wave;
				Vector3 position;
				if (ba.A(state.Cau.X) > ba.A(state.Cau.Y))
				{
					position = new Vector3(state.Cau.X - state.Cau.X * 0f * state.CaU, state.Cau.Y, state.Cau.Z);
				}
				else
				{
					position = new Vector3(state.Cau.X, state.Cau.Y - state.Cau.Y * 0f * state.CaU, state.Cau.Z);
				}
				if (size > 0f)
				{
					device.Yo.k();
					device.Yo.A(false, false);
					primaryEffect.A(1f, 1f, 1f, 0.5f);
					primaryEffect.B(-size / 2f, -size / 2f, size, size);
					device.Yo.B(position);
					primaryEffect.B(new TexCoords(0.51f, 0.51f, 0.99f, 0.99f), false);
					device.Yo.p();
					device.Yo.L();
				}
			}
		}
		/// <summary>
		/// Only the flags are cleared. Progress values are left as they are, but every Start method
		/// resets them anyway.
		/// </summary>
		public void ClearEffects()
		{
			ref HeartsRules.dks state = ref table.GetHeartsRules().aQu;
			state.Cao = false;
			state.Car = false;
			state.CaQ = false;
			state.Cat = false;
		}
	}
}
