/*
 * Maps each AudioMgr.ID value to an AudioClip and hands that clip to the shared AudioManager
 * instance for playback. A caller passes an ID to PlayAudio or GetAudioClip. The switch in
 * GetAudioClip picks the matching public clip field and runs ValidateAudio on it, which fills the
 * field from Resources when the Inspector left it empty. The clip fields act as a lazy cache for
 * all lookups on this object. Once a load succeeds, later lookups of that ID reuse the stored clip
 * without calling Resources.Load again. Adding a sound takes three matching edits: an enum member,
 * a clip field and a switch case.
 */
using UnityEngine;

/// <summary>
/// Derives from AudioManager but plays through the static AudioManager.Instance rather than through
/// itself. The clip is resolved on this object, while playback goes to whichever instance that
/// property returns.
/// </summary>
class AudioMgr : AudioManager
{
	/// <summary>
	/// Members take implicit integer values from 0 in declared order, so ANIMAL_CAT1 is 0.
	/// Inserting a member anywhere shifts every later value, so any value stored as a number
	/// elsewhere would then name a different sound. The declaration order here has no link to the
	/// order of the switch cases below.
	/// </summary>
	public enum ID
	{
		ANIMAL_CAT1,
		ANIMAL_DOG2,
		TT_OBJECT_CASTLE,
		AMBIENT_SOUND_LOOP_3,
		ANIMAL_HORSE2,
		TT_FIREWORK_5,
		ANIMAL_HORSE3,
		TT_UI_DIALOG_APPEARS,
		TT_FIREWORK_6,
		ANIMAL_PIG1,
		TT_BEAR_BIG_SCRATCH,
		LITTLEPEOPLE_YELL_06,
		TT_COMBO_LVL_02,
		TT_POINTS_AWARDED_LOW,
		TT_ITEM_PURCHASED,
		TT_NINJA_SWIPES,
		TT_UI_CLICK_ILLEGAL,
		TT_CITY_COMPLETE,
		TT_POINTS_AWARDED_MEDIUM,
		TT_FIREWORK_4,
		TT_BEAR_STUCK_SMALL,
		TT_POINTS_AWARDED_HIGH,
		TT_BEAR_APPEAR,
		LITTLEPEOPLE_YELL_08,
		TT_BOT_ARRIVE,
		LITTLEPEOPLE_YELL_03,
		PERSON_1_MEDIUM_1,
		TT_UI_ITEM_SWAP,
		TT_CRYSTAL_TO_ROCK,
		TT_OUT_OF_TURNS,
		PERSON_1_LONG_2,
		TT_BOT_VS_PLANT,
		ANIMAL_PIG3,
		TT_BEAR_BIG_GROWL_3,
		TT_BEAR_BIG_KARATE,
		PERSON_1_MEDIUM_4,
		TT_STORE_OPEN,
		ANIMAL_DOG1,
		AMBIENT_SOUND_LOOP_4,
		TT_COMBO_LVL_05,
		TT_SPECIALEVENT_TURNS_RECHARGED_LOOP,
		AMBIENT_SOUND_LOOP_2,
		TT_COMBO_LVL_03,
		TT_COMBO_LVL_04,
		LITTLEPEOPLE_YELL_04,
		TT_BEAR_STUCK_MEDIUM,
		TT_BEAR_BIG_SAD,
		TT_NEW_MAP,
		TT_BEAR_BIG_ROAR_1,
		PERSON_1_LONG_1,
		TT_UI_BASIC_CLICK_01,
		TT_UI_DIALOG_DISSAPPEARS,
		TT_COMBO_LVL_01,
		TT_BEAR_BIG_STRONG_STEPS,
		TT_BEAR_BIG_ROAR_2,
		TT_COMBO_CRYSTAL,
		TT_BOT_VS_HOUSE,
		PLACE_OBJECT,
		ANIMAL_HORSE1,
		TT_COINS_AWARDED,
		TT_UI_BASIC_CLICK_02,
		TT_CHEST_OPEN,
		TT_STORE_CLOSE,
		TT_OBJECT_CHURCH,
		PERSON_1_MEDIUM_6,
		TT_BEAR_BIG_GROWL_2,
		TT_BOT_VS_ROCK,
		TT_BEAR_STUCK_LARGE,
		TT_BOT_VS_NINJA,
		PERSON_1_MEDIUM_2,
		TT_BOT_VS_BEAR,
		PERSON_1_MEDIUM_5,
		TT_PRECOMBO_HINT,
		TT_NINJA_APPEAR,
		AMBIENT_SOUND_LOOP_1,
		PERSON_1_MEDIUM_3,
		ANIMAL_PIG2,
		ROBIN_BEAR_APPEARS,
		ROBIN_BEAR_IDLE,
		ROBIN_BEAR_STEAL,
		/// <summary>
		/// None has no case in GetAudioClip, so looking it up returns null. It is the last member,
		/// so a new member placed after it leaves every earlier value unchanged, while one placed
		/// before it renumbers None.
		/// </summary>
		None
	}
	
	
	/// <summary>
	/// Unity serializes public fields, so each can be assigned in the Inspector. A field left empty
	/// is filled on demand by ValidateAudio the first time its ID is looked up, and it then holds
	/// that clip.
	/// </summary>
	public UnityEngine.AudioClip Animal_Cat1; 
	public UnityEngine.AudioClip Animal_Dog2; 
	public UnityEngine.AudioClip TT_Object_Castle; 
	/// <summary>
	/// Field names do not follow one casing, as this lowercase one shows. A field, its string in
	/// GetAudioClip and the asset name under a Resources folder must be spelled alike for the
	/// fallback load to find the clip.
	/// </summary>
	public UnityEngine.AudioClip ambient_sound_loop_3; 
	public UnityEngine.AudioClip Animal_Horse2; 
	public UnityEngine.AudioClip TT_Firework_5; 
	public UnityEngine.AudioClip Animal_Horse3; 
	public UnityEngine.AudioClip TT_UI_Dialog_Appears; 
	public UnityEngine.AudioClip TT_Firework_6; 
	public UnityEngine.AudioClip Animal_Pig1; 
	public UnityEngine.AudioClip TT_Bear_Big_Scratch; 
	public UnityEngine.AudioClip LittlePeople_Yell_06; 
	public UnityEngine.AudioClip TT_Combo_LVL_02; 
	public UnityEngine.AudioClip TT_Points_Awarded_Low; 
	public UnityEngine.AudioClip TT_Item_Purchased; 
	public UnityEngine.AudioClip TT_Ninja_Swipes; 
	public UnityEngine.AudioClip TT_UI_Click_Illegal; 
	public UnityEngine.AudioClip TT_City_Complete; 
	public UnityEngine.AudioClip TT_Points_Awarded_Medium; 
	public UnityEngine.AudioClip TT_Firework_4; 
	public UnityEngine.AudioClip TT_Bear_Stuck_Small; 
	public UnityEngine.AudioClip TT_Points_Awarded_High; 
	public UnityEngine.AudioClip TT_Bear_Appear; 
	public UnityEngine.AudioClip LittlePeople_Yell_08; 
	public UnityEngine.AudioClip TT_Bot_Arrive; 
	public UnityEngine.AudioClip LittlePeople_Yell_03; 
	public UnityEngine.AudioClip Person_1_Medium_1; 
	public UnityEngine.AudioClip TT_UI_Item_Swap; 
	public UnityEngine.AudioClip TT_Crystal_To_Rock; 
	public UnityEngine.AudioClip TT_Out_Of_Turns; 
	public UnityEngine.AudioClip Person_1_Long_2; 
	public UnityEngine.AudioClip TT_Bot_Vs_Plant; 
	public UnityEngine.AudioClip Animal_Pig3; 
	public UnityEngine.AudioClip TT_Bear_Big_Growl_3; 
	public UnityEngine.AudioClip TT_Bear_Big_Karate; 
	public UnityEngine.AudioClip Person_1_Medium_4; 
	public UnityEngine.AudioClip TT_Store_Open; 
	public UnityEngine.AudioClip Animal_Dog1; 
	public UnityEngine.AudioClip ambient_sound_loop_4; 
	public UnityEngine.AudioClip TT_Combo_LVL_05; 
	public UnityEngine.AudioClip TT_SpecialEvent_Turns_Recharged_Loop; 
	public UnityEngine.AudioClip ambient_sound_loop_2; 
	public UnityEngine.AudioClip TT_Combo_LVL_03; 
	public UnityEngine.AudioClip TT_Combo_LVL_04; 
	public UnityEngine.AudioClip LittlePeople_Yell_04; 
	public UnityEngine.AudioClip TT_Bear_Stuck_Medium; 
	public UnityEngine.AudioClip TT_Bear_Big_Sad; 
	public UnityEngine.AudioClip TT_New_Map; 
	public UnityEngine.AudioClip TT_Bear_Big_Roar_1; 
	public UnityEngine.AudioClip Person_1_Long_1; 
	public UnityEngine.AudioClip TT_UI_Basic_Click_01; 
	public UnityEngine.AudioClip TT_UI_Dialog_Dissappears; 
	public UnityEngine.AudioClip TT_Combo_LVL_01; 
	public UnityEngine.AudioClip TT_Bear_Big_Strong_Steps; 
	public UnityEngine.AudioClip TT_Bear_Big_Roar_2; 
	public UnityEngine.AudioClip TT_Combo_Crystal; 
	public UnityEngine.AudioClip TT_Bot_Vs_House; 
	public UnityEngine.AudioClip place_object; 
	public UnityEngine.AudioClip Animal_Horse1; 
	public UnityEngine.AudioClip TT_Coins_Awarded; 
	public UnityEngine.AudioClip TT_UI_Basic_Click_02; 
	public UnityEngine.AudioClip TT_Chest_Open; 
	public UnityEngine.AudioClip TT_Store_Close; 
	public UnityEngine.AudioClip TT_Object_Church; 
	public UnityEngine.AudioClip Person_1_Medium_6; 
	public UnityEngine.AudioClip TT_Bear_Big_Growl_2; 
	public UnityEngine.AudioClip TT_Bot_Vs_Rock; 
	public UnityEngine.AudioClip TT_Bear_Stuck_Large; 
	public UnityEngine.AudioClip TT_Bot_Vs_Ninja; 
	public UnityEngine.AudioClip Person_1_Medium_2; 
	public UnityEngine.AudioClip TT_Bot_Vs_Bear; 
	public UnityEngine.AudioClip Person_1_Medium_5; 
	public UnityEngine.AudioClip TT_Precombo_Hint; 
	public UnityEngine.AudioClip TT_Ninja_Appear; 
	public UnityEngine.AudioClip ambient_sound_loop_1; 
	public UnityEngine.AudioClip Person_1_Medium_3; 
	public UnityEngine.AudioClip Animal_Pig2; 
	public UnityEngine.AudioClip Robin_Bear_Appears; 
	public UnityEngine.AudioClip Robin_Bear_Idle; 
	public UnityEngine.AudioClip Robin_Bear_Steal; 
	/// <summary>
	/// Resolves the clip through GetAudioClip, which may trigger a Resources load on first use,
	/// then passes it with the multiplier to the shared AudioManager. The multiplier is 1 when the
	/// caller gives none. An ID without a case, such as None, hands a null clip onward.
	/// </summary>
	public void PlayAudio (AudioMgr.ID id, float volumeMultiplier = 1)
	{
		// AudioManager.Instance is read on every call, so playback follows whatever instance it
		// holds at that moment rather than one captured earlier.
		AudioManager.Instance.PlaySoundEffect (GetAudioClip (id),volumeMultiplier);
	}
	/// <summary>
	/// Takes the field by ref, so a clip loaded here is written straight into the caller's field
	/// and becomes the cache for later lookups. Passing the field by value would leave it empty and
	/// repeat the load on every call.
	/// </summary>
	void ValidateAudio (ref AudioClip clip, string name)
	{
		// Unity overloads equality for its objects, so a clip that has been destroyed also
		// compares equal to null here and gets loaded again.
		if(clip != null)
			return;
		// Resources.Load searches the project's Resources folders by path without file extension.
		// If nothing is found, or the asset is not an AudioClip, the as cast gives null. The field
		// then stays empty, and the next lookup of that ID tries the load again.
		clip = Resources.Load (name) as AudioClip;
		return;
	}
	
