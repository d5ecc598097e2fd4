/*
 * Sums the amounts added within a time window of unitSeconds and trips once when the running total
 * reaches maxValue. Add opens a window on its first call and accumulates while the current time
 * falls inside that window. Once the time is past the window's end, Add starts a fresh window
 * holding only the new amount. After tripping, Add ignores input until Reset clears the window,
 * the total and the Overloaded flag.
 */
using System;

namespace Common
{
    public class FlowControl
    {
        private class FlowWindow
        {
            public DateTime Left { get; set; }
            public DateTime Right { get; set; }
        }

        private readonly int _maxValue;
        private readonly int _unitSeconds;
        private FlowWindow _flowWindow;
        private int _value;

        public Action<FlowControl> OnOverload { get; set; }
        public bool Overloaded { get; private set; }

        public FlowControl(int maxValue, int unitSeconds = 1)
        {
            _maxValue = maxValue;
            _unitSeconds = unitSeconds;
        }

        public void Add(int value)
        {
            if (Overloaded)
                return;

            var now = DateTime.Now;
            if (_flowWindow == null)
            {
                _flowWindow = new FlowWindow
                {
                    Left = now,
                    Right = now.AddSeconds(_unitSeconds)
                };
                _value = value;
                return;
            }

            // Inside the window the amounts add up. With maxValue 100, adding 60 and then 50
            // within one second gives 110 >= 100, so Overloaded is set and OnOverload fires once.
            if (now >= _flowWindow.Left && now <= _flowWindow.Right)
            {
                _value += value;
                if (_value >= _maxValue)
                {
                    Overloaded = true;
                    OnOverload?.Invoke(this);
                }
                return;
            }

            // A call after the window ends discards the old total and counts from this value, so
            // the limit applies per fixed window rather than as a sliding rate.
            if (now > _flowWindow.Right)
            {
                _flowWindow.Left = now;
                _flowWindow.Right = now.AddSeconds(_unitSeconds);
                _value = value;
                return;
            }
        }

        public void Reset()
        {
            Overloaded = false;
            _flowWindow = null;
            _value = 0;
        }
    }
}
