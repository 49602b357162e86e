using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CatchTests : Play {
	[Fact]
	public void Tapping_a_cubemon_opens_the_catch_view_with_the_first_owned_ball_and_the_camera () {
		// Meet's four numbers are the owned counts of cubeball kinds 0 to 3; with none of kind 0,
		// the first owned ball is kind 1.
		Meet (0, 2, 0, 0);
		Pixelmon met = Shown<Pixelmon> ();
		Do ("tap Pixelmon");
		Assert.True (City.sceneCatch.activeSelf && !City.sceneCity.activeSelf && City.mainCameraCatch.enabled);
		Assert.Equal (1, Ball.numReg);
		Assert.True (((WebCamTexture) Catch.bc.GetComponent<RawImage> ().texture).isPlaying);
		Assert.Equal (met, Assert.Single (Catch.zoomObj.GetComponentsInChildren<Pixelmon> ()));
		Assert.Empty (City.sceneCity.GetComponentsInChildren<Pixelmon> ());
	}

	[Fact]
	public void With_no_cubeballs_the_catch_view_asks_to_buy_some () {
		Meet ();
		Assert.True (Catch.textBuyCubeballs.activeSelf && Catch.Button_Shop.activeSelf);
		Assert.Equal ("You need buy more cubeballs", Catch.textBuyCubeballs.GetComponent<Text> ().text);
		Assert.Null (Ball);
	}

	[Fact]
	public void The_side_panel_chooses_among_the_balls_owned () {
		Meet (0, 2, 1, 0);
		Do ("click ManagerCatch.PanelLateral", "click ManagerCatch.ElijoPokeball 0");
		Assert.True (Shown ("MenuLateralCatch"));
		// Kind 1 is owned twice, so its count reads "x 2"; kind 0 is not owned, so its button is
		// off.
		Assert.Equal (("x 2", false), (Catch.Btn_MenuLateral [1].GetComponentInChildren<Text> ().text, Catch.Btn_MenuLateral [0].interactable));
		Assert.Equal (1, Ball.numReg);
		Do ("click ManagerCatch.ElijoPokeball 2", "wait 0.1");
		Assert.Equal (2, Ball.numReg);
		Assert.False (Shown ("MenuLateralCatch"));
	}

	[Fact]
	public void A_swipe_up_throws_and_the_ball_comes_back_on_landing_or_goes_when_none_is_left () {
		Meet (2, 0, 0, 0);
		Do ("swipe 0 400");
		// The ball is counted off when thrown, going from 2 to 1 before it lands.
		Assert.Equal (1, City.cantPokeball [0]);
		Assert.True (Ball.GetComponent<Rigidbody> ().velocity.y > 0);
		Do ("hit Ground");
		Assert.Equal (GameObject.FindGameObjectWithTag ("PokeballPos").transform.position, Ball.transform.position);
		Assert.True (Ball.GetComponent<Rigidbody> ().isKinematic);
		Do ("swipe 0 400", "hit Ground");
		Assert.Null (Ball);
		Assert.True (Catch.textBuyCubeballs.activeSelf);
	}

	[Fact]
	public void A_tap_after_a_throw_or_a_sideways_swipe_throws_nothing_and_Jump_throws () {
		Meet (3, 0, 0, 0);
		// Only the first swipe throws; the tap and the sideways swipe leave 2 of the 3 balls.
		Do ("swipe 0 400", "wait 0.1", "hit Ground", "tap PocketBall", "swipe 300 100", "wait 0.1");
		Assert.Equal (2, City.cantPokeball [0]);
		Do ("hit Ground", "key Jump", "hit Ground");
		Assert.Equal (1, City.cantPokeball [0]);
		Assert.True (Ball.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void A_catch_unlocks_the_cubemon_frees_its_point_and_shows_its_data () {
		Meet (2, 0, 0, 0);
		int kind = City.numberPixel, point = City.numberPoint;
		// With 4, every roll of 0 to 4 catches.
		Ball.maxRandomCatch = 4;
		Do ("swipe 0 400", "hit EnemyColliderCatch", "wait 14.1");
		Assert.Equal ((1, 1, 0), (City.hunter, City.cubemonsCatched, City.contPixEnPantalla));
		Assert.True (City.Btn_cubemon [kind].interactable);
		Assert.False (City.pointsInUse [point]);
		Assert.True (City.sceneCubemon.activeSelf);
		Assert.True (Recorded ("video shown: default placement"));
		Do ("click ManagerCity.CloseCubemonData");
		Assert.True (City.sceneCity.activeSelf && !City.sceneCatch.activeSelf);
		// The same kind catched again before a save counts once.
		Do ("wait 31");
		foreach (Pixelmon other in City.sceneCity.GetComponentsInChildren<Pixelmon> ())
			other.numPixel = kind;
		Meet (1, 0, 0, 0);
		Ball.maxRandomCatch = 4;
		Do ("swipe 0 400", "hit EnemyColliderCatch", "wait 14.1");
		// hunter counts every catch, while cubemonsCatched counts only distinct kinds.
		Assert.Equal ((2, 1, 1), (City.hunter, City.cubemonsCatched, City.listCubemonCatched.Count));
	}

	[Fact]
	public void An_escape_brings_a_new_cubemon_and_a_new_ball_or_none () {
		Meet (2, 0, 0, 0);
		Pixelmon first = Shown<Pixelmon> ();
		// With -1, no roll catches.
		Ball.maxRandomCatch = -1;
		Do ("swipe 0 400", "wait 0.1", "hit EnemyColliderCatch", "wait 12.1");
		Assert.Equal ("I am sorry. It has escaped", Catch.txt_CubemonEscape.GetComponent<Text> ().text);
		Assert.NotEqual (first, Assert.Single (Catch.zoomObj.GetComponentsInChildren<Pixelmon> ()));
		Assert.Equal ((0, 0), (Ball.numReg, City.hunter));
		Ball.maxRandomCatch = -1;
		Do ("swipe 0 400", "wait 0.1", "hit EnemyColliderCatch", "wait 12.1");
		Assert.Null (Ball);
		Assert.True (Catch.textBuyCubeballs.activeSelf);
	}

	[Fact]
	public void The_catch_shop_sells_what_the_cash_covers_and_a_video_pays_500 () {
		Meet ();
		City.cantCash = 60;
		Do ("click ManagerCatch.ButtonShop true", "click ManagerCatch.ShopBuy 1");
		Assert.True (Shown ("PanelShopCatch"));
		Assert.False (Shown ("PanelBuyCatch"));
		Do ("click ManagerCatch.ShopBuy 0", "click ManagerCatch.ConfirmBuy");
		// Item 0 costs 50 and gives three kind-0 balls, leaving 60 - 50 = 10 cash; item 1 at 80
		// was more than 60, so its buy panel stayed shut.
		Assert.Equal ((3, 10), (City.cantPokeball [0], City.cantCash));
		Assert.False (Catch.textBuyCubeballs.activeSelf);
		Do ("click ManagerCatch.ShopBuy 4", "click ManagerCatch.ConfirmBuy", "wait 2");
		// Item 4, priced 0, is the video: 10 + 500 = 510.
		Assert.Equal (510, City.cantCash);
	}

	[Fact]
	public void Back_returns_the_cubemon_to_its_point_in_the_city () {
		// Read before Meet takes the cubemon to the catch view.
		Vector3 at = City.sceneCity.GetComponentInChildren<Pixelmon> ().transform.position;
		Meet (1, 0, 0, 0);
		Do ("click ManagerCatch.Back", "wait 0.1");
		Assert.True (City.sceneCity.activeSelf && !City.sceneCatch.activeSelf);
		Assert.Equal (at, Assert.Single (City.sceneCity.GetComponentsInChildren<Pixelmon> ()).transform.position);
		Assert.Empty (Catch.zoomObj.GetComponentsInChildren<Pixelmon> ());
		Assert.Null (Ball);
	}

	[Fact]
	public void The_catch_camera_follows_the_gyroscope_but_not_during_a_catch () {
		Meet (1, 0, 0, 0);
		Do ("tilt 10 20 0");
		Assert.Equal (Quaternion.Euler (10, 20, 0), Catch.cameraCatch.transform.rotation);
		Do ("swipe 0 400", "wait 0.1", "hit EnemyColliderCatch", "tilt 30 0 0");
		Assert.Equal (Quaternion.Euler (10, 20, 0), Catch.cameraCatch.transform.rotation);
	}
}
