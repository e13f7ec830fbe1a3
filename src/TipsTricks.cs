/*
 * Picks one tip from a fixed list each time this object starts, rotating through the list across
 * sessions with a PlayerPrefs counter and skipping unlimited-turns upsells once those are owned.
 * The chosen text is wrapped by TextParser; the first line goes into the existing TextMesh and the
 * remaining lines into clones stacked below it. Unless the device check in Start says otherwise,
 * it also builds a single promotion and shows its texture, title and wrapped text. Pressing the
 * button then opens that promotion's URL.
 */
using UnityEngine;

/// <summary>
/// Shows a rotating gameplay tip and, where available, a promotion that opens a store page when pressed
/// </summary>
public class TipsTricks : PushButton 
{
	public Texture[] textureList;
	
	/// <summary>
	/// Index into promotions, chosen in Start and read by DoButtonAction; with one promotion,
	/// Random.Range(0, 1) always yields 0.
	/// </summary>
	public int promoIndex;
	/// <summary>
	/// Stays null when Start returns before building promotions, and DoButtonAction checks for that
	/// before opening a URL.
	/// </summary>
	Promotion [] promotions;
	
	public TextMesh tipTitle;
	public TextMesh tipText;
	public TextMesh promotionTitle;
	public TextMesh promotionText;
	
	public int textWidth = 30; //I adjusted this width to one that I thought was better for rendering the text
	public float spaceY = -0.1f; // vertical offset between lines of text 
	
	/// <summary>
	/// Sixteen slots, filled as indices 0 to 15 in Start; FindNextTip wraps on this length.
	/// </summary>
	Tip [] tips = new Tip[1+1+14];

	/// <summary>
	/// Returns the tip to show and stores the following index under "tip", so each run advances by
	/// one. Example: with a stored 15 and unlimited moves owned, the upsell at 15 is skipped, the
	/// index reaches 16, the loop wraps it to 0, and it returns 0 and saves 1.
	/// </summary>
	private int FindNextTip()
	{
		// load the current tip from prefs, default to 0
		int tipIndex = PlayerPrefs.GetInt("tip", 0);
		do
		{
			// reset tip index to 0
			if (tipIndex >= tips.Length)   
			{ 
				tipIndex = 0; 
			} 
			
			// if tip is an unlimited turns upsell but we already have unlimited, skip it
			if (tips[tipIndex].unlimited && GameState.Instance.HasUnlimitedMoves)
			{
				++tipIndex;
			}
	    }
		while (tipIndex >= tips.Length);
		// save the next tip
		PlayerPrefs.SetInt("tip", tipIndex+1);
		
		return tipIndex;
	}
	
