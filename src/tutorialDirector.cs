using UnityEngine;
using System.Collections;

/// <summary>
/// Loader scene that opens whichever scene was saved under "next".
/// </summary>
public class tutorialDirector : MonoBehaviour {

	public void Awake () {
		// Frees assets left over from the previous scene before the next one loads.
		Resources.UnloadUnusedAssets();
	}

	// Use this for initialization
	public void  Start () {
		StartCoroutine(goGame());
	}

	// Update is called once per frame
	public void  Update () {
	
	}
	
	public IEnumerator goGame () {
		yield return new WaitForSeconds (0.1f);
		// If "next" was never saved, this gets an empty name.
		Application.LoadLevelAdditive(PlayerPrefs.GetString("next",""));
	}
}
