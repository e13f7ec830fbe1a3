using UnityEngine;

/// <summary>
/// Some basic timer classes to help with interpolation and timing
/// I use these for moving objects, lerping colors, and delaying events
/// </summary>


namespace Timers
{
	/// <summary>
	/// Root class. This contains a very basic timer with no frills.
	/// The timer is capable of being stopped or started and measuring the elapsed time.
	/// </summary>
	
	public class Elapsed
	{
		/// <summary>
		/// Time.unscaledTime at the last start. It only has meaning while started is true.
		/// </summary>
		float startTime;
		bool started = false;
		/// <summary>
		/// Holds the zero value of State until a StartTimer or Reset call assigns one.
		/// </summary>
		State state;
		
		public Elapsed()
		{
		}
		
		/// <summary>
		/// Starts the timer. Will default to the last set TimerState. If none, it's state is State.Normal
		/// </summary>
		
		public void StartTimer()
		{
			// Restarts with the state it already has, so a restart never clears a state set
			// earlier.
			StartTimer(state);
		}
		
		/// <summary>
		/// Starts the timer, resetting it's state to the one specified in the parameter
		/// </summary>
		
		public void StartTimer(State newState)
		{
			started = true;
			// Restarting a running timer moves its start to now, so ElapsedTime goes back to 0.
			startTime = Time.unscaledTime;
			state = newState;
		}
		
		/// <summary>
		/// Stops the timer.
		/// </summary>
		
		public void StopTimer()
		{
			started = false;
		}
		
		/// <summary>
		/// Sets the timer start time.
		/// </summary>
		
		public void SetTimerStartTime(float newStartTime)
		{
			startTime = newStartTime;
		}
		
		/// <summary>
		/// Resets the timer. Continues running if second parameter is true. 
		/// Third parameter is to reset it's state by passing a new State enum.
		/// </summary>

		public void Reset(bool continueRunning, State newState)
		{
			if (continueRunning == false)
			{
				StopTimer();
			}
			else
			{
				// StartTimer reapplies the old state, so the assignment below has to come after it
				// for the new state to stick.
				StartTimer();
			}
			
			state = newState;
		}
		
		/// <summary>
		/// Duration in seconds while the timer is running
		/// </summary>
		
		public float ElapsedTime
		{
			get
			{
				if (started)
				{
					// Unscaled seconds, so a timeScale of 0 or a change of it mid-run does not
					// stop or rescale the timer.
					return Time.unscaledTime - startTime;
				}
				else
				{
					// A stopped timer reads as 0, so anything interpolating from it snaps back to
					// its start value.
					return 0;
				}
			}
		}
		
		public bool IsTimerRunning
		{
			get
			{
				return started;
			}	
		}
		
		/// <summary>
		/// Gets or sets timer state.
		/// </summary>
		
		public State TimerState
		{
			get
			{
				return state;
			}
			
			set
			{
				state = value;
			}
		}
	}
	
	/// <summary>
	/// Interpolation style enum
	/// </summary>
	
	public enum InterpolationStyle
	{
		Standard,
		SmoothWave,
		SmoothWaveNormalized,
		RampUp,
		RampDown,
		InverseRampUp,
		InverseRampDown,
		Bounce
	}
	
	/// <summary>
	/// Interval timer is an interpolation timer. This timer can be directed forward to reverse
	/// and also loop or ping pong. 
	/// </summary>
	
	public class Interval : Elapsed
	{
		/// <summary>
		/// Seconds for one full 0 to 1 sweep of standardizeT.
		/// </summary>
		float interval = 1f;
		float scalar = 1f;
		bool abort = false;
		bool forward = true;
		/// <summary>
		/// Fraction reached when Abort was called. The abort then counts t from here back down to
		/// 0.
		/// </summary>
		float abortT = 0f;
		/// <summary>
		/// forceReset and resetFrame defer a loop restart to a later frame than the one that asked
		/// for it.
		/// </summary>
		bool forceReset = false;
		int resetFrame = 0;
		
		InterpolationStyle style;
		public TimeDirection direction;
		
