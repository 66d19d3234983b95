/*
 * Builds the Village scene. It first adds the shared singletons, then a UI root and a Popups root
 * holding fifteen popups that all start inactive. After that come the managers that point at the
 * popups, the hero, boss and rare-hero prefabs, the shop, power-up, level-up, book, guardian, boss
 * and god lists, the PvP parts and the walls. Popups exist before the NavigationManager, so its
 * fields and list can take them. The per-row builders number their rows from 1, and the list sizes
 * line up: fifty heroes and fifty level-up and book rows, five rare heroes and five guardian
 * entries, ten bosses and ten god rows.
 */
using UnityEngine;

/// <summary>The Village scene: its managers, hero prefabs, HUD, popups, lists and rows.</summary>
public static partial class Scenes
{
	public static void Village()
	{
		// The singletons are added before anything else, in the order Singletons lists them.
		Singletons();

		GameObject ui = Obj("UI");
		GameObject popups = Obj("Popups");
		GameObject finalHeroPop = Obj("Pop_FinalHero", popups, active: false);
		GameObject heroFullPop = Obj("Pop_HeroFull", popups, active: false);
		GameObject packagePop = Obj("Pop_Package", popups, active: false);
		GameObject pvpConditionPop = Obj("Pop_PvpCondition", popups, active: false);
		GameObject defensePop = Obj("Pop_Defense", popups, active: false);
		GameObject shopPop = ShopPopup(popups);
		GameObject levelUpPop = LevelUpPopup(popups);
		GameObject powerUpPop = PowerUpPopup(popups);
		GameObject heroBookPop = HeroBookPopup(popups);
		GameObject guardianPop = GuardianPopup(popups);
		GameObject rareHeroPop = RareHeroPopup(popups);
		GameObject bossListPop = BossListPopup(popups);
		GameObject godListPop = GodListPopup(popups);
		GameObject pvpPop = Obj("Pop_Pvp", popups, active: false);
		GameObject serverPop = Obj("Pop_Server", popups, active: false);

		Add<NavigationManager>(Obj("NavigationManager"), n =>
		{
			n.finalHeroPop = finalHeroPop;
			n.heroFullPop = heroFullPop;
			n.packagePop = packagePop;
			n.pvpConditionPop = pvpConditionPop;
			n.defensePop = defensePop;
			// popupObjects holds all fifteen popups in this order; five of them are also kept in
			// their own fields.
			n.popupObjects = new[] { finalHeroPop, heroFullPop, packagePop, pvpConditionPop, defensePop, shopPop, levelUpPop,
				powerUpPop, heroBookPop, guardianPop, rareHeroPop, bossListPop, godListPop, pvpPop, serverPop };
			n.listUpgradeEffect = Effect("ListUpgradeEffect");
		});

		GameObject newHeroPop = Obj("Pop_NewHero", ui, active: false);
		Add<NewHeroPopUp>(newHeroPop);
		// The light is a child of the new-hero popup, so it is active in the hierarchy only while
		// the popup is.
		GameObject newHeroLight = Obj("NewHeroLight", newHeroPop);
		Add<Renderer>(newHeroLight);
		Add<EffectsInside>(newHeroLight);
		Add<HeroManager>(Obj("HeroManager"), h =>
		{
			h.heroObjectList = new GameObject[50];
			// Makes fifty basic hero prefabs, hero1 to hero50, and sets limitHeroNum to the same
			// 50.
			for (int i = 0; i < 50; i++) h.heroObjectList[i] = HeroPrefab(i + 1);
			h.limitHeroNum = 50;
			h.heroAttackObject = Effects("HeroAttackEffect", 4);
			h.newHeroPopObject = newHeroPop;
			h.newHeroSprite = Sprite(newHeroPop, "NewHeroSprite");
			h.newHeroNameLabel = Label(newHeroPop, "NewHeroName");
			// The effects built with stays: true are the tagged ones: Firework here, reward_ruby,
			// big_guardian and CallBgEffect. The untagged effects do not stay.
			h.newHeroEffect = Effect("NewHeroFirework", "Firework", stays: true);
			h.heroAmountNowNum = Label(ui, "HeroCountLabel");
			h.heroAmountMaxNum = Label(ui, "HeroMaxLabel");
			h.heroSpawnEffect = Effect("HeroSpawnEffect");
			h.heroEvolutionEffect = Effect("HeroEvolutionEffect");
		});

		GameObject spawn = Obj("HeroSpawnManager");
		Add<HeroSpawnManager>(spawn, s =>
		{
			s.summonerSprite = Sprite(spawn, "SummonerSprite");
			s.spawnNowAvailibleNumLabel = Label(spawn, "SpawnNowLabel");
			s.spawnMaxAvailibleNumLabel = Label(spawn, "SpawnMaxLabel");
			s.heroSpawnCountSlider = Slider(spawn, "SpawnSlider");
		});

		GameObject items = Obj("ItemUpgradeManager");
		Add<ItemUpgradeManager>(items, m =>
		{
			// Each auto item gets a hidden UI object holding its slider. The ruby item has no
			// sprite and instead gets a lasting, tagged reward effect.
			m.autoSpawnObject = Obj("AutoSpawn", ui, active: false);
			m.autoSpawnSlider = Slider(m.autoSpawnObject, "AutoSpawnSlider");
			m.autoSpawnSprite = Sprite(m.autoSpawnObject, "AutoSpawnSprite");
			m.autoEvolutionObject = Obj("AutoEvolution", ui, active: false);
			m.autoEvolutionSlider = Slider(m.autoEvolutionObject, "AutoEvolutionSlider");
			m.autoEvolutionSprite = Sprite(m.autoEvolutionObject, "AutoEvolutionSprite");
			m.autoRubyObject = Obj("AutoRuby", ui, active: false);
			m.autoRubySlider = Slider(m.autoRubyObject, "AutoRubySlider");
			m.autoRubyReward = Effect("AutoRubyReward", "reward_ruby", stays: true);
			m.timeLabel = Label(items, "TimeLabel");
		});

		Add<GuardianManager>(Obj("GuardianManager"), g =>
		{
			// Five entries, one for each guardian row GuardianPopup builds, each set to 10.
			g.guardianMaxNum = new[] { 10, 10, 10, 10, 10 };
			g.callEffect = Effect("GuardianCallEffect");
			g.bigGuardianAnim = new GameObject[5];
			for (int i = 0; i < 5; i++) g.bigGuardianAnim[i] = Effect("BigGuardian" + (i + 1), "big_guardian", stays: true);
		});
		Add<PowerUpManager>(Obj("PowerUpManager"));

		GameObject moveControl = Obj("MoveControl", ui, active: false);
		Add<MoveManager>(Obj("MoveManager"), m =>
		{
			m.iconMoveController = moveControl;
			m.iconSprite = Sprite(moveControl, "MoveIcon");
			m.iconConditionLabel = Label(moveControl, "MoveLabel");
		});

		Add<RareHeroManager>(Obj("RareHeroManager"), r =>
		{
			// The type count matches the five in-town prefabs and the five rare attack effects
			// made below.
			r.rareHeroTypeAmount = 5;
			r.summonEffect = Effect("RareSummonEffect");
			r.summonEffect2 = Effect("RareSummonEffect2");
			r.rareHeroInTown = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject hero = Engine.Prefab("nhero" + (i + 1));
				// These reuse the nhero names of the fight scenes but are this scene's own
				// prefabs, each tagged rarehero_intown.
				hero.tag = "rarehero_intown";
				Add<tk2dSprite>(hero).SetSprite("nhero" + (i + 1));
				int id = i + 1;
				Add<RareHeroControl>(hero, c => c.rareheroIdNum = id);
				r.rareHeroInTown[i] = hero;
			}
			r.ment_LackHero = Obj("Ment_LackHero", ui, active: false);
			r.ment_LackGold = Obj("Ment_LackGold", ui, active: false);
			r.rareHeroAttackObject = Effects("RareHeroAttackEffect", 5);
		});