	/// <summary>
	/// Looks up the clip for an ID, loading it on demand, and returns it. A null result means
	/// either the ID has no case here or neither the Inspector nor Resources supplied a clip.
	/// </summary>
	public AudioClip GetAudioClip (AudioMgr.ID id)
	{
		// Each case takes the same two steps: make sure the field is filled, then return it. The
		// resource name is spelled exactly like the field. The cases are not in enum order, so
		// find a sound by its ID name rather than by position.
		switch (id) {
		// The three ROBIN_BEAR IDs come last in the enum but are checked first here. A switch on
		// an enum does not depend on case order, so this has no effect at runtime.
		case AudioMgr.ID.ROBIN_BEAR_APPEARS: 
			ValidateAudio (ref Robin_Bear_Appears, "Robin_Bear_Appears");
			return Robin_Bear_Appears;
		case AudioMgr.ID.ROBIN_BEAR_IDLE: 
			ValidateAudio (ref Robin_Bear_Idle, "Robin_Bear_Idle");
			return Robin_Bear_Idle;
		case AudioMgr.ID.ROBIN_BEAR_STEAL: 
			ValidateAudio (ref Robin_Bear_Steal, "Robin_Bear_Steal");
			return Robin_Bear_Steal;
		case AudioMgr.ID.ANIMAL_CAT1: 
			// For ANIMAL_CAT1 with Animal_Cat1 empty, the first call loads "Animal_Cat1" from
			// Resources and stores it in the field. A second call finds the field set, skips the
			// load and returns the same clip.
			ValidateAudio (ref Animal_Cat1, "Animal_Cat1");
			return Animal_Cat1;
		case AudioMgr.ID.ANIMAL_DOG2: 
			ValidateAudio (ref Animal_Dog2, "Animal_Dog2");
			return Animal_Dog2;
		case AudioMgr.ID.TT_OBJECT_CASTLE: 
			ValidateAudio (ref TT_Object_Castle, "TT_Object_Castle");
			return TT_Object_Castle;
		case AudioMgr.ID.AMBIENT_SOUND_LOOP_3: 
			// The enum member is upper case, but the field and the resource name stay lower case,
			// so the string here must match the lowercase asset name.
			ValidateAudio (ref ambient_sound_loop_3, "ambient_sound_loop_3");
			return ambient_sound_loop_3;
		case AudioMgr.ID.ANIMAL_HORSE2: 
			ValidateAudio (ref Animal_Horse2, "Animal_Horse2");
			return Animal_Horse2;
		case AudioMgr.ID.TT_FIREWORK_5: 
			ValidateAudio (ref TT_Firework_5, "TT_Firework_5");
			return TT_Firework_5;
		case AudioMgr.ID.ANIMAL_HORSE3: 
			ValidateAudio (ref Animal_Horse3, "Animal_Horse3");
			return Animal_Horse3;
		case AudioMgr.ID.TT_UI_DIALOG_APPEARS: 
			ValidateAudio (ref TT_UI_Dialog_Appears, "TT_UI_Dialog_Appears");
			return TT_UI_Dialog_Appears;
		case AudioMgr.ID.TT_FIREWORK_6: 
			ValidateAudio (ref TT_Firework_6, "TT_Firework_6");
			return TT_Firework_6;
		case AudioMgr.ID.ANIMAL_PIG1: 
			ValidateAudio (ref Animal_Pig1, "Animal_Pig1");
			return Animal_Pig1;
		case AudioMgr.ID.TT_BEAR_BIG_SCRATCH: 
			ValidateAudio (ref TT_Bear_Big_Scratch, "TT_Bear_Big_Scratch");
			return TT_Bear_Big_Scratch;
		case AudioMgr.ID.LITTLEPEOPLE_YELL_06: 
			ValidateAudio (ref LittlePeople_Yell_06, "LittlePeople_Yell_06");
			return LittlePeople_Yell_06;
		case AudioMgr.ID.TT_COMBO_LVL_02: 
			ValidateAudio (ref TT_Combo_LVL_02, "TT_Combo_LVL_02");
			return TT_Combo_LVL_02;
		case AudioMgr.ID.TT_POINTS_AWARDED_LOW: 
			ValidateAudio (ref TT_Points_Awarded_Low, "TT_Points_Awarded_Low");
			return TT_Points_Awarded_Low;
		case AudioMgr.ID.TT_ITEM_PURCHASED: 
			ValidateAudio (ref TT_Item_Purchased, "TT_Item_Purchased");
			return TT_Item_Purchased;
		case AudioMgr.ID.TT_NINJA_SWIPES: 
			ValidateAudio (ref TT_Ninja_Swipes, "TT_Ninja_Swipes");
			return TT_Ninja_Swipes;
		case AudioMgr.ID.TT_UI_CLICK_ILLEGAL: 
			ValidateAudio (ref TT_UI_Click_Illegal, "TT_UI_Click_Illegal");
			return TT_UI_Click_Illegal;
		case AudioMgr.ID.TT_CITY_COMPLETE: 
			ValidateAudio (ref TT_City_Complete, "TT_City_Complete");
			return TT_City_Complete;
		case AudioMgr.ID.TT_POINTS_AWARDED_MEDIUM: 
			ValidateAudio (ref TT_Points_Awarded_Medium, "TT_Points_Awarded_Medium");
			return TT_Points_Awarded_Medium;
		case AudioMgr.ID.TT_FIREWORK_4: 
			ValidateAudio (ref TT_Firework_4, "TT_Firework_4");
			return TT_Firework_4;
		case AudioMgr.ID.TT_BEAR_STUCK_SMALL: 
			ValidateAudio (ref TT_Bear_Stuck_Small, "TT_Bear_Stuck_Small");
			return TT_Bear_Stuck_Small;
		case AudioMgr.ID.TT_POINTS_AWARDED_HIGH: 
			ValidateAudio (ref TT_Points_Awarded_High, "TT_Points_Awarded_High");
			return TT_Points_Awarded_High;
		case AudioMgr.ID.TT_BEAR_APPEAR: 
			ValidateAudio (ref TT_Bear_Appear, "TT_Bear_Appear");
			return TT_Bear_Appear;
		case AudioMgr.ID.LITTLEPEOPLE_YELL_08: 
			ValidateAudio (ref LittlePeople_Yell_08, "LittlePeople_Yell_08");
			return LittlePeople_Yell_08;
		case AudioMgr.ID.TT_BOT_ARRIVE: 
			ValidateAudio (ref TT_Bot_Arrive, "TT_Bot_Arrive");
			return TT_Bot_Arrive;
		case AudioMgr.ID.LITTLEPEOPLE_YELL_03: 
			ValidateAudio (ref LittlePeople_Yell_03, "LittlePeople_Yell_03");
			return LittlePeople_Yell_03;
		case AudioMgr.ID.PERSON_1_MEDIUM_1: 
			ValidateAudio (ref Person_1_Medium_1, "Person_1_Medium_1");
			return Person_1_Medium_1;
		case AudioMgr.ID.TT_UI_ITEM_SWAP: 
			ValidateAudio (ref TT_UI_Item_Swap, "TT_UI_Item_Swap");
			return TT_UI_Item_Swap;
		case AudioMgr.ID.TT_CRYSTAL_TO_ROCK: 
			ValidateAudio (ref TT_Crystal_To_Rock, "TT_Crystal_To_Rock");
			return TT_Crystal_To_Rock;
		case AudioMgr.ID.TT_OUT_OF_TURNS: 
			ValidateAudio (ref TT_Out_Of_Turns, "TT_Out_Of_Turns");
			return TT_Out_Of_Turns;
		case AudioMgr.ID.PERSON_1_LONG_2: 
			ValidateAudio (ref Person_1_Long_2, "Person_1_Long_2");
			return Person_1_Long_2;
		case AudioMgr.ID.TT_BOT_VS_PLANT: 
			ValidateAudio (ref TT_Bot_Vs_Plant, "TT_Bot_Vs_Plant");
			return TT_Bot_Vs_Plant;
		case AudioMgr.ID.ANIMAL_PIG3: 
			ValidateAudio (ref Animal_Pig3, "Animal_Pig3");
			return Animal_Pig3;
		case AudioMgr.ID.TT_BEAR_BIG_GROWL_3: 
			ValidateAudio (ref TT_Bear_Big_Growl_3, "TT_Bear_Big_Growl_3");
			return TT_Bear_Big_Growl_3;
		case AudioMgr.ID.TT_BEAR_BIG_KARATE: 
			ValidateAudio (ref TT_Bear_Big_Karate, "TT_Bear_Big_Karate");
			return TT_Bear_Big_Karate;
		case AudioMgr.ID.PERSON_1_MEDIUM_4: 
			ValidateAudio (ref Person_1_Medium_4, "Person_1_Medium_4");
			return Person_1_Medium_4;
		case AudioMgr.ID.TT_STORE_OPEN: 
			ValidateAudio (ref TT_Store_Open, "TT_Store_Open");
			return TT_Store_Open;
		case AudioMgr.ID.ANIMAL_DOG1: 
			ValidateAudio (ref Animal_Dog1, "Animal_Dog1");
			return Animal_Dog1;
		case AudioMgr.ID.AMBIENT_SOUND_LOOP_4: 
			ValidateAudio (ref ambient_sound_loop_4, "ambient_sound_loop_4");
			return ambient_sound_loop_4;
		case AudioMgr.ID.TT_COMBO_LVL_05: 
			ValidateAudio (ref TT_Combo_LVL_05, "TT_Combo_LVL_05");
			return TT_Combo_LVL_05;
		case AudioMgr.ID.TT_SPECIALEVENT_TURNS_RECHARGED_LOOP: 
			ValidateAudio (ref TT_SpecialEvent_Turns_Recharged_Loop, "TT_SpecialEvent_Turns_Recharged_Loop");
			return TT_SpecialEvent_Turns_Recharged_Loop;
		case AudioMgr.ID.AMBIENT_SOUND_LOOP_2: 
			ValidateAudio (ref ambient_sound_loop_2, "ambient_sound_loop_2");
			return ambient_sound_loop_2;
		case AudioMgr.ID.TT_COMBO_LVL_03: 
			ValidateAudio (ref TT_Combo_LVL_03, "TT_Combo_LVL_03");
			return TT_Combo_LVL_03;
		case AudioMgr.ID.TT_COMBO_LVL_04: 
			ValidateAudio (ref TT_Combo_LVL_04, "TT_Combo_LVL_04");
			return TT_Combo_LVL_04;
		case AudioMgr.ID.LITTLEPEOPLE_YELL_04: 
			ValidateAudio (ref LittlePeople_Yell_04, "LittlePeople_Yell_04");
			return LittlePeople_Yell_04;
		case AudioMgr.ID.TT_BEAR_STUCK_MEDIUM: 
			ValidateAudio (ref TT_Bear_Stuck_Medium, "TT_Bear_Stuck_Medium");
			return TT_Bear_Stuck_Medium;
		case AudioMgr.ID.TT_BEAR_BIG_SAD: 
			ValidateAudio (ref TT_Bear_Big_Sad, "TT_Bear_Big_Sad");
			return TT_Bear_Big_Sad;
		case AudioMgr.ID.TT_NEW_MAP: 
			ValidateAudio (ref TT_New_Map, "TT_New_Map");
			return TT_New_Map;
		case AudioMgr.ID.TT_BEAR_BIG_ROAR_1: 
			ValidateAudio (ref TT_Bear_Big_Roar_1, "TT_Bear_Big_Roar_1");
			return TT_Bear_Big_Roar_1;
		case AudioMgr.ID.PERSON_1_LONG_1: 
			ValidateAudio (ref Person_1_Long_1, "Person_1_Long_1");
			return Person_1_Long_1;
		case AudioMgr.ID.TT_UI_BASIC_CLICK_01: 
			ValidateAudio (ref TT_UI_Basic_Click_01, "TT_UI_Basic_Click_01");
			return TT_UI_Basic_Click_01;
		case AudioMgr.ID.TT_UI_DIALOG_DISSAPPEARS: 
			ValidateAudio (ref TT_UI_Dialog_Dissappears, "TT_UI_Dialog_Dissappears");
			return TT_UI_Dialog_Dissappears;
		case AudioMgr.ID.TT_COMBO_LVL_01: 
			ValidateAudio (ref TT_Combo_LVL_01, "TT_Combo_LVL_01");
			return TT_Combo_LVL_01;
		case AudioMgr.ID.TT_BEAR_BIG_STRONG_STEPS: 
			ValidateAudio (ref TT_Bear_Big_Strong_Steps, "TT_Bear_Big_Strong_Steps");
			return TT_Bear_Big_Strong_Steps;
		case AudioMgr.ID.TT_BEAR_BIG_ROAR_2: 
			ValidateAudio (ref TT_Bear_Big_Roar_2, "TT_Bear_Big_Roar_2");
			return TT_Bear_Big_Roar_2;
		case AudioMgr.ID.TT_COMBO_CRYSTAL: 
			ValidateAudio (ref TT_Combo_Crystal, "TT_Combo_Crystal");
			return TT_Combo_Crystal;
		case AudioMgr.ID.TT_BOT_VS_HOUSE: 
			ValidateAudio (ref TT_Bot_Vs_House, "TT_Bot_Vs_House");
			return TT_Bot_Vs_House;
		case AudioMgr.ID.PLACE_OBJECT: 
			// This is another ID whose field and resource name are lower case while its enum
			// member is upper case.
			ValidateAudio (ref place_object, "place_object");
			return place_object;
		case AudioMgr.ID.ANIMAL_HORSE1: 
			ValidateAudio (ref Animal_Horse1, "Animal_Horse1");
			return Animal_Horse1;
		case AudioMgr.ID.TT_COINS_AWARDED: 
			ValidateAudio (ref TT_Coins_Awarded, "TT_Coins_Awarded");
			return TT_Coins_Awarded;
		case AudioMgr.ID.TT_UI_BASIC_CLICK_02: 
			ValidateAudio (ref TT_UI_Basic_Click_02, "TT_UI_Basic_Click_02");
			return TT_UI_Basic_Click_02;
		case AudioMgr.ID.TT_CHEST_OPEN: 
			ValidateAudio (ref TT_Chest_Open, "TT_Chest_Open");
			return TT_Chest_Open;
		case AudioMgr.ID.TT_STORE_CLOSE: 
			ValidateAudio (ref TT_Store_Close, "TT_Store_Close");
			return TT_Store_Close;
		case AudioMgr.ID.TT_OBJECT_CHURCH: 
			ValidateAudio (ref TT_Object_Church, "TT_Object_Church");
			return TT_Object_Church;
		case AudioMgr.ID.PERSON_1_MEDIUM_6: 
			ValidateAudio (ref Person_1_Medium_6, "Person_1_Medium_6");
			return Person_1_Medium_6;
		case AudioMgr.ID.TT_BEAR_BIG_GROWL_2: 
			ValidateAudio (ref TT_Bear_Big_Growl_2, "TT_Bear_Big_Growl_2");
			return TT_Bear_Big_Growl_2;
		case AudioMgr.ID.TT_BOT_VS_ROCK: 
			ValidateAudio (ref TT_Bot_Vs_Rock, "TT_Bot_Vs_Rock");
			return TT_Bot_Vs_Rock;
		case AudioMgr.ID.TT_BEAR_STUCK_LARGE: 
			ValidateAudio (ref TT_Bear_Stuck_Large, "TT_Bear_Stuck_Large");
			return TT_Bear_Stuck_Large;
		case AudioMgr.ID.TT_BOT_VS_NINJA: 
			ValidateAudio (ref TT_Bot_Vs_Ninja, "TT_Bot_Vs_Ninja");
			return TT_Bot_Vs_Ninja;
		case AudioMgr.ID.PERSON_1_MEDIUM_2: 
			ValidateAudio (ref Person_1_Medium_2, "Person_1_Medium_2");
			return Person_1_Medium_2;
		case AudioMgr.ID.TT_BOT_VS_BEAR: 
			ValidateAudio (ref TT_Bot_Vs_Bear, "TT_Bot_Vs_Bear");
			return TT_Bot_Vs_Bear;
		case AudioMgr.ID.PERSON_1_MEDIUM_5: 
			ValidateAudio (ref Person_1_Medium_5, "Person_1_Medium_5");
			return Person_1_Medium_5;
		case AudioMgr.ID.TT_PRECOMBO_HINT: 
			ValidateAudio (ref TT_Precombo_Hint, "TT_Precombo_Hint");
			return TT_Precombo_Hint;
		case AudioMgr.ID.TT_NINJA_APPEAR: 
			ValidateAudio (ref TT_Ninja_Appear, "TT_Ninja_Appear");
			return TT_Ninja_Appear;
		case AudioMgr.ID.AMBIENT_SOUND_LOOP_1: 
			ValidateAudio (ref ambient_sound_loop_1, "ambient_sound_loop_1");
			return ambient_sound_loop_1;
		case AudioMgr.ID.PERSON_1_MEDIUM_3: 
			ValidateAudio (ref Person_1_Medium_3, "Person_1_Medium_3");
			return Person_1_Medium_3;
		case AudioMgr.ID.ANIMAL_PIG2: 
			ValidateAudio (ref Animal_Pig2, "Animal_Pig2");
			return Animal_Pig2;
		}
		// Reached for None and for any ID value without a case, including an integer cast to ID
		// that names no member. Callers receive null rather than an exception.
		return null;
	}
	
}
