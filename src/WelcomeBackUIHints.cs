/*
 * Picks a localized hint for the welcome-back dialog when no news item is shown. SetHintContent
 * fills a fixed table of sixteen tips, gets the next index from FindNextTip's saved rotation, and
 * appends a platform-specific line to the 'TipLove' text.
 */
using UnityEngine;

public class WelcomeBackUIHints : WelcomeBackUIItem
{
    /// <summary>
    /// unlimited marks tips skipped while the player has unlimited moves; title and tip are
    /// localization keys.
    /// </summary>
    private class Tip
    {
        public bool unlimited;
        public string title;
        public string tip;
        
        public Tip(bool unlimited, string title, string tip)
        {
            this.title = title;
            this.unlimited = unlimited;
            this.tip = tip;
        }
    }
    
    Tip[] tips = new Tip[16];

    //==========================================================================================
    int FindNextTip()
    {
        // Needs the table filled by SetHintContent first. It wraps a saved position past the end
        // and skips an unlimited-only tip once. One skip is enough because no two such tips sit
        // next to each other, counting the wrap from 15 to 0. Example: saved 15, tips[15] is
        // skipped, 16 wraps to 0, and 0 is returned with 1 stored.
        int tipIndex = PlayerPrefs.GetInt("tip",0);
        
        do 
        {  
            if (tipIndex >= tips.Length)
                tipIndex = 0;
            
            if((tips[tipIndex].unlimited) && (GameState.Instance.HasUnlimitedMoves)) 
                tipIndex = tipIndex + 1;               
            
        } while(tipIndex >= tips.Length);
            
        PlayerPrefs.SetInt("tip",(tipIndex + 1));
        
        return tipIndex;
    }
    
    public void SetHintContent()
    {
        // The table is rebuilt on every call and has to be complete before FindNextTip reads it.
        tips[0] = new Tip(false, "TipTitle", "Tip0");         
        tips[1] = new Tip(false, "TipTitle", "Tip1");        
        tips[2] = new Tip(false, "TipTitle", "Tip2");
        tips[3] = new Tip(true,  "TipLoveTitle", "TipLove");        
        tips[4] = new Tip(false, "TipTitle", "Tip3");        
        tips[5] = new Tip(false, "TipTitle", "Tip4");        
        tips[6] = new Tip(false, "TipTitle", "Tip5");
        tips[7] = new Tip(false, "TipTitle", "Tip6");        
        tips[8] = new Tip(true,  "TipLoveTitle", "TipLove");        
        tips[9] = new Tip(false, "TipTitle", "Tip7");       
        tips[10] = new Tip(false, "TipAdvancedTitle", "Tip8");        
        tips[11] = new Tip(false, "TipAdvancedTitle", "Tip9");
        tips[12] = new Tip(true, "TipLoveTitle", "TipLove");        
        tips[13] = new Tip(false, "TipAdvancedTitle", "Tip10");        
        tips[14] = new Tip(false, "TipAdvancedTitle", "Tip11");  
        tips[15] = new Tip(true, "TipLoveTitle", "TipLove");
        
        int tipIndex = FindNextTip();
        
        string title = Localize.Instance.GetText(tips[tipIndex].title);
        string tip = Localize.Instance.GetText(tips[tipIndex].tip);
        
        // Platforms other than the three listed get the tip without an extra line.
        if (tips[tipIndex].tip == "TipLove")
        {
            if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.Android)
                tip = tip + "  " + Localize.Instance.GetText("TipLoveAndroid");
            else if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.KindleFire)
                tip = tip + "  " + Localize.Instance.GetText("TipLoveKindleFire"); 
            else if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.iPhone)
                tip = tip + "  " + Localize.Instance.GetText("TipLoveiOS");
        }
        
        SetContent(title, tip);
    }
}
