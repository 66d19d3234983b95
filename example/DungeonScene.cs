/*
 * Builds the Dungeon scene. It makes a UI root, the ad managers and an inactive game-over popup
 * with slime images and reward labels. It then adds a stage manager with the shared fight HUD and
 * a floor cover, a slime prefab with three wide attack shots, and a hero team of fifty basic and
 * five rare heroes. DungeonHero makes every hero the same way; heroes differ only in sprite
 * prefix, number and type.
 */
using UnityEngine;

/// <summary>The Dungeon scene: the village's heroes against a slime a floor.</summary>
public static partial class Scenes
{
	public static void Dungeon()
	{
		GameObject ui = Obj("UI");
		Add<AdMobBanner>(Obj("AdmobManager"));
		Add<UnityAdsManager>(Obj("UnityAdsManager"));

		GameObject gameOver = Obj("GameOverPopup", ui, active: false);
		Add<GameOverPopup>(gameOver, g =>
		{
			g.slimeImg = Add<tk2dSprite>(Obj("SlimeImg", gameOver));
			g.slimeImg2 = Add<tk2dSprite>(Obj("SlimeImg2", gameOver));
			g.rewardGoldLabel = Label(gameOver, "RewardGold");
			g.rewardRubyLabel = Label(gameOver, "RewardRuby");
		});

		Add<DungeonStageManager>(Obj("DungeonStageManager"), s =>
		{
			StageParts(ui, out s.exitPopUp, out s.goldLabel, out s.rubyLabel, out s.stoneLabel, out s.adViewCheckPop, out s.speedPlayMark,
				out s.bottomUiObject, out s.freeSpeedUpBt, out s.paidSpeedUpBt, out s.speedUpCountNowLabel, out s.speedUpBtSprite, out s.speedUpBtSprite2);
			s.floorNumLabel = Label(ui, "FloorLabel");
			// The cover starts inactive, and its floor label is made as its child, so the label is
			// active in the hierarchy only while the cover is.
			s.coverObject = Obj("Cover", ui, active: false);
			s.popFloorNumLabel = Label(s.coverObject, "CoverFloorLabel");
			s.gameOverPopup = gameOver;
			s.heroCountNumLabel = Label(ui, "HeroCountLabel");
			s.addGoldNumLabel = Label(ui, "AddGoldLabel");
		});

		Add<SlimeManager>(Obj("SlimeManager"), m =>
		{
			m.slimeObject = Engine.Prefab("Slime");
			m.slimeObject.tag = "slime";
			Add<tk2dSprite>(m.slimeObject);
			Add<EnemyControl>(m.slimeObject, e => e.damageNumLabel = DamageLabel(m.slimeObject));
			// The shot lands at x -3.5; its 4-wide box reaches a hero placed as far left as -5.5.
			m.slimeAttackEffect = Projectiles<AttackEffectRival>("SlimeAttackEffect", "slimeAttack", 4f);
			m.damageEffect = Effect("SlimeDamageEffect");
		});

		Add<HeroTeamManager>(Obj("HeroTeamManager"), t =>
		{
			t.heroObjectList = new GameObject[50];
			// Basic heroes hero1 to hero50 get ids 1 to 50. The rare ones below, nhero1 to nhero5,
			// reuse ids 1 to 5 and differ in heroType.
			for (int i = 0; i < 50; i++) t.heroObjectList[i] = DungeonHero("hero", i + 1, "basic");
			t.heroAttackEffect = Effects("HeroAttackEffect", 4);
			t.heroDamageEffect = Effect("HeroDamageEffect");
			t.rareHeroObjectList = new GameObject[5];
			for (int i = 0; i < 5; i++) t.rareHeroObjectList[i] = DungeonHero("nhero", i + 1, "rare");
		});
	}

	static GameObject DungeonHero(string sprite, int id, string type)
	{
		// The prefab and its sprite share one name; for example, sprite "hero" with id 7 gives
		// hero7. Because the parent is a prefab, Obj makes the energy bar and damage label as
		// prefab children.
		GameObject hero = Engine.Prefab(sprite + id);
		Add<tk2dSprite>(hero).SetSprite(sprite + id);
		Add<tk2dSpriteAnimator>(hero);
		Add<BoxCollider2D>(hero, c => c.size = new Vector2(0.5f, 0.5f));
		Add<HeroDungeonControl>(hero, c =>
		{
			c.heroIdNum = id;
			c.heroType = type;
			c.heroEnergybar = EnergyBar(hero);
			c.damageNumLabel = DamageLabel(hero);
		});
		return hero;
	}
}
