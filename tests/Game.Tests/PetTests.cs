using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The pet (AkatarouCtrl) in the room: feeding, petting, crash and repair.</summary>
	public class PetTests
	{
		static GameObject Pet { get { return GameObject.Find("Akatarou"); } }

		[Fact]
		public void TappingASpawnedFoodFeedsItToThePet()
		{
			Scene.Room(d => d.i_dispEsa = 1);	// one food left from before, respawned on entry
			GameObject food = GameObject.FindWithTag("Esa");
			float point = food.GetComponent<EsaCtrl>().f_esaPoint;
			Assert.Equal(DataManager.Instance.Af_EsaWeight[0], point);

			UnityHost.TapOn(food);
			Assert.True(EventManager.Instance.b_eating);
			UnityHost.Run(0.5f);
			Assert.Equal(point, DataManager.Instance.f_weight, 4);
			Assert.Equal(1, DataManager.Instance.i_esaGet);
			Assert.True(food == null);
			Assert.False(EventManager.Instance.b_eating);
			Scene.NoErrors();
		}

		[Fact]
		public void TappingThePetPetsIt()
		{
			Scene.Room(d => d.i_PlusPoint = 4);
			UnityHost.TapOn(Pet);
			UnityHost.TapOn(Pet);
			Assert.Equal(2, DataManager.Instance.i_akaTap);
			Assert.Equal(8, DataManager.Instance.i_point);
			Scene.NoErrors();
		}

		[Fact]
		public void AfterACrashTheCrashTapCountOfRepairTapsEndsIt()
		{
			// The clock's 30 minutes set b_cra100, the crash mode the room's event loop crashes the
			// pet in; one item is already found, so the orb thrown out is not the first one with its talk.
			Scene.Room(d => { d.Ai_Use[5] = 2; d.i_TimeCra = 1799; });
			EventManager ev = EventManager.Instance;
			System.Threading.Thread.Sleep(1000);	// the next wall-clock second
			Scene.RunUntil(() => ev.b_crash);
			Assert.Equal(0, DataManager.Instance.i_TimeCra);
			UnityHost.TapOn(Pet);	// the explosion takes no tap
			Assert.Equal(0, Pet.GetComponent<AkatarouCtrl>().i_tapRepearCnt);
			Scene.RunUntil(() => ev.i_CrashTap == 30);
			Assert.True(ev.b_crashed);
			Assert.NotNull(GameObject.Find("CrashGauge"));
			Assert.Equal(1, DataManager.Instance.i_showUse);

			for (int i = 1; i < 30; i++) UnityHost.TapOn(Pet);
			Assert.True(ev.b_crashed);
			Assert.Equal(29, Pet.GetComponent<AkatarouCtrl>().i_tapRepearCnt);
			UnityHost.TapOn(Pet);
			Assert.False(ev.b_crashed);
			Assert.True(ev.b_repeared);
			Assert.Equal(0, Pet.GetComponent<AkatarouCtrl>().i_tapRepearCnt);
			Assert.Null(GameObject.Find("CrashGauge"));
			Assert.Equal(0, DataManager.Instance.i_akaTap);	// repair taps are no petting
			Assert.Equal(2 * 0.03f, DataManager.Instance.f_weight, 4);	// 3% of the span, in 30 taps
			Scene.NoErrors();
		}

		[Fact]
		public void ATapWhileCrashedDoesNotFeed()
		{
			Scene.Room(d => { d.i_dispEsa = 1; d.i_TimeCrad = 1; });	// crashed while away
			Assert.True(EventManager.Instance.b_crashed);
			UnityHost.TapOn(Pet);	// before the room has set the crash stage: no repair yet
			Assert.True(EventManager.Instance.b_crashed);
			GameObject food = GameObject.FindWithTag("Esa");
			UnityHost.TapOn(food);
			UnityHost.Run(0.5f);
			Assert.True(food != null);
			Assert.Equal(0, DataManager.Instance.i_esaGet);
			Scene.NoErrors();
		}
	}
}
