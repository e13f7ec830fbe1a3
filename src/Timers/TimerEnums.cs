namespace Timers
{
	/// <summary>
	/// A state a caller can tag a timer with. A new timer holds Normal.
	/// </summary>
	public enum State
	{
		Normal
	}

	/// <summary>
	/// How an Interval runs through its time. Forward comes first: it is the default.
	/// </summary>
	public enum TimeDirection
	{
		Forward,
		Reverse,
		LoopForward,
		LoopReverse,
		LoopPingPong
	}
}
