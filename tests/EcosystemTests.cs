/*
 * Builds a round through Play, adds creatures with EntityManager's Add methods and runs frames and
 * seconds with Host to check spreading, feeding, breeding, hunting, starvation and the status
 * effects. Timers such as Reprod, Hunger and FoodReserve are set to zero or a small value by hand,
 * so the behaviour under test starts at once rather than after its usual delay.
 */
using UnityEngine;
using Xunit;

public class EcosystemTests {
	[Fact]
	public void APlantSpreadsToAFreeNeighbouringCell() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddPlant(new Vector3(0.2f, 0.5f, -1), 0, false);
		entities.AddPlant(new Vector3(0, 0.5f, -1), 0, false);
		// Neither plant keeps its requested point: the first lands on (0, 0.5, 0), and the second,
		// asked for near it, on (1, 0.5, -1).
		Assert.Equal(new Vector3(0, 0.5f, 0), entities.plants[0].transform.position);
		Assert.Equal(new Vector3(1, 0.5f, -1), entities.plants[1].transform.position);
		entities.plants[0].Reprod = 0;
		Host.Frames(1);
		Assert.Equal(new Vector3(0, 0.5f, 1), entities.plants[2].transform.position);
		// The offspring takes its parent's id, 0, and a free cell beside it.
		Assert.Equal(0, entities.plants[2].id);
		entities.AddPlant(new Vector3(5, 0.5f, 18), 0, false);
		Assert.Equal(new Vector3(6, 0.5f, 18), entities.plants[3].transform.position);
	}

	[Fact]
	public void AHerbivoreFindsEatsAndIsFedByAPlant() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddPlant(new Vector3(0, 0.5f, 2), 0, false);
		entities.AddHervivore(new Vector3(), 0, false);
		Host.Frames(1);
		Plant plant = entities.plants[0];
		Hervivore herbivore = entities.hervivores[0];
		herbivore.Hunger = 0;
		Host.Wait(2);
		// Within two seconds the hungry herbivore picks the plant two units away, and the plant is
		// marked to die.
		Assert.Same(plant, herbivore.Target);
		Assert.True(plant.ToDie);
		Host.Wait(5);
		Assert.Null(herbivore.Target);
		Assert.InRange(herbivore.Hunger, 1, 20000);
		Assert.Empty(entities.plants);
	}

	[Fact]
	public void ASameSpeciesPairBreeds() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddHervivore(new Vector3(), 0, false);
		entities.AddHervivore(new Vector3(0, 0.5f, 2), 0, false);
		entities.AddHervivore(new Vector3(-2, 0.5f, 0), 1, false);
		Host.Frames(1);
		foreach (Hervivore herbivore in entities.hervivores) {
			herbivore.Reprod = 0;
		}
		Host.Wait(3);
		// Only the two id-0 herbivores, two units apart, breed: three become four, and the
		// newcomer has id 0.
		Assert.Equal(4, entities.hervivores.Count);
		Assert.Equal(0, entities.hervivores[3].id);
	}

	[Fact]
	public void ACarnivoreAttacksUntilHealthIsGoneThenEats() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddHervivore(new Vector3(), 0, false);
		entities.AddCarnivore(new Vector3(0, 0.5f, -1.5f), 0, false);
		Host.Frames(1);
		Hervivore prey = entities.hervivores[0];
		Carnivore hunter = entities.carnivores[0];
		hunter.Hunger = 0;
		Host.Wait(0.5f);
		Assert.Same(prey, hunter.Target);
		// Half a second in, the prey's Health is down to 2, but it is not yet marked to die.
		Assert.Equal(2, prey.Health);
		Assert.False(prey.ToDie);
		Host.Wait(30);
		Assert.True(prey.Health <= 0);
		Assert.Empty(entities.hervivores);
		Assert.True(hunter.Hunger > 0);
	}

	[Fact]
	public void HungerEmptiesTheFoodReserveAndKills() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddHervivore(new Vector3(), 0, false);
		Host.Frames(1);
		Hervivore herbivore = entities.hervivores[0];
		herbivore.Hunger = 0;
		herbivore.FoodReserve = 500;
		Host.Wait(0.3f);
		Assert.InRange(herbivore.FoodReserve, 1, 499);
		Assert.False(herbivore.ToDie);
		Host.Wait(0.3f);
		Assert.True(herbivore.ToDie);
	}

	[Fact]
	public void PlagueDoublesTheLifeLossAndZombieTimeHoldsHungerAtZero() {
		EntityManager entities = Play.Round().entityManager;
		entities.AddHervivore(new Vector3(), 0, false);
		Host.Frames(1);
		Hervivore herbivore = entities.hervivores[0];
		int life = herbivore.Life;
		herbivore.UpdateStatus(100);
		Assert.Equal(life - 100, herbivore.Life);
		herbivore.Plagued = true;
		herbivore.UpdateStatus(100);
		// Worked: Life L drops to L - 100, then, once plagued, to L - 100 - 200 = L - 300, so the
		// same 100 costs twice as much.
		Assert.Equal(life - 300, herbivore.Life);
		herbivore.Zombie = 1000;
		herbivore.Hunger = 5000;
		Assert.Equal(0, herbivore.Hunger);
		herbivore.UpdateStatus(1000);
		herbivore.Hunger = 5000;
		Assert.Equal(5000, herbivore.Hunger);
	}
}
