/*
 * Bumps a saved launch counter, then after half a second loads the Village scene asynchronously
 * and, once that finishes, calls LoadScene for Village.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

public class IntroManager : MonoBehaviour {
  
    // Use this for initialization
    void Start () {
        AddSaveDataCheck();
        Invoke("CoroutineStart", 0.5f);
    }

    private void CoroutineStart()
    {
        StartCoroutine("PreloadingScene");
    }

    IEnumerator PreloadingScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Village");
        yield return async;
        this.SceneMovingAction();
    }

    private void SceneMovingAction()
    {
        SceneManager.LoadScene("Village");
    }

    // 에딧 1: 추가 세이브 데이터 체크
    private void AddSaveDataCheck()
    {
        // The counter is set to 0 on the first run and rises by one on each later run, so the
        // third launch stores 2.
        if (ObscuredPrefs.HasKey("PackageOpenCount"))
        {
            int packageOpenCount = ObscuredPrefs.GetInt("PackageOpenCount");
            int packageOpenCountAdd = packageOpenCount + 1;
            ObscuredPrefs.SetInt("PackageOpenCount", packageOpenCountAdd);
        }
        else
        {
            ObscuredPrefs.SetInt("PackageOpenCount", 0);
        }
    }



    // Update is called once per frame
    void Update () {
		
	}
}
