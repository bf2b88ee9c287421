// Stand-in for the Leap Motion SDK's Controller, Frame and Hand. The sensor is a device these
// machines lack: the hands a frame reports are the ones the host puts in Controller.Tracked.
using System.Collections.Generic;

namespace Leap
{
    public class Controller
    {
        /// <summary>The hands the sensor tracks now; the host adds, updates and removes them.</summary>
        public static readonly List<Hand> Tracked = new List<Hand>();

        public Frame Frame() { return new Frame(new List<Hand>(Tracked)); }
    }

    public class Frame
    {
        public List<Hand> Hands { get; }

        internal Frame(List<Hand> hands) { Hands = hands; }
    }

    public class Hand
    {
        /// <summary>A tracked left or right hand; its readings start at 0 until the host sets them.</summary>
        public Hand(bool isLeft) { IsLeft = isLeft; }

        public bool IsLeft { get; }
        public bool IsRight { get { return !IsLeft; } }
        public float Confidence { get; set; }
        public float GrabStrength { get; set; }
        public float PinchStrength { get; set; }
    }
}
