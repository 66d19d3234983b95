/*
 * Opens the package popup when the object is clicked, unless NavigationManager reports that a
 * popup is already open.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;

public class PackageLauncher : MonoBehaviour
{
	private NavigationManager navigationManagerScript;

	private PvpLauncher pvpLauncherScript;

	private void Awake()
	{
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		pvpLauncherScript = GameObject.Find("PvpLauncher").GetComponent<PvpLauncher>();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Unity sends this on a mouse press over the object's collider.
	/// </summary>
	private void OnMouseDown()
	{
		if (!navigationManagerScript.checkPopupOpened)
		{
			navigationManagerScript.PackagePopOpen();
		}
	}

	private void Update()
	{
	}
}