		public Interval()
		{
		}
		
		public Interval(float i)
		{
			interval = i;	
		}
		
		/// <summary>
		/// Starts the timer with requesting a start time value and 
		/// leaving the current TimerState and time direction alone
		/// </summary>
		
		public void StartTimer(float newInterval)
		{
			// Keeps the current TimerState and the last direction reported by standardizeT.
			StartTimer(newInterval, TimerState, forward);
		}
		
		/// <summary>
		/// Starts the timer changing the interval and the TimerState but leaving the time direction alone
		/// </summary>
		
		public void StartTimer(float newInterval, State newState)
		{
			StartTimer(newInterval, newState, forward);
		}
		
		/// <summary>
		/// Starts the timer with new interval, state and direction
		/// </summary>
		
		public void StartTimer(float newInterval, State newState, bool countUp)
		{
			interval = newInterval;
			forward = countUp;
			
			// The interval and direction are set before the clock starts, so the first read uses
			// the new interval.
			base.StartTimer(newState);
		}
		
		/// <summary>
		/// Sets the style.
		/// </summary>
		
		public void SetInterpolationStyle(InterpolationStyle s)
		{
			style = s;
		}
		
		/// <summary>
		/// Sets the time direction in which to progress
		/// </summary>
		
		public void SetTimerDirection(TimeDirection dir)
		{
			direction = dir;
		}
		
		/// <summary>
		/// Set a scalar amount. Useful if we don't want a normalized output
		/// but need a value without changing the interval
		/// </summary>
		
		public void SetScalar(float s)
		{
			scalar = s;
		}
		
		/// <summary>
		/// Aborts the timer early adding new State
		/// </summary>
		
		public void Abort(State newState)
		{
			Abort();
			TimerState = newState;
		}
		
		/// <summary>
		/// Aborts the the timer. If timer is not running this
		/// does nothing. Once aborted the timer continues to 
		/// reset itself and continue to animate until T
		/// is back to 0. All Lerp time classes inherit from here for this functionality.
		/// </summary>
		
		public void Abort()
		{
			if (IsTimerRunning == false)
			{
				return;
			}
			
			// Example: interval 2, aborted 1.5 s in, gives abortT 0.75. Reset then restarts the
			// clock, so unwinding to 0 takes another 1.5 s.
			abortT = Mathf.Clamp(ElapsedTime/interval, 0f, 1f);
			abort = true;
			Reset(true, TimerState);
		}
		
		protected void RestartNextFrame(bool forceRestart)
		{
			// Runs only on a frame after the request, so every read in the requesting frame still
			// sees t held at 1. A timer that was stopped meanwhile is not restarted.
			if (forceReset && resetFrame != Time.frameCount)
			{
				if (IsTimerRunning)
				{
					StartTimer();
				}
				
				forceReset = false;	
			}
			
			if (forceRestart)
			{
				forceReset = true;
				resetFrame = Time.frameCount;
			}
		}
		
		/// <summary>
		/// This function can be read as a standardized version of T
		/// For a ramping up cosine for example the cosine values would still need
		/// to be normalized.
		/// </summary>
		
