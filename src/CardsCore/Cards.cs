/*
 * Holds card display settings and a four-lane animation system that moves card snapshots between
 * card groups. Every animation entry point builds a fresh CardPile in Lanes[ActiveSlot] and fills
 * its sprites with copies of cards and their from/to indices. These entry points are MoveCards,
 * InsertCard, AnimateRearrange, AnimateSwap, StartCustomAnimation, and the BeginMoveBatch, AddMove
 * and CommitMoveBatch sequence. BeginAnimation then works out each sprite's position and angle
 * deltas and marks the lane active, and an active lane rejects new animations until it is cleared.
 * FinishSlot, which AllSlotsDone calls for each of the four lanes, steps a lane according to its
 * DeckStyle and clears finished Style1 lanes with their callbacks. Static helpers copy, swap and
 * compare Card values and convert them to Card.Tiny.
 */
using System.Collections.Generic;
using App.Packing;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StringResources;

namespace CardsCore
{
    public partial class Cards
    {
        /// <summary>
        /// Returns every display setting to its default and then resets the lanes through
        /// ResetSlots before the other reset calls. The default HalfCardScale of 0.5 keeps the rule
        /// that SetCardSizes maintains, where each half-scale component is half the matching
        /// CardScale component.
        /// </summary>
        public void Reset()
        {
            Held = false;
            SelectHandler = null;
            DrawHandler = null;
            Dimmed = false;
            CardScale = new Vector3(1f);
            HalfCardScale = new Vector3(0.5f, 0.5f, 0.5f);
            MaxCardScale = new Vector3(1f, 1f, 1f);
            Flipped = false;
            // Reset uses this backdrop value as its default.
            Backdrop = ActionCooldown.SoundPriority.bCs;
            Visible = false;
            Viewport = null;
            ShadowEnabled = false;
            ShadowDistance = 0f;
            GlowEnabled = false;
            GlowRadius = 0f;
            JP = false;
            Jp = false;
            JQ = 0f;
            Jq = 0f;
            JR = false;
            JS = false;
            JT = false;
            Jr = 0f;
            Js = 0f;
            Jt = 0f;
            ResetSlots();
            ResetState();
            U();
            aB();
            aJ();
        }

        public void Refresh()
        {
            // The four refresh steps run in this fixed order.
            aj();
            u();
            ResetAndClear();
            aL();
        }

        public void Hold()
        {
            Held = true;
        }

