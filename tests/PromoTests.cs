/*
 * Tests the promo tiles (PromoImageHead). ServerFolder writes a config for a local GameServer
 * naming three promos, and DynamicRALVENIXValues downloads from it. Each tile's slot flags then
 * pick which static texture and click link it uses. The constructor clears that shared static
 * state before every test.
 */
using System.IO;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Promo tiles, with the images and links the game server's config names.</summary>
public class PromoTests : GameTest
{
	public PromoTests()
	{
		DynamicRALVENIXValues.bUrlLoad = false;
		// Nulled so that Assert.NotNull on promoTex2 proves this test's own download.
		DynamicRALVENIXValues.promoTex1 = DynamicRALVENIXValues.promoTex2 = DynamicRALVENIXValues.promoTex3 = null;
		EtceteraAndroid.alerts.Clear();
		FlushAnalytics();
	}

	/// <summary>
	/// Promo("two", 2) names image .../promo/2.png, click link .../click2 and campaign c2. The
	/// slot-2 assertions below expect exactly these values.
	/// </summary>
	static string Promo(string key, int n)
	{
		return "\"" + key + "\":{\"image_url\":\"http://s01.games-server.example/promo/" + n + ".png\",\"click_url\":\"http://promo.example/click" + n + "\",\"campaign\":\"c" + n + "\"}";
	}

	/// <summary>The config the game server gives, naming three promos, and their images.</summary>
	string ServerFolder()
	{
		string folder = Path.Combine(dataPath, "server");
		Directory.CreateDirectory(Path.Combine(folder, "games"));
		Directory.CreateDirectory(Path.Combine(folder, "promo"));
		// The config is served as games/init. The images sit at promo/1.png to promo/3.png,
		// matching the image_url paths that Promo writes.
		File.WriteAllText(Path.Combine(folder, "games", "init"), "{\"result\":{\"more_games\":{" + Promo("one", 1) + "," + Promo("two", 2) + "," + Promo("three", 3) + "}}}");
		for (int n = 1; n <= 3; n++)
		{
			File.WriteAllBytes(Path.Combine(folder, "promo", n + ".png"), new byte[] { 137, 80, 78, 71 });
		}
		return folder;
	}

	/// <summary>
	/// The tile is built inactive and activated last, so its Awake and OnEnable see yoyoObject and
	/// the flags already set. Slot 0 sets isBanner; slots 1 to 3 set the matching isPromo flag.
	/// </summary>
	static PromoImageHead Tile(int slot, GameObject parent = null)
	{
		GameObject go = Make("Promo" + slot, parent, false);
		PromoImageHead tile = go.AddComponent<PromoImageHead>();
		tile.yoyoObject = Make("YoYo", go);
		tile.yoyoObject.AddComponent<RawImage>();
		tile.isPromo1 = slot == 1;
		tile.isPromo2 = slot == 2;
		tile.isPromo3 = slot == 3;
		tile.isBanner = slot == 0;
		go.SetActive(true);
		return tile;
	}

	[Fact]
	public void TileShowsItsDownloadedImageAndOpensItsLinkWithItsSlot()
	{
		using (GameServer server = new GameServer(ServerFolder()))
		{
			Make("Values").AddComponent<DynamicRALVENIXValues>();
			Host.Frames(4);
			Assert.True(DynamicRALVENIXValues.bUrlLoad);
			// Slot 3's request and link are set by hand, so Tile(3) below has them whatever the
			// loader stored for slot 3.
			DynamicRALVENIXValues.promoURL3 = new WWW("http://s01.games-server.example/promo/3.png");
			DynamicRALVENIXValues.clickURL3 = "http://promo.example/click3";
		}
		PromoImageHead tile = Tile(2);
		Host.Frame();
		Assert.True(tile.yoyoObject.activeSelf);
		Assert.NotNull(DynamicRALVENIXValues.promoTex2);
		Assert.Same(DynamicRALVENIXValues.promoTex2, tile.yoyoObject.GetComponent<RawImage>().texture);

		tile.OpenURL();
		FlushAnalytics();
		Tile(3).OpenURL();
		FlushAnalytics();
		Assert.Equal(new[] { "http://promo.example/click2", "http://promo.example/click3" }, Application.openedURLs);
		// Each click event carries the image URL and slot of the tile clicked.
		Assert.Contains("Analytics: promo_clicked image_url=http://s01.games-server.example/promo/2.png, slot=2, days_since_install=0, session=0", Host.Log);
		Assert.Contains("Analytics: promo_clicked image_url=http://s01.games-server.example/promo/3.png, slot=3, days_since_install=0, session=0", Host.Log);
	}

	[Fact]
	public void BeforeTheDownloadTilesHideAndOpenFixedLinksAndOfflineTheyAlert()
	{
		PromoImageHead one = Tile(1), two = Tile(2), three = Tile(3);
		GameObject holder = Make("BannerHolder");
		Tile(0, Make("Row", holder));
		Host.Frame();
		Assert.False(one.yoyoObject.activeSelf);
		// With nothing downloaded, the banner hides BannerHolder, two levels above itself.
		Assert.False(holder.activeSelf);

		one.OpenURL();
		two.OpenURL();
		three.OpenURL();
		// Three clicks open two links: slots 1 and 2 fall back to fixed store pages, and slot 3
		// opens nothing.
		Assert.Equal(2, Application.openedURLs.Count);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforever&", Application.openedURLs[0]);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforeverindianstories&", Application.openedURLs[1]);

		Application.internetReachability = NetworkReachability.NotReachable;
		one.OpenURL();
		Assert.Equal(2, Application.openedURLs.Count);
		Assert.Equal("NO INTERNET CONNECTION.", Assert.Single(EtceteraAndroid.alerts).title);
	}
}
