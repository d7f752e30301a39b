using UnityEngine;

public class GlavnaSve : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find ("AchCounter").SendMessage("PovecajTicTac");
		UkljuciEkran ("1");
	}


	public GameObject [] Ekrani;
	//0 je game 1 je start 2 je skins 3 je achivements 4 je leaderboards 5 je gameover
	public void UkljuciEkran(string pom){
		int broj = int.Parse (pom);
		for (int i=0; i<Ekrani.Length; i++) {
			if(i == broj){
				Ekrani [i].SetActive (true);
			}else{
				Ekrani [i].SetActive (false);
			}
		}
	}


}
