/*
 * Asks the Komunikacija object to check downloads when enabled or resumed; its reply toggles child
 * icons.
 */
using UnityEngine;

public class DownloadIcons : MonoBehaviour {


	public GameObject[] DecaIkonice;


	void OnEnable(){
		GameObject.Find("Komunikacija").SendMessage("ProveriDownload");
	}

	void OnApplicationPause(bool paused){
		if(!paused){
			GameObject.Find("Komunikacija").SendMessage("ProveriDownload");
		}
	}

	public void PodesiIkonice(string poruka){
		for(int i=0;i<DecaIkonice.Length;i++){
			// poruka needs one character per icon; an 'i' hides that icon and anything else shows
			// it.
			if(poruka[i] == 'i'){
				DecaIkonice[i].SetActive(false);
			}else{
				DecaIkonice[i].SetActive(true);
			}
		}
	}
}
