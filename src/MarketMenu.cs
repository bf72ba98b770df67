/*
 * Drives a shop screen where the player buys and equips plants, herbivores, carnivores and powers.
 * Load reads owned items, money and score from PlayerPrefs, lays out and textures every button,
 * and selects the first plant. Update then handles one action per press. A click on an item sets
 * selEntity and selType, the buy button spends money on that selection, and clicking an owned
 * creature toggles it in the eqPlant, eqHerb or eqCarn slots. Start writes money, ownership
 * strings and equipped ids back to PlayerPrefs before loading scene 1; Back returns to the main
 * menu without writing them.
 */
using System;
using UnityEngine;

public class MarketMenu : MonoBehaviour
{
	/// <summary>
	/// Shown while the player's level is below 50; while it is active, Update ignores the last five
	/// herbivore buttons.
	/// </summary>
	public GameObject restr1;

	/// <summary>
	/// Follows the same level rule as restr1; while it is active, the last five carnivore buttons
	/// are skipped.
	/// </summary>
	public GameObject restr2;

	public QuadButton btnBack;

	public QuadButton btnStart;

	public QuadButton preview;

	public QuadButton btnBuy;

	public QuadButton previewImg;

	public QuadButton background;

	/// <summary>
	/// A button's index is also its entity index in plantList and the number stored in
	/// boughtItems[0]; the herbivore, carnivore and power arrays follow the same rule.
	/// </summary>
	public QuadButton[] btnPlants;

	public QuadButton[] btnHerbivores;

	public QuadButton[] btnCarnivores;

	public QuadButton[] btnPowers;

	/// <summary>
	/// Five stat rows. Load stacks them upward, row 4 holds Survival and row 0 holds the last
	/// type-specific stat.
	/// </summary>
	public QuadButton[] stats;

	public StartMenu mainMenu;

	public TextMesh txtScore;

	public TextMesh txtLevel;

	public TextMesh txtName;

	public TextMesh txtPrice;

	public TextMesh txtQuality;

	public EntityList plantList;

	public EntityList herbList;

	public EntityList carnList;

	/// <summary>
	/// Equipped slots, null when empty. Start writes slots 0 to 4 of each array, so each array
	/// needs at least five entries.
	/// </summary>
	public Entity[] eqPlant;

	public Entity[] eqHerb;

	public Entity[] eqCarn;

	/// <summary>
	/// Assigned as a button's raised texture to mark it owned; txtBlocked marks it not yet bought.
	/// </summary>
	public Texture txtBought;

	public Texture txtEquipped;

	public Texture txtBlocked;

	/// <summary>
	/// Index of the current selection within the group given by selType: 0 plants, 1 herbivores, 2
	/// carnivores, 3 powers. The buy button acts on this pair.
	/// </summary>
	public int selEntity;

	public int selType;

	public int money;

	/// <summary>
	/// One string per selType in the form ",0,3,", with each owned index wrapped in commas, so a
	/// test for ",1," cannot match ",11,". Index 0 is owned by default.
	/// </summary>
	public string[] boughtItems;

	public string[] powerDesc;

	/// <summary>
	/// Indexed by power button; Load fills four entries.
	/// </summary>
	public int[] powerPrice;

	/// <summary>
	/// True from the frame a press is handled until the pointer is released, so one press triggers
	/// one action.
	/// </summary>
	public bool isHolding;