		public float standardizeT
		{
			get
			{
				float t = 0f;
				
				// Restart code for better timing
				// In the case of Loop Forward, Reverse or Ping Pong
				// By doing resets within the function on a frame end rather than fram start.
				
				RestartNextFrame(false);
					
				if (abort)
				{
					// Counts down from abortT by the fraction elapsed since the abort. The clamp
					// keeps t from going below 0.
					t = abortT - Mathf.Clamp(ElapsedTime/interval, 0f, abortT);
					
					if (t <= 0f)
					{
						// Once the abort has unwound, the timer stops. Later reads return 0 until
						// it is started again.
						abort = false;
						StopTimer();
						return 0f;
					}
				}
				else
				{
					// After the interval has passed, t holds at 1, so Forward stays at its end
					// value.
					t = Mathf.Clamp(ElapsedTime/interval, 0f, 1f);
				}
				
				switch (direction)
				{
					case TimeDirection.Forward: 
						// forward records the direction last reported. The StartTimer(float)
						// overloads pass it on.
						forward = true;
						return t;
						
					case TimeDirection.Reverse: 
						forward = false;
						return 1f-t;
						
					case TimeDirection.LoopForward: 
							
						// Held at 1 for the rest of this frame. The clock restarts on the first
						// read in a later frame.
						if (t >= 1f)
						{
							RestartNextFrame(true);
							t = 1f;
						}
						
						forward = true;
						return t;
						
					case TimeDirection.LoopReverse: 
						
						if (t >= 1f)
						{
							RestartNextFrame(true);
							t = 1f;
						}
							
						forward = false;
						return 1f-t;
						
					case TimeDirection.LoopPingPong: 
					
						// Unlike the loop modes, ping-pong flips direction and restarts at once. t
						// is 1 here: a flip to reverse returns 1 and a flip to forward returns 0,
						// so the output does not jump.
						if (t >= 1f)
						{
							forward = !forward;
							
							if (forward)
							{
								t = 1f-t;
							}
							
							StartTimer();
						}
						else if (forward == false)
						{
							// On a reverse leg the output runs from 1 down to 0.
							t = 1f-t;
						}

						return t;
						
					default: return t;
				}
			}
		}

		/// <summary>
		/// Gets the interpolated value
		/// SmoothWave: 1 to -1 -> 0 -> 1
		/// SmoothWaveNormalized - 0 -> 1 -> 0
		/// RampUp 0 -> 1
		/// RampDown
		/// InverseRampUp
		/// InverseRampDown
		/// Bounce
		/// </summary>
		
		public float T
		{
			get
			{
				// Every branch reads standardizeT, which can restart a loop or flip a ping-pong.
				// Two reads of T in one frame can differ.
				switch(style)
				{				
				case InterpolationStyle.Standard: return standardizeT * scalar;
				case InterpolationStyle.SmoothWave: return smoothT * scalar;
				// Maps the cosine from -1..1 into 0..1. Example: standardizeT 0 gives 1, 0.5 gives
				// 0.5, and 1 gives 0.
				case InterpolationStyle.SmoothWaveNormalized: return ((1f + smoothT)/2f) * scalar;
				case InterpolationStyle.RampUp: return rampUpT * scalar;
				case InterpolationStyle.RampDown: return rampDownT * scalar;
				case InterpolationStyle.InverseRampUp: return rampDownT * scalar;
				case InterpolationStyle.InverseRampDown: return rampUpT * scalar;
				case InterpolationStyle.Bounce: return bounceT * scalar;
				default: return standardizeT * scalar;
				}
			}
		}
		
		public bool IsAborted
		{
			get
			{
				return abort;
			}
		}
		
		
		/// <summary>
		/// Smoothes the T using Cosine Wave
		/// </summary>
		
		public float smoothT
		{
			get
			{
				// Example: standardizeT 0 gives 1, 0.5 gives 0, and 1 gives -1.
				return Mathf.Cos(Mathf.PI * standardizeT);
			}
		}

		/// <summary>
		/// Gets the bounce T. 
		/// </summary>
		
		public float bounceT
		{
			get
			{
				// Runs from 1 to 0 and back to 1 over one sweep.
				return Mathf.Abs(Mathf.Cos(Mathf.PI * standardizeT));
			}
		}
		
		/// <summary>
		/// Gets the smooth increase T.
		/// </summary>
		
		public float rampUpT
		{
			get
			{
				// Lerp(0, PI, t) is PI*t, so this is the same curve as smoothT, 1 down to -1.
				return Mathf.Cos(Mathf.Lerp(0f, Mathf.PI, standardizeT));
			}
		}
		
		/// <summary>
		/// Gets the smooth decrease T
		/// </summary>
		
		public float rampDownT
		{
			get
			{
				// This is cos(PI*(1-t)), the negative of smoothT, running from -1 up to 1.
				return Mathf.Cos(Mathf.Lerp(Mathf.PI, 0f, standardizeT));
			}
		}
		
