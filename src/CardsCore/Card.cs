using App.Packing;
using Microsoft.Xna.Framework;

namespace CardsCore
{
    /// <summary>
    /// A card as the table draws it: its face (suit, rank, deck number, face up), its pose in its
    /// group's frame (position, rotation, offset, depth, size), its tint, and the marks the card
    /// view sets while it moves.
    /// </summary>
    public partial class Card
    {
        /// <summary>
        /// The face of a card as three numbers (suit and rank -1 when empty).
        /// </summary>
        public class Tiny
        {
            public sbyte Suit;
            public sbyte Rank;
            public sbyte DeckNum;
        }

        /// <summary>
        /// The card view whose size and art the card is drawn with.
        /// </summary>
        public Cards Owner;
        /// <summary>
        /// The group whose slot this card is (null for a loose copy); its place and angle are the
        /// card's frame.
        /// </summary>
        public CardGroup Group;
        public Cards.Suit Suit = Cards.Suit.Unset;
        public Cards.Rank Rank = Cards.Rank.Unset;
        public sbyte DeckNum;
        public bool FaceUp;
        /// <summary>
        /// Set on a card left in its group while its copy flies elsewhere: it is not drawn, and the
        /// group drops it when the move ends.
        /// </summary>
        public bool Hidden;
        /// <summary>
        /// The card turns over while it moves within its group.
        /// </summary>
        public bool Flipping;
        /// <summary>
        /// The copy a running move draws.
        /// </summary>
        public bool Moving;
        /// <summary>
        /// 1 while a move turns the card: the pose's Y rotation then decides which side shows.
        /// </summary>
        public int RenderState;
        public Vector3 Position;
        /// <summary>
        /// Where the group's layout put the card (Position may be raised from it).
        /// </summary>
        public Vector3 RestPosition;
        /// <summary>
        /// Radians about X, Y and Z; Y = Pi shows the other side.
        /// </summary>
        public Vector3 Rotation;
        public Vector3 Offset;
        /// <summary>
        /// Height above the group's plane.
        /// </summary>
        public float Depth;
        /// <summary>
        /// Scale of the card on each axis.
        /// </summary>
        public Vector3 Size = Vector3.One;
        public Color Tint = Color.White;
        /// <summary>
        /// Steps of card depth the card is raised by.
        /// </summary>
        public int Lift;
        /// <summary>
        /// The card's matrix in its group's frame (UpdateTransform).
        /// </summary>
        public Matrix Transform = Matrix.Identity;

        public Cards.Suit IL => Suit;
        public Cards.Rank Il => Rank;
        public sbyte IM => DeckNum;
        public bool Im { get => FaceUp; set => FaceUp = value; }
        public bool IN { get => Moving; set => Moving = value; }
        public bool IV => Hidden;
        public Vector3 In { get => Position; set => Position = value; }
        public Vector3 IO { get => Offset; set => Offset = value; }
        public Vector3 IP { get => Rotation; set => Rotation = value; }
        public float Ip { get => Depth; set => Depth = value; }
        public Vector3 Ir { get => Size; set => Size = value; }
        public Color IS { get => Tint; set => Tint = value; }

        public Card()
        {
        }

