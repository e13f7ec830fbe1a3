/// <summary>The game's sound effects by ID.</summary>
static class GameAudio
{
	public static AudioMgr s_GameAudio;

	public static void PlaySoundFX(AudioMgr.ID id, float volume = 1f)
	{
		if (s_GameAudio)
			s_GameAudio.PlayAudio(id, volume);
	}
}
