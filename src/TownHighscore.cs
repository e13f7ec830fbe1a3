/*
 * Fills one high-score row: it hides the bullet when asked, leaves the rank blank for -1, and
 * prints the score with group separators, so 12345 shows as 12,345 under a culture that uses
 * commas.
 */
using UnityEngine;

/// <summary>
/// Highscore display for the town screen
/// </summary>

public class TownHighScore : MonoBehaviour
{
	public TextMesh rankMesh;
	public TextMesh scoreMesh;
	public GameObject bulletMesh;
	
	public void SetupHighScore(bool bullet, int rank, int score)
	{
		if(bullet == false)
		{
			bulletMesh.GetComponent<Renderer>().enabled = false;
		}
		
		if(rank != -1)
		{
			rankMesh.text = rank.ToString();
		}
		else
		{
			rankMesh.text = string.Empty; 
		}
		
		scoreMesh.text = string.Format("{0:N0}",score);
	}
}
