/*
 * Starts loading sceneName additively when the object starts, and shows its progress on an
 * optional bar and label. Loading Home also deletes the saved START key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class LoadingManager : MonoBehaviour
{

	public static LoadingManager Instance;
	public Image progressBar;
	public Text progressValue;

	public string sceneName = "Essential";

	void Awake()
	{
		Instance = this;
	}

	IEnumerator Start()
	{
		AsyncOperation asyncOp = SceneManager.LoadSceneAsync (sceneName, LoadSceneMode.Additive);
		if (sceneName == "Home") {
			if (ES2.Exists ("START")) {
				ES2.Delete ("START");
			}
		}

		while(!asyncOp.isDone){
			if(progressBar){
				progressBar.fillAmount = asyncOp.progress;
			}
			if(progressValue)
				progressValue.text = (asyncOp.progress*100f).ToString ("N2");
			yield return null;
			
		}


	}
}
