/*
 * Fills one highlight row. The icon comes from the material if one is given, otherwise from a
 * valid sprite shown at 22 by 25, otherwise it is hidden. Zero or fewer points blanks the score
 * and hides the coin bullet.
 */
using UnityEngine;

/// <summary>
/// Highlight display for the town screen
/// </summary>

public class TownHilights : MonoBehaviour
{
	public WrapText title;
	
	public TextMesh score;
	
	public GameObject icon;
	public GameObject bullet;
	

	public void SetupHighlight(Material image, Sprite sprite, string titleText, int points)
	{
		
		if(image != null)
		{
			icon.GetComponent<Renderer>().sharedMaterial = image;
		}
		else if(sprite.IsValid == true)
		{
			sprite.ShowOnAtSize(icon.GetComponent<Renderer>(), 22, 25);
		}
		else
		{
			icon.GetComponent<Renderer>().enabled = false;
		}
		
		title.text = titleText;
		if (points >0)
		{
			score.text = points.ToString();	
		}
		else
		{
			score.text = string.Empty;
			DisableCoinBullet();
		}
	}
	
	public void DisableCoinBullet()
	{
		bullet.GetComponent<Renderer>().enabled = false;
	}
	

	/// <summary>
	/// Reads or overwrites the points text directly.
	/// </summary>
	public string Text
	{
		get
		{
			return score.text;
		}
		
		set
		{
				score.text = value;
		}
	}
}
