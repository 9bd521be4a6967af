/*
 * Paces work against a target rate. Callers Start it, report operations through Update and act on
 * the returned difference, while the properties give the measured and required rates. The count
 * and stopwatch are cleared every ten seconds, so the rates reflect a recent window.
 */
using System;
using System.Diagnostics;

namespace Drarevan.Emulation
{
    public class TimingCookie
    {
        #region Fields
        private readonly float _RequiredOps;

        private int _CurrentOperationCount;

        private readonly Stopwatch _Watch;
        private int _ResetMilliseconds = 10000;
        #endregion

        public static TimingCookie CreateFromSeconds(double value)
        {
            return CreateFromTimespan(TimeSpan.FromSeconds(value));
        }

        public static TimingCookie CreateFromMilliseconds(double value)
        {
            return CreateFromTimespan(TimeSpan.FromMilliseconds(value));
        }

        public static TimingCookie CreateFromTimespan(TimeSpan value)
        {
            // The total milliseconds, rounded to seven places, become the constructor's argument;
            // for example, CreateFromSeconds(1) passes 1000.
            return new TimingCookie((float)System.Math.Round(value.TotalMilliseconds, 7));
        }

        #region Initialization

        public TimingCookie(float operationsPerMillisecond)
        {
            _RequiredOps = operationsPerMillisecond;

            _Watch = new Stopwatch();
        }

        #endregion

        #region Properties
        public int CurrentOperations
        {
            get { return _CurrentOperationCount; }
        }
        #endregion

        #region Misc Properties
        public float RequiredOpsPerSecond
        {
            get { return _RequiredOps * 1000; }
        }

        public float RequiredOpsPerMillisecond
        {
            get { return _RequiredOps; }
        }

        public float CurrentOpsPerMillisecond
        {
            // Operations counted over the elapsed milliseconds, in floating point; before a
            // millisecond has passed it is infinite or NaN, not an exception.
            get { return ((float)_CurrentOperationCount / _Watch.ElapsedMilliseconds); }
        }

        public float CurrentOpsPerSecond
        {
            get { return CurrentOpsPerMillisecond * 1000; }
        }

        public float Speed
        {
            get
            {
                // Equals 1 when the measured rate matches RequiredOpsPerMillisecond.
                return (CurrentOpsPerMillisecond / _RequiredOps);
            }
        }
        #endregion

        #region Methods        
        public void Start()
        {
            _CurrentOperationCount = 0;

            _Watch.Reset();
            _Watch.Start();
        }

        public void Reset()
        {
            // Stopwatch.Reset also stops the watch, so Start must follow before elapsed time grows
            // again.
            _Watch.Reset();
            _CurrentOperationCount = 0;
        }

        public int Update(int ops)
        {
            _CurrentOperationCount += ops;

            // Computed before the ten-second reset, so the result includes the operations just
            // added. For example, 100 ms elapsed, _RequiredOps 0.5 and a count of 150 give
            // round(200) - 150 = 50. A negative result means the count is ahead of that figure.
            int exc = (int)(System.Math.Round(_Watch.ElapsedMilliseconds / _RequiredOps) - _CurrentOperationCount);

            if(_Watch.ElapsedMilliseconds > _ResetMilliseconds)
            {
                _Watch.Restart();
                _CurrentOperationCount = 0;
            }

            return exc;
        }
        #endregion
    }
}
