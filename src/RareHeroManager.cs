/*
 * Keeps rare-hero data in step with saved progress and shows the owned heroes in the town.
 * RefreshRareHeroData runs three steps in a fixed order. First it reads each hero's saved level
 * and its base and per-level stats from the CSV table. Next it writes the derived level, attack,
 * energy and speed arrays into HeroInfoManager. Last it counts owned heroes and respawns up to
 * three town figures. HeroInfoManager is the shared state: later steps read the arrays that
 * earlier steps wrote. The popup script drives this manager again after each summon or shuffle.
 */
using UnityEngine;
using Ulti;
using DG.Tweening;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;

public class RareHeroManager : MonoBehaviour
{
    public int rareHeroTypeAmount; // 환영중인 각성용사의 종류 수. 도입 당시 5명. **.
    public int rareHeroGetAmount; //각성용사 종류별 소환 수량.
    int[] rareHeroLevelNum; // 필요 상황별 각성용사 레벨 정보.
    int[] rareHeroAttackNum; // 필요 상황별 각성용사 공격력 정보. 기본값.
    int[] rareHeroAddAttackNum; // 필요 상황별 각성용사 공격력 정보. 레벨당 추가값.
    int[] rareHeroEnergyNum; // 필요 상황별 각성용사 에너지 정보. 기본값.
    int[] rareHeroAddEnergyNum; // 필요 상황별 각성용사 에너지 정보. 레벨당 추가값.

    public GameObject summonEffect; // 소환 이펙트.
    public GameObject summonEffect2; // 소환 이펙트2.
    public GameObject[] rareHeroInTown; //타운에 배치할 환영대상 오브젝트들 할당.
    public int[] activatedHeroCheck; //배치할 환영용사의 순번 체크(소환된 용사의 수 만큼 ex. 2명이면 2)
    public int inGameHeroNum_Center; //타운에서 중앙에 배치할 환영용사 번호*****
    public int inGameHeroNum_Left;
    public int inGameHeroNum_Right;
    public int activatedHeroAmount; //소환된 용사의 수 확인(2 만족시 2명, 3이상이면 3명, 0이면 아무도 안나옴)
    /// <summary>
    /// Write position into activatedHeroCheck during the second pass of CheckRareHeroAmount. It is
    /// reset to 0 on each call.
    /// </summary>
    int countNum;

    Vector3 rareHeroPosition1;
    Vector3 rareHeroPosition2;
    Vector3 rareHeroPosition3;
    Vector3 effectPosition;

    /// <summary>
    /// Town figures found by tag, which are destroyed before new ones are spawned.
    /// </summary>
    GameObject[] target;

    public GameObject ment_LackHero; //각성용사 부족시 출력될 메세지 오브젝트
    public GameObject ment_LackGold; //골드 부족시 출력될 메세지 오브젝트
    public GameObject[] rareHeroAttackObject;
    // Use this for initialization
    void Start()
    {
        // This must run before HeroInfoManager arrays are read elsewhere, because RareHeroStatLoad
        // replaces them with arrays of rareHeroTypeAmount length.
        RefreshRareHeroData();
        HeroInfoManager.Instance.rareHeroTypeAmount = rareHeroTypeAmount;
    }

    public void RefreshRareHeroData()
    {
        // The order matters: stats need the loaded level and CSV arrays, and the count reads
        // HeroInfoManager.rareHeroLevelNum, which RareHeroStatLoad has just filled.
        CsvDataLoad();
        RareHeroStatLoad();
        CheckRareHeroAmount();
    }


