/*
 * Turns seven CSV item rows and the saved upgrade levels into current item values. It then runs
 * timer coroutines that auto-spawn heroes, auto-evolve them and grant a ruby reward. Start must
 * fill the CSV arrays before ReloadItemsData and the coroutines run, because every formula indexes
 * them. Each automation starts only if its saved activation flag is set. The spawn and evolution
 * loops also reread a saved on/off flag every cycle, which the toggle methods flip.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ItemUpgradeManager : MonoBehaviour
{
	/// <summary>
	/// Parallel per-item tables with one entry per CSV row 0 to 6, filled by CsvDataLoad; the spawn
	/// cooldown uses fixed constants rather than row 1.
	/// </summary>
	public int[] itemBaseNum;

	public int[] itemUpgradeNum;

	public int[] itemMaxNum;

	public int[] baseCostNum;

	public int[] addCostNum;

	/// <summary>
	/// Values derived from saved levels; the three Auto values are intervals in seconds handed to
	/// WaitForSeconds.
	/// </summary>
	public int itemNowNum_HeroAmount;

	public float itemNowNum_SpawnCoolTime;

	public int itemNowNum_SpawnCount;

	public int itemNowNum_SpawnLevel;

	public int itemNowNum_AutoSpawn;

	public int itemNowNum_AutoEvolution;

	public int itemNowNum_AutoRuby;

	public GameObject autoSpawnObject;

	public GameObject autoEvolutionObject;

	public GameObject autoRubyObject;

	public GameObject autoRubyReward;

	public UISlider autoSpawnSlider;

	public UISlider autoEvolutionSlider;

	public UISlider autoRubySlider;

	public UISprite autoSpawnSprite;

	public UISprite autoEvolutionSprite;

	public UILabel timeLabel;

	/// <summary>
	/// Rolled by AutoRuby when its timer ends and paid out by AutoRubyRewardAction.
	/// </summary>
	public int autoRubyAmountNum;

	private int itemListAmount;

	private GameObject[] target;

	private HeroManager heroManagerScript;

	private GuardianManager guardianManagerScript;

	private void Awake()
	{
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
	}

	private void Start()
	{
		itemListAmount = 7;
		CsvDataLoad();
		ReloadItemsData();
		AutoItemsRun();
	}

	private void CsvDataLoad()
	{
		itemBaseNum = new int[itemListAmount];
		for (int i = 0; i < itemListAmount; i++)
		{
			itemBaseNum[i] = (int)CsvLoader.Instance.itemsData[i]["BaseData"];
		}
		itemUpgradeNum = new int[itemListAmount];
		for (int j = 0; j < itemListAmount; j++)
		{
			itemUpgradeNum[j] = (int)CsvLoader.Instance.itemsData[j]["UpgradeData"];
		}
		itemMaxNum = new int[itemListAmount];
		for (int k = 0; k < itemListAmount; k++)
		{
			itemMaxNum[k] = (int)CsvLoader.Instance.itemsData[k]["MaxData"];
		}
		baseCostNum = new int[itemListAmount];
		for (int l = 0; l < itemListAmount; l++)
		{
			baseCostNum[l] = (int)CsvLoader.Instance.itemsData[l]["BaseCost"];
		}
		addCostNum = new int[itemListAmount];
		for (int m = 0; m < itemListAmount; m++)
		{
			addCostNum[m] = (int)CsvLoader.Instance.itemsData[m]["AddCost"];
		}
	}

	/// <summary>
	/// Additive items are base + upgrade × (level − 1), so level 1 gives the base; base 10, upgrade
	/// 2, level 4 gives 16. The auto items subtract instead, shortening the interval per level:
	/// base 30, upgrade 2, level 4 gives 24 seconds.
	/// </summary>
	public void ReloadItemsData()
	{
		int amountLevel = StatController.instance.GetPrefsInt("item_amount");
		itemNowNum_HeroAmount = itemBaseNum[0] + itemUpgradeNum[0] * (amountLevel - 1);
		float coolTimeLevel = StatController.instance.GetPrefsInt("item_cooltime");
		// Starts at 5.6 and drops 0.2 per level, rounded to two decimals to strip float error:
		// level 3 gives 5.2.
		itemNowNum_SpawnCoolTime = Mathf.Round((5.6f - 0.2f * (coolTimeLevel - 1f)) * 100f) / 100f;
		int countLevel = StatController.instance.GetPrefsInt("item_count");
		itemNowNum_SpawnCount = itemBaseNum[2] + itemUpgradeNum[2] * (countLevel - 1);
		int levelUpLevel = StatController.instance.GetPrefsInt("item_levelup");
		itemNowNum_SpawnLevel = itemBaseNum[3] + itemUpgradeNum[3] * (levelUpLevel - 1);
		int autoSpawnLevel = StatController.instance.GetPrefsInt("item_autospawn");
		itemNowNum_AutoSpawn = itemBaseNum[4] - itemUpgradeNum[4] * (autoSpawnLevel - 1);
		int autoEvolutionLevel = StatController.instance.GetPrefsInt("item_autoevolution");
		itemNowNum_AutoEvolution = itemBaseNum[5] - itemUpgradeNum[5] * (autoEvolutionLevel - 1);
		int autoRubyLevel = StatController.instance.GetPrefsInt("item_autoruby");
		itemNowNum_AutoRuby = itemBaseNum[6] - itemUpgradeNum[6] * (autoRubyLevel - 1);
	}

	public void AutoItemsRun()
	{
		AutoSpawnActivationCheck();
		AutoEvolutionActivationCheck();
		AutoRubyActivationCheck();
	}

	/// <summary>
	/// The object is shown and the loop started even while switched off; the loop itself skips
	/// spawning then.
	/// </summary>
	public void AutoSpawnActivationCheck()
	{
		if (StatController.instance.GetPrefsInt("itemActivation_autospawn") != 0)
		{
			autoSpawnObject.SetActive(true);
			if (StatController.instance.GetPrefsInt("itemOnOff_autospawn") == 1)
			{
				autoSpawnSprite.spriteName = "icon_auto_spawn";
			}
			else
			{
				autoSpawnSprite.spriteName = "icon_auto_spawn_off";
			}
			StartCoroutine(AutoSpawn());
		}
	}

	/// <summary>
	/// The interval is recomputed from the saved level every cycle, so an upgrade applies on the
	/// next wait. Each cycle restarts the slider and spawns at most one hero, only if switched on
	/// and below the cap.
	/// </summary>
	private IEnumerator AutoSpawn()
	{
		int autospawn_itemLevelNum;
		while (true)
		{
			autospawn_itemLevelNum = StatController.instance.GetPrefsInt("item_autospawn");
			itemNowNum_AutoSpawn = itemBaseNum[4] - itemUpgradeNum[4] * (autospawn_itemLevelNum - 1);
			StartCoroutine(AutoSpawnTime(itemNowNum_AutoSpawn));
			yield return new WaitForSeconds(itemNowNum_AutoSpawn);
			int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");
			int nowHero = heroManagerScript.heroAmountNow;
			int maxHero = heroManagerScript.heroAmountMax;
			if (nowHero >= maxHero || onOffCheck != 1)
			{
				continue;
			}
			// Integer Random.Range excludes its upper bound: spawn level 8 rolls 0 to 7. Rolls
			// above 4 are rerolled, 70% into 0 to 5 and 30% into the full range, skewing toward
			// low tiers.
			int randomNumInstantiate = Random.Range(0, itemNowNum_SpawnLevel);
			if (randomNumInstantiate > 4)
			{
				if (Random.Range(0, 10) < 7)
				{
					randomNumInstantiate = Random.Range(0, 6);
				}
				else
				{
					randomNumInstantiate = Random.Range(0, itemNowNum_SpawnLevel);
				}
			}
			// With 4 heroes obtained, rolls of 3 and up spawn tier 0.
			if (randomNumInstantiate >= HeroInfoManager.Instance.heroesGetNum - 1)
			{
				randomNumInstantiate = 0;
			}
			heroManagerScript.AddHeroInstantiate(randomNumInstantiate);
		}
	}

	/// <summary>
	/// Fills the slider in one-second steps: maxTime 10 gives 0.1, 0.2 … 1.0.
	/// </summary>
	public IEnumerator AutoSpawnTime(float maxTime)
	{
		float time = 0f;
		while (time < maxTime)
		{
			yield return new WaitForSeconds(1f);
			time += 1f;
			autoSpawnSlider.value = time / maxTime;
		}
	}

	/// <summary>
	/// Stored 0 turns on and any other value turns off; the running loop sees it after its current
	/// wait.
	/// </summary>
	public void AutoSpawnOnOff()
	{
		if (StatController.instance.GetPrefsInt("itemOnOff_autospawn") == 0)
		{
			StatController.instance.SetPrefs("itemOnOff_autospawn", 1);
			autoSpawnSprite.spriteName = "icon_auto_spawn";
		}
		else
		{
			StatController.instance.SetPrefs("itemOnOff_autospawn", 0);
			autoSpawnSprite.spriteName = "icon_auto_spawn_off";
		}
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void AutoEvolutionActivationCheck()
	{
		if (StatController.instance.GetPrefsInt("itemActivation_autoevolution") != 0)
		{
			autoEvolutionObject.SetActive(true);
			if (StatController.instance.GetPrefsInt("itemOnOff_autoevolution") == 1)
			{
				autoEvolutionSprite.spriteName = "icon_auto_evolution";
			}
			else
			{
				autoEvolutionSprite.spriteName = "icon_auto_evolution_off";
			}
			StartCoroutine(AutoEvolution());
		}
	}

	/// <summary>
	/// When on, each cycle evolves only the first tier holding at least two heroes that is not
	/// marked DontEvoHero.
	/// </summary>
	private IEnumerator AutoEvolution()
	{
		while (true)
		{
			int autoevolution_itemLevelNum = StatController.instance.GetPrefsInt("item_autoevolution");
			itemNowNum_AutoEvolution = itemBaseNum[5] - itemUpgradeNum[5] * (autoevolution_itemLevelNum - 1);
			StartCoroutine(AutoEvolutionTime(itemNowNum_AutoEvolution));
			yield return new WaitForSeconds(itemNowNum_AutoEvolution);
			if (StatController.instance.GetPrefsInt("itemOnOff_autoevolution") != 1)
			{
				continue;
			}
			HeroInfoManager.Instance.HeroInfoLoad();
			for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++)
			{
				int dontEvoCheck = StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1).ToString());
				if (HeroInfoManager.Instance.heroesAmount[i] < 2 || dontEvoCheck == 1)
				{
					continue;
				}
				// For i = 0 this destroys every object tagged hero1 and asks HeroManager to evolve
				// that many into tier 2; tiers at or beyond limitHeroNum only log.
				if (i + 1 < heroManagerScript.limitHeroNum)
				{
					target = GameObject.FindGameObjectsWithTag("hero" + (i + 1));
					foreach (GameObject heroChild in target)
					{
						Destroy(heroChild);
					}
					heroManagerScript.evolutionHeroAmount = target.Length;
					heroManagerScript.evolutionTargetNum = i + 2;
					heroManagerScript.evolutionSourceNum = i + 1;
					heroManagerScript.EvolutionHeroes();
				}
				else
				{
					Debug.Log("Final Hero");
				}
				// The break limits evolution to one tier per cycle.
				HeroInfoManager.Instance.HeroInfoLoad();
				break;
			}
		}
	}

	public IEnumerator AutoEvolutionTime(float maxTime)
	{
		float time = 0f;
		while (time < maxTime)
		{
			yield return new WaitForSeconds(1f);
			time += 1f;
			autoEvolutionSlider.value = time / maxTime;
		}
	}

	public void AutoEvolutionOnOff()
	{
		if (StatController.instance.GetPrefsInt("itemOnOff_autoevolution") == 0)
		{
			StatController.instance.SetPrefs("itemOnOff_autoevolution", 1);
			autoEvolutionSprite.spriteName = "icon_auto_evolution";
		}
		else
		{
			StatController.instance.SetPrefs("itemOnOff_autoevolution", 0);
			autoEvolutionSprite.spriteName = "icon_auto_evolution_off";
		}
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void AutoRubyActivationCheck()
	{
		if (StatController.instance.GetPrefsInt("itemActivation_autoruby") != 0)
		{
			autoRubyObject.SetActive(true);
			StartCoroutine(AutoRuby());
		}
	}

	/// <summary>
	/// Waits only the remaining time, using the saved elapsed seconds: interval 60 with 45 saved
	/// waits 15. It then rolls 3 to guardianLevel + 4 rubies and spawns the reward. It exits via
	/// break until AutoRubyRewardAction restarts it.
	/// </summary>
	private IEnumerator AutoRuby()
	{
		while (true)
		{
			int autoruby_itemLevelNum = StatController.instance.GetPrefsInt("item_autoruby");
			itemNowNum_AutoRuby = itemBaseNum[6] - itemUpgradeNum[6] * (autoruby_itemLevelNum - 1);
			int currentTime = StatController.instance.GetPrefsInt("currentTime_autoruby");
			StartCoroutine(AutoRubyTime(itemNowNum_AutoRuby));
			yield return new WaitForSeconds(itemNowNum_AutoRuby - currentTime);
			int guardianLevel = guardianManagerScript.guardianNowNum[2];
			autoRubyAmountNum = Random.Range(3, guardianLevel + 5);
			Vector3 position = new Vector3(-4.8f, 0f, 0f);
			Instantiate(autoRubyReward, position, Quaternion.identity);
			break;
		}
	}

	/// <summary>
	/// Resumes from the saved count and saves every tick, so progress survives a restart; int over
	/// float gives a fractional slider value.
	/// </summary>
	public IEnumerator AutoRubyTime(float maxTime)
	{
		int autoruby_itemLevelNum = StatController.instance.GetPrefsInt("item_autoruby");
		itemNowNum_AutoRuby = itemBaseNum[6] - itemUpgradeNum[6] * (autoruby_itemLevelNum - 1);
		int currentTime = StatController.instance.GetPrefsInt("currentTime_autoruby");
		while (currentTime < maxTime)
		{
			yield return new WaitForSeconds(1f);
			currentTime++;
			StatController.instance.SetPrefs("currentTime_autoruby", currentTime);
			autoRubySlider.value = currentTime / maxTime;
		}
	}

	/// <summary>
	/// The saved timer is reset before restarting, because AutoRuby reads it immediately.
	/// </summary>
	public void AutoRubyRewardAction()
	{
		CoinManager.Instance.AddRubys(autoRubyAmountNum);
		CoinManager.Instance.AddStones(1);
		Destroy(GameObject.FindGameObjectWithTag("reward_ruby"));
		StatController.instance.SetPrefs("currentTime_autoruby", 0);
		AutoRubyActivationCheck();
	}

	private void Update()
	{
	}
}
