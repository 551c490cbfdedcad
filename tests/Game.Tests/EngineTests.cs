using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EngineTests
	{
		[Fact]
		public void TouchManagerSpawnsTheTapObjectAndCountsItsTime()
		{
			Scene.Reset();
			TouchManager tm = null;
			UnityHost.Build(delegate
			{
				tm = Scene.Obj("TouchManager", null, "TouchManager").AddComponent<TouchManager>();
				tm.touch = Scene.TouchPrefab();
			});
			UnityHost.Press(new Vector3(10, 20, 0));
			UnityHost.Frame();
			GameObject touch = GameObject.FindWithTag("Touch");
			Assert.NotNull(touch);
			Assert.Equal(new Vector3(10, 20, 0), touch.transform.localPosition);
			UnityHost.Run(0.5f);
			Assert.True(tm.f_TouchTime > 0.4f);
			Scene.NoErrors();
		}
	}
}
