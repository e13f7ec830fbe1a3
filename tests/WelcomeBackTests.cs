/*
 * Checks the welcome-back dialog and the newsletter dialog by starting the board, setting dates in
 * PlayerPrefs or on WelcomeBackApi, reloading the GameBoard scene and looking for the dialog's
 * root object. The news test must wait for the manifest and banner to come from the content server
 * before it reloads. The tip test points the manifest URL at a missing file. The date and view
 * rules for a news item are checked by calling the api directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The welcome-back news from the content server's manifest, and the newsletter sign-up.
	public class WelcomeBackTests : GameTest
	{
		static void Reload()
		{
			// One second of frames after the load gives start-up dialogs time to appear before the
			// checks.
			Application.LoadLevel("GameBoard");
			Engine.RunFor(1f);
		}

		static bool Shown(string root)
		{
			// Only active root objects with this exact name count, so a hidden clone or one under
			// a parent is not "shown".
			return Engine.SceneObjects().Any(go => go.activeInHierarchy && go.transform.parent == null && go.name == root);
		}

		// Runs frames until the manifest and its banner image have come from the content server.
		static void WaitForManifest()
		{
			var watch = System.Diagnostics.Stopwatch.StartNew();
			// Both the manifest key and the cached banner file must exist; after 10000 ms the loop
			// gives up silently, and the later asserts catch the failure.
			while (!(PlayerPrefs.HasKey("WelcomeBack_Manifest") && System.IO.File.Exists(System.IO.Path.Combine(Application.temporaryCachePath, "banner_spring_festival.png")))
					&& watch.ElapsedMilliseconds < 10000) {
				// Sleeping lets real time pass for the download between frames.
				System.Threading.Thread.Sleep(10);
				Engine.RunFrame();
			}
		}

		[Fact]
		public void AStartAfterAWhileShowsTheNewsAndABannerAndTheNextDoesNot()
		{
			StartBoard(Board, "grass");
			WaitForManifest();
			// With an expiry an hour in the past, the next reload shows the dialog.
			WelcomeBackApi.Instance.ShowExpiryDate = DateTime.Now.AddHours(-1);
			Reload();
			Assert.True(Shown("WelcomeBackDialog(Clone)"));
			Assert.Equal("Spring festival", TextOf("HintTitle"));
			Assert.Equal("Spring festival", TextOf("BannerTitle"));
			Program.Press("HintLink");
			Assert.EndsWith("/welcomeback/festival.html", Application.openedUrls.Single());
			Program.Press("Close");
			// After Close, a second reload must not show the dialog again.
			Reload();
			Assert.False(Shown("WelcomeBackDialog(Clone)"));
		}

		[Fact]
		public void WithNoNewsYetATipShowsInstead()
		{
			// The server has no manifest.
			BuildConfiguration.Instance.settings.welcomeBackManifestUrl = BuildConfiguration.Instance.settings.welcomeBackManifestUrl.Replace("manifest", "none");
			StartBoard(Board, "grass");
			WelcomeBackApi.Instance.ShowExpiryDate = DateTime.Now.AddHours(-1);
			PlayerPrefs.SetInt("tip", 0);
			Application.LoadLevel("GameBoard");
			Engine.RunFrame();
			Engine.RunFrame();
			Assert.Equal("Tip", TextOf("HintTitle"));
			// Newlines become spaces so the check does not depend on where the text wraps.
			Assert.Equal("Build huts and churches near each other so you can combine them!", TextOf("HintText").Replace("\n", " "));
		}

		[Fact]
		public void AnItemShowsInsideItsDatesAndUpToItsViews()
		{
			StartBoard(Board, "grass");
			WelcomeBackApi api = WelcomeBackApi.Instance;
			// With maxViews 2, the item is valid at 0 views, and after two increments it is no
			// longer valid.
			var item = new WelcomeBackApi.News { id = "window", start = DateTime.Now.AddDays(-1), maxViews = 2 };
			Assert.True(api.IsValidManifestItem(item));
			api.IncrementViewCount(item);
			api.IncrementViewCount(item);
			Assert.False(api.IsValidManifestItem(item));
			Assert.False(api.IsValidManifestItem(new WelcomeBackApi.News { id = "later", start = DateTime.Now.AddDays(1) }));
			Assert.False(api.IsValidManifestItem(new WelcomeBackApi.News { id = "over", end = DateTime.Now.AddDays(-1) }));
		}

		[Fact]
		public void TheNewsletterComesAWeekAfterTheFirstStartTakesAnAddressAndDoesNotComeAgain()
		{
			StartBoard(Board, "grass");
			Assert.False(Shown("NewsletterDialog(Clone)"));
			PlayerPrefs.SetString("newsletterWelcomeDate", DateTime.Now.AddDays(-6).ToString());
			Reload();
			Assert.False(Shown("NewsletterDialog(Clone)"));
			// Six days ago is not enough, but seven days ago shows the dialog.
			PlayerPrefs.SetString("newsletterWelcomeDate", DateTime.Now.AddDays(-7).ToString());
			Reload();
			Assert.True(Shown("NewsletterDialog(Clone)"));
			Program.Press("EmailField");
			// The quote in the address checks that it comes back whole from the JSON saved under
			// DRM_newsletter.
			Program.Execute("type pat\"o@example.com");
			Program.Press("Submit");
			Engine.RunFor(1f);
			Assert.False(Shown("NewsletterDialog(Clone)"));
			Assert.Equal("pat\"o@example.com", (string)((System.Collections.Generic.Dictionary<string, object>)Json.Deserialize(PlayerPrefs.GetString("DRM_newsletter")))["email"]);

			// Once an address was submitted, even a date 30 days old no longer brings the dialog
			// back.
			PlayerPrefs.SetString("newsletterWelcomeDate", DateTime.Now.AddDays(-30).ToString());
			Reload();
			Assert.False(Shown("NewsletterDialog(Clone)"));
		}
	}
}
