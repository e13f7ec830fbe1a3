/*
 * Switches the given Store to this tab and plays a click, without calling the base action.
 */
using UnityEngine;

[AddComponentMenu("User Interfaces/Featured Items")]
class Store_Featured : PushButton
{
	public Store store;
	public Store.TabType tab;
	
	public override void DoButtonAction ()
	{
		store.SetTab(tab);
		
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01, 1f);
	}
}
