using UnityEngine;

/// <summary>The Battle scene: the god fight of the awakened heroes, its result and speed-up.</summary>
public static partial class Scenes
{
	public static void Battle()
	{
		GameObject ui = Obj("UI");
		Add<AdMobBanner>(Obj("AdmobManager"));
		GameObject ads = Obj("UnityAdsBattleManager");
		Add<UnityAdsBattleManager>(ads);

		GameObject gameOver = Obj("GameOver", ui, active: false);
		GameObject result = Obj("BattleResult", ui, active: false);
		Add<BattleClearPopup>(result, r =>
		{
			r.resultMonsterSprite = Sprite(result, "ResultGodSprite");
			r.resultMent = Label(result, "ResultMent");
			r.resultGetStone = Label(result, "ResultStone");
			r.resultGetRuby = Label(result, "ResultRuby");
		});

		GameObject stage = Obj("BattleStageManager");
		Add<BattleStageManager>(stage, s =>
		{
			s.godLevelLabel = Label(ui, "GodLevelLabel");
			s.exitPopupObject = Obj("ExitPopup", ui, active: false);
			s.goldLabel = Label(ui, "GoldLabel");
			s.rubyLabel = Label(ui, "RubyLabel");
			s.stoneLabel = Label(ui, "StoneLabel");
			s.adViewCheckPop = Obj("AdViewCheckPop", ui, active: false);
			s.speedPlayMark = Obj("SpeedPlayMark", ui, active: false);
			s.bottomUiObject = Obj("BottomUi", ui);
			s.freeSpeedUpBt = Obj("FreeSpeedUpBt", s.bottomUiObject);
			s.paidSpeedUpBt = Obj("PaidSpeedUpBt", s.bottomUiObject);
			s.speedUpCountNowLabel = Label(s.freeSpeedUpBt, "SpeedUpCountLabel");
			s.speedUpBtSprite = Sprite(s.freeSpeedUpBt, "SpeedUpSprite");
			s.speedUpBtSprite2 = Sprite(s.paidSpeedUpBt, "SpeedUpSprite2");
			s.rewardStoneNumLabel = Label(ui, "RewardStoneLabel");
			s.gameOverPopup = gameOver;
			s.gameOverPopupContents = result;
			s.damageEffect = Effect("DamageEffect");
			s.destroyEffect = Effect("DestroyEffect");
		});

		GameObject heroes = Obj("BattleHeroManager");
		Add<BattleHeroManager>(heroes, h =>
		{
			h.rareHeroCharacter = new GameObject[5];
			h.rareHeroAttackEffect = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject hero = Engine.Prefab("nhero" + (i + 1));
				Add<tk2dSprite>(hero).SetSprite("nhero" + (i + 1));
				Add<BoxCollider2D>(hero, c => c.size = new Vector2(0.5f, 0.5f));
				int id = i + 1;
				Add<RareHeroBattleControl>(hero, c =>
				{
					c.heroIdNum = id;
					c.heroType = "rare";
					c.heroEnergybar = EnergyBar(hero);
					c.damageNumLabel = DamageLabel(hero);
				});
				h.rareHeroCharacter[i] = hero;
				h.rareHeroAttackEffect[i] = Effect("RareHeroAttackEffect" + id);
				Add<BattleAttackHero>(h.rareHeroAttackEffect[i]);
			}
			h.heroDamageEffect = Effect("HeroDamageEffect");
			h.heroAmountNumLabel = Label(ui, "HeroAmountLabel");
		});

		GameObject godEnergySet = Obj("GodEnergySet", ui);
		Add<GodManager>(Obj("GodManager"), g =>
		{
			g.godMonsterObject = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				GameObject god = Engine.Prefab("godMon" + (i + 1));
				god.tag = "godmon";
				Add<Animator>(god);
				Add<GodBattleControl>(god, c => c.damageNumLabel = DamageLabel(god));
				g.godMonsterObject[i] = god;
			}
			g.godAttackEffect = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject attack = Engine.Prefab("GodAttackEffect" + (i + 1));
				attack.tag = "godattack";
				Add<BoxCollider2D>(attack, c => c.size = new Vector2(0.5f, 0.5f));
				Add<BattleAttackGod>(attack);
				g.godAttackEffect[i] = attack;
			}
			g.damageEffect = Effect("GodDamageEffect");
			g.disappearEffect = Effect("GodDisappearEffect");
			g.godEnergySet = godEnergySet;
			g.godEnergySlider = Slider(godEnergySet, "GodEnergySlider");
		});
	}
}