    void CsvDataLoad()
    {
        // Array index 0 holds hero 1, so the prefs keys are 1-based: LevelRareHero1 up to
        // LevelRareHeroN.
        rareHeroLevelNum = new int[rareHeroTypeAmount];
        for (int index = 0; index < rareHeroTypeAmount; index++)
            rareHeroLevelNum[index] = StatController.instance.GetPrefsInt("LevelRareHero" +(index+1));

        rareHeroAttackNum = new int[rareHeroTypeAmount];
        rareHeroAddAttackNum = new int[rareHeroTypeAmount];
        rareHeroEnergyNum = new int[rareHeroTypeAmount];
        rareHeroAddEnergyNum = new int[rareHeroTypeAmount];

        // CSV row index matches the hero index, so the table must have at least rareHeroTypeAmount
        // rows with these four columns.
        for (int index = 0; index < rareHeroTypeAmount; index++)
        {
            rareHeroAttackNum[index] = (int)CsvLoader.Instance.rareHeroData[index]["RareHeroAttack"];
            rareHeroAddAttackNum[index] = (int)CsvLoader.Instance.rareHeroData[index]["RareAddAttack"];
            rareHeroEnergyNum[index] = (int)CsvLoader.Instance.rareHeroData[index]["RareHeroEnergy"];
            rareHeroAddEnergyNum[index] = (int)CsvLoader.Instance.rareHeroData[index]["RareAddEnergy"];
        }
    }

    public void RareHeroStatLoad() //HeroInfoManager에 각성용사의 스텟정보 불러오기.
    {
        // Fresh arrays are assigned on each call, so any earlier reference to the old arrays no
        // longer sees updates.
        HeroInfoManager.Instance.rareHeroLevelNum = new int[rareHeroTypeAmount];
        HeroInfoManager.Instance.rareHeroAttackNum = new int[rareHeroTypeAmount];
        HeroInfoManager.Instance.rareHeroEnergyNum = new int[rareHeroTypeAmount];
        HeroInfoManager.Instance.rareHeroSpeedNum = new float[rareHeroTypeAmount];


        for (int index = 0; index < rareHeroTypeAmount; index++)
        {
            HeroInfoManager.Instance.rareHeroLevelNum[index] = rareHeroLevelNum[index];
            // Stat rises linearly with level: base 10, per-level 2, level 3 gives 10 + 2*3 = 16.
            // Level 0 leaves just the base value.
            HeroInfoManager.Instance.rareHeroAttackNum[index] = rareHeroAttackNum[index] + rareHeroAddAttackNum[index] * rareHeroLevelNum[index];
            HeroInfoManager.Instance.rareHeroEnergyNum[index] = rareHeroEnergyNum[index] + rareHeroAddEnergyNum[index] * rareHeroLevelNum[index];


            // Above level 50 the speed stays at 0.2. At level 50 the formula below also gives 0.7
            // - 0.5 = 0.2, so the curve is continuous.
            if (rareHeroLevelNum[index] > 50)
            {
                HeroInfoManager.Instance.rareHeroSpeedNum[index] = 0.2f;
            }
            else
            {
                float speedFirst = 0.7f;
                float speedSecond = 0.01f;
                // Level 0 gives 0.7 and level 30 gives 0.7 - 0.3 = 0.4.
                HeroInfoManager.Instance.rareHeroSpeedNum[index] = speedFirst - speedSecond * rareHeroLevelNum[index];
            }


        }
    }

    public void CheckRareHeroAmount() //레벨 값이 0이 아닌 용사 수(=소환된 용사의 수) 확인
    {
        // Both counters are reset, so calling this again after a summon rebuilds the lists from
        // scratch.
        activatedHeroAmount = 0;
        countNum = 0;
        for (int index = 0; index < rareHeroTypeAmount; index++)
        {
            if (HeroInfoManager.Instance.rareHeroLevelNum[index] != 0) 
            {
                activatedHeroAmount++;
            }
        }

        // This is the value PvpLauncher compares against 5.
        HeroInfoManager.Instance.rareHeroGetAmount = activatedHeroAmount;

        // The first pass sizes the array. The second pass stores 1-based hero numbers in ascending
        // order: levels {0,3,0,1,2} give amount 3 and activatedHeroCheck {2,4,5}.
        activatedHeroCheck = new int[activatedHeroAmount];
        for (int index = 0; index < rareHeroTypeAmount; index++)
        {
            if (HeroInfoManager.Instance.rareHeroLevelNum[index] != 0)
            {
                activatedHeroCheck[countNum] = index+1;
                countNum++;
            }
        }

        // The town figures are rebuilt on every count, so a summon that gains a new hero shows up
        // at once.
        RareHeroInTownAction();
    }


