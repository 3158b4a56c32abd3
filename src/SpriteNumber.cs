using System;
using System.Collections.Generic;
using zoo;
using UnityEngine;

/// <summary>
/// Sprite number.
/// this is my first use sprite.i do not known if sprite have many unsure way to use it, so be careful
/// </summary>
public class SpriteNumber : MonoBehaviour
{
	/// <summary>
	/// Scale applied to all three digit renderers in Start.
	/// </summary>
	private float NORMAL_SCALE = 1.7F;

	public int number;
	/// <summary>
	/// Setting currentNumber checks the range and redraws at once; writing number directly does
	/// neither.
	/// </summary>
	public int currentNumber {
		set {
			this.number = value;
			CheckIfNunberInRange ();
			InitNumberSprite ();
		}
	}
	
	/// <summary>
	/// The ten sprite.
	/// when number larger than ten,then this render works
	/// </summary>
	public SpriteRenderer
		tenSpriteRenderer;
	
	public SpriteRenderer
		bitSpriteRenderer;
	
	/// <summary>
	/// The single bit sprite.
	/// </summary>
	public SpriteRenderer singleBitSprite;
	
	/// <summary>
	/// The number sprite list.
	/// </summary>
	public List<Sprite> NumberSpriteList = new List<Sprite> ();
	// Use this for initialization
	void Start ()
	{						
		CheckIfNunberInRange ();
		CheckIfNumberSpriteLegal ();		
		InitNumberScale ();
		InitNumberSprite ();
	}

	private void CheckIfNunberInRange ()
	{
		// Only 0 through 99 are accepted, since there is just a tens renderer and a units
		// renderer.
		if (this.number < 0 || this.number > 99) {
			throw new Exception ("Input number is out of range(0~999),please check");
		}
	}
	
	private void CheckIfNumberSpriteLegal ()
	{
		// Sprites are indexed by digit value, so the list needs exactly ten with the zero sprite
		// at index 0.
		if (NumberSpriteList == null || NumberSpriteList.Count != 10) {
			throw new Exception ("SpriteNunber has an exception:NuberSprite must contain ten number sprite");
		}
	}

	private void InitNumberScale ()
	{
		singleBitSprite.transform.localScale = new Vector3 (NORMAL_SCALE, NORMAL_SCALE, NORMAL_SCALE);
		tenSpriteRenderer.transform.localScale = new Vector3 (NORMAL_SCALE, NORMAL_SCALE, NORMAL_SCALE);
		bitSpriteRenderer.transform.localScale = new Vector3 (NORMAL_SCALE, NORMAL_SCALE, NORMAL_SCALE);
	}

	private void InitNumberSprite ()
	{
		// Single digits use singleBitSprite alone. Larger values hide it and split into digits,
		// e.g. 47 gives tens 4 and units 7.
		if(number < 10) {
			UpdateSprite(number, singleBitSprite);
			tenSpriteRenderer.gameObject.SetActive(false);
			bitSpriteRenderer.gameObject.SetActive(false);
		} else {
			singleBitSprite.gameObject.SetActive(false);			
			UpdateSprite(number % 10, bitSpriteRenderer);
			UpdateSprite(number / 10, tenSpriteRenderer);
		}
	}
	
	/// <summary>
	/// Updates the sprite.
	/// </summary>
	/// <param name='spirte'>
	/// Spirte.
	/// </param>
	/// <param name='number'>
	/// Number.
	/// </param>
	private void UpdateSprite (int number, SpriteRenderer spriteRenderer)
	{
		// An out-of-range digit hides its renderer instead of indexing the list.
		if (number > 9 || number < 0) {
			spriteRenderer.gameObject.SetActive (false);
		} else {
			spriteRenderer.gameObject.SetActive (true);
			spriteRenderer.sprite = NumberSpriteList [number];
		}
	}
}
