/*
 * Replaces next-song selection on orbit maps. At startup every patch in this assembly is applied;
 * the prefix then picks a random combat track when any target hostile to the colony exists,
 * otherwise a calm one, and skips the original method. Other maps, or no map, keep the original
 * selection.
 */
using HarmonyLib;
using RimWorld;
using System.Collections.Generic;
using System.Linq;
using Verse;
using Verse.AI;

namespace QuasimorphSoundtrack;

[StaticConstructorOnStartup]
public static class Startup
{
	static Startup()
	{ 
		// Applies every HarmonyPatch class in this assembly, so the prefix below takes effect.
		new Harmony("sellalor.quasimorphsoundtrack").PatchAll();
	}
}

[HarmonyPatch(typeof(MusicManagerPlay), "ChooseNextSong")]
public static class Patch_ChooseNextSong
{
	/// <summary>
	/// Returning false skips the original method, and the assigned __result becomes its return
	/// value.
	/// </summary>
	static bool Prefix(ref SongDef __result)
	{
		// Obtaining the current map.
		Map currentMap = Find.CurrentMap;
		
		// If there's no current map, allow the vanilla logic to select a song.
		if (currentMap == null)
			return true;

		// If the map biome is not equal to Orbit, allow the vanilla logic to select a song.
		if (currentMap.Biome.defName != "Orbit")
			return true;

		// Checking if there are any enemies on the map.
		bool hostilesPresent = currentMap.attackTargetsCache.TargetsHostileToColony.Any();

		// Defining the two lists of songs to select from.
		List<string> calmSongs = new List<string> { "QS_IntroTheme", "QS_OrbitToSpace", "QS_MainTheme", "QS_QDream1", "QS_TheEmeraldEmpire1", "QS_Carceri1", "QS_FamiliarPlace1", "QS_SoundofTartarus1", "QS_TheEnd" };
		List<string> combatSongs = new List<string> { "QS_Intrusion2", "QS_Over10003", "QS_JourneytoIxtlan2", "QS_XiomarasRevenge3", "QS_FokermasCult2", "QS_DemonicBastion3", "QS_Eanna2", "QS_Doomed3", "QS_ThePitifulTyrant2", "QS_Titanomachy3" };

		// Selecting a random song from the selected list and getting the SongDef of it.
		string songName = hostilesPresent ? combatSongs.RandomElement() : calmSongs.RandomElement();
		// Each name in the lists must match a loaded SongDef defName.
		__result = DefDatabase<SongDef>.GetNamed(songName, true);

		// Preventing the vanilla logic from running.
		return false;
	}
}
