/*
 * Plays a round through Play.Round, with the default equipment unless a save action changes it.
 * Checks the pack buttons and slots, the placing of creatures, the bought powers and their
 * cooldown, the area each power hits, and the limits of the camera's joystick and pinch.
 */
using UnityEngine;
using Xunit;

public class RoundTests {
	[Fact]
	public void PackButtonShowsTheEquippedSlotsWithTheirStockAndHoldingOpensThemOnce() {
		GuiManager gui = Play.Round();
		// Holding for 0.4 s must open the pack only once, not toggle it on every frame of the
		// hold.
		Host.Hold("addHervivore", 0.4f);
		Assert.True(gui.addHervivore.Pressed);
		Assert.True(gui.slot[0].gameObject.activeSelf);
		// The default equipment fills slot 0 with Rabbit and a stock of 5, and leaves slot 1 off.
		Assert.Equal("Rabbit 5", gui.slot[0].text.text);
		Assert.False(gui.slot[1].gameObject.activeSelf);
		Host.Tap("addHervivore");
		Assert.False(gui.slot[0].gameObject.activeSelf);
	}

	[Fact]
	public void ASlotPlacesItsCreatureAtTheCameraSpotAndSpendsOne() {
		GuiManager gui = Play.Round();
		Host.Hold("7.5,-3.5", 0.5f);
		Vector3 camera = Camera.main.transform.position;
		Assert.Contains("sound add", Play.Output(() => {
			Host.Tap("addCarnivore");
			Host.Tap("slot0");
		}));
		Carnivore placed = Assert.Single(gui.entityManager.carnivores);
		// Worked: with the camera at (x, y, z), the creature is expected near (x, 0.5, z + y),
		// ahead of the camera by its height.
		Assert.True(Vector3.Distance(new Vector3(camera.x, 0.5f, camera.z + camera.y), placed.transform.position) < 0.5f);
		Assert.Equal(4, gui.entityManager.carnsLeft[0]);
		Assert.False(gui.slot[0].gameObject.activeSelf);
	}

	[Fact]
	public void AnEmptySlotPlacesNone() {
		GuiManager gui = Play.Round();
		gui.entityManager.plantsLeft[0] = 0;
		Host.Tap("addPlant");
		Assert.Equal("Grass 0", gui.slot[0].text.text);
		Host.Tap("slot0");
		Assert.Empty(gui.entityManager.plants);
		// Tapping an empty slot still closes the pack.
		Assert.False(gui.addPlant.Pressed);
	}

	[Fact]
	public void OnlyBoughtPowersShow() {
		GuiManager gui = Play.Round(() => PlayerPrefs.SetString("powersBought", ",0,2,"));
		Assert.True(gui.powers[0].gameObject.activeSelf);
		Assert.False(gui.powers[1].gameObject.activeSelf);
		Assert.True(gui.powers[2].gameObject.activeSelf);
		Assert.False(gui.powers[3].gameObject.activeSelf);
	}

	[Fact]
	public void APowerHitsTheCameraSpotWithItsParticlesThenCoolsDownFiftySeconds() {
		GuiManager gui = Play.Round(() => PlayerPrefs.SetString("powersBought", ",1,"));
		EntityManager entities = gui.entityManager;
		entities.AddHervivore(new Vector3(0, 0.5f, 0), 0, false);
		entities.AddHervivore(new Vector3(10, 0.5f, 10), 0, false);
		Assert.Contains("particles bomb particles at (0.00, 0.00, 0.00)", Play.Output(() => Host.Tap("power1")));
		Assert.True(entities.hervivores[0].ToDie);
		Assert.False(entities.hervivores[1].ToDie);
		// Straight after use the cooldown reads between 49.9 and 50 s, and a second tap in that
		// time makes no particles.
		Assert.InRange(gui.powerCooldown[1], 49.9f, 50);
		Assert.False(gui.powers[1].text.gameObject.activeSelf);
		Assert.DoesNotContain("particles", Play.Output(() => Host.Tap("power1")));
		Host.Wait(50);
		Assert.True(gui.powers[1].text.gameObject.activeSelf);
		Assert.Contains("particles bomb", Play.Output(() => Host.Tap("power1")));
	}

	[Fact]
	public void EachPowerHitsItsSquare() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddHervivore(new Vector3(0.9f, 0.5f, -0.9f), 0, false);
		entities.AddHervivore(new Vector3(1, 0.5f, 0), 0, false);
		entities.AddCarnivore(new Vector3(3.9f, 0.5f, 3.9f), 0, false);
		entities.AddCarnivore(new Vector3(4.5f, 0.5f, 0), 0, false);
		Host.Frames(1);
		entities.ExecutePower(0, new Vector3(0, 7, 0));
		Assert.True(entities.hervivores[0].ToDie);
		// Power 0 at (0, 7, 0) hits (0.9, -0.9) but not (1, 0), so the height is ignored and the
		// square stops short of x = 1.
		Assert.False(entities.hervivores[1].ToDie);
		Assert.Contains("plague particles", Play.Output(() => entities.ExecutePower(2, new Vector3())));
		Assert.True(entities.carnivores[0].Plagued);
		// The plague reaches (3.9, 3.9) but not (4.5, 0), while power 1 later hits (4.5, 0), so
		// its square reaches farther.
		Assert.False(entities.carnivores[1].Plagued);
		Assert.Contains("zombie particles", Play.Output(() => entities.ExecutePower(3, new Vector3())));
		Assert.Equal(60000, entities.carnivores[0].Zombie);
		Assert.Equal(0, entities.carnivores[1].Zombie);
		entities.ExecutePower(1, new Vector3());
		Assert.True(entities.carnivores[1].ToDie);
	}

	[Fact]
	public void JoystickPansTheCameraWithinItsBounds() {
		Play.Round();
		Host.Hold("7.5,-3.5", 0.5f);
		Assert.InRange(Camera.main.transform.position.x, 1, 21);
		Host.Hold("7.5,-3.5", 5);
		// A long hold pins x at its limit, 22; the other hold pins z at -40 and the height at 15.
		Assert.Equal(22, Camera.main.transform.position.x);
		Host.Hold("6.67,-4.2", 8);
		Assert.Equal(-40, Camera.main.transform.position.z);
		Assert.Equal(15, Camera.main.transform.position.y);
	}

	[Fact]
	public void PinchKeepsTheCameraHeightBetweenNineAndTwentyFive() {
		Play.Round(null, true);
		Host.Pinch(true, 3);
		// Three seconds of one pinch bring the height down to its floor of 9, and six seconds of
		// the other take it up to its ceiling of 25.
		Assert.InRange(Camera.main.transform.position.y, 9, 9.4f);
		Host.Pinch(false, 6);
		Assert.InRange(Camera.main.transform.position.y, 24.6f, 25);
	}
}
