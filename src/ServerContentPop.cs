/*
 * Whenever this object is enabled, it asks ServerDataManager, found by name in Awake, to run
 * RestoreButtonCheck.
 */
using UnityEngine;

public class ServerContentPop : MonoBehaviour
{

    ServerDataManager serverDataManagerScript;
    void Awake()
    {
        serverDataManagerScript = GameObject.Find("ServerDataManager").GetComponent<ServerDataManager>();
    }

    void OnEnable()
    {
        serverDataManagerScript.RestoreButtonCheck();
    }

}