    public void RareHeroInTownAction()
    {
        // The tag search runs only when at least one hero is owned.
        if(activatedHeroAmount != 0 )
        {
            target = GameObject.FindGameObjectsWithTag("rarehero_intown");
        }
        if (target != null)
        {
            foreach (GameObject heroDestroy in target)
            {
                Destroy(heroDestroy.gameObject);
            }
        }

        // The three slots run left to right along one row: -3.4, -1.9 and -0.5 on x, all at y 2.2.
        rareHeroPosition1 = new Vector3(-3.4f, 2.2f, 0);
        rareHeroPosition2 = new Vector3(-1.9f, 2.2f, 0);
        rareHeroPosition3 = new Vector3(-0.5f, 2.2f, 0);

        // With four or more owned heroes, the three shown come from the saved RandomRareHero1-3
        // picks. Keys 2, 1 and 3 fill slots 1, 2 and 3 in that order. The stored values are
        // 1-based hero numbers, so they are reduced by one to index the prefab array.
        if(activatedHeroAmount >= 4)
        {

            inGameHeroNum_Center = StatController.instance.GetPrefsInt("RandomRareHero1");
            inGameHeroNum_Left = StatController.instance.GetPrefsInt("RandomRareHero2");
            inGameHeroNum_Right = StatController.instance.GetPrefsInt("RandomRareHero3");

            Instantiate(rareHeroInTown[inGameHeroNum_Left-1], rareHeroPosition1, Quaternion.identity); 
            Instantiate(rareHeroInTown[inGameHeroNum_Center - 1], rareHeroPosition2, Quaternion.identity); 
            Instantiate(rareHeroInTown[inGameHeroNum_Right - 1], rareHeroPosition3, Quaternion.identity); 
        }
        else if(activatedHeroAmount == 3)
        {
            // With three or fewer heroes, every owned hero is shown in ascending hero-number order
            // from the leftmost slot.
            int firstRareHeroNum = activatedHeroCheck[0];
            int secondRareHeroNum = activatedHeroCheck[1];
            int thirdRareHeroNum = activatedHeroCheck[2];

            Instantiate(rareHeroInTown[firstRareHeroNum - 1], rareHeroPosition1, Quaternion.identity); 
            Instantiate(rareHeroInTown[secondRareHeroNum - 1], rareHeroPosition2, Quaternion.identity);  
            Instantiate(rareHeroInTown[thirdRareHeroNum - 1], rareHeroPosition3, Quaternion.identity); 
        }
        else if(activatedHeroAmount == 2)
        {
            int firstRareHeroNum = activatedHeroCheck[0];
            int secondRareHeroNum = activatedHeroCheck[1];

            Instantiate(rareHeroInTown[firstRareHeroNum - 1], rareHeroPosition1, Quaternion.identity); 
            Instantiate(rareHeroInTown[secondRareHeroNum - 1], rareHeroPosition2, Quaternion.identity);
        }
        else if(activatedHeroAmount == 1)
        {
            int firstRareHeroNum = activatedHeroCheck[0];

            Instantiate(rareHeroInTown[firstRareHeroNum - 1], rareHeroPosition1, Quaternion.identity);
        }
    }

    public void MentShowHero() //각성용사 부족시 메세지 출력 함수
    {
        ment_LackHero.SetActive(true);
        // The message hides itself after 2 seconds. Invoke finds the method by its name string, so
        // renaming MentHideHero needs this string changed too.
        Invoke("MentHideHero", 2.0f);
    }
    void MentHideHero()
    {
        ment_LackHero.SetActive(false);
    }

    public void MentShowGold() //골드 부족시 메세지 출력 함수
    {
        ment_LackGold.SetActive(true);
        // The same 2-second self-hide, looked up by the name MentHideGold.
        Invoke("MentHideGold", 2.0f);
    }
    void MentHideGold()
    {
        ment_LackGold.SetActive(false);
    }
    void Update() {
    }
}
