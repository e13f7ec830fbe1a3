/*
 * Static game-wide constants and flags; all but the mobile check return fixed values.
 */
using UnityEngine;

public class GameConst {

	public static string MouseButtonName
	{
		get
		{
			return "Fire1";
		}
	}

	public static bool isHDVersion {
		
		get {
			
			if( Application.isEditor ){
				return true;
			}
			return true;
		}
	}

	public static bool isMobile {

	    get {
	        // Editor and desktop runs count as non-mobile.
	        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	    }
	}
    public static bool isPreRelease {

        get {
            return true;
        }
    }
}