		/// <summary>
		/// Determines whether this timer running and is done.
		/// </summary>
		/// <returns><c>true</c> if this instance is done; otherwise, <c>false</c>.</returns>
		
		public bool IsDone
		{
			get
			{
				// A stopped timer never counts as done, including one stopped at the end of an
				// abort.
				if (IsTimerRunning == false)
				{
					return false;
				}
				
				// Reading standardizeT applies any deferred restart, abort countdown or ping-pong
				// flip before the elapsed fraction is checked.
				float timeLerp = standardizeT;
				float floatLerp = Mathf.Clamp(ElapsedTime/interval, 0f, 1f);
				return (floatLerp == 1f);
			}
		}
	}

	/// <summary>
	/// event class atop an interpolation timer for end of timer events
	/// </summary>
	
	public class Event : Interval
	{
		public delegate void TimedEvent();
		public event TimedEvent events;
		bool force = false;
		
		public Event()
		{
		}
		
		/// <summary>
		/// Forces the events to be called on the next event
		/// </summary>
		
		public void ForceProcessEvents()
		{
			force = true;
		}
		
		/// <summary>
		/// If the timer is reset or the force is set events will be called.
		/// </summary>
		
		public void ProcessEvents()
		{
			// A Forward timer stays done once its interval has passed. Calling this every frame
			// fires the events every frame until the timer is stopped or restarted.
			if (IsDone || force)
			{
				if (events != null)
				{
					events();
				}
				
				// Cleared only after the events run, so a forced call fires once.
				force = false;
			}
		}
	}
		
	/// <summary>
	/// Interpolation up timer for lerping a vector from a start to an 
	/// ending vector above the base interval class.
	/// </summary>
	
	public class LerpVector : Interval
	{
		Vector3 start;
		Vector3 end;
		float distScalar = 1f;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Timers.LerpVector"/> class.
		/// </summary>
		/// <param name="s">starting vector</param>
		/// <param name="e">ending vector</param>
		/// <param name="interval">time interval</param>
		
		public LerpVector(Vector3 s, Vector3 e, float interval) : base(interval)
		{
			start = s;
			end = e;
		}
		
		/// <summary>
		/// The position of a vector based on the interpolated output of
		/// standardizeT * distance away from the start or end
		/// </summary>
		
		public Vector3 Position
		{
			get
			{
				// Vector3.Lerp clamps its fraction to 0..1. Example: DistanceScalar 2 at T 0.25 is
				// halfway, and any T above 0.5 stays at end.
				return Vector3.Lerp(start, end, T * distScalar);
			}
		}
		
		/// <summary>
		/// A distance value for modifying the distance away from the original distance between the start and end
		/// </summary>
		
		public float DistanceScalar
		{
			get
			{
				return distScalar;
			}
			
			set
			{
				distScalar = value;	
			}
		}
		
		/// <summary>
		/// The start vector
		/// </summary>
		
		public Vector3 Start
		{
			get
			{
				return start;
			}
			
			set
			{
				// The check only logs. The value is assigned either way, and a stopped timer also
				// logs because IsDone is false when stopped.
				if (IsDone == false)
				{
					Debug.LogError("Request to change starting vector while timer is running");
				}
				
				start = value;
			}
		}
		
		/// <summary>
		/// The end vector
		/// </summary>
		
		public Vector3 End
		{
			get
			{
				return end;
			}
			
			set
			{
				if (IsDone == false)
				{
					Debug.LogError("Request to change ending vector while timer is running");
				}
				
				end = value;
			}
		}
	
	}
		/// <summary>
	/// Interpolation up timer for lerping a 2D vector from a start to an 
	/// ending vector above the base interval class.
	/// </summary>
	
	public class LerpVector2D : Interval
	{
		Vector2 start;
		Vector2 end;
		float distScalar = 1f;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Timers.LerpVector2D"/> class.
		/// </summary>
		/// <param name="s">starting vector</param>
		/// <param name="e">ending vector</param>
		/// <param name="interval">time interval</param>
		