        public Card(Cards owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// A loose copy of source (see CopyFrom); a null source is reported and gives a blank card.
        /// </summary>
        public Card(Card source, bool identityOnly)
        {
            if (source == null)
            {
                Logger.ReportNull(null);
                return;
            }
            Owner = source.Owner;
            CopyFrom(source, identityOnly, false, true);
        }

        public Card(CardBasic card, bool faceUp)
        {
            Suit = card.Suit;
            Rank = card.Rank;
            FaceUp = faceUp;
        }

        /// <summary>
        /// The short name of a card: the rank's number from Two to Ten, else the first letter of
        /// the rank's name, then the first letter of the suit's name (Ten of Hearts is 10H).
        /// </summary>
        public static string Name(Cards.Suit suit, Cards.Rank rank)
        {
            string rankText = (rank >= Cards.Rank.Two && rank <= Cards.Rank.Ten) ? ((int)rank).ToString() : rank.ToString().Substring(0, 1);
            return rankText + suit.ToString()[0];
        }
        public static string C(Cards.Suit suit, Cards.Rank rank) => Name(suit, rank);

        /// <summary>
        /// Takes the face and marks of source, and its pose too unless identityOnly; clearAnim then
        /// clears the animation marks, refresh rebuilds the matrix. The group slot stays.
        /// </summary>
        public void CopyFrom(Card source, bool identityOnly, bool clearAnim, bool refresh)
        {
            Suit = source.Suit;
            Rank = source.Rank;
            DeckNum = source.DeckNum;
            FaceUp = source.FaceUp;
            Hidden = source.Hidden;
            Flipping = source.Flipping;
            Moving = source.Moving;
            RenderState = source.RenderState;
            if (!identityOnly)
            {
                Position = source.Position;
                RestPosition = source.RestPosition;
                Rotation = source.Rotation;
                Offset = source.Offset;
                Depth = source.Depth;
                Size = source.Size;
                Tint = source.Tint;
                Lift = source.Lift;
            }
            if (clearAnim)
            {
                ClearAnimation();
            }
            if (refresh)
            {
                UpdateTransform();
            }
        }
        public void A(in Card source, bool identityOnly, bool clearAnim, bool refresh) => CopyFrom(source, identityOnly, clearAnim, refresh);

        public void ClearAnimation()
        {
            Flipping = false;
            Moving = false;
            RenderState = 0;
        }
        public void L() => ClearAnimation();

        public void SetFaceUp(bool faceUp) => FaceUp = faceUp;
        public void A(bool faceUp) => SetFaceUp(faceUp);
        public bool B() => FaceUp;

        public void SetFace(Cards.Suit suit, Cards.Rank rank)
        {
            Suit = suit;
            Rank = rank;
        }

        public bool Matches(Cards.Suit suit, Cards.Rank rank) => Suit == suit && Rank == rank;
        public bool a(Cards.Suit suit, Cards.Rank rank) => Matches(suit, rank);
        public bool Matches(CardBasic card) => Matches(card.Suit, card.Rank);
        public bool Matches(Card card) => card != null && Matches(card.Suit, card.Rank);

        /// <summary>
        /// Scale, then the X, Y and Z turns, then the move to Position + Offset raised by Depth and
        /// Lift.
        /// </summary>
        public void UpdateTransform()
        {
            float lift = Owner == null ? 0f : Lift * Owner.CardScale.Z;
            Transform = Matrix.CreateScale(Size) * Matrix.CreateRotationX(Rotation.X) * Matrix.CreateRotationY(Rotation.Y) * Matrix.CreateRotationZ(Rotation.Z)
                * Matrix.CreateTranslation(Position + Offset + new Vector3(0f, 0f, Depth + lift));
        }
        public void m() => UpdateTransform();

        /// <summary>
        /// Sets the given parts of the pose (null leaves a part) and rebuilds the matrix.
        /// </summary>
        public void SetTransform(Vector3? position, Vector3? rotation, Vector3? size = null)
        {
            Position = position ?? Position;
            Rotation = rotation ?? Rotation;
            Size = size ?? Size;
            UpdateTransform();
        }
        public void A(in Vector3? position, in Vector3? rotation, in Vector3? size) => SetTransform(position, rotation, size);

        /// <summary>
        /// Moves the card in its group's frame; asRest also makes it the layout's place.
        /// </summary>
        public void SetPosition(float x, float y, float z, bool refresh, bool asRest)
        {
            Position = new Vector3(x, y, z);
            if (asRest)
            {
                RestPosition = Position;
            }
            if (refresh)
            {
                UpdateTransform();
            }
        }

        public Vector3 GetPosition() => Position;

        public void SetLift(int lift)
        {
            Lift = lift;
            UpdateTransform();
        }

        /// <summary>
        /// The card's centre on the table (in its group's frame when it has no group).
        /// </summary>
        public Vector3? GetWorldPosition()
        {
            Vector3 local = Position + Offset;
            return Group == null ? local : Vector3.Transform(local, Group.GetWorldMatrix());
        }
        public Vector3? O() => GetWorldPosition();

        public override string ToString()
        {
            return Name(Suit, Rank);
        }
    }
}
