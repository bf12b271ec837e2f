using CompilerGenerated;
using UnityEngine;
using Xunit;

// The callback forms (CallableAction with and without arguments, Boo's Callback and IdCallback) reaching their
// targets through the game's own code.
public class CallableTests
{
	[Fact]
	public void IconListCallsBackWithTheIconID()
	{
		Engine.Reset();
		var canvas = Build.Canvas();
		canvas.transform.Find("MenuBase_Status");
		for (int i = 0; i < 3; i++) canvas.transform.Find("Menu_IconList/Icons/Icon_" + i);
		var list = canvas.transform.Find("Menu_IconList").GetComponent<UI_MainMenu_IconList>();
		list.init();
		int entered = -1, clicked = -1, loaded = 0;
		// The arguments arrive as an object array, so the ID is converted rather than cast.
		list.setIconEnterFunc(CallableAction.withArgs(args => entered = System.Convert.ToInt32(args[0])));
		list.setIconClickFunc(new IdCallback(id => clicked = id));
		list.setLoadDataFunc(new CallableAction(() => loaded++));
		list.iconEnter(2);
		list.iconClick(1);
		list.loadDatas();
		Assert.Equal(2, entered);
		Assert.Equal(1, clicked);
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void TimerCallsACallbackAfterItsTime()
	{
		Engine.Reset();
		int called = 0;
		var timer = Build.Obj("timer", typeof(TimerFunc_Simple)).GetComponent<TimerFunc_Simple>();
		timer.setFunc(new Callback(() => called++), 1f);
		// 0.9 s stays under the 1 s delay. The next 0.2 s brings the total to 1.1 s, past it.
		Engine.Run(0.9f);
		Assert.Equal(0, called);
		Engine.Run(0.2f);
		Assert.Equal(1, called);
		// a second delay set while the first is pending: both run
		timer.setFunc(new Callback(() => called++), 1f);
		// The first callback falls due at 1.0 s. The second is set 0.5 s in, so it falls due at
		// 1.5 s. The 1.1 s run covers both: 1 + 1 + 10 = 12.
		Engine.Run(0.5f);
		timer.setFunc(new Callback(() => called += 10), 1f);
		Engine.Run(1.1f);
		Assert.Equal(12, called);
	}

	// timers paused and resumed run once each, in their own slots, and are gone after they ran
	[Fact]
	public void PausedTimersResumeOnceEach()
	{
		Engine.Reset();
		int first = 0, second = 0;
		var timer = Build.Obj("timer", typeof(TimerFunc)).GetComponent<TimerFunc>();
		timer.setLength(3);
		timer.setFunc(new Callback(() => first++), 1f);
		timer.setFunc(new Callback(() => second++), 2f);
		Engine.Run(0.5f);
		timer.pauseAllFunc();
		// Three seconds paused is longer than either delay, so nothing may run while paused.
		Engine.Run(3f);
		Assert.Equal(0, first + second);
		timer.startAllFunc();
		Engine.Run(2f);
		// Pausing and starting again after both have run must not bring either back.
		timer.pauseAllFunc();
		timer.startAllFunc();
		Engine.Run(2f);
		Assert.Equal(new[] { 1, 1 }, new[] { first, second });
	}
}
