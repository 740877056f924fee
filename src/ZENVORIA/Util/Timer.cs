using System;
using UnityEngine;

namespace ZENVORIA.Util
{
    /// <summary>
    /// If isLooping is true and the algorithm calls Tick, the timer will
    /// automatically reset itself whenever it triggers the 'looping' check in Tick,
    /// regardless of whether you manually reset the timer. Count down timer.
    /// Upon firing, Tick returns true, indicating the timer expired.
    /// </summary>
    [Serializable]
    public class Timer
    {
	    /// <summary>
	    /// Unity serializes only timeVal and duration; isLooping and isPaused are not kept.
	    /// </summary>
	    [SerializeField] private float timeVal = -1.0f;
	    [SerializeField] private float duration = -1.0f;
	    private bool isLooping = false;
	    private bool isPaused = true;

	    public float TimeVal {
			get { return timeVal; }
			set { this.timeVal = value; }
		}

	    public float Duration {
			get { return duration; }
			set { this.duration = value; }
		}

	    /// <summary>
	    /// Normalized value representing % completed. Safe to call even if 'isActive' is false
	    /// </summary>
	    public float Percent {
		    get 
		    {
			    if (this.duration > 0.0f)
			    {
				    // timeVal counts down, so this is the share left: timeVal 1 of duration 4
				    // gives 0.25.
				    return this.timeVal / this.duration;
			    }
			    else
			    {
				    // A zero or negative duration gives 0 instead of dividing.
				    return 0.0f;
			    }
		    }
	    }

	    /// <summary>
		/// Normalized value representing % remaining. Safe to call even if 'isActive' is false
	    /// </summary>
	    public float PercentRemaining {
		    get
		    {
			    return 1.0f - Percent;
		    }
	    }

	    public bool IsPaused
		{
		    get { return isPaused; }
	    }
		
	    public bool IsActive {
			get { 
				// A timer that has run down to zero or below is inactive, so a non-looping timer
				// makes Tick return true only once.
				return timeVal > 0.0f && !isPaused; 
			}
		}

		public Timer()
		{
			this.timeVal = 0.0f;
			this.duration = 0.0f;
			this.isLooping = false;
			this.isPaused = true;
		}

        /// <summary>
        /// Creates a timer initialized with the specified duration. If the duration
        /// is less than 0.01f, the timer will be automatically paused.
        /// </summary>
        public Timer(float duration, bool isLooping = true)
        {
			this.timeVal = duration;
			this.duration = duration;
			this.isLooping = isLooping;
			// A shorter duration starts paused and needs Pause(false) to run.
			this.isPaused = duration < 0.01f;
        }

		/// <summary>
		/// isLooping is not copied; this timer keeps its own setting.
		/// </summary>
		public void Clone(Timer src)
		{
			this.timeVal = src.TimeVal;
			this.duration = src.Duration;
			this.isPaused = src.IsPaused;
		}

	    /// <summary>
	    /// Updates the state of the timer, returns true if 
	    /// 'isActive', and time has expired.
	    /// </summary>
	    public bool Tick(float deltaTime) {
		    bool ret = false;

		    if (!IsActive) {
			    return ret;
		    }

		    this.timeVal -= deltaTime;
		    if (this.timeVal <= 0.0f)
		    {
			    ret = true;
			    if (this.isLooping) {
				    // This resets to the full duration and drops any overshoot: with duration 1,
				    // timeVal 0.1 and a delta of 0.3, timeVal becomes 1, not 0.8.
				    Reset(); 
			    }
		    }
		    return ret;
	    }

	    public void Pause(bool shouldPause) {
		    this.isPaused = shouldPause;
	    }

	    /// <summary>
	    /// The paused state is left unchanged.
	    /// </summary>
	    public void Reset() {
			this.timeVal = this.duration;
		}

		public void SetMin(float val)
		{
			// This can only shorten the remaining time, never lengthen it.
			this.timeVal = Mathf.Min(val, this.timeVal);
		}

	    public override string ToString () {
		    return this.timeVal.ToString () + " " + this.isPaused.ToString ();
	    }
    }
}
