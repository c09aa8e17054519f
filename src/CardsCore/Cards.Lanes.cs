/*
 * Drives card-movement animations for four per-player lanes, each a CardPile whose Sprites array
 * holds one CardSprite per moving card. The Animate, Step, Start and Resolve methods are step
 * functions meant to be called repeatedly. In each, a sprite's Flags marks its phase (0 not
 * started, 1 moving, and 2 or 3 meaning waiting or finished depending on the method), and Speed is
 * a progress value that grows by the step delta times a rate until it reaches 1. On start a method
 * records the start position and rotation (Velocity, Tilt), the end ones (Acceleration, Origin)
 * and their differences (Normal, Pivot). UpdateCardPosition interpolates these into Min and Max,
 * which ApplyCardTransform writes onto the card. Starts and landings are reported through
 * NotifyMove, and errors or completion end the lane through ClearSlotWithCallbacks.
 */
using App.Packing;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StringResources;
using System;

namespace CardsCore
{
	public partial class Cards
	{
		/// <summary>
		/// Moves sprites in a sliding window: Columns counts sprites already landed, and the loop
		/// visits at most Rows sprites starting at index Columns. The first sprite in the window
		/// moves at once; each later one waits in Flags 2 until the sprite before it has passed
		/// 1/Rows of its path, giving a staggered chain.
		/// </summary>
		public void StepLaneMoves(int playerNum)
		{
			// Lanes has four entries, one per player; every per-lane method in this file rejects
			// other indices with a log entry and does nothing else.
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			int i = 0;
			while (i < cardsLocals.Rows)
			{
				// Stops when the window runs past the pile's capacity, e.g. Capacity 5, Columns 3,
				// Rows 4 visits only indices 3 and 4.
				if (i + cardsLocals.Columns >= cardsLocals.Capacity())
				{
					break;
				}
				CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[i + cardsLocals.Columns];
				CardGroup cardGroupFrom = magicDeal_MoveInfo.Group;
				CardGroup cardGroupTo = magicDeal_MoveInfo.TargetGroup;
				if (cardGroupFrom == null || cardGroupTo == null)
				{
					// A sprite without a source or target group cannot be animated, so the whole
					// lane is cleared rather than left half-moved.
					Logger.Fail(null);
					this.ClearSlotWithCallbacks(playerNum, true);
					return;
				}
				// First visit: capture the start state and take the card out of its source group
				// visually.
				if (magicDeal_MoveInfo.Flags == 0)
				{
					magicDeal_MoveInfo.Flags = 1;
					magicDeal_MoveInfo.Speed = 0.0f;
					// FrameIndex is the card's slot in the source group and must be a valid index
					// there before that slot is touched.
					if (magicDeal_MoveInfo.FrameIndex < 0 || magicDeal_MoveInfo.FrameIndex >= cardGroupFrom.CardCount())
					{
						Logger.Error(StringTable.GetString2116());
						this.ClearSlotWithCallbacks(playerNum, true);
						return;
					}
					magicDeal_MoveInfo.Velocity = magicDeal_MoveInfo.Card.GetPosition();
					magicDeal_MoveInfo.Tilt = magicDeal_MoveInfo.Card.Rotation;
					// Removing the top card is done by shrinking the count; a card below the top
					// is only hidden, so the indices of the cards above it stay unchanged.
					if (magicDeal_MoveInfo.FrameIndex == cardGroupFrom.CardCount() - 1)
					{
						cardGroupFrom.Info.NumCards--;
						cardGroupFrom.Refresh(true);
					}
					else
					{
						cardGroupFrom.CardAt(magicDeal_MoveInfo.FrameIndex).Hidden = true;
					}
					magicDeal_MoveInfo.Min = magicDeal_MoveInfo.Velocity;
					magicDeal_MoveInfo.Max = magicDeal_MoveInfo.Tilt;
					// Frame >= 0 means the card lands on an existing slot of the target group,
					// whose position becomes the end point; Frame -1 means the end point is the
					// origin; any other negative value is logged and the step returns without
					// clearing the lane.
					if (magicDeal_MoveInfo.Frame >= 0)
					{
						magicDeal_MoveInfo.Acceleration = cardGroupTo.GetCard((int)magicDeal_MoveInfo.Frame, true).Position;
						magicDeal_MoveInfo.Origin = magicDeal_MoveInfo.SourceCard.Rotation;
					}
					else
					{
						if (magicDeal_MoveInfo.Frame != -1)
						{
							Logger.Error(StringTable.GetString2117() + magicDeal_MoveInfo.Frame.ToString() + StringTable.GetString39());
							return;
						}
						magicDeal_MoveInfo.Acceleration = Vector3.Zero;
						magicDeal_MoveInfo.Origin = Vector3.Zero;
					}
					// Normal and Pivot are end minus start, so UpdateCardPosition can compute
					// start + delta * Speed; e.g. start X 10, end X 30 gives Normal.X 20 and X 20
					// at Speed 0.5.
					magicDeal_MoveInfo.Normal.X = magicDeal_MoveInfo.Acceleration.X - magicDeal_MoveInfo.Velocity.X;
					magicDeal_MoveInfo.Normal.Y = magicDeal_MoveInfo.Acceleration.Y - magicDeal_MoveInfo.Velocity.Y;
					magicDeal_MoveInfo.Normal.Z = magicDeal_MoveInfo.Acceleration.Z - magicDeal_MoveInfo.Velocity.Z;
					magicDeal_MoveInfo.Pivot.X = magicDeal_MoveInfo.Origin.X - magicDeal_MoveInfo.Tilt.X;
					magicDeal_MoveInfo.Pivot.Y = magicDeal_MoveInfo.Origin.Y - magicDeal_MoveInfo.Tilt.Y;
					magicDeal_MoveInfo.Pivot.Z = magicDeal_MoveInfo.Origin.Z - magicDeal_MoveInfo.Tilt.Z;
					// Only the first sprite of the window moves and is shown now; the others are
					// set to Flags 2 and hidden from ApplyCardTransform until their turn.
					if (i == 0)
					{
						magicDeal_MoveInfo.Flags = 1;
						magicDeal_MoveInfo.IsFaceUp = true;
					}
					else
					{
						magicDeal_MoveInfo.Flags = 2;
						magicDeal_MoveInfo.IsFaceUp = false;
					}
					this.UpdateCardPosition(playerNum, i + cardsLocals.Columns);
					this.NotifyMove(magicDeal_MoveInfo.Index, Cards.DeckStyle.Style1, magicDeal_MoveInfo, true);
				}
				else
				{
					if (magicDeal_MoveInfo.Flags == 1)
					{
						// Progress per step is delta * Alpha * SpeedFactor; e.g. 0.02 * 2.5 * 1
						// adds 0.05, so the move takes 20 steps.
						magicDeal_MoveInfo.Speed += this.DeltaSource.Get() * magicDeal_MoveInfo.Alpha * this.Timing.SpeedFactor;
					}
					else if (cardsLocals.Sprites[i + cardsLocals.Columns - 1].Speed > 1f / cardsLocals.Rows)
					{
						magicDeal_MoveInfo.Flags = 1;
						magicDeal_MoveInfo.IsFaceUp = true;
					}
					if (magicDeal_MoveInfo.Speed < 1.0f)
					{
						this.UpdateCardPosition(playerNum, i + cardsLocals.Columns);
					}
					else
					{
						// Landing: hide the sprite and hand the real card to the target group.
						magicDeal_MoveInfo.IsFaceUp = false;
						// The target group's count must match the requested slot (Frame or Frame -
						// 1) unless Frame is -1 or the card stays in its own group, otherwise the
						// lane is cleared.
						if (magicDeal_MoveInfo.Frame != -1 && cardGroupTo.CardCount() != magicDeal_MoveInfo.Frame && cardGroupTo != cardGroupFrom && cardGroupTo.CardCount() != magicDeal_MoveInfo.Frame - 1)
						{
							Logger.Error(StringTable.GetString2118());
							this.ClearSlotWithCallbacks(playerNum, true);
							return;
						}
						if (cardGroupTo.CardCount() >= cardGroupTo.MaxCards())
						{
							Logger.Error(StringTable.GetString2119());
							this.ClearSlotWithCallbacks(playerNum, true);
							return;
						}
						// The moving card takes the face of SourceCard, and for a slot landing
						// also its rotation and offset, so it matches the final layout.
						magicDeal_MoveInfo.Card.FaceUp = magicDeal_MoveInfo.SourceCard.FaceUp;
						if (magicDeal_MoveInfo.Frame != -1)
						{
							magicDeal_MoveInfo.Card.Rotation = magicDeal_MoveInfo.SourceCard.Rotation;
							magicDeal_MoveInfo.Card.Offset = magicDeal_MoveInfo.SourceCard.Offset;
						}
						cardGroupTo.AddCard(magicDeal_MoveInfo.Card, false, true, true);
						// Only when the front sprite lands does the window slide by one; the next
						// sprite then becomes index 0.
						if (i == 0)
						{
							cardsLocals.Columns++;
						}
						this.NotifyMove(magicDeal_MoveInfo.Count, Cards.DeckStyle.Style1, magicDeal_MoveInfo, false);
					}
				}
				i++;
			}
		}

