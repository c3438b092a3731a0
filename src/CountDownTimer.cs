using System;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Counts a test's time down by the second, on the UI thread, from the moment it is built.
	/// It warns once at five minutes and once at one minute left, and stops by itself at 0.
	/// </summary>
	public class CountDownTimer
	{
		public delegate void TimeExpiredHandler(object sender, EventArgs e);
		public delegate void OneMinuteHandler(object sender, EventArgs e);
		public delegate void FiveMinuteHandler(object sender, EventArgs e);

		public event TimeExpiredHandler OnTimeExpired;
		public event OneMinuteHandler OnOneRemaining;
		public event FiveMinuteHandler OnFiveRemaining;
		/// <summary>
		/// Tells the data binding of TimeRemainingHMS that the time shown has changed.
		/// </summary>
		public event EventHandler TimeRemainingHMSChanged;

		private Timer ticker;
		private int secondsRemaining;

		public CountDownTimer(int hours, int minutes, int seconds)
		{
			secondsRemaining = hours * 3600 + minutes * 60 + seconds;
			StartTicker();
		}

		/// <summary>
		/// A warning is a modal dialog shown from Tick, and under Mono a timer is not fired again
		/// until its Tick returns: a new timer takes over before each warning, so the count goes on
		/// while the warning is open.
		/// </summary>
		private void StartTicker()
		{
			if (ticker != null)
			{
				ticker.Stop();
			}
			ticker = new Timer();
			ticker.Interval = 1000;
			ticker.Tick += new EventHandler(this.Tick);
			ticker.Start();
		}

		public int SecondsRemaining
		{
			get { return secondsRemaining; }
		}

		public string TimeRemainingHMS
		{
			get { return string.Format("{0:00}:{1:00}:{2:00}", secondsRemaining / 3600, (secondsRemaining / 60) % 60, secondsRemaining % 60); }
		}

		public void StopTimer()
		{
			ticker.Stop();
		}

		private void Tick(object sender, EventArgs e)
		{
			if (secondsRemaining <= 0)
			{
				return;
			}
			secondsRemaining--;
			if (TimeRemainingHMSChanged != null)
			{
				TimeRemainingHMSChanged(this, EventArgs.Empty);
			}
			if (secondsRemaining == 0)
			{
				ticker.Stop();
				if (OnTimeExpired != null) { OnTimeExpired(this, EventArgs.Empty); }
			}
			else if (secondsRemaining == 60)
			{
				StartTicker();
				if (OnOneRemaining != null) { OnOneRemaining(this, EventArgs.Empty); }
			}
			else if (secondsRemaining == 300)
			{
				StartTicker();
				if (OnFiveRemaining != null) { OnFiveRemaining(this, EventArgs.Empty); }
			}
		}
	}
}
