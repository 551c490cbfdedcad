/*
 * Boots the game, lets the logo scene run on into the title scene, then loads the logo scene
 * again. It expects each manager tag to sit on exactly one object and DataManager.Instance to be
 * the same instance.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		static readonly string[] ManagerTags = { "DataManager", "EventManager", "QuestManager", "LibraryManager", "TouchManager", "FadeManager", "AdfuriManager", "FelloManager" };

		[Fact]
		public void TheLogoFadesToTheTitleAndTheManagersStayOneEachWhenTheFirstSceneLoadsAgain()
		{
			Scene.Boot();
			DataManager data = DataManager.Instance;
			// 3.9 simulated seconds still show the logo; 0.5 more, 4.4 in all, must reach
			// TopScene.
			UnityHost.Run(3.9f);
			Assert.Equal("LogoScene", Application.loadedLevelName);
			UnityHost.Run(0.5f);
			Assert.Equal("TopScene", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("TopBack"));

			UnityHost.LoadScene("LogoScene");
			UnityHost.Frame();
			foreach (string tag in ManagerTags) Assert.Single(GameObject.FindGameObjectsWithTag(tag));
			Assert.Same(data, DataManager.Instance);
			Scene.NoErrors();
		}
	}
}