		/// <summary>
		/// Validates every sprite of the lane and fills in end positions before a move starts,
		/// returning false on the first problem. It runs in three passes: cross-group cards are
		/// added to their target group and end points are read, then target groups are re-laid out,
		/// then every sprite copies sprite 0's Alpha so all cards in the lane move at one rate.
		/// </summary>
		public bool TryPrepareLane(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return false;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			int fillPositionsSelf_IsWorking_Num;
			for (fillPositionsSelf_IsWorking_Num = 0;
			     fillPositionsSelf_IsWorking_Num < cardsLocals.Capacity();
			     fillPositionsSelf_IsWorking_Num++)
			{
				CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[fillPositionsSelf_IsWorking_Num];
				CardGroup cardGroupFrom = magicDeal_MoveInfo.Group;
				CardGroup cardGroupTo = magicDeal_MoveInfo.TargetGroup;
				if (magicDeal_MoveInfo == null || cardGroupFrom == null || cardGroupTo == null)
				{
					Logger.Fail(null);
					return false;
				}
				if (cardGroupTo != cardGroupFrom)
				{
					// For a move into another group, a non-negative Frame must equal the target's
					// current count, i.e. the card must go on top.
					if (magicDeal_MoveInfo.Frame >= 0 && cardGroupTo.CardCount() != magicDeal_MoveInfo.Frame)
					{
						Logger.Error(StringTable.GetString2118());
						return false;
					}
					if (cardGroupTo.CardCount() >= cardGroupTo.MaxCards())
					{
						Logger.Error(StringTable.GetString2119());
						return false;
					}
					// The card is added with the face SourceCard has, then its own face is
					// restored; the same swap wraps the end-point lookup below.
					bool tempIm = magicDeal_MoveInfo.Card.FaceUp;
					magicDeal_MoveInfo.Card.FaceUp = magicDeal_MoveInfo.SourceCard.FaceUp;
					cardGroupTo.AddCard(magicDeal_MoveInfo.Card, false, true, true);
					magicDeal_MoveInfo.Card.FaceUp = tempIm;
					tempIm = magicDeal_MoveInfo.Card.FaceUp;
					magicDeal_MoveInfo.Card.FaceUp = magicDeal_MoveInfo.SourceCard.FaceUp;
					if (magicDeal_MoveInfo.Frame >= 0)
					{
						magicDeal_MoveInfo.Acceleration = cardGroupTo.GetCard((int)magicDeal_MoveInfo.Frame, true).Position;
						magicDeal_MoveInfo.Origin = magicDeal_MoveInfo.SourceCard.Rotation;
					}
					else
					{
						magicDeal_MoveInfo.Acceleration = Vector3.Zero;
						magicDeal_MoveInfo.Origin = Vector3.Zero;
					}
					magicDeal_MoveInfo.Card.FaceUp = tempIm;
				}
				else
				{
					// For a move within one group the card must stay in its own slot (FrameIndex
					// equal to Frame), and that slot must exist.
					if (magicDeal_MoveInfo.FrameIndex != magicDeal_MoveInfo.Frame)
					{
						Logger.Error(StringTable.GetString2120());
						return false;
					}
					if (magicDeal_MoveInfo.FrameIndex < 0 || magicDeal_MoveInfo.FrameIndex >= cardGroupFrom.CardCount())
					{
						Logger.Error(StringTable.GetString2121() + magicDeal_MoveInfo.FrameIndex.ToString() + StringTable.GetString526() +
						                  cardGroupFrom.CardCount().ToString() + StringTable.GetString316());
						return false;
					}
					magicDeal_MoveInfo.Acceleration = cardGroupFrom.GetCard((int)magicDeal_MoveInfo.Frame, true).Position;
					magicDeal_MoveInfo.Origin = magicDeal_MoveInfo.SourceCard.Rotation;
				}
			}
			// Second pass: re-lay out each target group that received a card in the first pass.
			for (fillPositionsSelf_IsWorking_Num = 0;
			     fillPositionsSelf_IsWorking_Num < cardsLocals.Capacity();
			     fillPositionsSelf_IsWorking_Num++)
			{
				CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[fillPositionsSelf_IsWorking_Num];
				CardGroup cardGroupUpdate = magicDeal_MoveInfo.TargetGroup;
				if (magicDeal_MoveInfo == null || cardGroupUpdate == null)
				{
					Logger.Error(StringTable.GetString2122());
					return false;
				}
				if (magicDeal_MoveInfo.TargetGroup != magicDeal_MoveInfo.Group)
				{
					cardGroupUpdate.PrepareLayout();
					cardGroupUpdate.Arrange(0, false, 0.0f, 0.0f, 0.0f, 0.0f, false);
				}
			}
			// Every sprite takes sprite 0's Alpha, so Speed grows equally for all of them.
			for (fillPositionsSelf_IsWorking_Num = 1;
			     fillPositionsSelf_IsWorking_Num < cardsLocals.Capacity();
			     fillPositionsSelf_IsWorking_Num++)
			{
				cardsLocals.Sprites[fillPositionsSelf_IsWorking_Num].Alpha = cardsLocals.Sprites[0].Alpha;
			}
			return true;
		}

