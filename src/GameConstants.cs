/*
 * String keys for the player's heart, diamond and coin counts.
 */
using UnityEngine;

public class GameConstants
{
		public const string KEY_HEART_NUMBER = "heart_number";
	
		public const string KEY_DIAMOND_NUMBER = "diamond_number";

		public const string KEY_COIN_NUMBER = "coin_number";
}
