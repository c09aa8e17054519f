/*
 * Tracks up to three touch or mouse presses, one slot per index 0 to 2, and decides whether a
 * press has moved too far to count. BeginTouch fills a slot and makes it active. UpdateTouch
 * checks pointer movement only for the active slot and marks the slot cancelled once the pointer
 * strays past the threshold, and EndTouch clears the slot's flags. Callers read the result through
 * GetActiveSlot and drop it with ClearActive.
 */
using App.Packing;
using Layouts;
using Microsoft.Xna.Framework;

namespace App.Display
{
    public class TouchGestureTracker
    {
        /// <summary>
        /// Hold delays are compared with device.yl, the same value stored as StartTime; UpdateTouch
        /// uses the touch pair when AppEnvironment.V() is true and the mouse pair otherwise.
        /// </summary>
        private const double MouseHoldDelay = 0.0;
        private const float MouseMoveThreshold = 20f;
        private const double TouchHoldDelay = 0.15;
        private const float TouchMoveThreshold = 4f;
        private DeviceProfile device;
        public TouchGestureTracker.TouchSlot[] slots;
        public sbyte? activeSlot;
        public TouchGestureTracker(DeviceProfile engine)
        {
            this.device = engine;
            this.slots = new TouchGestureTracker.TouchSlot[3];
            for (int i = 0; i < this.slots.Length; i++)
            {
                this.slots[i] = new TouchGestureTracker.TouchSlot();
            }
        }
        /// <summary>
        /// Indexes outside 0 to 2 are logged and ignored. A true playHoverEffect marks the slot as
        /// consumed at once, which makes UpdateTouch skip it entirely.
        /// </summary>
        public void BeginTouch(sbyte whichPlayer, Vector2 value, bool playHoverEffect)
        {
            if (whichPlayer < 0 || whichPlayer > 2)
            {
                Logger.K(null);
                return;
            }
            this.activeSlot = new sbyte?(whichPlayer);
            TouchGestureTracker.TouchSlot slot = this.slots[whichPlayer];
            slot.IsActive = true;
            slot.StartPosition = value;
            slot.StartTime = this.device.yl;
            slot.IsConsumed = playHoverEffect;
            slot.IsCancelled = false;
        }
        public void UpdateTouch(Vector2 newPointerPosData)
        {
            if (!this.activeSlot.HasValue)
            {
                return;
            }
            TouchGestureTracker.TouchSlot slot = this.slots[this.activeSlot.Value];
            if (!slot.IsActive)
            {
                return;
            }
            if (slot.IsConsumed)
            {
                return;
            }
            if (slot.IsCancelled)
            {
                return;
            }
            // Movement is ignored until 0.15 has passed since StartTime; a touch starting at 10.0
            // is first checked once device.yl exceeds 10.15. After that, a result from ba.A above
            // 4 for either axis difference cancels the press.
            if (AppEnvironment.V())
            {
                if (this.device.yl > slot.StartTime + TouchHoldDelay)
                {
                    if (ba.A(slot.StartPosition.X - newPointerPosData.X) > 4f || ba.A(slot.StartPosition.Y - newPointerPosData.Y) > 4f)
                    {
                        slot.IsCancelled = true;
                        return;
                    }
                }
            }
            else
            {
                // With a zero delay, any later update is checked, against the wider limit of 20 on
                // either axis.
                if (this.device.yl > slot.StartTime + 0.0)
                {
                    if (ba.A(slot.StartPosition.X - newPointerPosData.X) > 20f || ba.A(slot.StartPosition.Y - newPointerPosData.Y) > 20f)
                    {
                        slot.IsCancelled = true;
                    }
                }
            }
        }
        /// <summary>
        /// activeSlot still points at this slot afterwards, so GetActiveSlot keeps returning it;
        /// UpdateTouch then exits early because IsActive is false.
        /// </summary>
        public void EndTouch(sbyte whichPlayer, Vector2 value)
        {
            if (whichPlayer < 0 || whichPlayer > 2)
            {
                Logger.K(null);
                return;
            }
            TouchGestureTracker.TouchSlot slot = this.slots[whichPlayer];
            slot.IsActive = false;
            slot.IsConsumed = false;
            slot.IsCancelled = false;
        }
        public TouchGestureTracker.TouchSlot GetActiveSlot()
        {
            if (!this.activeSlot.HasValue)
            {
                return null;
            }
            return this.slots[this.activeSlot.Value];
        }
        /// <summary>
        /// Only forgets which slot is active; the slot's contents stay as they were.
        /// </summary>
        public void ClearActive()
        {
            this.activeSlot = default(sbyte?);
        }
        public class TouchSlot
        {
            public bool IsActive;
            public Vector2 StartPosition;
            public double StartTime;
            public bool IsConsumed;
            public bool IsCancelled;
        }
    }
}