		/// <summary>
		/// Launches sprites one after another on a timer and then moves all launched ones until
		/// they land. Height accumulates elapsed time, and each whole unit in it launches the
		/// sprite at index Columns. The lane needs Rows == 1, and the end points Acceleration and
		/// Origin must already be stored on each sprite; TryPrepareLane is the method here that
		/// fills them.
		/// </summary>
		public void AnimateLane(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			if (cardsLocals.Rows != 1)
			{
				Logger.Error(StringTable.GetString2123());
				this.ClearSlotWithCallbacks(playerNum, true);
				return;
			}
			if (cardsLocals.Columns < cardsLocals.Capacity())
			{
				// Height grows by Duration * delta * SpeedFactor; e.g. Duration 10 and delta 0.05
				// add 0.5, so one sprite launches every second step.
				cardsLocals.Height += this.Duration * this.DeltaSource.Get() * this.Timing.SpeedFactor;
				// More than one sprite can launch in a step if Height jumped by several units;
				// Columns never exceeds Capacity.
				while (cardsLocals.Columns < (int)cardsLocals.Height && cardsLocals.Columns < cardsLocals.Capacity())
				{
					CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[cardsLocals.Columns];
					CardGroup cardGroupFrom = magicDeal_MoveInfo.Group;
					CardGroup cardGroupTo = magicDeal_MoveInfo.TargetGroup;
					if (magicDeal_MoveInfo == null || cardGroupFrom == null || cardGroupTo == null)
					{
						Logger.Fail(null);
						return;
					}
					magicDeal_MoveInfo.Flags = 1;
					magicDeal_MoveInfo.IsFaceUp = true;
					magicDeal_MoveInfo.Speed = 0.0f;
					magicDeal_MoveInfo.Velocity = magicDeal_MoveInfo.Card.Position;
					magicDeal_MoveInfo.Tilt = magicDeal_MoveInfo.Card.Rotation;
					// Only a card leaving its group is removed from the source: as the top card by
					// count, or by hiding it in place.
					if (magicDeal_MoveInfo.Group != magicDeal_MoveInfo.TargetGroup)
					{
						if (magicDeal_MoveInfo.FrameIndex < 0 || magicDeal_MoveInfo.FrameIndex >= cardGroupFrom.CardCount())
						{
							Logger.Error(StringTable.GetString2116());
							this.ClearSlotWithCallbacks(playerNum, true);
							return;
						}
						if (magicDeal_MoveInfo.FrameIndex == cardGroupFrom.CardCount() - 1)
						{
							cardGroupFrom.Info.NumCards--;
							cardGroupFrom.Refresh(true);
						}
						else
						{
							Card card = cardGroupFrom.CardAt(magicDeal_MoveInfo.FrameIndex);
							if (card == null)
							{
								Logger.Error(StringTable.GetString2124());
								this.ClearSlotWithCallbacks(playerNum, true);
								return;
							}
							card.Hidden = true;
						}
					}
					magicDeal_MoveInfo.Min = magicDeal_MoveInfo.Velocity;
					magicDeal_MoveInfo.Max = magicDeal_MoveInfo.Tilt;
					magicDeal_MoveInfo.Normal.X = magicDeal_MoveInfo.Acceleration.X - magicDeal_MoveInfo.Velocity.X;
					magicDeal_MoveInfo.Normal.Y = magicDeal_MoveInfo.Acceleration.Y - magicDeal_MoveInfo.Velocity.Y;
					magicDeal_MoveInfo.Normal.Z = magicDeal_MoveInfo.Acceleration.Z - magicDeal_MoveInfo.Velocity.Z;
					magicDeal_MoveInfo.Pivot.X = magicDeal_MoveInfo.Origin.X - magicDeal_MoveInfo.Tilt.X;
					magicDeal_MoveInfo.Pivot.Y = magicDeal_MoveInfo.Origin.Y - magicDeal_MoveInfo.Tilt.Y;
					magicDeal_MoveInfo.Pivot.Z = magicDeal_MoveInfo.Origin.Z - magicDeal_MoveInfo.Tilt.Z;
					this.UpdateCardPosition(playerNum, cardsLocals.Columns);
					this.NotifyMove(magicDeal_MoveInfo.Index, Cards.DeckStyle.Style1, magicDeal_MoveInfo, true);
					cardsLocals.Columns++;
				}
			}
			// Set when any sprite lands in this step; only then is the lane checked for
			// completion.
			bool magicDeal_ContinueFlag = false;
			for (int i = 0; i < cardsLocals.Capacity(); i++)
			{
				CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[i];
				CardGroup cardGroupFrom = magicDeal_MoveInfo.Group;
				CardGroup cardGroupTo = magicDeal_MoveInfo.TargetGroup;
				if (magicDeal_MoveInfo == null || cardGroupFrom == null || cardGroupTo == null)
				{
					Logger.Fail(null);
					this.ClearSlotWithCallbacks(playerNum, true);
					return;
				}
				if (magicDeal_MoveInfo.Flags == 1)
				{
					magicDeal_MoveInfo.Speed += this.DeltaSource.Get() * magicDeal_MoveInfo.Alpha * this.Timing.SpeedFactor;
					if (magicDeal_MoveInfo.Speed < 1.0f)
					{
						this.UpdateCardPosition(playerNum, i);
					}
					else
					{
						magicDeal_MoveInfo.IsFaceUp = false;
						// A cross-group card is added to the target group, while a same-group card
						// is rewritten in place from SourceCard at slot Frame.
						if (magicDeal_MoveInfo.Group != magicDeal_MoveInfo.TargetGroup)
						{
							if (magicDeal_MoveInfo.Frame != -1 && cardGroupTo.CardCount() != magicDeal_MoveInfo.Frame &&
							    cardGroupTo != cardGroupFrom && cardGroupTo.CardCount() != magicDeal_MoveInfo.Frame - 1)
							{
								Logger.Error(StringTable.GetString2118());
								this.ClearSlotWithCallbacks(playerNum, true);
								return;
							}
							if (cardGroupTo.CardCount() >= cardGroupTo.MaxCards())
							{
								Logger.Error(StringTable.GetString2119());
								this.ClearSlotWithCallbacks(playerNum, true);
								return;
							}
							magicDeal_MoveInfo.Card.FaceUp = magicDeal_MoveInfo.SourceCard.FaceUp;
							cardGroupTo.AddCard(magicDeal_MoveInfo.Card, false, true, true);
						}
						else
						{
							Card card = cardGroupTo.CardAt(magicDeal_MoveInfo.Frame);
							if (card == null)
							{
								Logger.Error(StringTable.GetString2125() + magicDeal_MoveInfo.Frame.ToString() +
								                  StringTable.GetString526() + cardGroupTo.CardCount().ToString() + StringTable.GetString36());
								this.ClearSlotWithCallbacks(playerNum, true);
								return;
							}
							card.CopyFrom(magicDeal_MoveInfo.SourceCard, false, true, true);
						}
						this.NotifyMove(magicDeal_MoveInfo.Count, Cards.DeckStyle.Style1, magicDeal_MoveInfo, false);
						// Flags 2 marks the sprite as landed so it is not advanced again.
						magicDeal_MoveInfo.Flags = 2;
						magicDeal_ContinueFlag = true;
					}
				}
			}
			if (magicDeal_ContinueFlag)
			{
				bool magicDeal_AllDone = true;
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[i];
					// Setting i to Capacity ends the loop at the first sprite that has not landed.
					if (magicDeal_MoveInfo.Flags != 2)
					{
						magicDeal_AllDone = false;
						i = cardsLocals.Capacity();
					}
				}
				if (magicDeal_AllDone)
				{
					// Shuffled is set only when every sprite of the lane is in Flags 2.
					cardsLocals.Shuffled = true;
				}
			}
		}

