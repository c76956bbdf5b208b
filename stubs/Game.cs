/*
 * Stand-in for the game: the members that src/Startup.cs calls, and a Main doing the game's
 * part, run from the mod's folder: Game.exe [BIOME HOSTILES].
 */
using RimWorld;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Verse;
using Verse.AI;

namespace Verse
{
	public class StaticConstructorOnStartup : Attribute { }

	public class Def { public string defName; }

	public class SongDef : Def { }

	public static class DefDatabase<T> where T : Def
	{
		static Dictionary<string, T> defs = new();

		public static void Add(T def) => defs[def.defName] = def;

		/// <summary>
		/// This stub ignores errorOnFail and throws KeyNotFoundException for an unknown defName,
		/// unlike RimWorld, which returns null and logs an error when errorOnFail is true.
		/// </summary>
		public static T GetNamed(string defName, bool errorOnFail) => defs[defName];
	}

	public class Map { public Def Biome; public AttackTargetsCache attackTargetsCache; }

	public static class Find { public static Map CurrentMap; }

	public static class GenCollection
	{
		static Random random = new();

		public static T RandomElement<T>(this IList<T> list) => list[random.Next(list.Count)];
	}

	public static class Game
	{
		static void Main(string[] args)
		{
			foreach (XElement defName in XDocument.Load("Defs/SongDefs.xml").Descendants("defName"))
				DefDatabase<SongDef>.Add(new SongDef { defName = defName.Value });
			foreach (Type type in Assembly.LoadFrom("Assemblies/QuasimorphSoundtrack.dll").GetTypes())
				if (type.IsDefined(typeof(StaticConstructorOnStartup), false))
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			if (args.Length == 2)
				Find.CurrentMap = new() { Biome = new() { defName = args[0] }, attackTargetsCache = new() { TargetsHostileToColony = new object[int.Parse(args[1])] } };
			Console.WriteLine(new MusicManagerPlay().ChooseNextSong().defName);
		}
	}
}

namespace Verse.AI
{
	public class AttackTargetsCache { public object[] TargetsHostileToColony; }
}

namespace RimWorld
{
	public class MusicManagerPlay
	{
		// Not inlined, so the patch shows.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SongDef ChooseNextSong() => new SongDef { defName = "vanilla" };
	}
}
