using System;
using UnityEngine;

/// <summary>
/// Builds each scene in code: the objects, prefabs and inspector values that the scripts expect,
/// with blank placeholders for art and sound. This part holds the helpers and the Intro scene.
/// </summary>
public static partial class Scenes
{
	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null, bool active = true)
	{
		GameObject go;
		if (parent != null && Engine.IsPrefab(parent)) go = Engine.Prefab(name, parent);
		else
		{
			go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T component = go.AddComponent<T>();
		set?.Invoke(component);
		return component;
	}

	static UILabel Label(GameObject parent, string name, bool active = true) { return Add<UILabel>(Obj(name, parent, active: active)); }
	static UISprite Sprite(GameObject parent, string name, bool active = true) { return Add<UISprite>(Obj(name, parent, active: active)); }
	static UISlider Slider(GameObject parent, string name) { return Add<UISlider>(Obj(name, parent)); }

	/// <summary>A blank effect prefab that removes itself after its time unless it stays.</summary>
	static GameObject Effect(string name, string tag = null, bool stays = false)
	{
		GameObject go = Engine.Prefab(name);
		if (tag != null) go.tag = tag;
		Add<Renderer>(go);
		Add<tk2dSprite>(go);
		Add<EffectsInstantiate>(go, e => e.unDestroyCheck = stays);
		return go;
	}

	static GameObject[] Effects(string name, int count)
	{
		var effects = new GameObject[count];
		for (int i = 0; i < count; i++) effects[i] = Effect(name + (i + 1));
		return effects;
	}

	/// <summary>Three tagged attack prefabs, each with a trigger box of that width and its flight script.</summary>
	static GameObject[] Projectiles<T>(string name, string tag, float width = 0.5f) where T : Component
	{
		var attacks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			attacks[i] = Engine.Prefab(name + (i + 1));
			attacks[i].tag = tag;
			Add<BoxCollider2D>(attacks[i], c => c.size = new Vector2(width, 0.5f));
			Add<T>(attacks[i]);
		}
		return attacks;
	}

	/// <summary>The HUD of a fight scene: exit popup, currency labels and the speed-up buttons.</summary>
	static void StageParts(GameObject ui, out GameObject exitPopup, out UILabel gold, out UILabel ruby, out UILabel stone,
		out GameObject adViewCheckPop, out GameObject speedPlayMark, out GameObject bottomUi, out GameObject freeSpeedUpBt,
		out GameObject paidSpeedUpBt, out UILabel speedUpCount, out UISprite speedUpSprite, out UISprite speedUpSprite2)
	{
		exitPopup = Obj("ExitPopup", ui, active: false);
		gold = Label(ui, "GoldLabel");
		ruby = Label(ui, "RubyLabel");
		stone = Label(ui, "StoneLabel");
		adViewCheckPop = Obj("AdViewCheckPop", ui, active: false);
		speedPlayMark = Obj("SpeedPlayMark", ui, active: false);
		bottomUi = Obj("BottomUi", ui);
		freeSpeedUpBt = Obj("FreeSpeedUpBt", bottomUi);
		paidSpeedUpBt = Obj("PaidSpeedUpBt", bottomUi);
		speedUpCount = Label(freeSpeedUpBt, "SpeedUpCountLabel");
		speedUpSprite = Sprite(freeSpeedUpBt, "SpeedUpSprite");
		speedUpSprite2 = Sprite(paidSpeedUpBt, "SpeedUpSprite2");
	}

	/// <summary>The field's four walls, each a trigger box given its wall script by its side.</summary>
	static void Walls(Action<GameObject, string> script)
	{
		script(Wall("WallTop", 0f, 3.2f, 12f, 0.4f), "top");
		script(Wall("WallBottom", 0f, -3.2f, 12f, 0.4f), "bottom");
		script(Wall("WallLeft", -6.6f, 0f, 0.4f, 6f), "left");
		script(Wall("WallRight", 6.6f, 0f, 0.4f, 6f), "right");
	}

	static GameObject Wall(string name, float x, float y, float width, float height)
	{
		GameObject wall = Obj(name, null, x, y);
		Add<BoxCollider2D>(wall, c => c.size = new Vector2(width, height));
		return wall;
	}

	/// <summary>A damage number shown over a fighter: a child text mesh that the scripts copy.</summary>
	static tk2dTextMesh DamageLabel(GameObject parent) { return Add<tk2dTextMesh>(Obj("DamageLabel", parent, 0f, 0.6f)); }

	static tk2dUIProgressBar EnergyBar(GameObject parent) { return Add<tk2dUIProgressBar>(Obj("EnergyBar", parent, 0f, 0.5f)); }

	public static void Intro()
	{
		Add<IntroManager>(Obj("IntroManager"));
	}

	/// <summary>The singletons that keep themselves across scene loads, in the order they wake.</summary>
	static void Singletons()
	{
		Add<StatController>(Obj("StatController"));
		Add<CsvLoader>(Obj("CsvLoader"));
		Add<CoinManager>(Obj("CoinManager"));
		GameObject sound = Obj("SoundManager");
		Add<SoundManager>(sound, s =>
		{
			s.effectSource = Add<AudioSource>(sound);
			s.musicSource = Add<AudioSource>(sound);
			foreach (var field in typeof(SoundManager).GetFields())
				if (field.FieldType == typeof(AudioClip)) field.SetValue(s, new AudioClip(field.Name));
		});
		Add<MissionManager>(Obj("MissionManager"));
		Add<StageInfoManager>(Obj("StageInfoManager"));
		Add<HeroInfoManager>(Obj("HeroInfoManager"));
	}
}
