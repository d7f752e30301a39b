/*
 * Keeps a column of platform sets above the player: sets are taken at random from an inactive
 * pool, parented here and spaced 20 units apart. Each time the player climbs past the next 20-unit
 * mark, one new set is placed three steps ahead and the lowest active set goes back to the current
 * pool.
 */
using UnityEngine;

public class HolderJumperSetovi : MonoBehaviour {

	public Transform NeaktivniSuperHard;
	public Transform NeaktivniHard;
	public Transform NeaktivniEasy;
	private Transform NeaktivniHolder;
	public Transform Igrac;


	/// <summary>
	/// Index of the next 20-unit mark; starting at 3, the first pass (y &gt; 60) makes it 4 and
	/// places a set at (4+3)*20 = 140, right above the initial ones at 20 to 120.
	/// </summary>
	private int pomBroj = 3;
	// Use this for initialization
	void Awake () {
		NeaktivniHolder = NeaktivniEasy;
		for (int i= 1; i<7; i++) {
			int rand = Random.Range (0, NeaktivniHolder.childCount);
			Transform pom = NeaktivniHolder.GetChild (rand);
			pom.parent = this.transform;
			pom.position = new Vector3 (0, i * 20, 0);
			pom.gameObject.SetActive(true);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Igrac.position.y > pomBroj * 20) {
			pomBroj++;
			UpaliSledeci();
		}
	
	}

	//Hard = 9 super = 15;

	void UpaliSledeci()
	{
		// Pools switch when the counter reaches 9 (after y passes 160) and 15 (after y passes
		// 280).
		if (pomBroj == 9) {
			NeaktivniHolder = NeaktivniHard;
		} else if (pomBroj == 15) {
			NeaktivniHolder =NeaktivniSuperHard;
		}

		int rand = Random.Range (0, NeaktivniHolder.childCount);
		Transform pom = NeaktivniHolder.GetChild (rand);
		pom.parent = this.transform;
		pom.position = new Vector3 (0, (pomBroj+3) * 20, 0);
		pom.gameObject.SetActive (true);
		for (int j = 0; j < pom.childCount; j++) {
			(pom.GetChild(j)).gameObject.SetActive(true);
		}

		// Scans all children for the smallest y, which is the set farthest below the player.
		Transform PrvoDeteUStablu = this.transform.GetChild (0);
		int count = 0;
		for (int i = 1; i < this.transform.childCount; i++) {
			if (this.transform.GetChild (i).position.y < PrvoDeteUStablu.position.y) {
				PrvoDeteUStablu = this.transform.GetChild (i);
				count = i;
			}
		}
		// The removed set joins the current pool, which may be a harder pool than the one it came
		// from.
		PrvoDeteUStablu.parent = NeaktivniHolder;
		PrvoDeteUStablu.gameObject.SetActive (false);
	}
}