		DefenseManager(ui);

		// The package is a top-level object at (5, -2) with a default-size box collider, and its
		// arrow sits 0.8 above it as a child.
		GameObject package = Obj("Package", null, 5f, -2f);
		Add<BoxCollider2D>(package);
		Add<PackageLauncher>(package);
		Add<SelectArrow>(Obj("SelectArrow", package, 0f, 0.8f));
		Add<PvpLauncher>(Obj("PvpLauncher"));
		// PvpParts fills the PvP and server popups made above, so those popups must already exist.
		PvpParts(pvpPop, serverPop);

		// Uses the same wall layout as Battle, but with the village's WallManager script.
		Walls((wall, side) => Add<WallManager>(wall, w => w.wallName = side));
	}

	static GameObject HeroPrefab(int id)
	{
		// Name, tag and sprite are all "hero" plus the id, such as hero12. The 0.4 box is smaller
		// than the 0.5 box the fight scenes give their heroes.
		GameObject hero = Engine.Prefab("hero" + id);
		hero.tag = "hero" + id;
		Add<tk2dSprite>(hero).SetSprite("hero" + id);
		Add<tk2dSpriteAnimator>(hero);
		Add<BoxCollider2D>(hero, c => c.size = new Vector2(0.4f, 0.4f));
		Add<HeroControl>(hero, c => { c.heroIdNum = id; c.heroType = "basic"; });
		return hero;
	}

	static void DefenseManager(GameObject ui)
	{
		// The second timer object is made first so it can be both timeLabe2Object and the parent
		// of timeLabel2.
		GameObject timer2 = Obj("BossTimer2", ui);
		Add<DefenseManager>(Obj("DefenseManager"), d =>
		{
			d.bossCollection = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				// Makes ten boss prefabs, boss1 to boss10, sharing the boss tag and the walk move
				// type. Each gets its own bar and damage label as prefab children.
				GameObject boss = Engine.Prefab("boss" + (i + 1));
				boss.tag = "boss";
				Add<tk2dSprite>(boss).SetSprite("boss" + (i + 1));
				Add<tk2dSpriteAnimator>(boss);
				int id = i + 1;
				Add<BossControl>(boss, b =>
				{
					b.bossObjectNum = id;
					b.moveType = "walk";
					b.bossEnergybar = EnergyBar(boss);
					b.damageNumLabel = DamageLabel(boss);
				});
				d.bossCollection[i] = boss;
			}
			d.damageEffect = Effect("BossDamageEffect");
			d.destroyEffect = Effect("BossDestroyEffect");
			d.timeLabel = Label(ui, "BossTimeLabel");
			d.timeLabe2Object = timer2;
			d.timeLabel2 = Label(timer2, "BossTimeLabel2");
			d.rubyObject = Effect("RewardRuby");
			d.coinObject = Effect("RewardCoin");
		});
	}

	/// <summary>The parts of a shop or power-up row: name, info, cost, states and stat labels.</summary>
	static void RowParts(GameObject row, out UILabel name, out UILabel info, out UISprite costIcon, out UILabel before,
		out GameObject itemInfo, out GameObject purchaseBt, out GameObject maxInfo, out UILabel maxLabel,
		out UILabel now, out UILabel next, out UILabel cost)
	{
		// Creation order: name, info, icon and before-purchase on the row, then ItemInfo with the
		// now and next labels, PurchaseBt with the cost label, and MaxInfo with the max label. All
		// start active.
		name = Label(row, "NameLabel");
		info = Label(row, "InfoLabel");
		costIcon = Sprite(row, "CostIcon");
		before = Label(row, "BeforePurchase");
		itemInfo = Obj("ItemInfo", row);
		purchaseBt = Obj("PurchaseBt", row);
		maxInfo = Obj("MaxInfo", row);
		maxLabel = Label(maxInfo, "MaxLabel");
		now = Label(itemInfo, "NowLabel");
		next = Label(itemInfo, "NextLabel");
		cost = Label(purchaseBt, "CostLabel");
	}

	static GameObject ShopPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_Shop", popups, active: false);
		// Seven shop rows, numbered 1 to 7 in this order; the number decides the currency.
		string[] names = { "amount", "cooltime", "count", "levelup", "autospawn", "autoevolution", "autoruby" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject row = Obj("ItemRow" + (i + 1), pop);
			int num = i + 1;
			string itemName = names[i];
			Add<ItemListItems>(row, r =>
			{
				r.itemListNum = num;
				r.itemListName = itemName;
				// Only cooltime holds a float; every other row is an int.
				r.itemNumDataType = itemName == "cooltime" ? "float" : "int";
				// Rows 1 to 4 (amount, cooltime, count, levelup) cost gold, and rows 5 to 7
				// (autospawn, autoevolution, autoruby) cost rubies.
				r.purchsePointType = num <= 4 ? "gold" : "ruby";
				RowParts(row, out r.itemNameLabel, out r.itemMentLabel, out r.costTypeIcon, out r.beforePurchase, out r.itemInfo,
					out r.purchaseBtObject, out r.maxLevelInfo, out r.maxLevelInfoLabel, out r.nowNumLabel, out r.upgradeNumLabel, out r.upgradeCostLabel);
			});
		}
		GameObject move = Obj("MoveItem", pop);
		// The move item is a single purchase row outside the numbered list, priced at 100 rubies
		// and keyed by moveItemActivate.
		Add<ItemListItems_Once>(move, m =>
		{
			m.purchaseBt = Obj("PurchaseBt", move);
			m.priceLabel = Label(m.purchaseBt, "PriceLabel");
			m.purchasedLabel = Obj("PurchasedLabel", move);
			m.itemPriceNum = 100;
			m.purchsePointType = "ruby";
			m.activateDataName = "moveItemActivate";
		});
		return pop;
	}

	static GameObject PowerUpPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_PowerUp", popups, active: false);
		string[] names = { "weapon", "armor", "boot", "shield", "ring", "arrow", "gold" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject row = Obj("PowerUpRow" + (i + 1), pop);
			int num = i + 1;
			string powerUpName = names[i];
			Add<PowerUpItemList>(row, r =>
			{
				r.powerUpListNum = num;
				r.powerUpListName = powerUpName;
				// Every power-up row is an int paid in gold.
				r.powerUpNumDataType = "int";
				r.purchsePointType = "gold";
				// The icon is added before RowParts, so it becomes the row's first child.
				r.powerupListIcon = Sprite(row, "Icon");
				RowParts(row, out r.powerupListName, out r.powerupListInfo, out r.costTypeIcon, out r.beforePurchase, out r.itemInfo,
					out r.purchaseBtObject, out r.maxLevelInfo, out r.maxLevelInfoLabel, out r.nowNumLabel, out r.upgradeNumLabel, out r.upgradeCostLabel);
			});
		}
		return pop;
	}

	static GameObject LevelUpPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_LevelUp", popups, active: false);
		// Fifty rows with ids 1 to 50, the same range as the basic hero prefabs.
		for (int i = 1; i <= 50; i++)
		{
			GameObject row = Obj("LevelUpRow" + i, pop);
			int id = i;
			Add<LevelupListItem>(row, r =>
			{
				r.heroIdNum = id;
				r.heroSprite = Sprite(row, "HeroSprite");
				r.pointSprite = Sprite(row, "PointSprite");
				r.heroLevelLabel = Label(row, "LevelLabel");
				// The name label and the level-up button start hidden, and the price label lives
				// inside the button.
				r.heroNameLabel = Label(row, "NameLabel", active: false);
				r.statAttackLabel = Label(row, "AttackLabel");
				r.statEnergyLabel = Label(row, "EnergyLabel");
				r.statSpeedLabel = Label(row, "SpeedLabel");
				r.btLevelUp = Obj("LevelUpBt", row, active: false);
				r.pointForPurchaseLabel = Label(r.btLevelUp, "PriceLabel");
			});
		}
		return pop;
	}

	static GameObject HeroBookPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_HeroBook", popups, active: false);
		GameObject list = Obj("HeroThumbList", pop);
		for (int i = 1; i <= 50; i++)
		{
			GameObject item = Obj("HeroBook" + i, list);
			int id = i;
			Add<HeroBookItem>(item, b =>
			{
				b.heroIdNum = id;
				b.heroSprite = Sprite(item, "HeroSprite");
				b.heroNameLabel = Label(item, "NameLabel");
				b.hiddenNameLabel = Label(item, "HiddenLabel");
			});
		}
		GameObject detail = Obj("HeroDetail", pop, active: false);
		Add<HeroDetailView>(detail, d =>
		{
			d.heroSprite = Sprite(detail, "HeroSprite");
			d.heroNameLabel = Label(detail, "NameLabel");
			d.heroIntroLabel = Label(detail, "IntroLabel");
			d.heroLevelLabel = Label(detail, "LevelLabel");
			d.heroAttackLabel = Label(detail, "AttackLabel");
			d.heroEnergyLabel = Label(detail, "EnergyLabel");
			d.heroSpeedLabel = Label(detail, "SpeedLabel");
			d.dontEvoBt = Obj("DontEvoBt", detail);
			d.doEvoBt = Obj("DoEvoBt", detail);
			d.removeHeroBt = Obj("RemoveHeroBt", detail);
			d.removeCheckPopUp = Obj("RemoveCheckPop", detail, active: false);
			d.removeResultLabel = Obj("RemoveResult", detail, active: false);
		});
		// The manager sits on the popup itself and is added last, after the list and detail view
		// it references exist.
		Add<HeroBookManager>(pop, m =>
		{
			m.heroThumbList = list;
			m.heroDetailView = detail;
			m.heroBackEffect = Effect("HeroBackEffect", "CallBgEffect", stays: true);
		});
		return pop;
	}

	static GameObject GuardianPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_Guardian", popups, active: false);
		// The detail and check popups start hidden. The called-guardian info sits inside the
		// detail view, so it is active in the hierarchy only with that view.
		Add<GuardianPopUp>(pop, g =>
		{
			g.detailPopUp = Obj("GuardianDetail", pop, active: false);
			g.calledGuardianInfo = Obj("CalledGuardianInfo", g.detailPopUp, active: false);
			g.messagePopUp = Obj("GuardianCheckPop", pop, active: false);
			g.detailGuardianName = Label(g.detailPopUp, "GuardianName");
			g.detailGuardianInfo = Label(g.detailPopUp, "GuardianStory");
		});
		for (int i = 1; i <= 5; i++)
		{
			// Rows are tagged guardian_list and numbered 1 to 5.
			GameObject row = Obj("GuardianRow" + i, pop, tag: "guardian_list");
			int id = i;
			Add<GuardianList>(row, r =>
			{
				r.guardianNum = id;
				r.guardianLevelLabel = Label(row, "LevelLabel");
			});
		}
		return pop;
	}

	static GameObject RareHeroPopup(GameObject popups)
	{
		GameObject pop = Obj("RareHeroPopUp", popups, active: false);
		GameObject list = Obj("RareHeroListView", pop);
		for (int i = 1; i <= 5; i++)
		{
			GameObject row = Obj("RareHeroRow" + i, list, tag: "rarehero_list");
			int id = i;
			Add<RareHeroList>(row, r =>
			{
				r.rareHeroNum = id;
				r.rareHeroSprite = Sprite(row, "HeroSprite");
				r.rareHeroLevelLabel = Label(row, "LevelLabel");
				// Both detail buttons, the enabled and the disabled one, start active.
				r.bt_detail_enable = Obj("DetailBt", row);
				r.bt_detail_disable = Obj("DetailBtOff", row);
			});
		}
		GameObject detail = Obj("RareHeroDetailView", pop, active: false);
		GameObject result = Obj("RareHeroResultView", pop, active: false);
		Add<RareHeroPopUp>(pop, p =>
		{
			p.rareHeroListView = list;
			p.rareHeroDetailView = detail;
			p.rareHeroResultView = result;
			p.summonHeroSprite = Sprite(result, "SummonHeroSprite");
			p.summonHeroNameLabel = Label(result, "SummonHeroName");
			p.summonHeroInfoLabel = Label(result, "SummonHeroInfo");
			p.heroImgSet = new UISprite[5];
			for (int i = 0; i < 5; i++)
			{
				p.heroImgSet[i] = Sprite(detail, "HeroImg" + (i + 1));
				// Each detail image is preset to its rare hero's sprite, nhero1 to nhero5.
				p.heroImgSet[i].spriteName = "nhero" + (i + 1);
			}
			p.d_heroLevelLabel = Label(detail, "LevelLabel");
			p.d_heroAttackLabel = Label(detail, "AttackLabel");
			p.d_heroEnergyLabel = Label(detail, "EnergyLabel");
			p.d_heroSpeedLabel = Label(detail, "SpeedLabel");
			p.d_heroNameLabel = Label(detail, "NameLabel");
			p.d_heroInfoLabel = Label(detail, "InfoLabel");
			// Both shuffle buttons and the three in-game sprites below are made directly on the
			// popup and start active.
			p.bt_shuffle_disable = Obj("ShuffleBtOff", pop);
			p.bt_shuffle_enable = Obj("ShuffleBt", pop);
			p.inGameHeroSprite_Center = Sprite(pop, "InGameCenter");
			p.inGameHeroSprite_Left = Sprite(pop, "InGameLeft");
			p.inGameHeroSprite_Right = Sprite(pop, "InGameRight");
			p.mentLackStone = Obj("Ment_LackStone", pop, active: false);
		});
		return pop;
	}

	static GameObject BossListPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_BossList", popups, active: false);
		// Ten boss rows, numbered like the ten boss prefabs made in DefenseManager.
		for (int i = 1; i <= 10; i++)
		{
			GameObject row = Obj("BossRow" + i, pop);
			int id = i;
			Add<BossMobListItem>(row, r =>
			{
				r.bossListNum = id;
				r.bossSprite = Sprite(row, "BossSprite");
				r.bossKillNumLabel = Label(row, "KillLabel");
				r.callCostLabel = Label(row, "CostLabel");
				r.callBtObject = Obj("CallBt", row);
			});
		}
		return pop;
	}

	static GameObject GodListPopup(GameObject popups)
	{
		GameObject pop = Obj("Pop_GodList", popups, active: false);
		// Ten god rows, numbered like the ten godMon prefabs of the Battle scene.
		for (int i = 1; i <= 10; i++)
		{
			GameObject row = Obj("GodRow" + i, pop);
			int id = i;
			Add<BattleListItem>(row, r =>
			{
				r.godListNum = id;
				r.godSprite = Sprite(row, "GodSprite");
				r.godLevelNumLabel = Label(row, "LevelLabel");
				r.battleCostLabel = Label(row, "CostLabel");
				r.playBtObject = Obj("PlayBt", row);
			});
		}
		return pop;
	}
}