		public LerpVector2D(Vector2 s, Vector2 e, float interval) : base(interval)
		{
			start = s;
			end = e;
		}
		
		/// <summary>
		/// The position of a vector based on the interpolated output of
		/// standardizeT * distance away from the start or end
		/// </summary>
		
		public Vector2 Position
		{
			get
			{
				return Vector2.Lerp(start, end, T * distScalar);
			}
		}
		
		/// <summary>
		/// A distance value for modifying the distance away from the original distance between the start and end
		/// </summary>
		
		public float DistanceScalar
		{
			get
			{
				return distScalar;
			}
			
			set
			{
				distScalar = value;	
			}
		}
		
		/// <summary>
		/// The start vector
		/// </summary>
		
		public Vector2 Start
		{
			get
			{
				return start;
			}
			
			set
			{
				if (IsTimerRunning)
				{
					Debug.LogError("Request to change starting vector while timer is running");
				}
				
				start = value;
			}
		}
		
		/// <summary>
		/// The end vector
		/// </summary>
		
		public Vector2 End
		{
			get
			{
				return end;
			}
			
			set
			{
				if (IsTimerRunning)
				{
					Debug.LogError("Request to change ending vector while timer is running");
				}
				
				end = value;
			}
		}
	
	}
	
	/// <summary>
	/// Interpolation up timer for lerping a floating points from a start to an 
	/// ending value above the base interval class.
	/// </summary>
	
	public class LerpFloat : Interval
	{
		float start;
		float end;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Timers.LerpFloat"/> class.
		/// </summary>
		
		public LerpFloat(float s, float e, float interval) : base(interval)
		{
			start = s;
			end = e;
		}

		/// <summary>
		/// The position/value of a float determined by the interpolation of standardizeT
		/// </summary>
		
		public float Position
		{
			get
			{
				// Mathf.Lerp clamps T to 0..1. For styles that go negative, such as SmoothWave,
				// the negative half returns start.
				return Mathf.Lerp(start, end, T);
			}
		}
		
		/// <summary>
		/// Same as position but reads better off animation curves
		/// </summary>
		
		public float Value
		{
			get
			{
				return Mathf.Lerp(start, end, T);
			}
		}
		
		/// <summary>
		/// The start.
		/// </summary>
		
		public float Start
		{
			get
			{
				return start;
			}
			
			set
			{
				if (IsDone == false)
				{
					Debug.LogError("Request to change starting value while timer is running");
				}
				
				start = value;
			}
		}
		
		/// <summary>
		/// The end.
		/// </summary>
		
		public float End
		{
			get
			{
				return end;
			}
			
			set
			{
				if (IsDone == false)
				{
					Debug.LogError("Request to change ending value while timer is running");
				}
				
				end = value;
			}
		}
	}
	
	/// <summary>
	/// Interpolation up timer for lerping a color from a start to an
	/// ending color value above the base interval class.
	/// </summary>
	
	public class LerpColor : Interval
	{
		Color start;
		Color end;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Timers.LerpColor"/> class.
		/// </summary>
		
		public LerpColor(Color s, Color e, float interval) : base(interval)
		{
			start = s;
			end = e;
		}
		
		/// <summary>
		/// The color value based on the interpolated output of standardizeT
		/// </summary>
		
		public Color ColorValue
		{
			get
			{
				// Color.Lerp also clamps T to 0..1.
				return Color.Lerp(start, end, T);
			}
		}
	
		/// <summary>
		/// The Color Start.
		/// </summary>
		
		public Color Start
		{
			get
			{
				return start;
			}
			
			set
			{
				if (IsDone == false)
				{
					Debug.LogError("Request to change starting value while timer is running");
				}
				
				start = value;
			}
		}
		
		/// <summary>
		/// The color End.
		/// </summary>
		
		public Color End
		{
			get
			{
				return end;
			}
			
			set
			{
				if (IsDone == false)
				{
					Debug.LogError("Request to change ending value while timer is running");
				}
				
				end = value;
			}
		}
	}
		
}