	void Start()
	{
		
		string unlimitedText = string.Empty;
		unlimitedText = "Get unlimited turns FOREVER in the store for a one-time fee! It works on any Android device you own!";
		
		tips[0] = new Tip(false, "Tip", "You can't score mega-points if you build huts or churches everywhere. Build them *near* each other so you can combine them!");
		tips[1] = new Tip(false, "Tip", "Don't waste your Bots; they are the key to high-scoring games. Save them for when you *really* need them, typically to destroy ninjas!");
		tips[2] = new Tip(false, "Tip", "Make \"bear traps\" out of high value items (trees, churches, etc) with grass on one side, so that they can be expanded.");
		// Entries built with true are unlimited-turns upsells, which FindNextTip passes over once
		// unlimited moves are owned.
		tips[3] = new Tip(true, "Love Triple Town?", unlimitedText);
		tips[4] = new Tip(false, "Tip", "Treasure chests are valuable not only for the coins they contain! Keep them on the board to block bears until you need the coins!");
		tips[5] = new Tip(false, "Tip", "When you trap a bunch of bears next to each other, the church will always form where the *youngest* bear was located.");
		tips[6] = new Tip(false, "Tip", "One great way to earn coins is to combine 3 cathedrals.");
		tips[7] = new Tip(false, "Tip", "It's generally wise to make your bear traps big enough to contain *at least* three bears. Even bigger traps can be good sometimes!");
		tips[8] = new Tip(true, "Love Triple Town?", unlimitedText);
		tips[9] = new Tip(false, "Tip", "Don't feel forced into making a bad move just to save a crystal or tree in storage. They aren't *that* valuable!");
		tips[10] = new Tip(false, "Advanced Tip", "Keep the center of your board clear of high level structures if you want the longest, highest-scoring possible game!");
		tips[11] = new Tip(false, "Advanced Tip", "Always know where you're going to put the next *three* bears and the next *two* crystals you get.");
		tips[12] = new Tip(true, "Love Triple Town?", unlimitedText);
		tips[13] = new Tip(false, "Advanced Tip", "If you're saving a valuable item in storage it might not be a bad idea to have *two* bear traps on your board.");
		tips[14] = new Tip(false, "Advanced Tip", "If you're attacked by a swarm of ninjas, try filling in openings on the board to force the ninjas into a single open space.");
		tips[15] = new Tip(true, "Love Triple Town?", unlimitedText);
		
// GetNextTip
		int tipIndex = FindNextTip();
				
		tipTitle.text = tips[tipIndex].title;
	
		TextParser textP = new TextParser(tips[tipIndex].tip,textWidth);
		
		tipText.text = textP.GetLine(0);
		Vector3 newPos = tipText.transform.position;
		for (int i = 1; i <textP.NumLines; i++)
		{
				
			newPos.y += spaceY;
			// Each extra line is a copy of the first mesh, placed spaceY lower than the previous
			// line, given the same parent, and set to the original's local scale so the copies
			// match it.
			GameObject textObj =  Instantiate(tipText.gameObject, newPos, Quaternion.identity);
			TextMesh mesh = textObj.GetComponent(typeof(TextMesh)) as TextMesh;
			textObj.transform.parent = tipText.transform.parent;
			textObj.transform.localScale = tipText.transform.localScale;
			mesh.text = textP.GetLine(i);
				
		}
		
		// Returning here still leaves the tip shown; only the promotion, its texture and its URL
		// are skipped.
		if(promotions !=  null || KindleFireAPI.Instance.IsKindleFire())
		{
			return;
		}
		promotions = new Promotion[1];
		promotions[0] = new Promotion(textureList[0],"Try Steambirds", "The ultimate turn-based air combat game. Dozens of missions, hours of fun.", "market://details?id=com.SteamBirds");
		

		// GetPromotionIndex
		promoIndex = Random.Range(0, promotions.Length);
		
		// Assigning through sharedMaterial changes the texture on every renderer that uses this
		// material asset.
		GetComponent<Renderer>().sharedMaterial.mainTexture = promotions[promoIndex].texture;
		
		promotionTitle.text = promotions[promoIndex].title;
	
		textP = new TextParser(promotions[promoIndex].text,textWidth);
		
		promotionText.text = textP.GetLine(0);
		newPos = promotionText.transform.position;
		for (int i = 1; i <textP.NumLines; i++)
		{
				
			newPos.y += spaceY;
			GameObject textObj =  Instantiate(promotionText.gameObject, newPos, Quaternion.identity);
			TextMesh mesh = textObj.GetComponent(typeof(TextMesh)) as TextMesh;
			textObj.transform.parent = promotionText.transform.parent;
			textObj.transform.localScale = promotionText.transform.localScale;
			mesh.text = textP.GetLine(i);
				
		}		
	}
	
	public override void DoButtonAction()
	{
		// Start sets up no promotion on a Kindle Fire.
		if (promotions != null)
			Application.OpenURL(promotions[promoIndex].URL);
		base.DoButtonAction();
	}
	
	/// <summary>
	/// Plain record; unlimited marks an upsell entry.
	/// </summary>
	private class Tip
	{
		public bool unlimited;
		public string title;
		public string tip;
		
		public Tip (bool unlimited, string title, string tip)
		{
			this.title = title;
			this.unlimited = unlimited;
			this.tip = tip;
		}
	}
	
	private class Promotion
	{
		public Texture texture;
		public string title;
		public string text;
		public string URL;
		
		public Promotion (Texture tex, string title, string text, string URL)
		{
			this.texture = tex;
			this.title = title;
			this.text = text;
			this.URL = URL;
		}
	}
}
