using System;
using System.Collections.Generic;
using App.Display;
using App.Packing;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CardsCore
{
    /// <summary>
    /// The card view: draws the card groups on the table through the host's renderer and runs the
    /// card moves in four lanes (one per seat), a frame at a time. Here are its types, its fields,
    /// the frame step and the drawing; Cards.cs and Cards.Lanes.cs hold the moves.
    /// </summary>
    public partial class Cards
    {
        /// <summary>A lane's move ended (slot = the lane).</summary>
        public delegate void MoveHandler(int slot);
        public delegate void DropHandler(int slot);
        public delegate void CardUpdater(int index, ref CardSprite sprite);
        public delegate void GroupChanged(CardGroup group);
        /// <summary>A card shown face up that has no face to draw.</summary>
        public delegate void CardEventHandler(Card card);
        public delegate void CardActionHandler(Card card);
        public delegate void SlotRequested(int slot);
        /// <summary>A card of a lane left (started) or landed.</summary>
        public delegate void CardPlaced(int slot, DeckStyle style, CardSprite sprite, bool started);
        public delegate void PileUpdated(int slot, CardPile pile);
        /// <summary>A lane started (active) or was cleared.</summary>
        public delegate void IndexFlagsChanged(int slot, bool active, bool cleared);
        public delegate void SeedCallback(uint seed);
        public delegate bool DlcActionCheck(DecksPackDlcAction action);

        /// <summary>
        /// The kind of a lane's move: Style1 cards from group to group (MoveCards, batches), Style2
        /// a group spread again (AnimateRearrange), Style3 two cards swapped (AnimateSwap), Style4 a
        /// card put in among others (InsertCard), Style5 driven by callbacks.
        /// </summary>
        public enum DeckStyle
        {
            None,
            Style1,
            Style2,
            Style3,
            Style4,
            Style5
        }

        public enum DecksPackDlcAction
        {
            IsAvailable,
            IsActivated,
            HasJustBeenPurchased
        }

        /// <summary>
        /// One card of a lane's move. Card is the card as it left, SourceCard its pose where it
        /// lands, TargetCard the copy drawn in flight; Group/FrameIndex and TargetGroup/Frame the
        /// groups and slots. Position/StartPosition and Scale/Opacity are the two groups' places and
        /// angles (EndPosition and Rotation their differences; Offset and Depth the place and angle
        /// now). Velocity/Tilt and Acceleration/Origin are the card's pose at the start and at the
        /// end (Normal and Pivot the differences; Min and Max the pose now). Speed runs from 0 to 1
        /// at Alpha a second; Flags is the step (0 waiting), IsFaceUp that it is in flight, Skew a
        /// size to draw it at, Index and Count the one-based slots reported at start and landing.
        /// </summary>
        public class CardSprite
        {
            public Card Card;
            public Card SourceCard;
            public Card TargetCard;
            public CardGroup Group;
            public CardGroup TargetGroup;
            public short FrameIndex;
            public short Frame;
            public float Alpha;
            public int Flags;
            public bool IsFaceUp;
            public int Index;
            public int Count;
            public Vector3 Position;
            public Vector3 StartPosition;
            public Vector3 EndPosition;
            public float Scale;
            public float Opacity;
            public float Rotation;
            public float Speed;
            public Vector3 Velocity;
            public Vector3 Tilt;
            public Vector3 Acceleration;
            public Vector3 Origin;
            public Vector3 Normal;
            public Vector3 Pivot;
            public Vector3 Min;
            public Vector3 Max;
            public Vector3 Offset;
            public float Depth;
            public Vector3 Skew;
        }

        /// <summary>
        /// A lane: the sprites of one move and how it runs. Rows cards move at once (all together
        /// when Hidden); Columns counts those started; Fanning is the speed, Height the release
        /// clock of a one-by-one move; Style the kind; Sorted/Shuffled a batch into prepared groups
        /// and its end; Dirty turns cards the other way, Locked not at all; Mode the order; Enabled
        /// with Left/Top/Right/Bottom the spacing a spread ends with. SlotChanged and IndexChanged
        /// run when it ends, IndexDropped and Updater on every frame of a Style5 lane. Group draws
        /// the cards in flight.
        /// </summary>
        public class CardPile
        {
            public readonly CardSprite[] Sprites;
            public int Rows;
            public int Columns;
            public float Fanning;
            public bool Enabled;
            public float Left;
            public float Top;
            public float Right;
            public float Bottom;
            public DeckStyle Style;
            public bool Dirty;
            public bool Active;
            public bool Hidden;
            public bool Sorted;
            public bool Shuffled;
            public sbyte Mode;
            public float Height;
            public bool Locked;
            public CardGroup Group;
            public MoveHandler SlotChanged;
            public DropHandler IndexChanged;
            public DropHandler IndexDropped;
            public CardUpdater Updater;

            public CardPile(int capacity)
            {
                Sprites = new CardSprite[capacity];
                for (int i = 0; i < capacity; i++)
                {
                    Sprites[i] = new CardSprite();
                }
            }

            public int Capacity() => Sprites.Length;
        }

        public class StackRecord
        {
            public string Title;
        }

        public class CardStack
        {
            public int Version;
            public StackRecord[] Records = { new StackRecord() };
        }

        /// <summary>
        /// A deck the view offers; a read-only one can't be chosen.
        /// </summary>
        public class PendingItem
        {
            public string Name;
            public bool ReadOnly;

            public bool IsReadOnly() => ReadOnly;
        }

        public struct Layout2
        {
            public bool Default;

            public Layout2(bool isDefault)
            {
                Default = isDefault;
            }
        }

        public struct CardFaceLayout
        {
            public int Index;
        }

        /// <summary>The camera's distance from the table's centre, in table units.</summary>
        private const float ViewDistance = 36f;
        /// <summary>Pixels of the placeholder art per table unit of card.</summary>
        private const float ArtPixelsPerUnit = 64f;

        /// <summary>The host: its renderer (Yo) and the frame's seconds.</summary>
        private readonly DeviceProfile Timing;
        public Vector3 CardScale;
        internal Vector3 HalfCardScale;
        internal Vector3 MaxCardScale;
        internal bool Held;
        internal GroupChanged SelectHandler;
        internal CardEventHandler DrawHandler;
        internal bool Dimmed;
        internal bool Flipped;
        internal ActionCooldown.SoundPriority Backdrop;
        internal bool Visible;
        internal Viewport? Viewport;
        internal bool ShadowEnabled;
        internal float ShadowDistance;
        internal bool GlowEnabled;
        internal float GlowRadius;
        /// <summary>Tilts (Jq about Y, JQ about X; fractions of a right angle) and angles (Jr, Js, Jt in radians) of the table, each on when its flag is.</summary>
        internal bool JP, Jp, JR, JS, JT;
        internal float JQ, Jq, Jr, Js, Jt;
        private SeedCallback completionHandler;
        private bool completionSet;
        public readonly CardPile[] Lanes = new CardPile[4];
        internal float Speed;
        internal FloatHolder DeltaSource;
        internal readonly DropHandler[] SlotHandlers = new DropHandler[4];
        internal SlotRequested SlotChanged;
        internal CardPlaced CardMoved;
        internal int ActiveSlot;
        /// <summary>Cards a second that a one-by-one move releases.</summary>
        internal float Duration;
        internal bool FaceDown;
        /// <summary>How high flying cards rise above their path.</summary>
        internal float ArcHeight;
        internal PileUpdated SlotCleared;
        internal IndexFlagsChanged StateChanged;
        internal bool IsFinished;
        internal int PendingId;
        internal bool IsPaused;
        internal string ContextName;
        internal string SourceName;
        internal object Tag;
        internal int Mode;
        internal DlcActionCheck DlcQuery;
        internal Layout2 Layout;
        internal CardFaceLayout Selection;
        internal readonly List<PendingItem> PendingItems = new List<PendingItem>();
        internal object Snapshot;
        internal readonly CardStack[] Stacks = new CardStack[6];
        /// <summary>The localisation keys of the decks the pack holds (the names aren't in the source).</summary>
        private static readonly string[] ReportKeys = Array.Empty<string>();
        private static readonly string ReportIndent = new string(' ', 4);

        /// <summary>The blank placeholder art of the card size (made when first drawn).</summary>
        private ActionCooldown cardArt;
        private Viewport? drawArea;

        /// <summary>
        /// A card view of the host device (null: no drawing and no frame steps); the host steps
        /// its moves every update.
        /// </summary>
        public Cards(DeviceProfile device)
        {
            Timing = device;
            Reset();
            ResetAndClear();
            device?.AddUpdateHandler(Update);
        }

        /// <summary>
        /// One frame of every lane, unless Held.
        /// </summary>
        public void Update()
        {
            if (!Held)
            {
                AllSlotsDone();
            }
        }

        public void NotifyMove(int slot, DeckStyle style, CardSprite sprite, bool started) => RaiseCardMoved(slot, style, sprite, started);

        /// <summary>
        /// Puts a copy of card into slot index of group, growing its count to reach it.
        /// </summary>
        public void SyncGroupCard(CardGroup group, int index, Card card)
        {
            group.GetCard(index, true).CopyFrom(card, false, false, true);
            group.Info.NumCards = Math.Max(group.Info.NumCards, index + 1);
        }

        /// <summary>
        /// Draws the cards of a lane that are in flight.
        /// </summary>
        public void UpdateLane(int slot)
        {
            CardPile pile = Lanes[slot];
            if (!pile.Active || pile.Group == null)
            {
                return;
            }
            foreach (CardSprite sprite in pile.Sprites)
            {
                if (sprite.IsFaceUp && sprite.TargetCard != null)
                {
                    ApplyCardTransform(pile, in sprite);
                    DrawGroup(pile.Group);
                }
            }
        }

        /// <summary>
        /// The card in slot srcIndex of from put in at slot destIndex of to (InsertCard); the
        /// other names callers use for the moves follow.
        /// </summary>
        public bool MoveCard(CardGroup from, int srcIndex, CardGroup to, int destIndex, bool? faceUp, float speed, MoveHandler onComplete) => InsertCard(from, srcIndex, to, destIndex, faceUp, speed, onComplete);
        public bool TransferCard(CardGroup from, CardGroup to, int bIndex, bool? swapBaseVals, float speed, MoveHandler onComplete, bool clearAnim) => MoveCard(from, to, bIndex, swapBaseVals, speed, onComplete, clearAnim);
        public bool A(CardGroup from, CardGroup to, int bIndex, bool? swapBaseVals, float speed, MoveHandler onComplete, bool clearAnim) => MoveCard(from, to, bIndex, swapBaseVals, speed, onComplete, clearAnim);
        public bool TransferCards(int count, int rows, sbyte order, CardGroup from, CardGroup to, bool? faceUp, float speed, MoveHandler onComplete, bool clearAnim) => MoveCards(count, rows, order, from, to, faceUp, speed, onComplete, clearAnim);
        public bool A(int count, int rows, bool sorted, sbyte order, CardGroup from, CardGroup to, int startIndex, bool? faceUp, float speed, MoveHandler onComplete, bool clearAnim) => MoveCards(count, rows, sorted, order, from, to, startIndex, faceUp, speed, onComplete, clearAnim);
        public bool ArrangeGroup(CardGroup group, float speed, sbyte faceMode, MoveHandler onComplete, bool clearAnim, bool applyOffsets, float left, float top, float right, float bottom) => AnimateRearrange(group, speed, faceMode, onComplete, clearAnim, applyOffsets, left, top, right, bottom);
        public bool MoveWithinGroup(CardGroup group, short first, short second, float speed, MoveHandler onComplete, bool clearAnim) => AnimateSwap(group, first, second, speed, onComplete, clearAnim);
        public bool A(int count, int rows, float speed, MoveHandler onComplete) => BeginMoveBatch(count, rows, speed, onComplete);
        public bool A(CardGroup from, int aSrcInd, CardGroup to, int aDestInd, bool? faceUp, bool clearAnim) => AddMove(from, aSrcInd, to, aDestInd, faceUp, clearAnim);
        public bool b(bool sorted) => CommitMoveBatch(sorted);
        public void A(IndexFlagsChanged handler) => SetStateChangedHandler(handler);
        public void A(CardActionHandler handler) => SetDrawHandler(handler == null ? null : new CardEventHandler(handler));
        public void A(in IDimension area) => SetViewportArea(in area);
        public void D() => ClearViewport();
        public void C() => ClearAllSlots();
        public void B(float value) => SetSpeed(value);
        public bool h() => HasActiveLane();
        public bool TryGetDescription(out string url, out string rawUrl, out List<string> snippets) => TryBuildReport(out url, out rawUrl, out snippets);

        /// <summary>
        /// The app's answers about the decks pack. That it was just purchased reaches the app only
        /// when the store has taken payment (DecksPackStore), so nothing unlocks the pack unpaid.
        /// </summary>
        public void SetDlcQuery(DlcActionCheck check)
        {
            DlcQuery = check == null ? null : new DlcActionCheck(action => (action != DecksPackDlcAction.HasJustBeenPurchased || DecksPackStore.IsPaid()) && check(action));
        }
        public void A(DlcActionCheck check) => SetDlcQuery(check);

        /// <summary>
        /// The deck of that name the view offers, null when none.
        /// </summary>
        public PendingItem FindPendingItem(string name) => PendingItems.Find(item => item.Name == name);
        public PendingItem b(string name) => FindPendingItem(name);

        private void ClearCompletionHandler()
        {
            completionHandler = null;
            completionSet = false;
        }
        private void aJ() => ClearCompletionHandler();

        /// <summary>
        /// Drops the placeholder art, to be made again at the card size when next drawn.
        /// </summary>
        private void ReleaseArt()
        {
            cardArt?.Release();
            cardArt = null;
        }
        private void ag() => ReleaseArt();
        private void aB() => ReleaseArt();
        private void aj() => ReleaseArt();

        /// <summary>
        /// The placeholder art: a blank texture of the card's size (no card art ships); null
        /// without a graphics device.
        /// </summary>
        private Texture2D LoadArt()
        {
            if (cardArt == null && Timing?.GraphicsDevice != null)
            {
                int width = Math.Max(1, (int)(CardScale.X * ArtPixelsPerUnit));
                int height = Math.Max(1, (int)(CardScale.Y * ArtPixelsPerUnit));
                cardArt = new ActionCooldown(Timing);
                cardArt.CreateBlank(ref width, ref height, false, Color.White);
            }
            return cardArt?.GetTexture();
        }
        private void u() => LoadArt();

        /// <summary>
        /// Forgets the frame's camera area: drawing waits for the next BeginDraw.
        /// </summary>
        private void ResetDrawState()
        {
            drawArea = null;
        }
        private void U() => ResetDrawState();
        private void aL() => ResetDrawState();

        /// <summary>
        /// Sets the host renderer's camera for this frame's cards: it looks down at the table's
        /// centre from ViewDistance through the viewport (the whole window when none), the table
        /// turned by the tilts and angles, and half a turn when Flipped.
        /// </summary>
        public void BeginDraw()
        {
            aZ renderer = Timing?.Yo;
            if (renderer == null)
            {
                return;
            }
            Viewport area = Viewport ?? renderer.GetViewport();
            Matrix turn = Matrix.CreateRotationX(Jr + JQ * MathHelper.PiOver2) * Matrix.CreateRotationY(Js + Jq * MathHelper.PiOver2) * Matrix.CreateRotationZ(Jt + (Flipped ? MathHelper.Pi : 0f));
            renderer.View = turn * Matrix.CreateLookAt(new Vector3(0f, 0f, ViewDistance), Vector3.Zero, Vector3.Up);
            renderer.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, area.Height > 0 ? area.AspectRatio : 1f, 1f, 1000f);
            drawArea = area;
        }
        public void aM() => BeginDraw();

        /// <summary>
        /// Draws the cards in flight over the groups, ending the frame's cards.
        /// </summary>
        public void EndDraw()
        {
            if (drawArea != null)
            {
                UpdateAllLanes();
            }
            ResetDrawState();
        }
        public void am() => EndDraw();

        /// <summary>
        /// Draws the group's cards (not the hidden ones), bottom first, with this frame's camera.
        /// </summary>
        public void DrawGroup(CardGroup group)
        {
            aZ renderer = Timing?.Yo;
            if (renderer == null || !renderer.IsDrawing || drawArea == null)
            {
                return;
            }
            Matrix frame = group.GetWorldMatrix();
            for (int i = 0; i < group.Info.NumCards && i < group.Cards.Count; i++)
            {
                Card card = group.Cards[i];
                if (!card.Hidden)
                {
                    DrawCard(renderer, card, frame);
                }
            }
        }

        /// <summary>
        /// Draws one card: the placeholder art over the card's projected outline, face up in its
        /// tint or face down darker (while a move turns it, the side facing the camera shows), with
        /// the glow, shadow and dimming set. A face-up card without a face goes to DrawHandler.
        /// </summary>
        private void DrawCard(aZ renderer, Card card, Matrix frame)
        {
            card.UpdateTransform();
            Matrix world = card.Transform * frame;
            Vector2? centre = renderer.Project(in drawArea, Vector3.Transform(Vector3.Zero, world));
            Vector2? side = renderer.Project(in drawArea, Vector3.Transform(new Vector3(HalfCardScale.X, 0f, 0f), world));
            Vector2? top = renderer.Project(in drawArea, Vector3.Transform(new Vector3(0f, HalfCardScale.Y, 0f), world));
            Texture2D art = LoadArt();
            if (centre == null || side == null || top == null || art == null)
            {
                return;
            }
            Vector2 across = side.Value - centre.Value;
            Vector2 size = new Vector2(across.Length(), (top.Value - centre.Value).Length()) * 2f;
            float rotation = (float)Math.Atan2(across.Y, across.X);
            bool facing = Vector3.TransformNormal(Vector3.UnitZ, world * renderer.View).Z >= 0f;
            bool front = card.RenderState == 1 ? facing : card.FaceUp;
            if (front && (card.Suit < Suit.Hearts || card.Suit > Suit.Clubs || card.Rank < Rank.AceLow || card.Rank > Rank.AceHigh))
            {
                DrawHandler?.Invoke(card);
            }
            float unit = HalfCardScale.X > 0f ? across.Length() / HalfCardScale.X : 0f;
            if (GlowEnabled)
            {
                renderer.DrawTexture(art, centre.Value, size + new Vector2(GlowRadius * unit * 2f), rotation, Color.White * 0.3f);
            }
            if (ShadowEnabled)
            {
                renderer.DrawTexture(art, centre.Value + new Vector2(ShadowDistance * unit), size, rotation, Color.Black * 0.4f);
            }
            Color colour = front ? card.Tint : Color.Lerp(card.Tint, Color.Black, 0.4f);
            renderer.DrawTexture(art, centre.Value, size, rotation, Dimmed ? Color.Lerp(colour, Color.Black, 0.5f) : colour);
        }
    }
}
