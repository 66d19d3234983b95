/*
 * Builds the Battle scene in this order: a UI root with inactive game-over and result popups, the
 * ad managers, a stage manager holding the shared fight HUD, five rare-hero prefabs with their
 * attack effects, ten god prefabs with their attacks, and the four walls. Each Add call runs its
 * setter at once, so a manager's fields are filled as its object is made. Objects a manager points
 * at, such as the popups and the god energy set, are created before that manager.
 */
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
			// The shared StageParts builder fills twelve HUD fields in its parameter order. The
			// exit popup, ad-check popup and speed mark start inactive.
			StageParts(ui, out s.exitPopupObject, out s.goldLabel, out s.rubyLabel, out s.stoneLabel, out s.adViewCheckPop, out s.speedPlayMark,
				out s.bottomUiObject, out s.freeSpeedUpBt, out s.paidSpeedUpBt, out s.speedUpCountNowLabel, out s.speedUpBtSprite, out s.speedUpBtSprite2);
			s.rewardStoneNumLabel = Label(ui, "RewardStoneLabel");
			s.gameOverPopup = gameOver;
			// The result popup also serves as the game-over contents, so both fields reach the
			// same BattleClearPopup object.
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
				// Heroes are numbered from 1. For example, i 0 gives prefab and sprite nhero1 with
				// id 1, and i 4 gives nhero5 with id 5. Each attack effect sits at the same index
				// as its hero.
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
			// Makes three god attack prefabs, GodAttackEffect1 to 3, tagged godattack and given
			// the default 0.5-wide trigger box.
			g.godAttackEffect = Projectiles<BattleAttackGod>("GodAttackEffect", "godattack");
			g.damageEffect = Effect("GodDamageEffect");
			g.disappearEffect = Effect("GodDisappearEffect");
			g.godEnergySet = godEnergySet;
			g.godEnergySlider = Slider(godEnergySet, "GodEnergySlider");
		});

		Walls((wall, side) => Add<WallBattle>(wall, w => w.wallName = side));
	}
}
