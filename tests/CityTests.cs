/*
 * Drives the city scene of the game through scripted sessions: each test starts a fresh game in
 * its own save folder, seeds ManagerCity fields directly, then feeds actions such as clicks,
 * waits, entering trigger zones and ad outcomes through Do. Assertions read the resulting state of
 * ManagerCity, PlayerPrefs, Host's scene name and its records. Persistence is checked by saving in
 * the safe house and starting a new session on the same folder, so values must survive
 * SaveAndRestart rather than merely stay in memory.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests : Play {
	[Fact]
	public void A_first_game_starts_at_the_safe_house_with_a_cubemon_boxes_bags_and_the_tutorial () {
		Assert.Equal (GameObject.FindGameObjectWithTag ("SafeHouse").transform.position, City.player.transform.position);
		Assert.Single (City.sceneCity.GetComponentsInChildren<Pixelmon> ());
		Assert.NotEmpty (GameObject.FindGameObjectsWithTag ("Box"));
		// Two bags exist at the first start; the bag test expects one fewer after unlocking.
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Bag").Length);
		Assert.True (City.panelTutorial.activeSelf);
		// 100 is also the cap that eating is expected to stop at.
		Assert.Equal (100, Health);
	}

	[Fact]
	public void The_next_start_restores_the_saved_progress () {
		City.cantCash = 300;
		City.cantKey = 2;
		City.cantPokeball [1] = 4;
		City.cantItems [2] = 1;
		City.listCubemonCatched.Add (3);
		Health = 60;
		// Music and sound start off, so these clicks switch both on; the 2 second wait is what
		// puts totalTimeGame in the 2 to 3 range checked after the restart.
		Do ("click ManagerCity.ButtonMusic", "click ManagerCity.ButtonSound", "wait 2");
		SaveAndRestart ();
		// Health is a float, so the tuple uses 60f to compare equal.
		Assert.Equal ((300, 2, 4, 1, 60f), (City.cantCash, City.cantKey, City.cantPokeball [1], City.cantItems [2], Health));
		Assert.True (City.music && City.sound && City.audioSource.isPlaying);
		// Adding index 3 to the catched list unlocks collection button 3 and counts as one catch.
		Assert.True (City.Btn_cubemon [3].interactable);
		Assert.Equal (1, City.cubemonsCatched);
		Assert.InRange (City.totalTimeGame, 2f, 3f);
		Assert.False (City.panelTutorial.activeSelf);
	}

	[Fact]
	public void The_tutorial_closes_after_its_last_page_and_does_not_come_back () {
		Text page = City.panelTutorial.GetComponentInChildren<Text> ();
		// Moving from the first page to page index 1 must still hide the close button; only the
		// last page offers it.
		Do ("click ManagerCity.Tutorial false", "click ManagerCity.ContinueTutorial");
		Assert.Equal (City.textTutorial [1], page.text);
		Assert.False (City.btn_CloseTutorial.activeSelf);
		Do ("click ManagerCity.ContinueTutorial", "click ManagerCity.ContinueTutorial", "click ManagerCity.ContinueTutorial", "click ManagerCity.Tutorial false");
		Assert.False (City.panelTutorial.activeSelf);
		// Restart reuses the same folder without a safe-house save, so closing the tutorial alone
		// must be enough to keep it from returning.
		Restart ();
		Assert.False (City.panelTutorial.activeSelf);
	}

	[Fact]
	public void Cubemons_appear_over_play_time_up_to_five () {
		// After 31 s more cubemons have spawned, but the exact count is random within 2 to 5;
		// after 151 s in all the cap of 5 must be reached.
		Do ("wait 31");
		Assert.InRange (City.contPixEnPantalla, 2, 5);
		Do ("wait 120");
		Assert.Equal (5, City.contPixEnPantalla);
		Assert.Equal (5, City.sceneCity.GetComponentsInChildren<Pixelmon> ().Length);
	}

	[Fact]
	public void After_4800_seconds_of_play_cubemons_come_50_to_120_s_apart_and_at_most_four () {
		// With 4800 s of play the spawn gap is 50 to 120 s. The loop waits at most 30 s, second by
		// second, until a second cubemon appears. A further 48 s is shorter than the minimum gap,
		// so the count must still be 2. 400 s allows at least three more spawns at 120 s each, so
		// only the cap keeps it at 4.
		City.totalTimeGame = 4800;
		for (int s = 0; s < 30 && City.contPixEnPantalla < 2; s++)
			Do ("wait 1");
		Do ("wait 48");
		Assert.Equal (2, City.contPixEnPantalla);
		Do ("wait 400");
		Assert.Equal (4, City.contPixEnPantalla);
	}

	[Fact]
	public void The_map_hides_the_HUD_and_disables_the_menu () {
		// Clicking Menu while the map is open must not show the banner.
		Do ("click ManagerCity.Map", "click ManagerCity.Menu");
		Assert.False (City.mainCameraCity.enabled || City.infoKey.activeSelf || City.health.activeSelf);
		Assert.False (Session.Find<Ads> ().bannerView.shown);
		Do ("click ManagerCity.Map");
		Assert.True (City.mainCameraCity.enabled && City.infoCash.activeSelf);
	}

	[Fact]
	public void Sound_and_music_switch_on_and_off () {
		// Sound starts off, so PlaySound plays nothing until ButtonSound enables it.
		Do ("click ManagerCity.PlaySound");
		Assert.False (City.audioButton.isPlaying);
		Do ("click ManagerCity.ButtonSound", "click ManagerCity.PlaySound", "click ManagerCity.ButtonMusic");
		Assert.True (City.audioButton.isPlaying && City.audioSource.isPlaying);
		Assert.Equal ("SoundOn", City.btn_Sound.GetComponent<Image> ().sprite.name);
		Do ("click ManagerCity.ButtonMusic");
		Assert.False (City.audioSource.isPlaying);
	}

	[Fact]
	public void The_menu_shows_the_banner_and_hides_it () {
		// Each Menu click toggles the banner.
		Do ("click ManagerCity.Menu");
		Assert.True (Session.Find<Ads> ().bannerView.shown);
		Do ("click ManagerCity.Menu");
		Assert.False (Session.Find<Ads> ().bannerView.shown);
	}

	[Fact]
	public void The_inventory_shows_the_counts () {
		City.cantPokeball [0] = 2;
		Do ("click ManagerCity.ButtonInventory true");
		Assert.True (Shown ("PanelInventoryCity"));
		Assert.Equal (" X 2", City.text_Inventory [0].text);
		Assert.False (City.img_Inventory [0].enabled);
		Assert.True (City.img_Inventory [1].enabled);
	}

	[Fact]
	public void The_collection_opens_the_data_of_a_catched_cubemon () {
		// Slot 1 is catched and hunter is 3; both are saved so the collection reads them back
		// after the restart.
		City.listCubemonCatched.Add (1);
		City.hunter = 3;
		SaveAndRestart ();
		Do ("click ManagerCity.ButtonCubemons true", "click ManagerCity.CubemonData 0");
		Assert.True (Shown ("PanelCubemons") && City.sceneCity.activeSelf);
		Assert.Equal (("Catched\n1/4", "Hunter\n3"), (City.catchedText.text, City.hunterText.text));
		// Sound is switched on so the shown cubemon's sound can play; CubemonData 1 opens the
		// catched slot.
		Do ("click ManagerCity.ButtonSound", "click ManagerCity.CubemonData 1", "click ManagerCity.Btn_ImgCubemonData");
		Assert.Equal (("Cubit", "50\n55\n45\n27\nWater"), (City.titleCubemonData.text, City.datos.text));
		// The first active Pixelmon is the one displayed in the cubemon scene.
		Pixelmon shown = Shown<Pixelmon> ();
		Assert.True (shown.anim.GetBool ("Cast Spell") && shown.sound.isPlaying);
		// Closing must clear the animation flag and swap the city scene back in.
		Do ("wait 0.8", "click ManagerCity.CloseCubemonData");
		Assert.False (shown.anim.GetBool ("Cast Spell"));
		Assert.True (City.sceneCity.activeSelf && !City.sceneCubemon.activeSelf);
	}

	[Fact]
	public void Eating_heals_up_to_100_and_a_food_at_zero_is_disabled () {
		City.cantItems [0] = 1;
		// 95 plus the burger's healing is capped at 100.
		Health = 95;
		Do ("click ManagerCity.MenuLateralItems");
		Assert.True (Shown ("MenuLateral"));
		Do ("click ManagerCity.Btn_MenuLateralBurger");
		Assert.Equal ((100f, 0), (Health, City.cantItems [0]));
		Assert.False (Shown ("MenuLateral") || City.Btn_MenuLateral [0].interactable);
		// With no burger left, a further click must not drive the count below 0.
		Do ("click ManagerCity.Btn_MenuLateralBurger");
		Assert.Equal (0, City.cantItems [0]);
	}

	[Fact]
	public void The_city_shop_sells_what_the_cash_covers_and_a_video_pays_500 () {
		// With 100 cash, item 2 cannot be bought, so ConfirmBuy leaves the buy panel closed. Slots
		// 0, 1 and the video slot 5 stay clickable, and slots 2 to 4 do not.
		City.cantCash = 100;
		Do ("click ManagerCity.ButtonShop true", "click ManagerCity.ShopBuy 2", "click ManagerCity.ConfirmBuy");
		Assert.True (Shown ("PanelShopCity"));
		Assert.False (Shown ("PanelBuyCity"));
		Assert.Equal (new[] { true, true, false, false, false, true }, City.btn_ShopBuy.Select (b => b.GetComponent<Button> ().interactable));
		Do ("click ManagerCity.ShopBuy 0", "click ManagerCity.ConfirmBuy");
		Assert.Equal ((3, 50), (City.cantPokeball [0], City.cantCash));
		// The video pays after a delay: 50 plus 500 gives 550.
		Do ("click ManagerCity.ShopBuy 5", "click ManagerCity.ConfirmBuy", "wait 2");
		Assert.Equal (550, City.cantCash);
	}

	[Fact]
	public void A_skipped_or_failed_video_pays_nothing () {
		// The ad action sets the next video's outcome. Meet then taps the first cubemon to reach
		// the catch scene, whose shop has its own video slot 4.
		Do ("click ManagerCity.ButtonShop true", "ad skipped", "click ManagerCity.ShopBuy 5", "click ManagerCity.ConfirmBuy", "wait 3");
		Assert.Equal (("Video was skipped", 0), (City.textResult.text, City.cantCash));
		Meet ();
		Do ("click ManagerCatch.ButtonShop true", "ad failed", "click ManagerCatch.ShopBuy 4", "click ManagerCatch.ConfirmBuy", "wait 3");
		Assert.Equal (("Video failed to show.", 0), (Catch.textResult.text, City.cantCash));
	}

	[Fact]
	public void The_drink_machine_sells_a_drink_for_200 () {
		City.cantCash = 250;
		Do ("click ManagerCity.BuyDrink true");
		Assert.True (Shown ("PanelDrink"));
		// 250 minus the drink's 200 leaves 50.
		Do ("click ManagerCity.BuyDrinkCash", "wait 1");
		Assert.Equal ((50, 1), (City.cantCash, City.cantItems [5]));
		// With 50 cash, BuyDrinkCash charges nothing, while CatchEnergy still adds a drink without
		// touching cash.
		Do ("click ManagerCity.BuyDrink true", "click ManagerCity.BuyDrinkCash", "click ManagerCity.CatchEnergy", "wait 1");
		Assert.Equal ((50, 2), (City.cantCash, City.cantItems [5]));
	}

	[Fact]
	public void The_ATM_opens_after_its_sound_and_a_video_pays_500_into_the_wallet () {
		// The ATM panel opens only after its sound, so it is still hidden at first and shown after
		// 1.2 s.
		Do ("click ManagerCity.ButtonSound", "click ManagerCity.WithdrawCash true");
		Assert.False (Shown ("PanelMoney"));
		Do ("wait 1.2");
		Assert.True (Shown ("PanelMoney"));
		// The panel closes before the payment lands: cash is 0 at 2.1 s and 500 by 3.6 s.
		Do ("click ManagerCity.VideoForCash", "wait 2.1");
		Assert.False (Shown ("PanelMoney"));
		Assert.Equal (0, City.cantCash);
		Do ("wait 1.5");
		Assert.Equal (500, City.cantCash);
	}

	[Fact]
	public void Each_kind_of_box_gives_its_reward_and_goes () {
		bool[] kinds = new bool[4];
		// Box contents vary with the seed, so sessions are restarted with seeds 1 to 29 until all
		// four kinds have been seen.
		for (int seed = 1; seed < 30 && kinds.Contains (false); seed++) {
			Session.Start (folder, seed);
			foreach (Box box in City.sceneCity.GetComponentsInChildren<Box> ()) {
				int kind = box.tipeItem, valor = box.valor;
				// Reward picks the counter for the box kind: item count, keys, cash or cubeballs
				// of type 0. Index 0 is used for items unless kind is 0, because valor is then an
				// amount rather than an item index.
				int Reward () => new[] { City.cantItems [kind == 0 ? valor : 0], City.cantKey, City.cantCash, City.cantPokeball [0] } [kind];
				int before = Reward ();
				Do ("enter Box");
				// The box leaves the scene on entry, while its reward arrives 1.2 s later.
				Assert.DoesNotContain (box.gameObject, Host.objects);
				Do ("wait 1.2");
				// A kind 0 box adds one item of type valor, and the other kinds add valor itself.
				Assert.Equal (before + (kind == 0 ? 1 : valor), Reward ());
				kinds [kind] = true;
			}
		}
		Assert.DoesNotContain (false, kinds);
	}

	[Fact]
	public void A_bag_unlocks_a_player_and_is_gone_after_a_save () {
		// The first bag's panel is closed, then OpenBag shows the unlock again with the player's
		// name.
		Do ("enter Bag", "click ManagerCity.BUttonClosePanelPlayerUnlocked", "click ManagerCity.OpenBag");
		Assert.Single (GameObject.FindGameObjectsWithTag ("Bag"));
		Assert.Equal ("Unlocked!", City.txt_PanelPlayerUnlocked.text);
		Assert.Equal ("Player 2", City.txt_PlayersName.text);
		Do ("click ManagerCity.BUttonClosePanelPlayerUnlocked");
		Assert.False (City.panelPlayerUnlocked.activeSelf);
		SaveAndRestart ();
		// After the restart the remaining bag must belong to player 3, since player 2 is already
		// unlocked.
		Do ("wait 0.1");
		Assert.Equal (3, Assert.Single (GameObject.FindGameObjectsWithTag ("Bag")).GetComponent<UnlockedPlayers> ().numPlayer);
	}

	[Fact]
	public void Only_in_the_safe_house_a_save_writes_progress_reports_a_better_score_and_loads_the_title () {
		City.cantCash = 70;
		City.hunter = 2;
		City.cubemonsCatched = 1;
		// Saving after leaving the safe house leaves the scene name empty, so no save or load
		// happened.
		Do ("enter SafeHouse", "leave SafeHouse", "click ManagerCity.SaveData");
		Assert.Equal ("", Host.sceneName);
		Do ("enter SafeHouse", "click ManagerCity.SaveData");
		Assert.Equal ("Marquesina", Host.sceneName);
		// One catch earns the first-catch achievement but not five-catches; hunter 2 is reported
		// as the score.
		Assert.True (Recorded ("score reported: 2") && Recorded ("achievement reported: first-catch"));
		Assert.False (Recorded ("achievement reported: five-catches"));
		Assert.Equal ((70, 2), (PlayerPrefs.GetInt ("Cash"), PlayerPrefs.GetInt ("TotalHunter")));
		Restart ();
		// The saved best is now 2, so the same hunter value is not better and no report is
		// expected.
		Do ("enter SafeHouse", "click ManagerCity.SaveData");
		Assert.False (Recorded ("score reported"));
	}

	[Fact]
	public void Leaving_kills_the_player_and_a_finished_video_saves () {
		// Declining Exit only closes the exit panel.
		Do ("click ManagerCity.ButtonBack", "click ManagerCity.Exit false");
		Assert.False (City.panelExit.activeSelf);
		City.cantCash = 40;
		// Confirming Exit kills the player; the dead panel appears within 1 s.
		Do ("click ManagerCity.ButtonBack", "click ManagerCity.Exit true", "wait 1");
		Assert.True (City.panel_Dead.activeSelf);
		// A finished video saves the 40 cash before loading the title scene.
		Do ("click ManagerCity.DeadSave", "wait 2");
		Assert.Equal (("Marquesina", 40), (Host.sceneName, PlayerPrefs.GetInt ("Cash")));
	}

	[Fact]
	public void After_death_a_skipped_video_or_not_saving_keeps_no_progress () {
		City.cantCash = 40;
		// A skipped video hides the video panel without saving, and DeadNotSave then loads the
		// title with no cash stored.
		Do ("click ManagerCity.ButtonBack", "click ManagerCity.Exit true", "wait 1", "ad skipped", "click ManagerCity.DeadSave", "wait 2.1");
		Assert.False (City.panelVideo.activeSelf);
		Do ("click ManagerCity.DeadNotSave");
		Assert.Equal (("Marquesina", 0), (Host.sceneName, PlayerPrefs.GetInt ("Cash")));
	}
}