	/// <summary>
	/// Rebuilds every button from saved progress and creates the power price table that Update uses.
	/// </summary>
	public void Load(float sizeX, float sizeY, Vector3 tempSize)
	{
		this.background.Destroy();
		this.background.Load(sizeX, sizeY);
		this.btnBack.Load(sizeX, sizeY, 4f);
		this.btnBack.transform.localScale = tempSize;
		this.btnStart.Load(sizeX, sizeY, 4f);
		this.btnStart.transform.localScale = tempSize;
		this.btnBuy.Load(sizeX, sizeY, 4f);
		this.btnBuy.transform.localScale = tempSize;
		this.preview.Load(sizeX, sizeY, 4f);
		this.preview.transform.localScale = tempSize;
		// By default only index 0 is owned; a saved string replaces that default completely.
		this.boughtItems[0] = ",0,";
		if (PlayerPrefs.HasKey("plantsBought"))
		{
			this.boughtItems[0] = PlayerPrefs.GetString("plantsBought");
		}
		for (int i = 0; i < this.btnPlants.Length; i++)
		{
			// Plants sit in a single row: x starts at -0.3 and steps by 0.13, so button 3 sits at
			// 0.09.
			this.btnPlants[i].originalBounds.x = -0.3f + i * 0.13f;
			this.btnPlants[i].Load(sizeX, sizeY, 4f);
			this.btnPlants[i].transform.localScale = tempSize;
			TextMesh priceText = (TextMesh)this.btnPlants[i].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
			// Unowned buttons get the locked texture and show the list price; owned ones get the
			// bought texture and no price. raised is set as well, so the texture persists after
			// the button changes state.
			if (!this.boughtItems[0].Contains(string.Concat(",", i, ",")))
			{
				this.btnPlants[i].raised = this.txtBlocked;
				MeshMod.UpdateTexture(this.btnPlants[i].gameObject, this.txtBlocked);
				priceText.text = string.Concat(this.plantList.GetEntity(i).price, "$");
			}
			else
			{
				this.btnPlants[i].raised = this.txtBought;
				MeshMod.UpdateTexture(this.btnPlants[i].gameObject, this.txtBought);
				priceText.text = string.Empty;
			}
			// The child image is refreshed from its own raised texture.
			QuadButton image = (QuadButton)this.btnPlants[i].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
			MeshMod.UpdateTexture(image.gameObject, image.raised);
		}
		this.boughtItems[1] = ",0,";
		if (PlayerPrefs.HasKey("herbsBought"))
		{
			this.boughtItems[1] = PlayerPrefs.GetString("herbsBought");
		}
		int column = 0;
		for (int j = 0; j < this.btnHerbivores.Length; j++)
		{
			// column resets every ten buttons, so buttons 0 and 10 both get x = -0.3. Only x is
			// assigned here.
			if (j % 10 == 0)
			{
				column = 0;
			}
			this.btnHerbivores[j].originalBounds.x = -0.3f + column * 0.13f;
			column++;
			this.btnHerbivores[j].Load(sizeX, sizeY, 4f);
			this.btnHerbivores[j].transform.localScale = tempSize;
			TextMesh priceText = (TextMesh)this.btnHerbivores[j].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
			if (!this.boughtItems[1].Contains(string.Concat(",", j, ",")))
			{
				this.btnHerbivores[j].raised = this.txtBlocked;
				MeshMod.UpdateTexture(this.btnHerbivores[j].gameObject, this.txtBlocked);
				priceText.text = string.Concat(this.herbList.GetEntity(j).price, "$");
			}
			else
			{
				this.btnHerbivores[j].raised = this.txtBought;
				MeshMod.UpdateTexture(this.btnHerbivores[j].gameObject, this.txtBought);
				priceText.text = string.Empty;
			}
			QuadButton image = (QuadButton)this.btnHerbivores[j].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
			MeshMod.UpdateTexture(image.gameObject, image.raised);
		}
		this.boughtItems[2] = ",0,";
		if (PlayerPrefs.HasKey("carnsBought"))
		{
			this.boughtItems[2] = PlayerPrefs.GetString("carnsBought");
		}
		column = 0;
		for (int k = 0; k < this.btnCarnivores.Length; k++)
		{
			if (k % 10 == 0)
			{
				column = 0;
			}
			this.btnCarnivores[k].originalBounds.x = -0.3f + column * 0.13f;
			column++;
			this.btnCarnivores[k].Load(sizeX, sizeY, 4f);
			this.btnCarnivores[k].transform.localScale = tempSize;
			TextMesh priceText = (TextMesh)this.btnCarnivores[k].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
			if (!this.boughtItems[2].Contains(string.Concat(",", k, ",")))
			{
				this.btnCarnivores[k].raised = this.txtBlocked;
				MeshMod.UpdateTexture(this.btnCarnivores[k].gameObject, this.txtBlocked);
				priceText.text = string.Concat(this.carnList.GetEntity(k).price, "$");
			}
			else
			{
				this.btnCarnivores[k].raised = this.txtBought;
				MeshMod.UpdateTexture(this.btnCarnivores[k].gameObject, this.txtBought);
				priceText.text = string.Empty;
			}
			QuadButton image = (QuadButton)this.btnCarnivores[k].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
			MeshMod.UpdateTexture(image.gameObject, image.raised);
		}
		this.boughtItems[3] = ",0,";
		if (PlayerPrefs.HasKey("powersBought"))
		{
			this.boughtItems[3] = PlayerPrefs.GetString("powersBought");
		}
		// Powers have no entity list, so powerPrice supplies both the shown price and the cost
		// Update charges.
		this.powerDesc = new string[4];
		this.powerDesc[0] = "Powers\nShoot// A powerful\nshoot kill any ani-\nmal in the spotlight";
		this.powerDesc[1] = "Powers\nBomb// A powerful\nbomb kill a lot of any \nanimals in the spotlight";
		this.powerDesc[2] = "Powers\nZombie//A powerful\nvirus that will put any\nsick animal or plant";
		this.powerDesc[3] = "Powers\nEpidemic//A powerful\nvirus that affect any \nanimala or plant,turning\nthem into zombies who\ncan'tstop eating";
		this.powerPrice = new int[4];
		this.powerPrice[0] = 0;
		this.powerPrice[1] = 200000;
		this.powerPrice[2] = 300000;
		this.powerPrice[3] = 400000;
		// Each power button indexes powerPrice, so btnPowers must have at most four entries.
		for (int l = 0; l < this.btnPowers.Length; l++)
		{
			this.btnPowers[l].originalBounds.x = -0.3f + l * 0.13f;
			this.btnPowers[l].Load(sizeX, sizeY, 4f);
			this.btnPowers[l].transform.localScale = tempSize;
			TextMesh priceText = (TextMesh)this.btnPowers[l].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
			if (!this.boughtItems[3].Contains(string.Concat(",", l, ",")))
			{
				this.btnPowers[l].raised = this.txtBlocked;
				MeshMod.UpdateTexture(this.btnPowers[l].gameObject, this.txtBlocked);
				priceText.text = string.Concat(this.powerPrice[l], "$");
			}
			else
			{
				this.btnPowers[l].raised = this.txtBought;
				MeshMod.UpdateTexture(this.btnPowers[l].gameObject, this.txtBought);
				priceText.text = string.Empty;
			}
		}
		for (int m = 0; m < this.stats.Length; m++)
		{
			// Stat rows stack upward 0.5 apart from y = -1.94, so row 4 lands at 0.06.
			this.stats[m].originalBounds.y = -1.94f + m * 0.5f;
			this.stats[m].Load(sizeX, sizeY, 4f);
			this.stats[m].transform.localScale = tempSize;
		}
		// txtScore shows money; score is used only to derive the level.
		this.money = 0;
		int score = 0;
		if (PlayerPrefs.HasKey("score"))
		{
			score = PlayerPrefs.GetInt("score");
		}
		if (PlayerPrefs.HasKey("money"))
		{
			this.money = PlayerPrefs.GetInt("money");
		}
		this.txtScore.text = string.Concat(this.money, "$");
		// Integer division: a score of 499999 gives level 49, which keeps both restrictions on,
		// while 500000 gives level 50 and lifts them.
		int level = score / 10000;
		this.txtLevel.text = string.Concat("LV ", level);
		if (level < 50)
		{
			this.restr1.SetActive(true);
			this.restr2.SetActive(true);
		}
		else
		{
			this.restr1.SetActive(false);
			this.restr2.SetActive(false);
		}
		// The initial selection is plant 0. The first button of each creature group is marked
		// pressed, and the preview shows plant 0 with an empty price line.
		this.btnPlants[0].Pressed = true;
		this.btnHerbivores[0].Pressed = true;
		this.btnCarnivores[0].Pressed = true;
		Plant entity = (Plant)this.plantList.GetEntity(0);
		this.preview.SetText(this.btnPlants[0].text.text);
		this.txtName.text = entity.entityName;
		this.txtQuality.text = string.Concat(entity.quality, "/15''");
		this.txtPrice.text = string.Empty;
		// Plants show no speed and leave the last two rows blank, the same layout Update uses when
		// a plant is clicked.
		this.stats[4].SetText(string.Concat("Survival   ", entity.Life / 1000, "''"));
		this.stats[3].SetText("Speed   0''");
		this.stats[2].SetText(string.Concat("Reprodution   ", entity.Reprod / 1000, "''"));
		this.stats[1].SetText(string.Empty);
		this.stats[0].SetText(string.Empty);
		QuadButton firstImage = (QuadButton)this.btnPlants[0].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
		MeshMod.UpdateTexture(this.previewImg.gameObject, firstImage.raised);
		// selEntity and selType match the preview, so a Buy press straight after Load targets
		// plant 0.
		this.selEntity = 0;
		this.selType = 0;
	}

