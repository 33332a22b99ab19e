using UnityEngine;

public class store : MonoBehaviour {

	// Coins given by each of the four coin packs.
	public static int[] deals_prices = { 1000, 2500, 6000, 15000 };
}