        public void Release()
        {
            Held = false;
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// A zero or negative argument leaves that component unchanged, so a caller can pass 0 for
        /// any size it does not want to change. The half scale is always recomputed from CardScale
        /// afterwards. For example, after SetCardSizes(2, 0, 0, 0, 0, 0) on default scales,
        /// CardScale is (2, 1, 1) and HalfCardScale is (1, 0.5, 0.5). The max scale plays no part
        /// in the halves.
        /// </summary>
        public void SetCardSizes(float width, float height, float depth, float maxWidth, float maxHeight, float maxDepth)
        {
            if (width > 0f)
            {
                CardScale.X = width;
            }
            if (height > 0f)
            {
                CardScale.Y = height;
            }
            if (depth > 0f)
            {
                CardScale.Z = depth;
            }
            if (maxWidth > 0f)
            {
                MaxCardScale.X = maxWidth;
            }
            if (maxHeight > 0f)
            {
                MaxCardScale.Y = maxHeight;
            }
            if (maxDepth > 0f)
            {
                MaxCardScale.Z = maxDepth;
            }
            HalfCardScale.X = CardScale.X / 2f;
            HalfCardScale.Y = CardScale.Y / 2f;
            HalfCardScale.Z = CardScale.Z / 2f;
            // Runs only after both the full and half scales are final.
            ag();
        }

        /// <summary>
        /// Only values strictly between 0 and 1 are kept. Anything else, including exactly 0 or 1,
        /// stores 0 and clears the matching flag. tiltX goes to Jq and Jp, and tiltY goes to JQ and
        /// JP.
        /// </summary>
        public void SetTilt(float tiltX, float tiltY)
        {
            if (tiltX > 0f && tiltX < 1f)
            {
                Jq = tiltX;
                Jp = true;
            }
            else
            {
                Jq = 0f;
                Jp = false;
            }
            if (tiltY > 0f && tiltY < 1f)
            {
                JQ = tiltY;
                JP = true;
                // The early return skips the fallback below, which clears the Y tilt.
                return;
            }
            JQ = 0f;
            JP = false;
        }

        /// <summary>
        /// Angles arrive in degrees and are stored in radians, using the factor pi/180. For
        /// example, 90 becomes about 1.5708. A zero or negative angle clears its flag and stores 0,
        /// so negative rotations cannot be expressed here.
        /// </summary>
        public void SetAngles(float angleX, float angleY, float angleZ)
        {
            if (angleX > 0f)
            {
                Jr = angleX * 0.017453292f;
                JR = true;
            }
            else
            {
                Jr = 0f;
                JR = false;
            }
            if (angleY > 0f)
            {
                Js = angleY * 0.017453292f;
                JS = true;
            }
            else
            {
                Js = 0f;
                JS = false;
            }
            if (angleZ > 0f)
            {
                Jt = angleZ * 0.017453292f;
                JT = true;
                return;
            }
            Jt = 0f;
            JT = false;
        }

        public void SetSelectHandler(GroupChanged handler)
        {
            SelectHandler = handler;
        }

        public void SetDrawHandler(CardEventHandler handler)
        {
            DrawHandler = handler;
        }

        /// <summary>
        /// Disabling leaves the stored distance untouched, and value is ignored in that case.
        /// </summary>
        public void SetShadow(bool enabled, float value)
        {
            ShadowEnabled = enabled;
            if (enabled)
            {
                ShadowDistance = value;
            }
        }

        /// <summary>
        /// As with SetShadow, turning the glow off keeps the last radius.
        /// </summary>
        public void SetGlow(bool enabled, float radius)
        {
            GlowEnabled = enabled;
            if (enabled)
            {
                GlowRadius = radius;
            }
        }

        /// <summary>
        /// Adds one card depth for each card above the first. For example, with value 2, count 3
        /// and CardScale.Z 0.1, the result is 2 + 2 * 0.1 = 2.2. A count of 0 or 1 returns value
        /// unchanged.
        /// </summary>
        public float ComputeStackOffset(float value, int count)
        {
            if (count < 2)
            {
                return value;
            }
            return value + (count - 1) * CardScale.Z;
        }

        public void SetViewport(in Viewport vp)
        {
            Viewport = vp;
        }

        /// <summary>
        /// Builds a viewport from the area's X, Y, W and H.
        /// </summary>
        public void SetViewportArea(in IDimension area)
        {
            Viewport = new Viewport(area.X, area.Y, area.W, area.H);
        }

        public void ClearViewport()
        {
            Viewport = null;
        }

        /// <summary>
        /// Without Timing.Yo the method returns false and leaves world at (0, 0, screenZ), so the
        /// out value is always assigned. Otherwise world is seeded with screenZ and handed by ref
        /// to Yo.A together with the current Viewport, and the result of that call decides the
        /// return value.
        /// </summary>
        public bool TryProjectToWorld(in Vector2 pos, float screenZ, out Vector3 world)
        {
            if (Timing.Yo == null)
            {
                world.X = 0f;
                world.Y = 0f;
                world.Z = screenZ;
                return false;
            }
            world = new Vector3(0f, 0f, screenZ);
            if (!Timing.Yo.A(in Viewport, in pos, screenZ, ref world))
            {
                return false;
            }
            return true;
        }

        public float GetWidth()
        {
            return CardScale.X;
        }

        public float GetHeight()
        {
            return CardScale.Y;
        }

        /// <summary>
        /// Returns false and logs when either card is null. Otherwise it copies source onto target
        /// through the same A overload that SwapCards and AnimateRearrange use, passing the
        /// clearAnim and refreshTextures flags through.
        /// </summary>
        public static bool SyncCard(Card target, in Card source, bool clearAnim, bool refreshTextures)
        {
            if (target == null || source == null)
            {
                Logger.K(null);
                return false;
            }
            target.A(in source, false, clearAnim, refreshTextures);
            return true;
        }

        /// <summary>
        /// Both snapshots are taken before anything is overwritten, because first is changed before
        /// second reads from it.
        /// </summary>
        public static bool SwapCards(Card first, Card second, bool swapBaseValues)
        {
            if (first == null || second == null)
            {
                Logger.K(null);
                return false;
            }
            // Without firstCopy, the second copy step would read the already overwritten first
            // card.
            Card firstCopy = new Card(first, false);
            Card secondCopy = new Card(second, false);
            first.A(in second, false, true, true);
            second.A(in firstCopy, false, true, true);
            // When base values are not swapped, the six fields that CopyCardFields handles are put
            // back from each card's own snapshot. Those fields therefore stay with their original
            // card, while everything else follows the swap.
            if (!swapBaseValues)
            {
                CopyCardFields(first, in firstCopy);
                CopyCardFields(second, in secondCopy);
            }
            return true;
        }

        /// <summary>
        /// Writes suit, rank and deck number into the given Tiny, cast to sbyte. The method always
        /// returns true.
        /// </summary>
        public static bool SetTiny(Card.Tiny tiny, Suit suit, Rank rank, sbyte deckNum)
        {
            tiny.Suit = (sbyte)suit;
            tiny.Rank = (sbyte)rank;
            tiny.DeckNum = deckNum;
            return true;
        }

        /// <summary>
        /// A null card logs and returns the sentinel Suit -1, Rank -1, DeckNum 0, which matches
        /// what ResetTiny writes.
        /// </summary>
        public static Card.Tiny ToTiny(Card card)
        {
            if (card == null)
            {
                Logger.h(StringTable.GetString2071());
                return new Card.Tiny
                {
                    Suit = -1,
                    Rank = -1,
                    DeckNum = 0
                };
            }
            return new Card.Tiny
            {
                Suit = (sbyte)card.IL,
                Rank = (sbyte)card.Il,
                DeckNum = card.IM
            };
        }

        /// <summary>
        /// Copies exactly six fields and then calls m() on the target. SwapCards relies on this set
        /// of fields to restore values on each card.
        /// </summary>
        public static bool CopyCardFields(Card target, in Card fromCard)
        {
            if (target == null || fromCard == null)
            {
                Logger.K(null);
                return false;
            }
            target.In = fromCard.In;
            target.IO = fromCard.IO;
            target.IP = fromCard.IP;
            target.Ip = fromCard.Ip;
            target.Ir = fromCard.Ir;
            target.IS = fromCard.IS;
            target.m();
            return true;
        }

        /// <summary>
        /// Compares rank (Il) first and then suit (IL). Deck number and all other state are
        /// ignored.
        /// </summary>
        public static bool SameRankAndSuit(Card first, Card second)
        {
            if (first.Il != second.Il)
            {
                return false;
            }
            if (first.IL != second.IL)
            {
                return false;
            }
            return true;
        }

        public static void ResetTiny(Card.Tiny tiny)
        {
            tiny.Suit = -1;
            tiny.Rank = -1;
            tiny.DeckNum = 0;
        }

        /// <summary>
        /// Setting the handler also raises completionSet, even when null is passed.
        /// HasCompletionHandler therefore reports whether a handler was set, not whether the stored
        /// delegate is non-null.
        /// </summary>
        public void SetCompletionHandler(SeedCallback callback)
        {
            completionHandler = callback;
            completionSet = true;
        }

        public bool HasCompletionHandler()
        {
            return completionSet;
        }

        /// <summary>
        /// A null handler only logs, so the seed is dropped.
        /// </summary>
        public void NotifyCompletion(uint seed)
        {
            if (completionHandler == null)
            {
                Logger.L(null);
                return;
            }
            completionHandler(seed);
        }

        /// <summary>
        /// Returns false with only url assigned when the localized base string fails the CardUtil.A
        /// check. In that case rawUrl and snippets stay null. On success, rawUrl is built from a
        /// formatted count of 10, a localized middle part and the report keys, and snippets holds
        /// ten wrapped lines.
        /// </summary>
        public bool TryBuildReport(out string url, out string rawUrl, out List<string> snippets)
        {
            rawUrl = null;
            snippets = null;
            url = Localization.D(StringTable.GetString2072())?.COL;
            if (CardUtil.A(url))
            {
                Logger.h(StringTable.GetString2073());
                return false;
            }
            int num = 10;
            rawUrl = Localization.A(StringTable.GetString2074(), num.ToString());
            rawUrl += StringTable.GetString2075() + Localization.D(StringTable.GetString2076())?.COL + StringTable.GetString2077();
            string[] keys = ReportKeys;
            for (int i = 0; i < keys.Length; i++)
            {
                string asString = keys[i];
                // Each key is looked up under a prefixed, character-replaced name. If the lookup
                // result fails CardUtil.a, the raw key is used instead.
                string localized = Localization.D(StringTable.GetString2078() + asString.Replace(StringTable.GetString200(), StringTable.GetString17()))?.COL;
                rawUrl += (CardUtil.a(localized) ? localized : asString);
                // Separators depend on position. With 6 keys, index 2 (6/2 - 1) gets the first
                // special separator and index 4 (6 - 2) gets the second. Index 5, the last, gets
                // the closing string, and indices 0, 1 and 3 get the ordinary separator. With 2
                // keys both special indices are 0, and the first branch wins.
                if (i == keys.Length / 2 - 1)
                {
                    rawUrl += StringTable.GetString2079();
                }
                else if (i == keys.Length - 2)
                {
                    rawUrl += StringTable.GetString2080();
                }
                else
                {
                    rawUrl += (i < keys.Length - 1 ? StringTable.GetString501() : StringTable.GetString39());
                }
            }
            snippets = new List<string>();
            // Every snippet shares this prefix and the suffix below and differs only in its middle
            // string.
            string text = ReportIndent + StringTable.GetString48();
            string text2 = StringTable.GetString225();
            snippets.Add(text + StringTable.GetString2081() + text2);
            snippets.Add(text + StringTable.GetString2082() + text2);
            snippets.Add(text + StringTable.GetString2083() + text2);
            snippets.Add(text + StringTable.GetString2084() + text2);
            snippets.Add(text + StringTable.GetString2085() + text2);
            snippets.Add(text + StringTable.GetString2086() + text2);
            snippets.Add(text + StringTable.GetString2087() + text2);
            snippets.Add(text + StringTable.GetString2088() + text2);
            snippets.Add(text + StringTable.GetString2089() + text2);
            snippets.Add(text + StringTable.GetString2090() + text2);
            return true;
        }

        /// <summary>
        /// Gives each of the four lanes an empty pile and drops all lane callbacks. It also
        /// restores the speed holder, the active lane 0, the duration and the face-down default.
        /// DeltaSource is recreated from Speed here, so it starts at 1.
        /// </summary>
        public void ResetSlots()
        {
            for (int i = 0; i < 4; i++)
            {
                Lanes[i] = new CardPile(0);
            }
            Speed = 1f;
            DeltaSource = new FloatHolder(Speed);
            for (int j = 0; j < 4; j++)
            {
                SlotHandlers[j] = null;
            }
            SlotChanged = null;
            CardMoved = null;
            ActiveSlot = 0;
            Duration = 3f;
            FaceDown = false;
            ArcHeight = 3f;
            SlotCleared = null;
            StateChanged = null;
        }

        public void SetSpeed(float value)
        {
            ArcHeight = value;
        }

        public void SetSlotChangedHandler(SlotRequested handler)
        {
            SlotChanged = handler;
        }

        public void SetCardMovedHandler(CardPlaced handler)
        {
            CardMoved = handler;
        }

        /// <summary>
        /// slot is one-based: 0 or a negative value does nothing, and both handlers receive slot -
        /// 1. For example, slot 3 reaches the handlers as 2.
        /// </summary>
        public void RaiseCardMoved(int slot, DeckStyle style, CardSprite sprite, bool flag)
        {
            if (slot > 0)
            {
                SlotChanged?.Invoke(slot - 1);
                CardMoved?.Invoke(slot - 1, style, sprite, flag);
            }
        }

        /// <summary>
        /// Replaces the holder as well, so any holder installed with SetSpeedHolder is discarded.
        /// </summary>
        public void SetSpeedValue(float value)
        {
            Speed = value;
            DeltaSource = new FloatHolder(Speed);
        }

        /// <summary>
        /// A null holder falls back to a new holder that wraps the current Speed, so DeltaSource is
        /// never left null here.
        /// </summary>
        public void SetSpeedHolder(FloatHolder holder)
        {
            if (holder != null)
            {
                DeltaSource = holder;
            }
            else
            {
                DeltaSource = new FloatHolder(Speed);
            }
        }

        public float GetDuration()
        {
            return Duration;
        }

        public void SetDuration(float value)
        {
            Duration = value;
        }

        /// <summary>
        /// Most animation methods work on Lanes[ActiveSlot], so this must be called before starting
        /// an animation in another lane. An out-of-range slot is logged and leaves ActiveSlot
        /// unchanged.
        /// </summary>
        public void SetActiveSlot(int slot)
        {
            if (slot >= 0 && slot < 4)
            {
                ActiveSlot = slot;
            }
            else
            {
                Logger.h(StringTable.GetString2091() + slot);
            }
        }

        /// <summary>
        /// Indices outside 0 to 3 are logged and ignored. ClearSlotWithCallbacks invokes the
        /// handler stored here whenever that lane is cleared.
        /// </summary>
        public void SetSlotHandler(int slot, DropHandler handler)
        {
            if (slot >= 0 && slot < 4)
            {
                SlotHandlers[slot] = handler;
            }
            else
            {
                Logger.h(StringTable.GetString2092() + slot);
            }
        }

        public void SetActiveSlotHandler(DropHandler handler)
        {
            SetSlotHandler(ActiveSlot, handler);
        }

        /// <summary>
        /// FaceDown only takes effect when BeginAnimation next runs, because that is where it is
        /// copied into the pile's Locked flag. To change a lane that is already running, use
        /// SetSlotFaceDown.
        /// </summary>
        public void SetFaceDown(bool faceDown)
        {
            Logger.h(StringTable.GetString2093());
            FaceDown = faceDown;
        }

        /// <summary>
        /// Changes Locked on the running pile of the active lane. An inactive lane is logged and
        /// left alone.
        /// </summary>
        public void SetSlotFaceDown(bool locked)
        {
            Logger.h(StringTable.GetString2093());
            if (!Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2094());
            }
            else
            {
                Lanes[ActiveSlot].Locked = locked;
            }
        }

