/*
 * A seconds countdown driven by a one-second timer. Start loads Seconds from TotalSeconds and
 * creates the timer only when none exists. Each tick lowers Seconds and raises OnChanged, and
 * reaching zero raises OnCompleted and then Stop, which destroys the timer and raises OnStop.
 * Example: with TotalSeconds 3, OnChanged reports 3 on start, then 2, 1 and 0.
 */
using System;

namespace Common
{
	public class CountDown
	{
		private ITimer _timer;

		public int Seconds { get; private set; }
		public int TotalSeconds { get; set; }

		public Action<CountDown> OnStart { get; set; }
		public Action<CountDown> OnStop { get; set; }
		public Action<CountDown> OnCompleted { get; set; }
		public Action<CountDown> OnChanged { get; set; }

		public CountDown()
		{
		}

		public void Start()
		{
			if (_timer == null)
			{
				Seconds = TotalSeconds;
				_timer = TimerFactory.Instance.Create(TimerType.System, "", false);
				_timer.Interval = 1000;
				_timer.OnTick += TimerTick;
				_timer.Active = true;
				OnStart?.Invoke(this);
				OnChanged?.Invoke(this);
			}
		}

		public void Stop()
		{
			if (_timer != null)
			{
				Seconds = 0;
				_timer.Active = false;
				_timer.OnTick -= TimerTick;
				_timer.Destroy();
				_timer = null;
				OnStop?.Invoke(this);
			}
		}

		public void Restart()
		{
			Stop();
			Start();
		}

		/// <summary>
		/// 是否运行中
		/// </summary>
		public bool IsRuning()
		{
			return _timer != null && _timer.Active;
		}

		private void TimerTick(ITimer sender)
		{
			// With TotalSeconds 0 the ticks do nothing, and the timer keeps running until Stop is
			// called.
			if (Seconds > 0)
			{
				--Seconds;
				OnChanged?.Invoke(this);
				if (Seconds == 0)
				{
					OnCompleted?.Invoke(this);
					Stop();
				}
			}
		}
	}
}
