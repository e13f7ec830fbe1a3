/*
 * Exercises screen layout through typed rotate and gui commands and freshly added camera
 * components. The tests cover turning between portrait and landscape, an Anchor refreshed against
 * the main camera, CameraAspect fitting a camera's size, and the development build's debug menu.
 * The expected figures follow from the 640 by 960 upright screen, where the main camera's
 * orthographic size is 5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The screen's orientation and size, the parts laid out by them, and the development debug menu.
	public class LayoutTests : GameTest
	{
		static Transform Named(string name)
		{
			// Single fails when the scene holds no object of that name or more than one.
			return Engine.SceneObjects().Single(go => go.name == name).transform;
		}

		[Fact]
		public void TurningTheDeviceReanchorsTheHudResizesTheCameraAndSwapsTheSidePanel()
		{
			StartBoard(Board, "grass");
			Vector3 recipes = Named("Recipes").position;
			Program.Execute("rotate");
			Engine.RunFrame();
			Assert.Equal(960, Screen.width);
			Assert.Equal(4f, Camera.main.orthographicSize);
			Assert.Contains("Layout: HUDTop at 4.0, HUDBottom at -4.0, SidePanel shown\n", Program.Show());
			Assert.NotEqual(recipes, Named("Recipes").position);
			// The rank bar's maximum width follows the landscape camera size: 4 × 1.5 = 6, checked
			// to three places.
			Assert.Equal(4f * 1.5f, Named("RankBar").GetComponent<ProgressBarNineGridBox>().maxWidth, 3);
			Program.Execute("rotate");
			Engine.RunFrame();
			Assert.Equal(5f, Camera.main.orthographicSize);
			Assert.Contains("Layout: HUDTop at 5.0, HUDBottom at -5.0, SidePanel hidden\n", Program.Show());
			Assert.Equal(recipes, Named("Recipes").position);
		}

		[Fact]
		public void AnAnchorHoldsToItsEdgeOfTheCamerasView()
		{
			StartBoard(Board, "grass");
			Anchor anchor = new GameObject("Edge").AddComponent<Anchor>();
			anchor.horizontal = Anchor.HAnchor.Right;
			anchor.vertical = Anchor.VAnchor.Bottom;
			anchor.Refresh();
			// The right edge's x is the half height times the aspect, 5 × 640 / 960 ≈ 3.333, and
			// the bottom edge's y is −5. Left mirrors the x and Center gives a y of 0.
			Assert.Equal(5f * 640f / 960f, anchor.transform.position.x, 4);
			Assert.Equal(-5f, anchor.transform.position.y, 4);
			anchor.horizontal = Anchor.HAnchor.Left;
			anchor.vertical = Anchor.VAnchor.Center;
			anchor.Refresh();
			Assert.Equal(-5f * 640f / 960f, anchor.transform.position.x, 4);
			Assert.Equal(0f, anchor.transform.position.y, 4);
		}

		[Fact]
		public void AnAutomaticCameraFitsItsPortraitSizeToTheScreensRatio()
		{
			StartBoard(Board, "grass");
			GameObject cameraObject = new GameObject("Other Camera");
			cameraObject.AddComponent<Camera>();
			CameraOrtho ortho = cameraObject.AddComponent<CameraOrtho>();
			cameraObject.AddComponent<CameraAspect>();
			Engine.RunFrame();
			// 960 over 640 is 1.5, the widest fitted ratio: size 3.9 and aspect 1.3 upright.
			Assert.Equal(3.9f, cameraObject.GetComponent<Camera>().orthographicSize, 3);
			Assert.Equal(1.3f, cameraObject.GetComponent<Camera>().aspect, 3);
			Screen.width = 768;
			Screen.height = 960;
			// The aspect component is removed and added again so that it fits the camera to the
			// new 768 by 960 screen. The two frames let the destroy and the new component's
			// fitting run.
			Object.Destroy(cameraObject.GetComponent<CameraAspect>());
			cameraObject.AddComponent<CameraAspect>();
			Engine.RunFrame();
			Engine.RunFrame();
			Assert.Equal(3.4f, ortho.portraitHDAndroid, 3);
		}

		[Fact]
		public void TheDebugMenuSetsUnlimitedTurnsPinsTheMovesFlipsGameOverAndResetsTheData()
		{
			Start(development: true);
			Engine.RunFrame();
			Program.Execute("gui Debug Menu");
			Program.Execute("gui Unlimited Turns");
			Assert.True(GameState.Instance.HasUnlimitedMoves);
			Program.Execute("gui Unlimited Turns");
			// Place 21 holds the moves remaining at 21, so the count still reads 21 after a tap.
			Program.Execute("gui Place 21");
			Program.Tap(5, 5);
			Assert.Equal(21, GameState.Instance.MovesRemaining);
			Program.Execute("gui GameOver");
			Assert.True(GameGrid.Instance.IsGameOver);
			Program.Execute("gui Reset data");
			// Reset data asks the application to quit and removes the saved MovesRemaining key.
			Assert.True(Application.quitRequested);
			Assert.False(PlayerPrefs.HasKey("MovesRemaining"));
		}
	}
}
