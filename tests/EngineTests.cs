using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void TimerCallsBackAfterItsTime()
	{
		Engine.Reset();
		var called = 0;
		var timer = new GameObject("timer").AddComponent<TimerFunc_Simple>();
		timer.setFunc(new ActionCallable(() => called++), 1f);
		Engine.Run(0.9f);
		Assert.Equal(0, called);
		Engine.Run(0.2f);
		Assert.Equal(1, called);
	}
}