	private void Update()
	{
		// On iPhone any touch counts as a press and touch 0 gives the position; on other platforms
		// the left mouse button and the mouse position are used.
		bool isPressed = false;
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			isPressed = Input.GetMouseButton(0);
		}
		else if (Input.touchCount > 0)
		{
			isPressed = true;
		}
		// This branch runs only on the first frame of a press: isHolding is set at its end and
		// cleared on release.
		if (isPressed && !this.isHolding)
		{
			Vector2 pos = (Application.platform != RuntimePlatform.IPhonePlayer ? this.mainMenu.camera2d.ScreenToWorldPoint(Input.mousePosition) : this.mainMenu.camera2d.ScreenToWorldPoint(Input.touches[0].position));
			if (this.btnBack.isClicked(pos))
			{
				// Back switches the camera's audio clip to sndMain and hands control back to the
				// main menu. Money and purchases are written only by Start.
				this.mainMenu.PlaySound(this.mainMenu.sndBack);
				this.mainMenu.camera2d.audio.clip = this.mainMenu.sndMain;
				this.mainMenu.camera2d.audio.Play();
				this.mainMenu.gameObject.SetActive(true);
				base.gameObject.SetActive(false);
			}
			else if (this.btnStart.isClicked(pos))
			{
				// Start needs at least one equipped entity in each of the three creature groups;
				// otherwise the press does nothing.
				if (this.HasEquipped(this.eqCarn) && this.HasEquipped(this.eqHerb) && this.HasEquipped(this.eqPlant))
				{
					PlayerPrefs.SetInt("money", this.money);
					PlayerPrefs.SetString("plantsBought", this.boughtItems[0]);
					PlayerPrefs.SetString("herbsBought", this.boughtItems[1]);
					PlayerPrefs.SetString("carnsBought", this.boughtItems[2]);
					PlayerPrefs.SetString("powersBought", this.boughtItems[3]);
					PlayerPrefs.Save();
					// Each slot key holds the id of that slot's entity, or -1 when the slot is
					// empty. For example, plants only in slots 0 and 2 give SlotP0 = id, SlotP1 =
					// -1 and SlotP2 = id.
					int num = -1;
					if (this.eqPlant[0] != null)
					{
						num = this.eqPlant[0].id;
					}
					PlayerPrefs.SetInt("SlotP0", num);
					int num1 = -1;
					if (this.eqPlant[1] != null)
					{
						num1 = this.eqPlant[1].id;
					}
					PlayerPrefs.SetInt("SlotP1", num1);
					int num2 = -1;
					if (this.eqPlant[2] != null)
					{
						num2 = this.eqPlant[2].id;
					}
					PlayerPrefs.SetInt("SlotP2", num2);
					int num3 = -1;
					if (this.eqPlant[3] != null)
					{
						num3 = this.eqPlant[3].id;
					}
					PlayerPrefs.SetInt("SlotP3", num3);
					int num4 = -1;
					if (this.eqPlant[4] != null)
					{
						num4 = this.eqPlant[4].id;
					}
					PlayerPrefs.SetInt("SlotP4", num4);
					int num5 = -1;
					if (this.eqHerb[0] != null)
					{
						num5 = this.eqHerb[0].id;
					}
					PlayerPrefs.SetInt("SlotH0", num5);
					int num6 = -1;
					if (this.eqHerb[1] != null)
					{
						num6 = this.eqHerb[1].id;
					}
					PlayerPrefs.SetInt("SlotH1", num6);
					int num7 = -1;
					if (this.eqHerb[2] != null)
					{
						num7 = this.eqHerb[2].id;
					}
					PlayerPrefs.SetInt("SlotH2", num7);
					int num8 = -1;
					if (this.eqHerb[3] != null)
					{
						num8 = this.eqHerb[3].id;
					}
					PlayerPrefs.SetInt("SlotH3", num8);
					int num9 = -1;
					if (this.eqHerb[4] != null)
					{
						num9 = this.eqHerb[4].id;
					}
					PlayerPrefs.SetInt("SlotH4", num9);
					int num10 = -1;
					if (this.eqCarn[0] != null)
					{
						num10 = this.eqCarn[0].id;
					}
					PlayerPrefs.SetInt("SlotC0", num10);
					int num11 = -1;
					if (this.eqCarn[1] != null)
					{
						num11 = this.eqCarn[1].id;
					}
					PlayerPrefs.SetInt("SlotC1", num11);
					int num12 = -1;
					if (this.eqCarn[2] != null)
					{
						num12 = this.eqCarn[2].id;
					}
					PlayerPrefs.SetInt("SlotC2", num12);
					int num13 = -1;
					if (this.eqCarn[3] != null)
					{
						num13 = this.eqCarn[3].id;
					}
					PlayerPrefs.SetInt("SlotC3", num13);
					int num14 = -1;
					if (this.eqCarn[4] != null)
					{
						num14 = this.eqCarn[4].id;
					}
					PlayerPrefs.SetInt("SlotC4", num14);
					this.mainMenu.PlaySound(this.mainMenu.sndBtn);
					// Loads scene 1 by build index.
					Application.LoadLevel(1);
					base.gameObject.SetActive(false);
				}
			}
			else if (this.btnBuy.isClicked(pos))
			{
				// Nothing happens if the selection is already owned. Otherwise selType picks the
				// price source: plantList, herbList, carnList, or powerPrice for 3.
				if (!this.boughtItems[this.selType].Contains(string.Concat(",", this.selEntity, ",")))
				{
					if (this.selType != 0)
					{
						if (this.selType != 1)
						{
							if (this.selType != 2)
							{
								// A purchase goes through when price <= money, so a price of
								// 300000 with 300000 money leaves 0. It marks the button bought,
								// clears its price, appends the index to the ownership string and
								// hides Buy.
								if (this.powerPrice[this.selEntity] <= this.money)
								{
									this.mainMenu.PlaySound(this.mainMenu.sndBuy);
									this.money = this.money - this.powerPrice[this.selEntity];
									this.btnPowers[this.selEntity].raised = this.txtBought;
									MeshMod.UpdateTexture(this.btnPowers[this.selEntity].gameObject, this.txtBought);
									TextMesh priceText = (TextMesh)this.btnPowers[this.selEntity].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
									priceText.text = string.Empty;
									// Appending "n," keeps the comma-wrapped format: ",0," becomes
									// ",0,2,".
									this.boughtItems[this.selType] = string.Concat(this.boughtItems[this.selType], this.selEntity, ",");
									this.btnBuy.gameObject.SetActive(false);
								}
							}
							else if (this.carnList.GetEntity(this.selEntity).price <= this.money)
							{
								this.mainMenu.PlaySound(this.mainMenu.sndBuy);
								this.money = this.money - this.carnList.GetEntity(this.selEntity).price;
								this.btnCarnivores[this.selEntity].raised = this.txtBought;
								MeshMod.UpdateTexture(this.btnCarnivores[this.selEntity].gameObject, this.txtBought);
								TextMesh priceText = (TextMesh)this.btnCarnivores[this.selEntity].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
								priceText.text = string.Empty;
								this.boughtItems[this.selType] = string.Concat(this.boughtItems[this.selType], this.selEntity, ",");
								this.btnBuy.gameObject.SetActive(false);
							}
						}
						else if (this.herbList.GetEntity(this.selEntity).price <= this.money)
						{
							this.mainMenu.PlaySound(this.mainMenu.sndBuy);
							this.money = this.money - this.herbList.GetEntity(this.selEntity).price;
							this.btnHerbivores[this.selEntity].raised = this.txtBought;
							MeshMod.UpdateTexture(this.btnHerbivores[this.selEntity].gameObject, this.txtBought);
							TextMesh priceText = (TextMesh)this.btnHerbivores[this.selEntity].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
							priceText.text = string.Empty;
							this.boughtItems[this.selType] = string.Concat(this.boughtItems[this.selType], this.selEntity, ",");
							this.btnBuy.gameObject.SetActive(false);
						}
					}
					else if (this.plantList.GetEntity(this.selEntity).price <= this.money)
					{
						this.mainMenu.PlaySound(this.mainMenu.sndBuy);
						this.money = this.money - this.plantList.GetEntity(this.selEntity).price;
						this.btnPlants[this.selEntity].raised = this.txtBought;
						MeshMod.UpdateTexture(this.btnPlants[this.selEntity].gameObject, this.txtBought);
						TextMesh priceText = (TextMesh)this.btnPlants[this.selEntity].gameObject.transform.FindChild("txtPrice").GetComponent(typeof(TextMesh));
						priceText.text = string.Empty;
						this.boughtItems[this.selType] = string.Concat(this.boughtItems[this.selType], this.selEntity, ",");
						this.btnBuy.gameObject.SetActive(false);
					}
					// Refreshed whether or not the purchase went through.
					this.txtScore.text = string.Concat(this.money, "$");
				}
			}
			else
			{
				// The groups are scanned one after another with no else between them. If a
				// position hits buttons in more than one group, the last match sets selEntity and
				// selType.
				int plantIndex = 0;
				while (plantIndex < this.btnPlants.Length)
				{
					if (!this.btnPlants[plantIndex].isClicked(pos))
					{
						plantIndex++;
					}
					else
					{
						Plant plant = (Plant)this.plantList.GetEntity(plantIndex);
						this.preview.SetText(this.btnPlants[plantIndex].text.text);
						QuadButton image = (QuadButton)this.btnPlants[plantIndex].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
						MeshMod.UpdateTexture(this.previewImg.gameObject, image.raised);
						this.previewImg.gameObject.SetActive(true);
						this.txtName.text = plant.entityName;
						this.txtQuality.text = string.Concat(plant.quality, "/15''");
						// An unowned plant shows Buy and its price; an owned one hides Buy.
						if (!this.boughtItems[0].Contains(string.Concat(",", plantIndex, ",")))
						{
							this.btnBuy.gameObject.SetActive(true);
							this.txtPrice.text = string.Concat(plant.price, "$");
						}
						else
						{
							this.btnBuy.gameObject.SetActive(false);
							this.txtPrice.text = string.Empty;
						}
						this.stats[4].SetText(string.Concat("Survival   ", plant.Life / 1000, "''"));
						this.stats[3].SetText("Speed   0''");
						this.stats[2].SetText(string.Concat("Reprodution   ", plant.Reprod / 1000, "''"));
						this.stats[1].SetText(string.Empty);
						this.stats[0].SetText(string.Empty);
						this.ShowStats(true);
						// Only owned plants are equipped. CheckEquipped removes the plant if it is
						// already in a slot, or adds it to the first free one, and the button's
						// pressed state shows the outcome.
						if (this.boughtItems[0].Contains(string.Concat(",", plantIndex, ",")))
						{
							this.mainMenu.PlaySound(this.mainMenu.sndSel);
							this.btnPlants[plantIndex].Pressed = this.CheckEquipped(this.eqPlant, plant);
						}
						this.selEntity = plantIndex;
						this.selType = 0;
						break;
					}
				}
				// While restr1 is active, the last five herbivore buttons are excluded; with 15
				// buttons, only indexes 0 to 9 respond.
				int herbCount = this.btnHerbivores.Length;
				if (this.restr1.activeSelf)
				{
					herbCount = herbCount - 5;
				}
				int herbIndex = 0;
				while (herbIndex < herbCount)
				{
					if (!this.btnHerbivores[herbIndex].isClicked(pos))
					{
						herbIndex++;
					}
					else
					{
						Hervivore hervivore = (Hervivore)this.herbList.GetEntity(herbIndex);
						QuadButton image = (QuadButton)this.btnHerbivores[herbIndex].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
						MeshMod.UpdateTexture(this.previewImg.gameObject, image.raised);
						this.previewImg.gameObject.SetActive(true);
						this.preview.SetText(this.btnHerbivores[herbIndex].text.text);
						this.txtName.text = hervivore.entityName;
						this.txtQuality.text = string.Concat(hervivore.quality, "/15''");
						if (!this.boughtItems[1].Contains(string.Concat(",", herbIndex, ",")))
						{
							this.btnBuy.gameObject.SetActive(true);
							this.txtPrice.text = string.Concat(hervivore.price, "$");
						}
						else
						{
							this.btnBuy.gameObject.SetActive(false);
							this.txtPrice.text = string.Empty;
						}
						this.stats[4].SetText(string.Concat("Survival   ", hervivore.Life / 1000, "''"));
						this.stats[3].SetText(string.Concat("Speed   ", hervivore.Speed, "''"));
						this.stats[2].SetText(string.Concat("Reprodution   ", hervivore.Reprod / 1000, "''"));
						// Herbivores fill all five rows, adding Eat from Hunger / 1000 and Health
						// as stored.
						this.stats[1].SetText(string.Concat("Eat     ", hervivore.Hunger / 1000, "''"));
						this.stats[0].SetText(string.Concat("Health   ", hervivore.Health, "''"));
						this.ShowStats(true);
						if (this.boughtItems[1].Contains(string.Concat(",", herbIndex, ",")))
						{
							this.mainMenu.PlaySound(this.mainMenu.sndSel);
							this.btnHerbivores[herbIndex].Pressed = this.CheckEquipped(this.eqHerb, hervivore);
						}
						this.selEntity = herbIndex;
						this.selType = 1;
						break;
					}
				}
				int carnCount = this.btnCarnivores.Length;
				// Uses the same exclusion as herbivores, driven by restr2.
				if (this.restr2.activeSelf)
				{
					carnCount = carnCount - 5;
				}
				int carnIndex = 0;
				while (carnIndex < carnCount)
				{
					if (!this.btnCarnivores[carnIndex].isClicked(pos))
					{
						carnIndex++;
					}
					else
					{
						Carnivore carnivore = (Carnivore)this.carnList.GetEntity(carnIndex);
						QuadButton image = (QuadButton)this.btnCarnivores[carnIndex].gameObject.transform.FindChild("image").GetComponent(typeof(QuadButton));
						MeshMod.UpdateTexture(this.previewImg.gameObject, image.raised);
						this.previewImg.gameObject.SetActive(true);
						this.preview.SetText(this.btnCarnivores[carnIndex].text.text);
						this.txtName.text = carnivore.entityName;
						this.txtQuality.text = string.Concat(carnivore.quality, "/15''");
						if (!this.boughtItems[2].Contains(string.Concat(",", carnIndex, ",")))
						{
							this.btnBuy.gameObject.SetActive(true);
							this.txtPrice.text = string.Concat(carnivore.price, "$");
						}
						else
						{
							this.btnBuy.gameObject.SetActive(false);
							this.txtPrice.text = string.Empty;
						}
						this.stats[4].SetText(string.Concat("Survival   ", carnivore.Life / 1000, "''"));
						this.stats[3].SetText(string.Concat("Speed   ", carnivore.Speed, "''"));
						this.stats[2].SetText(string.Concat("Reprodution   ", carnivore.Reprod / 1000, "''"));
						this.stats[1].SetText(string.Concat("Eat     ", carnivore.Hunger / 1000, "''"));
						// Carnivores show attack power in the row where herbivores show health.
						this.stats[0].SetText(string.Concat("Attack   ", carnivore.AttackPower, "''"));
						this.ShowStats(true);
						if (this.boughtItems[2].Contains(string.Concat(",", carnIndex, ",")))
						{
							this.mainMenu.PlaySound(this.mainMenu.sndSel);
							this.btnCarnivores[carnIndex].Pressed = this.CheckEquipped(this.eqCarn, carnivore);
						}
						this.selEntity = carnIndex;
						this.selType = 2;
						break;
					}
				}
				// Powers have no preview image or stats and are never equipped. The name line
				// shows the button label, a blank line and the description.
				for (int i = 0; i < this.btnPowers.Length; i++)
				{
					if (this.btnPowers[i].isClicked(pos))
					{
						this.previewImg.gameObject.SetActive(false);
						this.txtQuality.text = string.Empty;
						if (!this.boughtItems[3].Contains(string.Concat(",", i, ",")))
						{
							this.btnBuy.gameObject.SetActive(true);
							this.txtPrice.text = string.Concat(this.powerPrice[i], "$");
						}
						else
						{
							this.btnBuy.gameObject.SetActive(false);
							this.txtPrice.text = string.Empty;
						}
						this.txtName.text = string.Concat(this.btnPowers[i].text.text, "\n\n", this.powerDesc[i]);
						this.ShowStats(false);
						this.selEntity = i;
						this.selType = 3;
						break;
					}
				}
			}
			// Set after any press handled on this screen, whether or not it hit a button.
			this.isHolding = true;
		}
		else if (!isPressed)
		{
			this.isHolding = false;
		}
	}

	/// <summary>
	/// Places entity in the first null slot and returns true; returns false when every slot is
	/// filled.
	/// </summary>
	private bool Equip(Entity[] entities, Entity entity)
	{
		for (int i = 0; i < entities.Length; i++)
		{
			if (entities[i] == null)
			{
				entities[i] = entity;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when at least one slot is filled; all-null or empty arrays give false.
	/// </summary>
	private bool HasEquipped(Entity[] entities)
	{
		for (int i = 0; i < entities.Length; i++)
		{
			if (entities[i] != null)
			{
				return true;
			}
		}
		return false;
	}

	private void ShowStats(bool show)
	{
		for (int i = 0; i < this.stats.Length; i++)
		{
			this.stats[i].gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Clears only the first slot equal to entity.
	/// </summary>
	private void Unequip(Entity[] entities, Entity entity)
	{
		for (int i = 0; i < entities.Length; i++)
		{
			if (entities[i].Equals(entity))
			{
				entities[i] = null;
				return;
			}
		}
	}

	/// <summary>
	/// Toggles entity. If it is already in a slot, it is removed and false is returned; otherwise
	/// Equip's result is returned. With slots [A, null], B goes into slot 1 and true comes back.
	/// Calling again with B clears slot 1 and returns false.
	/// </summary>
	private bool CheckEquipped(Entity[] entities, Entity entity)
	{
		for (int i = 0; i < entities.Length; i++)
		{
			if (entities[i] != null && entities[i].Equals(entity))
			{
				entities[i] = null;
				return false;
			}
		}
		return this.Equip(entities, entity);
	}
}