        /// <summary>
        /// Moves one card and lets the default index rules choose the source: a negative index
        /// means the top of from.
        /// </summary>
        public bool MoveCard(CardGroup from, CardGroup to, bool? swapBaseVals, float speed, MoveHandler onComplete, bool clearAnim)
        {
            return MoveCard(from, to, -1, swapBaseVals, speed, onComplete, clearAnim);
        }

        public bool MoveCard(CardGroup from, CardGroup to, int bIndex, bool? swapBaseVals, float speed, MoveHandler onComplete, bool clearAnim)
        {
            // Single-card form of MoveCards: count 1, rows 1, unsorted, order 0.
            return MoveCards(1, 1, false, 0, from, to, bIndex, swapBaseVals, speed, onComplete, clearAnim);
        }

        public bool MoveCards(int count, int rows, sbyte order, CardGroup from, CardGroup to, bool? faceUp, float speed, MoveHandler onComplete, bool clearAnim)
        {
            return MoveCards(count, rows, false, order, from, to, -1, faceUp, speed, onComplete, clearAnim);
        }

        /// <summary>
        /// Refuses to start while the active lane is running. It also refuses a count of 0 or less,
        /// a speed of 0 or less, a source with too few cards, or a target that lacks room. A move
        /// within one group skips the room check. The checks run before the lane's pile is
        /// replaced, so a rejected call leaves a running animation intact.
        /// </summary>
        public bool MoveCards(int count, int rows, bool sorted, sbyte order, CardGroup from, CardGroup to, int startIndex, bool? faceUp, float speed, MoveHandler onComplete, bool clearAnim)
        {
            if (Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2095());
                return false;
            }
            if (count <= 0 || speed <= 0f)
            {
                Logger.h(StringTable.GetString2096());
                return false;
            }
            if (from == null || from.f() < count)
            {
                Logger.h(StringTable.GetString2097());
                return false;
            }
            if (to == null)
            {
                Logger.h(StringTable.GetString2098());
                return false;
            }
            if (!ReferenceEquals(from, to) && to.f() + count > to.R())
            {
                Logger.h(StringTable.GetString2099());
                return false;
            }
            // This combination is only logged, and the move goes ahead.
            if (startIndex >= 0 && rows != 1 && !sorted)
            {
                Logger.h(StringTable.GetString2100());
            }
            if (sorted)
            {
                Logger.T(null);
            }
            Lanes[ActiveSlot] = new CardPile(count);
            Lanes[ActiveSlot].Rows = rows;
            // An unsorted multi-row move needs one row per card. For example, count 3 with rows 2
            // is rejected. It is also marked Hidden, which makes FinishSlot use StartLaneSequence
            // for it.
            if (!sorted && rows > 1)
            {
                if (rows != count)
                {
                    Logger.h(StringTable.GetString2101());
                    return false;
                }
                Lanes[ActiveSlot].Hidden = true;
                Lanes[ActiveSlot].Mode = order;
            }
            else if (sorted && !ReferenceEquals(from, to))
            {
                Lanes[ActiveSlot].Sorted = true;
                Lanes[ActiveSlot].Shuffled = false;
            }
            // Source indices count down from the top unless startIndex is given. Worked example:
            // from.f() is 5, count is 2 and startIndex is -1, so bIndex is 4 and then 3. A sorted
            // move with order 1 reverses this to 3 and then 4. With to.f() at 3, destinations are
            // 3 and 4, or 4 and 3 when order is 2. Within one group the destination equals 4 minus
            // i.
            for (int i = 0; i < count; i++)
            {
                CardSprite sprite = Lanes[ActiveSlot].Sprites[i];
                int bIndex;
                int num;
                if (!ReferenceEquals(from, to))
                {
                    if (startIndex < 0)
                    {
                        bIndex = from.f() - 1 - i;
                    }
                    else
                    {
                        bIndex = startIndex + i;
                    }
                    if (sorted && order == 1)
                    {
                        if (startIndex < 0)
                        {
                            bIndex = from.f() - 1 - (count - 1 - i);
                        }
                        else
                        {
                            bIndex = startIndex + (count - 1 - i);
                        }
                    }
                    if (order == 2)
                    {
                        num = to.f() + (count - 1 - i);
                    }
                    else
                    {
                        num = to.f() + i;
                    }
                }
                else
                {
                    if (startIndex < 0)
                    {
                        bIndex = from.f() - 1 - i;
                    }
                    else
                    {
                        bIndex = startIndex + i;
                    }
                    num = from.f() - 1 - i;
                }
                // Every computed pair is range-checked before any card is read. An out-of-range
                // pair stops the whole move.
                if (bIndex < 0 || bIndex >= from.f() || num < 0 || num >= to.R())
                {
                    Logger.M(null);
                    return false;
                }
                Card source = from.A(bIndex);
                Card target = to.A(num, true);
                // Card keeps a snapshot of the source, and SourceCard keeps a snapshot of the
                // target slot. clearAnim then acts on the live target card, and the snapshot is
                // already taken at that point.
                sprite.Card = new Card(source, false);
                sprite.SourceCard = new Card(target, false);
                if (clearAnim && target != null)
                {
                    target.L();
                }
                sprite.FrameIndex = (short)bIndex;
                sprite.Frame = (short)num;
                // When faceUp is given it overrides the face on the target snapshot only. Without
                // it, the source card's face is carried over.
                if (faceUp.HasValue)
                {
                    sprite.SourceCard.Im = faceUp.Value;
                }
                else
                {
                    sprite.SourceCard.Im = source.Im;
                }
                sprite.Group = from;
                sprite.TargetGroup = to;
                sprite.Alpha = speed;
                sprite.TargetCard = new Card(source, false);
                sprite.Flags = 0;
            }
            Lanes[ActiveSlot].Style = DeckStyle.Style1;
            // Dirty is taken from the source group's RotateReverse setting before BeginAnimation
            // runs.
            Lanes[ActiveSlot].Dirty = from.iB.RotateReverse;
            return BeginAnimation(speed, onComplete);
        }

