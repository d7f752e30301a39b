/*
 * The Mastermind scene's class. IzMastermind tells the mini-games menu that the player has come
 * back from Mastermind.
 */
using UnityEngine;

public class PocetniMastermind : MonoBehaviour {

	public static bool IzMastermind;
}
