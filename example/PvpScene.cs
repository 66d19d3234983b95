/*
 * Builds the PvP pieces. PvpParts fills the village's PvP popup with a ranking view, two hidden
 * member lists and their rows, and links the server popup to its data manager. PvpBattle builds
 * the battle scene with its manager and ten seats per side. Each seat pairs a user hero on the
 * left with an opponent at the mirrored spot on the right, and each fighter gets a hidden energy
 * bar as a child.
 */
using UnityEngine;

/// <summary>The village's PvP and server popups, and the PvpBattle scene: the player's team against the matched one.</summary>
public static partial class Scenes
{
	/// <summary>The PvP popup's seats, state and member lists, the server popup's button, and their managers.</summary>
	static void PvpParts(GameObject pop, GameObject serverPop)
	{
		// The ranking view stays active inside the popup, while both member lists start hidden.
		GameObject main = Obj("PvpMain", pop);
		GameObject basicList = Obj("BasicMemberList", pop, active: false);
		GameObject rareList = Obj("RareMemberList", pop, active: false);
		Add<PvpManager>(Obj("PvpManager"), m =>
		{
			m.rankingPop = main;
			m.basicMemberList = basicList;
			m.rareMemberList = rareList;
			m.seatSprites = new UISprite[10];
			for (int i = 0; i < 10; i++) m.seatSprites[i] = Sprite(main, "Seat" + (i + 1));
			m.nickNameLabel = Label(main, "NickNameLabel");
			m.scoreLabel = Label(main, "ScoreLabel");
			m.ticketLabel = Label(main, "TicketLabel");
			m.fireLabel = Label(main, "FireLabel");
			m.myRankingLabel = Label(main, "MyRankingLabel");
			m.autoPlayBt = Obj("AutoPlayBt", main, active: false);
			// Makes 45 basic rows and 5 rare rows, each list numbered from 1.
			m.basicMemberRows = new GameObject[45];
			for (int i = 0; i < 45; i++) m.basicMemberRows[i] = MemberRow(basicList, "MemberBasic", i + 1, false);
			m.rareMemberRows = new GameObject[5];
			for (int i = 0; i < 5; i++) m.rareMemberRows[i] = MemberRow(rareList, "MemberRare", i + 1, true);
		});
		Add<PvpServerManager>(Obj("PvpServerManager"));

		// The restore button is made as a child of the server popup before the data manager is
		// given it.
		GameObject restore = Obj("RestoreBt", serverPop);
		Add<ServerContentPop>(serverPop);
		Add<ServerDataManager>(Obj("ServerDataManager"), s =>
		{
			s.pvpPopup = pop;
			s.restoreButton = restore;
		});
	}

	static GameObject MemberRow(GameObject list, string name, int num, bool rare)
	{
		// Rows start inactive and are named by list prefix and number, such as MemberBasic12. The
		// same number is set on the row script.
		GameObject row = Obj(name + num, list, active: false);
		UISprite sprite = Sprite(row, "HeroSprite");
		if (rare) Add<MemberListRare>(row, r => { r.memberListNum = num; r.heroSprite = sprite; });
		else Add<MemberListBasic>(row, r => { r.memberListNum = num; r.heroSprite = sprite; });
		return row;
	}

	public static void PvpBattle()
	{
		GameObject ui = Obj("UI");
		GameObject result = Obj("PvpResult", ui, active: false);
		Add<PvpBattleManager>(Obj("PvpBattleManager"), m =>
		{
			m.fireEffect = Effects("FireEffect", 5);
			m.userAttackEffect = Engine.Prefab("UserAttackEffect");
			Add<tk2dSprite>(m.userAttackEffect);
			Add<PvpAttackUser>(m.userAttackEffect);
			m.oppAttackEffect = Engine.Prefab("OppAttackEffect");
			Add<tk2dSprite>(m.oppAttackEffect);
			Add<PvpAttackOpp>(m.oppAttackEffect);
			m.damageEffect = Effect("PvpDamageEffect");
			m.dragonObject = Engine.Prefab("Dragon");
			Add<tk2dSprite>(m.dragonObject);
			Add<tk2dSpriteAnimator>(m.dragonObject);
			Add<Dracarys>(m.dragonObject);
			m.oppNickNameLabel = Label(ui, "OppNickNameLabel");
			m.oppRankingLabel = Label(ui, "OppRankingLabel");
			m.fireCountLabel = Label(ui, "FireCountLabel");
			m.resultPopup = result;
			m.resultLabel = Label(result, "ResultLabel");
		});

		for (int seat = 1; seat <= 10; seat++)
		{
			string type = seat <= 5 ? "basic" : "rare";
			// Seats 1 to 5 form the basic row at y 0.5, and seats 6 to 10 the rare row at y -1. x
			// repeats 1 to 5 in each row; for example, seat 7 gives x 2 and y -1, so the user hero
			// stands at (-2, -1) and the opponent at (2, -1).
			float x = 1f + (seat - 1) % 5, y = seat <= 5 ? 0.5f : -1f;
			int num = seat;
			GameObject user = PvpHero("UserHero" + seat, "userhero" + seat, -x, y, out GameObject userBar);
			Add<PVPHeroControlUser>(user, h =>
			{
				h.heroSeatNum = num;
				h.heroType = type;
				h.sliderBar = userBar;
				// The progress bar goes on the hidden bar object, and both the object and its
				// component are stored.
				h.heroEnergybar = Add<tk2dUIProgressBar>(userBar);
				h.damageNumLabel = DamageLabel(user);
			});
			GameObject opp = PvpHero("OppHero" + seat, "opphero" + seat, x, y, out GameObject oppBar);
			Add<PVPHeroControlOppenent>(opp, h =>
			{
				h.oppSeatNum = num;
				h.oppType = type;
				h.sliderBar = oppBar;
				h.oppEnergybar = Add<tk2dUIProgressBar>(oppBar);
				h.damageNumLabel = DamageLabel(opp);
			});
		}
	}

	/// <summary>A seated fighter of the PvP battle, with its energy bar hidden until its control shows it.</summary>
	static GameObject PvpHero(string name, string tag, float x, float y, out GameObject bar)
	{
		// This is a plain top-level object, not a prefab, so its bar and damage label are ordinary
		// children.
		GameObject hero = Obj(name, null, x, y, tag);
		Add<tk2dSprite>(hero);
		bar = Obj("EnergyBar", hero, 0f, 0.5f, active: false);
		return hero;
	}
}