        /// <summary>
        /// Inserts one card from one group into another group and animates the cards that are
        /// already there. Sprite 0 holds the moving card, and sprites 1 to n hold the target's
        /// existing cards. A negative aSrcInd means the top of from. A negative aDestInd means one
        /// past the end of to.
        /// </summary>
        public bool InsertCard(CardGroup from, int aSrcInd, CardGroup to, int aDestInd, bool? altFaces, float speed, MoveHandler onComplete)
        {
            if (Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2095());
                return false;
            }
            if (speed <= 0f)
            {
                Logger.h(StringTable.GetString2102());
                return false;
            }
            if (from == null || from.f() < 1)
            {
                Logger.h(StringTable.GetString2097());
                return false;
            }
            if (to == null)
            {
                Logger.h(StringTable.GetString2098());
                return false;
            }
            // Insertion needs two different groups. A reorder within one group has to use
            // MoveCards or AnimateSwap instead.
            if (ReferenceEquals(from, to))
            {
                Logger.h(StringTable.GetString2103());
                return false;
            }
            if (!ReferenceEquals(from, to) && to.f() + 1 > to.R())
            {
                Logger.h(StringTable.GetString2099());
                return false;
            }
            if (aSrcInd < 0)
            {
                aSrcInd = from.f() - 1;
            }
            if (aSrcInd < 0 || aSrcInd >= from.f())
            {
                Logger.h(StringTable.GetString2104() + aSrcInd);
                return false;
            }
            if (aDestInd < 0)
            {
                aDestInd = to.f();
            }
            // aDestInd may equal to.f(), which appends at the end, but it must still be below
            // to.R().
            if (aDestInd < 0 || aDestInd > to.f() || aDestInd >= to.R())
            {
                Logger.h(StringTable.GetString2105() + aDestInd);
                return false;
            }
            Lanes[ActiveSlot] = new CardPile(to.f() + 1);
            CardPile pile = Lanes[ActiveSlot];
            // The pile uses one row per sprite, and it is hidden and set to mode 0.
            pile.Rows = pile.Capacity();
            pile.Hidden = true;
            pile.Mode = 0;
            for (short num = 0; num < to.f(); num = (short)(num + 1))
            {
                CardSprite sprite = pile.Sprites[num + 1];
                Card existing = to.B(num);
                sprite.FrameIndex = num;
                sprite.Card = new Card(existing, false);
                sprite.TargetCard = new Card(existing, false);
                sprite.Group = to;
            }
            // The group is mutated here, which is why the existing cards were snapshotted into
            // sprites 1..n first: those copies hold the pre-insert positions that the animation
            // starts from. The card is added on top, and its slot then moves to aDestInd.
            to.A(from.A(aSrcInd), false, false, true);
            to.Cards.Insert(aDestInd, to.Cards[to.f() - 1]);
            to.Cards.RemoveAt(to.f());
            // The target is laid out again with the inserted card in place, so the A reads that
            // follow see post-insert positions.
            to.A(to.f(), false, 0f, 0f, 0f, 0f, false);
            // Existing cards before aDestInd keep their index, and cards at or after it shift up
            // by one. Example: 3 existing cards and aDestInd 1 give loop index 0 frame 0, index 1
            // frame 2 and index 2 frame 3. Frame 1 goes to sprite 0, the inserted card.
            for (short num2 = 0; num2 < to.f() - 1; num2 = (short)(num2 + 1))
            {
                CardSprite sprite2 = pile.Sprites[num2 + 1];
                Card card = null;
                if (num2 < aDestInd)
                {
                    card = to.B(num2);
                    sprite2.Frame = num2;
                }
                else
                {
                    card = to.A(num2 + 1);
                    sprite2.Frame = (short)(num2 + 1);
                }
                if (card != null)
                {
                    sprite2.SourceCard = new Card(card, false);
                    if (altFaces.HasValue)
                    {
                        sprite2.SourceCard.Im = altFaces.Value;
                    }
                    else
                    {
                        // With no override, the face is read from the card that now sits at this
                        // sprite's frame.
                        sprite2.SourceCard.Im = to.B(sprite2.Frame).Im;
                    }
                }
                sprite2.TargetGroup = to;
            }
            CardSprite sprite3 = pile.Sprites[0];
            Card moving = from.A(aSrcInd);
            Card placed = to.A(aDestInd);
            sprite3.Card = new Card(moving, false);
            sprite3.SourceCard = new Card(placed, false);
            sprite3.TargetCard = new Card(moving, false);
            sprite3.FrameIndex = (short)aSrcInd;
            sprite3.Frame = (short)aDestInd;
            if (altFaces.HasValue)
            {
                sprite3.SourceCard.Im = altFaces.Value;
            }
            else
            {
                sprite3.SourceCard.Im = moving.Im;
            }
            sprite3.Group = from;
            sprite3.TargetGroup = to;
            // The second layout call makes sure the group's final arrangement is in place before
            // BeginAnimation reads group positions.
            to.U();
            to.A(to.f(), false, 0f, 0f, 0f, 0f, false);
            // Each sprite, including sprite 0, gets the same speed and cleared flags.
            // BeginAnimation clears Flags again.
            for (int i = 0; i < pile.Capacity(); i++)
            {
                sprite3 = pile.Sprites[i];
                sprite3.Alpha = speed;
                sprite3.Flags = 0;
            }
            // Style4 lanes are handled by ResolveLane in FinishSlot.
            pile.Style = DeckStyle.Style4;
            pile.Dirty = from.iB.RotateReverse;
            return BeginAnimation(speed, onComplete);
        }

        public void SetPileUpdatedHandler(PileUpdated handler)
        {
            SlotCleared = handler;
        }

        /// <summary>
        /// Shared last step of every animation entry point. It works on Lanes[ActiveSlot] and sets
        /// TargetCard.IN on every sprite, so each caller must fill TargetCard for all Capacity()
        /// sprites first. A speed of 0 or less keeps the pile's current Fanning, and a null
        /// onComplete keeps its current SlotChanged. CommitMoveBatch relies on both. The method
        /// always returns true.
        /// </summary>
        public bool BeginAnimation(float speed, MoveHandler onComplete)
        {
            CardPile pile = Lanes[ActiveSlot];
            // The pile-updated handler is one-shot: it fires for the next animation start only and
            // is then cleared.
            if (SlotCleared != null)
            {
                SlotCleared(ActiveSlot, pile);
                SlotCleared = null;
            }
            if (onComplete != null)
            {
                pile.SlotChanged = onComplete;
            }
            if (speed > 0f)
            {
                pile.Fanning = speed;
            }
            // Columns is set to zero here and serves as the progress counter for the run. Its use
            // as a fill counter by AddMove ends at this point.
            pile.Columns = 0;
            pile.Height = 0f;
            pile.Locked = FaceDown;
            if (pile.Sorted)
            {
                TryPrepareLane(ActiveSlot);
            }
            // Each run gets a new CardGroup that is not tied to any of the source or target
            // groups.
            pile.Group = new CardGroup(this, (string)null);
            for (int i = 0; i < pile.Capacity(); i++)
            {
                CardSprite sprite = pile.Sprites[i];
                // Position comes from the source group and StartPosition from the target group,
                // and EndPosition holds the difference between them. A sprite with no target
                // group, as in AnimateSwap, gets a zero offset. A sprite with no group at all gets
                // zeros everywhere.
                if (sprite.Group != null && sprite.TargetGroup != null)
                {
                    sprite.Position = sprite.Group.iB.Pos;
                    sprite.StartPosition = sprite.TargetGroup.iB.Pos;
                    sprite.Scale = sprite.Group.iB.Angle;
                    sprite.Opacity = sprite.TargetGroup.iB.Angle;
                }
                else if (sprite.Group != null)
                {
                    sprite.Position = sprite.Group.iB.Pos;
                    sprite.StartPosition = sprite.Group.iB.Pos;
                    sprite.Scale = sprite.Group.iB.Angle;
                    sprite.Opacity = sprite.Group.iB.Angle;
                }
                else
                {
                    sprite.Position = Vector3.Zero;
                    sprite.StartPosition = Vector3.Zero;
                    sprite.Scale = 0f;
                    sprite.Opacity = 0f;
                }
                sprite.EndPosition.X = sprite.StartPosition.X - sprite.Position.X;
                sprite.EndPosition.Y = sprite.StartPosition.Y - sprite.Position.Y;
                sprite.EndPosition.Z = sprite.StartPosition.Z - sprite.Position.Z;
                // The angle delta is wrapped into the range -pi to pi by shifting Opacity one full
                // turn, so the card turns the short way. For example, Scale 0.1 and Opacity 6.2
                // give 6.1, which is above pi. Opacity becomes about -0.083 and the delta becomes
                // about -0.183.
                sprite.Rotation = sprite.Opacity - sprite.Scale;
                if (sprite.Rotation > MathHelper.Pi)
                {
                    sprite.Opacity -= MathHelper.TwoPi;
                    sprite.Rotation = sprite.Opacity - sprite.Scale;
                }
                if (sprite.Rotation < -MathHelper.Pi)
                {
                    sprite.Opacity += MathHelper.TwoPi;
                    sprite.Rotation = sprite.Opacity - sprite.Scale;
                }
                sprite.Flags = 0;
                sprite.Speed = 0f;
                sprite.TargetCard.IN = true;
            }
            // The lane counts as running only from this point. StateChanged reports (lane, true,
            // false), where clearing lanes report (lane, false, true).
            pile.Active = true;
            StateChanged?.Invoke(ActiveSlot, true, false);
            return true;
        }

        public void SetStateChangedHandler(IndexFlagsChanged handler)
        {
            StateChanged = handler;
        }

        /// <summary>
        /// Opens a batch that AddMove fills one sprite at a time and CommitMoveBatch starts. The
        /// lane is not active yet, but its Style1 pile with capacity count is what AddMove and
        /// CommitMoveBatch check for. speed and onComplete are stored on the pile now, because the
        /// commit passes neither.
        /// </summary>
        public bool BeginMoveBatch(int count, int rows, float speed, MoveHandler onComplete)
        {
            if (Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2095());
                return false;
            }
            if (count <= 0)
            {
                Logger.h(StringTable.GetString2106() + count);
                return false;
            }
            if (speed <= 0f)
            {
                Logger.h(StringTable.GetString2107() + speed);
                return false;
            }
            Lanes[ActiveSlot] = new CardPile(count);
            Lanes[ActiveSlot].Rows = rows;
            // Like MoveCards, a multi-row batch needs one row per card, and it is marked Hidden.
            if (rows > 1)
            {
                if (rows != count)
                {
                    Logger.h(StringTable.GetString2101());
                    return false;
                }
                Lanes[ActiveSlot].Hidden = true;
            }
            Lanes[ActiveSlot].Style = DeckStyle.Style1;
            Lanes[ActiveSlot].Fanning = speed;
            Lanes[ActiveSlot].SlotChanged = onComplete;
            return true;
        }

        /// <summary>
        /// Adds one move to an open batch at sprite index Columns and then advances Columns. A
        /// destination index of -1 is accepted: the sprite then gets a blank SourceCard and Frame
        /// -1. A full batch, where Columns has reached Capacity(), or a move within one group is
        /// rejected.
        /// </summary>
        public bool AddMove(CardGroup from, int aSrcInd, CardGroup to, int aDestInd, bool? faceUp, bool clearAnim)
        {
            if (Lanes[ActiveSlot].Active || Lanes[ActiveSlot].Style != DeckStyle.Style1)
            {
                Logger.h(StringTable.GetString2108());
                return false;
            }
            if (from == null || aSrcInd < 0 || aSrcInd >= from.f())
            {
                Logger.h(StringTable.GetString2109());
                return false;
            }
            if (to == null || aDestInd < -1 || aDestInd >= to.R())
            {
                Logger.h(StringTable.GetString2110());
                return false;
            }
            if (Lanes[ActiveSlot].Columns < 0 || Lanes[ActiveSlot].Columns >= Lanes[ActiveSlot].Capacity())
            {
                Logger.h(StringTable.GetString2111() + Lanes[ActiveSlot].Columns + StringTable.GetString316());
                return false;
            }
            if (ReferenceEquals(from, to))
            {
                Logger.h(StringTable.GetString2112());
                return false;
            }
            CardSprite sprite = Lanes[ActiveSlot].Sprites[Lanes[ActiveSlot].Columns];
            Card c = from.A(aSrcInd);
            Card a = null;
            if (aDestInd >= 0)
            {
                a = to.A(aDestInd, true);
            }
            sprite.Card = new Card(c, false);
            if (a != null)
            {
                sprite.SourceCard = new Card(a, false);
            }
            else
            {
                sprite.SourceCard = new Card();
            }
            // Unlike MoveCards, clearAnim here acts on the snapshot of the target card and leaves
            // the live card alone.
            if (clearAnim)
            {
                sprite.SourceCard.L();
            }
            sprite.FrameIndex = (short)aSrcInd;
            sprite.Frame = (short)aDestInd;
            if (faceUp.HasValue)
            {
                sprite.SourceCard.Im = faceUp.Value;
            }
            else
            {
                sprite.SourceCard.Im = c.Im;
            }
            sprite.Group = from;
            sprite.TargetGroup = to;
            // Each batched sprite takes the speed stored by BeginMoveBatch.
            sprite.Alpha = Lanes[ActiveSlot].Fanning;
            sprite.TargetCard = new Card(c, false);
            sprite.Flags = 0;
            Lanes[ActiveSlot].Columns++;
            return true;
        }

        /// <summary>
        /// Starts a batch only after exactly Capacity() moves have been added. A partially filled
        /// batch is refused and stays open. Passing -1 and null to BeginAnimation keeps the speed
        /// and completion callback that BeginMoveBatch set.
        /// </summary>
        public bool CommitMoveBatch(bool sorted)
        {
            if (Lanes[ActiveSlot].Active || Lanes[ActiveSlot].Style != DeckStyle.Style1)
            {
                Logger.h(StringTable.GetString2108());
                return false;
            }
            if (Lanes[ActiveSlot].Columns != Lanes[ActiveSlot].Capacity())
            {
                Logger.h(StringTable.GetString2113());
                return false;
            }
            // A sorted batch is prepared immediately. BeginAnimation prepares it again, because
            // Sorted is set.
            if (sorted)
            {
                Lanes[ActiveSlot].Sorted = true;
                Lanes[ActiveSlot].Shuffled = false;
                TryPrepareLane(ActiveSlot);
            }
            else
            {
                Lanes[ActiveSlot].Sorted = false;
            }
            // A batch always has Dirty false, whatever the groups' rotate settings are.
            Lanes[ActiveSlot].Dirty = false;
            return BeginAnimation(-1f, null);
        }

        /// <summary>
        /// Animates a group's cards from their current layout to a newly computed one. Only the
        /// four horizontal alignment types are accepted. An empty group finishes at once, calling
        /// onComplete and returning true without ever activating the lane.
        /// </summary>
        public bool AnimateRearrange(CardGroup group, float speed, sbyte faceMode, MoveHandler onComplete, bool clearAnim, bool applyOffsets = false, float left = 0f, float top = 0f, float right = 0f, float bottom = 0f)
        {
            if (Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2095());
                return false;
            }
            if (speed <= 0f)
            {
                Logger.h(StringTable.GetString2102());
                return false;
            }
            if (group == null)
            {
                return false;
            }
            if (group.iB.Align != CardGroup.AlignType.HorzFromCenter && group.iB.Align != CardGroup.AlignType.HorzFanBottom && group.iB.Align != CardGroup.AlignType.HorzFanTop && group.iB.Align != CardGroup.AlignType.HorzSpreadFan2)
            {
                Logger.h(StringTable.GetString2114());
                return false;
            }
            if (group.f() < 1)
            {
                onComplete?.Invoke(ActiveSlot);
                return true;
            }
            Lanes[ActiveSlot] = new CardPile(group.f())
            {
                Rows = group.f(),
                Fanning = speed,
                Enabled = applyOffsets,
                Left = left,
                Top = top,
                Right = right,
                Bottom = bottom
            };
            CardPile pile = Lanes[ActiveSlot];
            // Snapshots are taken before the layout call below moves the cards. These copies hold
            // the positions the animation starts from.
            for (int i = 0; i < group.f(); i++)
            {
                CardSprite sprite = pile.Sprites[i];
                Card card = group.A(i);
                sprite.Card = new Card(card, false);
                sprite.Group = group;
                sprite.TargetGroup = group;
                sprite.FrameIndex = -1;
                sprite.Frame = -1;
                sprite.Alpha = speed;
            }
            if (applyOffsets)
            {
                // With applyOffsets, the four edge values are passed to the layout call and also
                // stored on the pile.
                group.A(group.f(), true, left, top, right, bottom, false);
            }
            else
            {
                group.A(group.f(), false, 0f, 0f, 0f, 0f, false);
            }
            for (int j = 0; j < group.f(); j++)
            {
                CardSprite sprite2 = pile.Sprites[j];
                Card card = group.A(j);
                sprite2.SourceCard = new Card(card, false);
                // faceMode 1 flips the snapshot's face by passing the negation of B() to A. Mode 2
                // passes false and mode 3 passes true. 0 and any other value leave the face as
                // laid out.
                if (faceMode > 0)
                {
                    switch (faceMode)
                    {
                        case 1:
                            sprite2.SourceCard.A(!sprite2.SourceCard.B());
                            break;
                        case 2:
                            sprite2.SourceCard.A(false);
                            break;
                        case 3:
                            sprite2.SourceCard.A(true);
                            break;
                    }
                }
                sprite2.TargetCard = new Card(card, false);
                sprite2.Flags = 0;
                if (clearAnim)
                {
                    sprite2.SourceCard.L();
                }
            }
            // Each live card gets its pre-layout snapshot copied back onto it, so the group shows
            // the old state while the lane animates toward the new one.
            for (int k = 0; k < group.f(); k++)
            {
                CardSprite sprite3 = pile.Sprites[k];
                group.A(k).A(in sprite3.Card, false, true, true);
            }
            pile.Style = DeckStyle.Style2;
            pile.Dirty = group.iB.RotateReverse;
            return BeginAnimation(speed, onComplete);
        }

        /// <summary>
        /// Exchanges two cards in one group. Sprite 0 starts at index first and ends at second, and
        /// sprite 1 does the reverse. Each sprite shows its own card and holds the other card as
        /// SourceCard. Both sprites leave TargetGroup null, so BeginAnimation gives them no offset
        /// between groups. first equal to second passes the checks.
        /// </summary>
        public bool AnimateSwap(CardGroup group, short first, short second, float speed, MoveHandler onComplete, bool clearAnim)
        {
            if (Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2095());
                return false;
            }
            if (speed <= 0f)
            {
                Logger.h(StringTable.GetString2102());
                return false;
            }
            if (group == null)
            {
                return false;
            }
            if (first < 0 || second < 0 || first >= group.f() || second >= group.f())
            {
                Logger.h(StringTable.GetString585());
                return false;
            }
            // Every alignment except Stacked is allowed here, a wider set than AnimateRearrange
            // accepts.
            if (group.iB.Align == CardGroup.AlignType.Stacked)
            {
                Logger.h(StringTable.GetString2114());
                return false;
            }
            Lanes[ActiveSlot] = new CardPile(2);
            Lanes[ActiveSlot].Sprites[0].FrameIndex = first;
            Lanes[ActiveSlot].Sprites[1].FrameIndex = second;
            Lanes[ActiveSlot].Sprites[0].Frame = second;
            Lanes[ActiveSlot].Sprites[1].Frame = first;
            Lanes[ActiveSlot].Sprites[0].Card = new Card(group.B(first), false);
            Lanes[ActiveSlot].Sprites[1].Card = new Card(group.B(second), false);
            Lanes[ActiveSlot].Sprites[0].SourceCard = new Card(group.B(second), false);
            Lanes[ActiveSlot].Sprites[1].SourceCard = new Card(group.B(first), false);
            if (clearAnim)
            {
                Lanes[ActiveSlot].Sprites[0].SourceCard.L();
                Lanes[ActiveSlot].Sprites[1].SourceCard.L();
            }
            Lanes[ActiveSlot].Sprites[0].Group = group;
            Lanes[ActiveSlot].Sprites[1].Group = group;
            Lanes[ActiveSlot].Sprites[0].TargetGroup = null;
            Lanes[ActiveSlot].Sprites[1].TargetGroup = null;
            Lanes[ActiveSlot].Style = DeckStyle.Style3;
            Lanes[ActiveSlot].Rows = 2;
            Lanes[ActiveSlot].Sprites[0].IsFaceUp = true;
            Lanes[ActiveSlot].Sprites[1].IsFaceUp = true;
            Lanes[ActiveSlot].Dirty = group.iB.RotateReverse;
            // Fills TargetCard on every sprite, because BeginAnimation dereferences it for each
            // one.
            for (int i = 0; i < Lanes[ActiveSlot].Sprites.Length; i++)
            {
                Lanes[ActiveSlot].Sprites[i].TargetCard = new Card(this);
            }
            return BeginAnimation(speed, onComplete);
        }

        /// <summary>
        /// Hands a lane of count sprites to caller code. IndexDropped and Updater are stored on the
        /// pile, and FinishSlot handles Style5 lanes through InvokeLaneCallbacks. The order
        /// matters: the lane is activated first, then onStart runs, and then initSprite gets each
        /// sprite by ref. As a result, initSprite's changes come after BeginAnimation has set each
        /// sprite's positions and Speed.
        /// </summary>
        public bool StartCustomAnimation(int count, float speed, DropHandler onStart, DropHandler onDrop, CardUpdater initSprite, CardUpdater updateSprite, MoveHandler onComplete, bool unused)
        {
            if (Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2095());
                return false;
            }
            if (speed <= 0f)
            {
                Logger.h(StringTable.GetString2102());
                return false;
            }
            if (count <= 0)
            {
                Logger.h(StringTable.GetString2044() + count);
                return false;
            }
            Lanes[ActiveSlot] = new CardPile(count)
            {
                Rows = count,
                IndexDropped = onDrop,
                Updater = updateSprite,
                Style = DeckStyle.Style5,
                Dirty = false
            };
            for (int i = 0; i < Lanes[ActiveSlot].Sprites.Length; i++)
            {
                Lanes[ActiveSlot].Sprites[i].TargetCard = new Card(this);
            }
            if (!BeginAnimation(speed, onComplete))
            {
                return false;
            }
            onStart?.Invoke(ActiveSlot);
            if (initSprite != null)
            {
                for (int j = 0; j < count; j++)
                {
                    initSprite(j, ref Lanes[ActiveSlot].Sprites[j]);
                }
            }
            return true;
        }

        /// <summary>
        /// Needs a running lane. Both values are stored plus one, and a negative argument is stored
        /// as 0. For example, index 2 becomes 3 and -1 becomes 0, so 0 means "none" on every
        /// sprite.
        /// </summary>
        public bool SetNotifySlots(int index, int count)
        {
            if (!Lanes[ActiveSlot].Active)
            {
                Logger.h(StringTable.GetString2094());
                return false;
            }
            for (int i = 0; i < Lanes[ActiveSlot].Capacity(); i++)
            {
                if (index >= 0)
                {
                    Lanes[ActiveSlot].Sprites[i].Index = index + 1;
                }
                else
                {
                    Lanes[ActiveSlot].Sprites[i].Index = 0;
                }
                if (count >= 0)
                {
                    Lanes[ActiveSlot].Sprites[i].Count = count + 1;
                }
                else
                {
                    Lanes[ActiveSlot].Sprites[i].Count = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// The pile's callbacks are captured before the lane is replaced. They then run against an
        /// empty, inactive lane, so a callback can start a new animation in the same slot. The
        /// pile's own callbacks run only when invokeCallbacks is true. The slot handler and
        /// StateChanged (slot, false, true) always run, in that order.
        /// </summary>
        public void ClearSlotWithCallbacks(int slot, bool invokeCallbacks)
        {
            if (slot < 0 || slot >= 4)
            {
                Logger.h(StringTable.GetString2092() + slot);
                return;
            }
            CardPile pile = Lanes[slot];
            MoveHandler onComplete = pile.SlotChanged;
            DropHandler onIndexChanged = pile.IndexChanged;
            Lanes[slot] = new CardPile(0);
            if (invokeCallbacks)
            {
                onComplete?.Invoke(slot);
                onIndexChanged?.Invoke(slot);
            }
            SlotHandlers[slot]?.Invoke(slot);
            StateChanged?.Invoke(slot, false, true);
        }

        public void ClearActiveSlot(bool invokeCallbacks)
        {
            ClearSlotWithCallbacks(ActiveSlot, invokeCallbacks);
        }

        /// <summary>
        /// Empties the lane without running the pile's callbacks or the slot handler. Only
        /// StateChanged is raised.
        /// </summary>
        public void ClearSlot(int slot)
        {
            if (slot < 0 || slot >= 4)
            {
                Logger.h(StringTable.GetString2092() + slot);
            }
            else
            {
                Lanes[slot] = new CardPile(0);
                StateChanged?.Invoke(slot, false, true);
            }
        }

        public void ClearAllSlots()
        {
            for (int i = 0; i < 4; i++)
            {
                ClearSlot(i);
            }
        }

        /// <summary>
        /// Steps all four lanes, and a false from one lane does not stop the others from being
        /// stepped.
        /// </summary>
        public bool AllSlotsDone()
        {
            bool result = true;
            for (int i = 0; i < 4; i++)
            {
                if (!FinishSlot(i))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Steps one lane. An invalid index returns false, and an idle lane returns true without
        /// doing anything. Style1 lanes pick their stepper from the flags set when the animation
        /// was built. They finish when a sorted lane is shuffled, or when an unsorted lane's
        /// Columns, reset by BeginAnimation, has reached Capacity() or it has no rows. The other
        /// styles each go to their own routine.
        /// </summary>
        public bool FinishSlot(int playerIndex)
        {
            if (playerIndex < 0 || playerIndex >= 4)
            {
                Logger.h(StringTable.GetString2092() + playerIndex);
                return false;
            }
            CardPile pile = Lanes[playerIndex];
            if (!pile.Active)
            {
                return true;
            }
            switch (pile.Style)
            {
                case DeckStyle.Style1:
                    if (pile.Hidden)
                    {
                        StartLaneSequence(playerIndex);
                    }
                    else if (pile.Sorted)
                    {
                        AnimateLane(playerIndex);
                    }
                    else
                    {
                        StepLaneMoves(playerIndex);
                    }
                    if ((pile.Sorted && pile.Shuffled) || (!pile.Sorted && (pile.Columns >= pile.Capacity() || pile.Rows <= 0)))
                    {
                        for (int i = 0; i < pile.Capacity(); i++)
                        {
                            CardSprite sprite = pile.Sprites[i];
                            if (sprite.Group != null)
                            {
                                // After each card with IV set, group.A(num, false) is called. The
                                // inner loop is then ended by pushing num past the end, and the
                                // outer loop rescans from index 0, so the scan repeats until a
                                // full pass finds no such card.
                                bool flag;
                                do
                                {
                                    flag = false;
                                    CardGroup group = sprite.Group;
                                    for (short num = 0; num < group.f(); num = (short)(num + 1))
                                    {
                                        if (sprite.Group.B(num).IV)
                                        {
                                            group.A(num, false);
                                            num = (short)(group.f() + 1);
                                            flag = true;
                                        }
                                    }
                                }
                                while (flag);
                            }
                        }
                        // The lane is cleared with callbacks only after every sprite's source
                        // group has been swept.
                        ClearSlotWithCallbacks(playerIndex, true);
                        return true;
                    }
                    return true;
                case DeckStyle.Style2:
                    AnimateDeal(playerIndex);
                    return true;
                case DeckStyle.Style3:
                    AnimateTransfers(playerIndex);
                    return true;
                case DeckStyle.Style4:
                    ResolveLane(playerIndex);
                    return true;
                case DeckStyle.Style5:
                    InvokeLaneCallbacks(playerIndex);
                    return true;
                // An unknown style is logged and the lane is cleared with callbacks, so it does
                // not stay active.
                default:
                    Logger.h(StringTable.GetString2115());
                    ClearSlotWithCallbacks(playerIndex, true);
                    return true;
            }
        }
    }
}