		/// <summary>
		/// Gathers every card of the lane into sprite 0's target group and moves them together. On
		/// the first call (sprite 0 still Flags 0) the cards are removed from their groups, added
		/// to the target group, laid out there, and the start-to-end deltas are computed. Later
		/// calls advance every sprite, and when sprite 0's Speed reaches 1 all cards are snapped to
		/// their final state in one go.
		/// </summary>
		public void StartLaneSequence(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[0];
			if (cardsLocals.Capacity() < 1)
			{
				Logger.Error(StringTable.GetString2126());
				this.ClearSlotWithCallbacks(playerNum, true);
				return;
			}
			CardGroup cg = cardsLocals.Sprites[0].TargetGroup;
			if (cg == null)
			{
				Logger.Fail(null);
				this.ClearSlotWithCallbacks(playerNum, true);
				return;
			}
			// The phase of the whole lane is read from sprite 0 only.
			if (magicDeal_MoveInfo.Flags == 0)
			{
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					CardSprite magicDeal_MoveInfo2 = cardsLocals.Sprites[i];
					magicDeal_MoveInfo2.Flags = 1;
					magicDeal_MoveInfo2.Speed = 0f;
				}
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					CardSprite magicDeal_MoveInfo2 = cardsLocals.Sprites[i];
					magicDeal_MoveInfo2.Velocity = magicDeal_MoveInfo2.Card.Position;
					magicDeal_MoveInfo2.Tilt = magicDeal_MoveInfo2.Card.Rotation;
					magicDeal_MoveInfo2.Min = magicDeal_MoveInfo2.Velocity;
					magicDeal_MoveInfo2.Max = magicDeal_MoveInfo2.Tilt;
				}
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					CardSprite magicDeal_MoveInfo2 = cardsLocals.Sprites[i];
					if (magicDeal_MoveInfo2.Group != null)
					{
						// Each card is removed from its own group at FrameIndex before being added
						// to the target group.
						magicDeal_MoveInfo2.Group.RemoveAt(magicDeal_MoveInfo2.FrameIndex, true);
					}
				}
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					cg.AddCard(cardsLocals.Sprites[i].Card, false, true, true);
					CardSprite magicDeal_MoveInfo3;
					// Mode 1 keeps the sprite order; any other Mode takes the looks from the
					// reversed order. E.g. with 3 sprites, the card added at step 0 gets the
					// offset, rotation, tint and size of sprite 2.
					if (cardsLocals.Mode == 1)
					{
						magicDeal_MoveInfo3 = cardsLocals.Sprites[i];
					}
					else
					{
						magicDeal_MoveInfo3 = cardsLocals.Sprites[cardsLocals.Capacity() - i - 1];
					}
					Card magicDeal_LastCardOfGroup = cg.GetCard(cg.CardCount() - 1, false);
					if (magicDeal_LastCardOfGroup != null)
					{
						magicDeal_LastCardOfGroup.Offset = magicDeal_MoveInfo3.Card.Offset;
						magicDeal_LastCardOfGroup.Rotation = magicDeal_MoveInfo3.Card.Rotation;
						magicDeal_LastCardOfGroup.Tint = magicDeal_MoveInfo3.Card.Tint;
						magicDeal_LastCardOfGroup.Size = magicDeal_MoveInfo3.Card.Size;
					}
				}
				// The end points are read from SourceCard after this layout, so they reflect the
				// arranged positions.
				cg.Arrange(0, false, 0f, 0f, 0f, 0f, false);
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					CardSprite magicDeal_MoveInfo2 = cardsLocals.Sprites[i];
					magicDeal_MoveInfo2.Acceleration = magicDeal_MoveInfo2.SourceCard.Position;
					magicDeal_MoveInfo2.Origin = magicDeal_MoveInfo2.SourceCard.Rotation;
				}
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					cg.PrepareLayout();
				}
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					CardSprite magicDeal_MoveInfo4 = cardsLocals.Sprites[i];
					magicDeal_MoveInfo4.Normal.X = magicDeal_MoveInfo4.Acceleration.X - magicDeal_MoveInfo4.Velocity.X;
					magicDeal_MoveInfo4.Normal.Y = magicDeal_MoveInfo4.Acceleration.Y - magicDeal_MoveInfo4.Velocity.Y;
					magicDeal_MoveInfo4.Normal.Z = magicDeal_MoveInfo4.Acceleration.Z - magicDeal_MoveInfo4.Velocity.Z;
					magicDeal_MoveInfo4.Pivot.X = magicDeal_MoveInfo4.Origin.X - magicDeal_MoveInfo4.Tilt.X;
					magicDeal_MoveInfo4.Pivot.Y = magicDeal_MoveInfo4.Origin.Y - magicDeal_MoveInfo4.Tilt.Y;
					magicDeal_MoveInfo4.Pivot.Z = magicDeal_MoveInfo4.Origin.Z - magicDeal_MoveInfo4.Tilt.Z;
					magicDeal_MoveInfo4.Flags = 1;
					magicDeal_MoveInfo4.IsFaceUp = true;
					this.UpdateCardPosition(playerNum, i);
				}
				CardSprite magicDeal_MoveInfo5 = cardsLocals.Sprites[0];
				// Only sprite 0 reports the start of the whole group move.
				this.NotifyMove(magicDeal_MoveInfo5.Index, Cards.DeckStyle.Style1, magicDeal_MoveInfo5, true);
				return;
			}
			for (int i = 0; i < cardsLocals.Capacity(); i++)
			{
				CardSprite magicDeal_MoveInfo4 = cardsLocals.Sprites[i];
				magicDeal_MoveInfo4.Speed += this.DeltaSource.Get() * magicDeal_MoveInfo4.Alpha * this.Timing.SpeedFactor;
			}
			// Completion depends on sprite 0's Speed only; TryPrepareLane gives every sprite the
			// same Alpha, so they finish together.
			if (magicDeal_MoveInfo.Speed < 1.0f)
			{
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					this.UpdateCardPosition(playerNum, i);
				}
				return;
			}
			magicDeal_MoveInfo.IsFaceUp = false;
			// The final transforms are copied from SourceCard in the same Mode-dependent order
			// used when the cards were added.
			for (int i = 0; i < cardsLocals.Capacity(); i++)
			{
				CardSprite magicDeal_MoveInfo6;
				if (cardsLocals.Mode == 1)
				{
					magicDeal_MoveInfo6 = cardsLocals.Sprites[i];
				}
				else
				{
					magicDeal_MoveInfo6 = cardsLocals.Sprites[cardsLocals.Capacity() - i - 1];
				}
				magicDeal_MoveInfo6.Card.Position = magicDeal_MoveInfo6.SourceCard.Position;
				magicDeal_MoveInfo6.Card.Depth = magicDeal_MoveInfo6.SourceCard.Depth;
				magicDeal_MoveInfo6.Card.FaceUp = magicDeal_MoveInfo6.SourceCard.FaceUp;
				magicDeal_MoveInfo6.Card.Offset = magicDeal_MoveInfo6.SourceCard.Offset;
				magicDeal_MoveInfo6.Card.Rotation = magicDeal_MoveInfo6.SourceCard.Rotation;
				magicDeal_MoveInfo6.Card.UpdateTransform();
				cg.AddCard(magicDeal_MoveInfo6.Card, true, true, true);
			}
			// Columns set to Capacity records that every card of the lane has landed.
			cardsLocals.Columns = cardsLocals.Capacity();
			CardSprite magicDeal_MoveInfo7 = cardsLocals.Sprites[0];
			this.NotifyMove(magicDeal_MoveInfo7.Count, Cards.DeckStyle.Style1, magicDeal_MoveInfo7, false);
		}

		/// <summary>
		/// Moves each sprite's card within its own group to SourceCard's position and rotation,
		/// driving the group card at the same index directly. Phases are 0 start, 1 moving, 2
		/// commit, 3 done. The lane ends when a step finds no sprite in phase 0 or 1.
		/// </summary>
		public void AnimateDeal(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum.ToString());
				return;
			}
			CardPile cardsLocalsMagicdeal = this.Lanes[playerNum];
			bool magicDealWorkingCardFromAllPiles_Working_WasIt = false;
			int i;
			for (i = 0; i < cardsLocalsMagicdeal.Capacity(); i++)
			{
				// Sprites are read from index Columns onward, so already-counted sprites are
				// skipped.
				CardSprite moveInfo = cardsLocalsMagicdeal.Sprites[i + cardsLocalsMagicdeal.Columns];
				CardGroup CardGroupSw2 = moveInfo.Group;
				if (moveInfo == null || CardGroupSw2 == null)
				{
					Logger.Fail(null);
					this.ClearSlotWithCallbacks(playerNum, true);
					return;
				}
				if (CardGroupSw2.CardCount() <= 0)
				{
					Logger.Error(StringTable.GetString2127());
					this.ClearSlotWithCallbacks(playerNum, true);
					return;
				}
				if (moveInfo.Flags == 0)
				{
					moveInfo.Speed = 0f;
					moveInfo.Velocity = moveInfo.Card.Position;
					moveInfo.Tilt = moveInfo.Card.Rotation;
					moveInfo.Min = moveInfo.Velocity;
					moveInfo.Max = moveInfo.Tilt;
					moveInfo.Acceleration = moveInfo.SourceCard.Position;
					moveInfo.Origin = moveInfo.SourceCard.Rotation;
					moveInfo.Normal.X = moveInfo.Acceleration.X - moveInfo.Velocity.X;
					moveInfo.Normal.Y = moveInfo.Acceleration.Y - moveInfo.Velocity.Y;
					moveInfo.Normal.Z = moveInfo.Acceleration.Z - moveInfo.Velocity.Z;
					moveInfo.Pivot.X = moveInfo.Origin.X - moveInfo.Tilt.X;
					moveInfo.Pivot.Y = moveInfo.Origin.Y - moveInfo.Tilt.Y;
					moveInfo.Pivot.Z = moveInfo.Origin.Z - moveInfo.Tilt.Z;
					moveInfo.Flags = 1;
					magicDealWorkingCardFromAllPiles_Working_WasIt = true;
					this.UpdateCardPosition(playerNum, i + cardsLocalsMagicdeal.Columns);
					// The group card at index i receives the interpolated position (Min) and
					// rotation (Max) right away, not only through ApplyCardTransform.
					Card magicDeal_SomeCard = CardGroupSw2.GetCard(i);
					Vector3? tempNullV1 = new Vector3?(moveInfo.Min);
					Vector3? tempNullV2 = new Vector3?(moveInfo.Max);
					magicDeal_SomeCard.SetTransform(tempNullV1, tempNullV2);
					// When the card has to change face during the move, the group card is marked
					// as Flipping.
					if (moveInfo.SourceCard.FaceUp != moveInfo.Card.FaceUp)
					{
						CardGroupSw2.GetCard(i).Flipping = true;
					}
					this.NotifyMove(moveInfo.Index, Cards.DeckStyle.Style2, moveInfo, true);
				}
				else if (moveInfo.Flags == 1)
				{
					// Unlike the other lanes, this deal uses the pile-wide Fanning as its rate,
					// not the sprite's Alpha.
					moveInfo.Speed += this.DeltaSource.Get() * cardsLocalsMagicdeal.Fanning * this.Timing.SpeedFactor;
					if (moveInfo.Speed < 1.0f)
					{
						this.UpdateCardPosition(playerNum, i + cardsLocalsMagicdeal.Columns);
						Card magicDeal_SomeCard = CardGroupSw2.GetCard(i);
						Vector3? tempNullV1 = new Vector3?(moveInfo.Min);
						Vector3? tempNullV2 = new Vector3?(moveInfo.Max);
						magicDeal_SomeCard.SetTransform(tempNullV1, tempNullV2);
					}
					else
					{
						// Reaching 1 only moves the sprite to phase 2; the final copy happens on
						// the next call.
						moveInfo.Flags = 2;
					}
					magicDealWorkingCardFromAllPiles_Working_WasIt = true;
				}
				else if (moveInfo.Flags == 2)
				{
					Card magicDealWorkingCardFromAllPiles_Working_TheoreticallyLast =
						CardGroupSw2.GetCard(i, true);
					// The final transform comes from SourceCard, but the group card keeps its own
					// FaceUp across the copy.
					bool tempIm = magicDealWorkingCardFromAllPiles_Working_TheoreticallyLast.FaceUp;
					magicDealWorkingCardFromAllPiles_Working_TheoreticallyLast.CopyFrom(moveInfo.SourceCard, false, true, true);
					magicDealWorkingCardFromAllPiles_Working_TheoreticallyLast.FaceUp = tempIm;
					CardGroupSw2.Refresh(true);
					moveInfo.Flags = 3;
					this.NotifyMove(moveInfo.Count, Cards.DeckStyle.Style2, moveInfo, false);
				}
			}
			// No sprite was starting or moving in this step, so the deal is over: if the pile is
			// Enabled, sprite 0's group is arranged inside the pile's Left, Top, Right and Bottom
			// bounds, and the lane is cleared.
			if (!magicDealWorkingCardFromAllPiles_Working_WasIt)
			{
				if (cardsLocalsMagicdeal.Capacity() > 0 && cardsLocalsMagicdeal.Enabled)
				{
					CardGroup cg2 = cardsLocalsMagicdeal.Sprites[0].Group;
					if (cg2 != null)
					{
						cg2.Arrange(0, true, cardsLocalsMagicdeal.Left, cardsLocalsMagicdeal.Top,
						      cardsLocalsMagicdeal.Right, cardsLocalsMagicdeal.Bottom, false);
					}
				}
				this.ClearSlotWithCallbacks(playerNum, true);
			}
		}

		/// <summary>
		/// Animates exactly the first two sprites of the lane, each moving a card inside its own
		/// group. The card at FrameIndex follows the interpolated path, and when the move ends the
		/// card at Frame is overwritten with the sprite's card and SourceCard's placement. Phases
		/// are 0 start, 1 moving, 2 commit, 3 done; when both sprites are in phase 3, no case runs
		/// and the lane is cleared.
		/// </summary>
		public void AnimateTransfers(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			bool flag3 = false;
			for (int i = 0; i < 2; i++)
			{
				CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[i];
				CardGroup cg = cardsLocals.Sprites[i].Group;
				if (cg == null)
				{
					Logger.Fail(null);
					this.ClearSlotWithCallbacks(playerNum, true);
					return;
				}
				// Both cards are looked up on every call, whatever the phase: card is the one that
				// moves, card2 is the slot written at the end.
				Card card = cg.CardAt(magicDeal_MoveInfo.FrameIndex);
				Card card2 = cg.GetCard((int)magicDeal_MoveInfo.Frame);
				switch (magicDeal_MoveInfo.Flags)
				{
					case 0:
						magicDeal_MoveInfo.Velocity = magicDeal_MoveInfo.Card.Position;
						magicDeal_MoveInfo.Acceleration = magicDeal_MoveInfo.SourceCard.Position;
						magicDeal_MoveInfo.Normal.X = magicDeal_MoveInfo.Acceleration.X - magicDeal_MoveInfo.Velocity.X;
						magicDeal_MoveInfo.Normal.Y = magicDeal_MoveInfo.Acceleration.Y - magicDeal_MoveInfo.Velocity.Y;
						magicDeal_MoveInfo.Normal.Z = magicDeal_MoveInfo.Acceleration.Z - magicDeal_MoveInfo.Velocity.Z;
						magicDeal_MoveInfo.Tilt = magicDeal_MoveInfo.Card.Rotation;
						magicDeal_MoveInfo.Origin = magicDeal_MoveInfo.SourceCard.Rotation;
						magicDeal_MoveInfo.Pivot.X = magicDeal_MoveInfo.Origin.X - magicDeal_MoveInfo.Tilt.X;
						magicDeal_MoveInfo.Pivot.Y = magicDeal_MoveInfo.Origin.Y - magicDeal_MoveInfo.Tilt.Y;
						magicDeal_MoveInfo.Pivot.Z = magicDeal_MoveInfo.Origin.Z - magicDeal_MoveInfo.Tilt.Z;
						magicDeal_MoveInfo.Min = magicDeal_MoveInfo.Velocity;
						magicDeal_MoveInfo.Max = magicDeal_MoveInfo.Tilt;
						magicDeal_MoveInfo.Flags = 1;
						magicDeal_MoveInfo.Speed = 0.0f;
						this.UpdateCardPosition(playerNum, i);
						Card card3 = card;
						Vector3? tempNullV1 = new Vector3?(magicDeal_MoveInfo.Min);
						Vector3? tempNullV2 = new Vector3?(magicDeal_MoveInfo.Max);
						card3.SetTransform(tempNullV1, tempNullV2);
						this.NotifyMove(magicDeal_MoveInfo.Index, Cards.DeckStyle.Style3, magicDeal_MoveInfo, true);
						flag3 = true;
						break;
					case 1:
						// Progress uses the pile's Fanning rate, as in AnimateDeal.
						magicDeal_MoveInfo.Speed += this.DeltaSource.Get() * cardsLocals.Fanning * this.Timing.SpeedFactor;
						if (magicDeal_MoveInfo.Speed < 1.0f)
						{
							this.UpdateCardPosition(playerNum, i);
							Card card4 = card;
							tempNullV1 = new Vector3?(magicDeal_MoveInfo.Min);
							tempNullV2 = new Vector3?(magicDeal_MoveInfo.Max);
							card4.SetTransform(tempNullV1, tempNullV2);
						}
						else
						{
							magicDeal_MoveInfo.Flags = 2;
						}
						flag3 = true;
						break;
					case 2:
						magicDeal_MoveInfo.IsFaceUp = false;
						// The destination slot takes the moving card's data, then SourceCard's
						// depth, position, offset and rotation, and its transform is rebuilt from
						// these.
						card2.CopyFrom(magicDeal_MoveInfo.Card, false, true, true);
						card2.Depth = magicDeal_MoveInfo.SourceCard.Depth;
						card2.Position = magicDeal_MoveInfo.SourceCard.Position;
						card2.Offset = magicDeal_MoveInfo.SourceCard.Offset;
						card2.Rotation = magicDeal_MoveInfo.SourceCard.Rotation;
						card2.UpdateTransform();
						this.NotifyMove(magicDeal_MoveInfo.Count, Cards.DeckStyle.Style3, magicDeal_MoveInfo, false);
						magicDeal_MoveInfo.Flags = 3;
						flag3 = true;
						break;
				}
			}
			if (!flag3)
			{
				this.ClearSlotWithCallbacks(playerNum, true);
			}
		}

		/// <summary>
		/// Moves one card per sprite from its source group onto the target group, then reorders the
		/// target group. On start each sprite lowers its source group's count by one. On landing
		/// the card is appended to the target and given SourceCard's fields. When no sprite is
		/// still working, the first Frame + 1 cards of the target group are rotated and the lane is
		/// cleared.
		/// </summary>
		public void ResolveLane(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			if (cardsLocals.Capacity() < 1)
			{
				Logger.Error(StringTable.GetString2126());
				this.ClearSlotWithCallbacks(playerNum, true);
				return;
			}
			bool magicDealX_Working_WasIt = false;
			for (int i = 0; i < cardsLocals.Capacity(); i++)
			{
				CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[i];
				CardGroup cg2 = magicDeal_MoveInfo.Group;
				CardGroup cg3 = magicDeal_MoveInfo.TargetGroup;
				if (cg2 == null || cg3 == null)
				{
					Logger.Fail(null);
					this.ClearSlotWithCallbacks(playerNum, true);
					return;
				}
				if (magicDeal_MoveInfo.Flags == 0)
				{
					magicDeal_MoveInfo.Flags = 1;
					magicDeal_MoveInfo.Speed = 0f;
					if (cg2.CardCount() < 1)
					{
						Logger.Error(StringTable.GetString2128());
						// An empty source group clears the active slot through ClearActiveSlot,
						// not through the lane-specific call used elsewhere.
						this.ClearActiveSlot(true);
						return;
					}
					magicDeal_MoveInfo.Velocity = magicDeal_MoveInfo.Card.Position;
					magicDeal_MoveInfo.Tilt = magicDeal_MoveInfo.Card.Rotation;
					magicDeal_MoveInfo.Min = magicDeal_MoveInfo.Velocity;
					magicDeal_MoveInfo.Max = magicDeal_MoveInfo.Tilt;
					// Every sprite lowers the source count, but the group is refreshed only after
					// sprite 0's decrement.
					cg2.Info.NumCards--;
					if (i == 0)
					{
						cg2.Refresh(true);
					}
					magicDeal_MoveInfo.Acceleration = magicDeal_MoveInfo.SourceCard.Position;
					magicDeal_MoveInfo.Origin = magicDeal_MoveInfo.SourceCard.Rotation;
					magicDeal_MoveInfo.Normal = magicDeal_MoveInfo.Acceleration - magicDeal_MoveInfo.Velocity;
					magicDeal_MoveInfo.Pivot = magicDeal_MoveInfo.Origin - magicDeal_MoveInfo.Tilt;
					magicDeal_MoveInfo.Flags = 1;
					magicDeal_MoveInfo.IsFaceUp = true;
					this.UpdateCardPosition(playerNum, i);
					// Start and landing are reported only for sprite 0.
					if (i == 0)
					{
						this.NotifyMove(magicDeal_MoveInfo.Index, Cards.DeckStyle.Style4, magicDeal_MoveInfo, true);
					}
					magicDealX_Working_WasIt = true;
				}
				else
				{
					magicDeal_MoveInfo.Speed += this.DeltaSource.Get() * magicDeal_MoveInfo.Alpha * this.Timing.SpeedFactor;
					if (magicDeal_MoveInfo.Speed < 1.0f)
					{
						this.UpdateCardPosition(playerNum, i);
						magicDealX_Working_WasIt = true;
					}
					else if (magicDeal_MoveInfo.Speed < 10000f)
					{
						magicDeal_MoveInfo.Speed = 10000f;
						magicDeal_MoveInfo.IsFaceUp = false;
						magicDeal_MoveInfo.Card.FaceUp = magicDeal_MoveInfo.SourceCard.FaceUp;
						cg3.AddCard(magicDeal_MoveInfo.Card, false, false,
						      false);
						Card magicX_SomeCard = cg3.GetCard(cg3.CardCount() - 1, true);
						CopyCardFields(magicX_SomeCard, magicDeal_MoveInfo.SourceCard);
						if (i == 0)
						{
							this.NotifyMove(magicDeal_MoveInfo.Count, Cards.DeckStyle.Style4, magicDeal_MoveInfo, false);
						}
						magicDealX_Working_WasIt = true;
					}
				}
			}
			// Rotation of the target group: card 0 moves to slot Frame and cards 1..Frame each
			// move down one. E.g. Frame 3 turns A,B,C,D,E into B,C,D,A,E.
			if (!magicDealX_Working_WasIt)
			{
				CardSprite magicDeal_MoveInfo2 = cardsLocals.Sprites[0];
				CardGroup cg = magicDeal_MoveInfo2.TargetGroup;
				if (cg != null && cg.CardCount() > 0)
				{
					// Card 0 is copied first, because the shifting loop overwrites slot 0.
					Card magicDeal_CardOrig = new Card(cg.GetCard(0), false);
					for (int j = 1; j <= magicDeal_MoveInfo2.Frame; j++)
					{
						Card tempCard1 = cg.GetCard(j - 1);
						Card tempCard2 = cg.GetCard(j);
						tempCard1.CopyFrom(tempCard2, false, true, true);
					}
					cg.CardAt(magicDeal_MoveInfo2.Frame).CopyFrom(magicDeal_CardOrig, false, true, true);
				}
				this.ClearSlotWithCallbacks(playerNum, true);
			}
		}

		/// <summary>
		/// Calls the lane's IndexDropped handler with the player number, then the Updater handler
		/// once for each sprite.
		/// </summary>
		public void InvokeLaneCallbacks(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			if (cardsLocals.Capacity() < 1)
			{
				Logger.Error(StringTable.GetString2129());
				this.ClearSlotWithCallbacks(playerNum, true);
				return;
			}
			if (cardsLocals.IndexDropped != null)
			{
				cardsLocals.IndexDropped(playerNum);
			}
			if (cardsLocals.Updater != null)
			{
				for (int i = 0; i < cardsLocals.Capacity(); i++)
				{
					// Each sprite slot is passed by reference, so Updater can change the sprite
					// stored in the array.
					cardsLocals.Updater(i, ref cardsLocals.Sprites[i]);
				}
			}
		}

		/// <summary>
		/// Interpolates sprite n at its current Speed: Offset and Depth from their start and delta
		/// fields, position (Min) from Velocity + Normal * Speed, and rotation (Max) from Tilt +
		/// Pivot * Speed. Min.Z then gets an arc, and Max.Y gets a half-turn flip when the card's
		/// face differs from SourceCard's.
		/// </summary>
		public void UpdateCardPosition(int playerNum, int n)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			CardSprite magicDeal_MoveInfo = cardsLocals.Sprites[n];
			magicDeal_MoveInfo.Offset.X = (magicDeal_MoveInfo.EndPosition.X * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Position.X;
			magicDeal_MoveInfo.Offset.Y = (magicDeal_MoveInfo.EndPosition.Y * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Position.Y;
			magicDeal_MoveInfo.Offset.Z = (magicDeal_MoveInfo.EndPosition.Z * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Position.Z;
			magicDeal_MoveInfo.Depth =
				(magicDeal_MoveInfo.Rotation * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Scale;
			magicDeal_MoveInfo.Min.X =
				(magicDeal_MoveInfo.Normal.X * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Velocity.X;
			magicDeal_MoveInfo.Min.Y =
				(magicDeal_MoveInfo.Normal.Y * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Velocity.Y;
			magicDeal_MoveInfo.Max.X =
				(magicDeal_MoveInfo.Pivot.X * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Tilt.X;
			magicDeal_MoveInfo.Max.Y =
				(magicDeal_MoveInfo.Pivot.Y * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Tilt.Y;
			magicDeal_MoveInfo.Max.Z =
				(magicDeal_MoveInfo.Pivot.Z * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Tilt.Z;
			// A Style2 move that keeps the same face has no arc and no flip: Z is plain linear.
			if ((cardsLocals.Style == Cards.DeckStyle.Style2 && magicDeal_MoveInfo.Card.FaceUp == magicDeal_MoveInfo.SourceCard.FaceUp))
			{
				magicDeal_MoveInfo.Min.Z =
					(magicDeal_MoveInfo.Normal.Z * magicDeal_MoveInfo.Speed) + magicDeal_MoveInfo.Velocity.Z;
				return;
			}
			// Arc height is the Z change plus ArcHeight, applied as sin(pi * Speed), which is 0 at
			// both ends and full at Speed 0.5. E.g. Normal.Z 2 and ArcHeight 10 lift the card 12
			// at mid-path.
			float magicDealPos_HeightAdj = magicDeal_MoveInfo.Normal.Z + this.ArcHeight;
			// In a Locked pile the flip and render-state change are skipped after logging, but the
			// arc below is still applied.
			if (cardsLocals.Locked)
			{
				Logger.Error(StringTable.GetString2130());
			}
			else
			{
				// Face-down card going face up: Y rotation runs from pi to 2pi, or from pi to 0
				// when Dirty, replacing the linear Max.Y above.
				if (!magicDeal_MoveInfo.Card.FaceUp && magicDeal_MoveInfo.SourceCard.FaceUp)
				{
					if (cardsLocals.Dirty)
					{
						magicDeal_MoveInfo.Max.Y = (-magicDeal_MoveInfo.Speed * 3.1415927f) + 3.1415927f;
					}
					else
					{
						magicDeal_MoveInfo.Max.Y = (magicDeal_MoveInfo.Speed * 3.1415927f) + 3.1415927f;
					}
					// A Style2 flip doubles the arc height, so the card rises higher while it
					// turns.
					if (cardsLocals.Style == Cards.DeckStyle.Style2)
					{
						magicDealPos_HeightAdj *= 2f;
					}
				}
				else if (magicDeal_MoveInfo.Card.FaceUp && !magicDeal_MoveInfo.SourceCard.FaceUp)
				{
					// Face-up card going face down: Y rotation runs from 0 to pi, or from 0 to -pi
					// when not Dirty.
					if (cardsLocals.Dirty)
					{
						magicDeal_MoveInfo.Max.Y = magicDeal_MoveInfo.Speed * 3.1415927f;
					}
					else
					{
						magicDeal_MoveInfo.Max.Y = -magicDeal_MoveInfo.Speed * 3.1415927f;
					}
					if (cardsLocals.Style == Cards.DeckStyle.Style2)
					{
						magicDealPos_HeightAdj *= 2f;
					}
				}
				else if (!magicDeal_MoveInfo.Card.FaceUp || !magicDeal_MoveInfo.SourceCard.FaceUp)
				{
					magicDeal_MoveInfo.Max.Y += 3.1415927f;
				}
				magicDeal_MoveInfo.TargetCard.RenderState = 1;
			}
			// In Style4, sprite 0 and sprites past sprite 0's Frame get a low arc (one fifth of
			// the height); the others move in Z linearly.
			if (cardsLocals.Style == Cards.DeckStyle.Style4)
			{
				if (n == 0)
				{
					magicDeal_MoveInfo.Min.Z = magicDeal_MoveInfo.Velocity.Z
					                           + (magicDeal_MoveInfo.Normal.Z * magicDeal_MoveInfo.Speed)
					                           + (((float)Math.Sin(
						                               (double)(magicDeal_MoveInfo.Speed * 3.1415927f)) *
					                               magicDealPos_HeightAdj) * 0.2f);
					return;
				}
				if (n > cardsLocals.Sprites[0].Frame)
				{
					magicDeal_MoveInfo.Min.Z = magicDeal_MoveInfo.Velocity.Z
					                           + (magicDeal_MoveInfo.Normal.Z * magicDeal_MoveInfo.Speed)
					                           + (((float)Math.Sin(
						                               (double)(magicDeal_MoveInfo.Speed * 3.1415927f)) *
					                               magicDealPos_HeightAdj) * 0.2f);
					return;
				}
				magicDeal_MoveInfo.Min.Z = magicDeal_MoveInfo.Velocity.Z +
				                           (magicDeal_MoveInfo.Normal.Z * magicDeal_MoveInfo.Speed);
				return;
			}
			magicDeal_MoveInfo.Min.Z = magicDeal_MoveInfo.Velocity.Z + (magicDeal_MoveInfo.Normal.Z * magicDeal_MoveInfo.Speed)
			                           + ((float)Math.Sin(
				                              (double)(magicDeal_MoveInfo.Speed * 3.1415927f)) *
			                              magicDealPos_HeightAdj);
		}

		public void UpdateAllLanes()
		{
			for (int playerNum = 0; playerNum < 4; playerNum++)
			{
				this.UpdateLane(playerNum);
			}
		}

		/// <summary>
		/// Writes a sprite's interpolated state onto the display: moves the pile's Group to Offset
		/// and Depth, sets the target card's position (Min) and rotation (Max), and passes Skew
		/// only when it is nonzero. Sprites with IsFaceUp false, such as waiting or landed ones,
		/// are skipped entirely.
		/// </summary>
		public void ApplyCardTransform(CardPile cardsLocals, in CardSprite movement)
		{
			if (!movement.IsFaceUp)
			{
				return;
			}
			cardsLocals.Group.MoveTo(movement.Offset, movement.Depth);
			if (movement.Skew.X != 0.0f || movement.Skew.Y != 0.0f)
			{
				Card card = movement.TargetCard;
				Vector3? tempNullV1 = new Vector3?(movement.Min);
				Vector3? tempNullV2 = new Vector3?(movement.Max);
				Vector3? tempNullV3 = new Vector3?(movement.Skew);
				card.SetTransform(tempNullV1, tempNullV2, tempNullV3);
			}
			else
			{
				Card card = movement.TargetCard;
				Vector3? tempNullV1 = new Vector3?(movement.Min);
				Vector3? tempNullV2 = new Vector3?(movement.Max);
				card.SetTransform(tempNullV1, tempNullV2);
			}
			this.SyncGroupCard(cardsLocals.Group, 0, movement.TargetCard);
		}

		/// <summary>
		/// An out-of-range index is logged and answered for all lanes at once. IsAnyLaneActive only
		/// passes 0 to 3, so the two methods never call each other in a loop.
		/// </summary>
		public bool IsLaneActive(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return this.IsAnyLaneActive();
			}
			return this.Lanes[playerNum].Active;
		}

		public bool HasActiveLane()
		{
			return this.IsAnyLaneActive();
		}

		public bool IsAnyLaneActive()
		{
			for (int playerNum = 0; playerNum < 4; playerNum++)
			{
				if (this.IsLaneActive(playerNum))
				{
					return true;
				}
			}
			return false;
		}

		public bool HasStartHandler(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return false;
			}
			return this.Lanes[playerNum].SlotChanged != null;
		}

		public bool HasStartHandlerForActive()
		{
			return this.HasStartHandler(this.ActiveSlot);
		}

		public bool HasEndHandler(int playerNum)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return false;
			}
			return this.Lanes[playerNum].IndexChanged != null;
		}

		public bool HasEndHandlerForActive()
		{
			return this.HasEndHandler(this.ActiveSlot);
		}

		/// <summary>
		/// Sets the lane's SlotChanged handler. With protect true an existing handler is kept and
		/// false is returned, logging only if printError is set; with protect false any handler,
		/// including null, is stored.
		/// </summary>
		public bool TrySetStartHandler(int playerNum, MoveHandler func, bool protect, bool printError)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return false;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			// The non-short-circuit & evaluates both sides, which have no side effects, so the
			// result equals &&.
			if (cardsLocals.SlotChanged != null & protect)
			{
				if (printError)
				{
					Logger.Error(StringTable.GetString2131());
				}
				return false;
			}
			cardsLocals.SlotChanged = func;
			return true;
		}

		public bool TrySetStartHandler(MoveHandler func, bool protect, bool printError)
		{
			return this.TrySetStartHandler(this.ActiveSlot, func, protect, printError);
		}

		/// <summary>
		/// Same rules as TrySetStartHandler, applied to the lane's IndexChanged handler.
		/// </summary>
		public bool TrySetEndHandler(int playerNum, DropHandler func, bool protect, bool printError)
		{
			if (playerNum < 0 || playerNum >= 4)
			{
				Logger.Error(StringTable.GetString2092() + playerNum);
				return false;
			}
			CardPile cardsLocals = this.Lanes[playerNum];
			if (cardsLocals.IndexChanged != null & protect)
			{
				if (printError)
				{
					Logger.Error(StringTable.GetString2131());
				}
				return false;
			}
			cardsLocals.IndexChanged = func;
			return true;
		}

		public bool TrySetEndHandler(DropHandler func, bool protect, bool printError)
		{
			return this.TrySetEndHandler(this.ActiveSlot, func, protect, printError);
		}

		/// <summary>
		/// Returns the session fields to their defaults: no pending id (-1), no names or tag, Mode
		/// 0, no DLC query, a fresh Layout2, an empty Selection, no pending items and no snapshot.
		/// </summary>
		public void ResetState()
		{
			this.IsFinished = false;
			this.PendingId = -1;
			this.IsPaused = false;
			this.ContextName = null;
			this.SourceName = null;
			this.Tag = null;
			this.Mode = 0;
			this.DlcQuery = null;
			this.Layout = new Cards.Layout2(true);
			this.Selection = default(Cards.CardFaceLayout);
			this.PendingItems.Clear();
			this.Snapshot = null;
		}

		/// <summary>
		/// Rebuilds the six stacks and clears pause, pending items and snapshot; the other fields
		/// that ResetState resets keep their values.
		/// </summary>
		public void ResetAndClear()
		{
			this.InitializeStacks();
			this.IsPaused = false;
			this.PendingItems.Clear();
			this.Snapshot = null;
		}

		/// <summary>
		/// Without a DlcQuery the content counts as available and activated but never as just
		/// purchased.
		/// </summary>
		internal bool IsDlcAvailable()
		{
			if (this.DlcQuery == null)
			{
				return true;
			}
			if (this.DlcQuery(Cards.DecksPackDlcAction.IsAvailable))
			{
				return true;
			}
			return false;
		}

		internal bool IsDlcActivated()
		{
			if (this.DlcQuery == null)
			{
				return true;
			}
			if (this.DlcQuery(Cards.DecksPackDlcAction.IsActivated))
			{
				return true;
			}
			return false;
		}

		internal bool HasDlcJustPurchased()
		{
			if (this.DlcQuery == null)
			{
				return false;
			}
			if (this.DlcQuery(Cards.DecksPackDlcAction.HasJustBeenPurchased))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces all six stacks with new ones. Stacks 4 and 5 get Version 1 and a title on their
		/// first record, which relies on a new CardStack already holding a Records entry.
		/// </summary>
		private void InitializeStacks()
		{
			for (int i = 0; i < 6; i++)
			{
				this.Stacks[i] = new CardStack();
			}
			this.Stacks[4].Version = 1;
			this.Stacks[4].Records[0].Title = StringTable.GetString2132();
			this.Stacks[5].Version = 1;
			this.Stacks[5].Records[0].Title = StringTable.GetString121();
		}
	}
}
