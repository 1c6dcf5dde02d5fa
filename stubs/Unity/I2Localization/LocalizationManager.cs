// Stand-in of the I2 Localization plug-in: the terms come from Resources/I2Languages.tsv beside the program
// (first line "Key<TAB>Spanish [es]<TAB>English [en]", then one term a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue(string Param);
	}

	public static class LocalizationManager
	{
		public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

		private static readonly string[] hoja = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.tsv"));
		private static readonly string[] idiomas = hoja[0].Split('\t');
		private static readonly string[] nombres = idiomas.Select(i => i.Split(" [")[0]).ToArray();
		private static readonly Dictionary<string, string[]> terminos = hoja.Skip(1).Select(l => l.Split('\t')).ToDictionary(f => f[0]);
		private static int columna = 1;

		public static bool IsRight2Left { get { return false; } }

		// Every text is drawn anew each frame: there is nothing to localize again.
		public static void LocalizeAll(bool Force) { }

		public static string CurrentLanguage
		{
			get { return nombres[columna]; }
			set { Escoger(Array.IndexOf(nombres, value, 1)); }
		}

		public static string CurrentLanguageCode
		{
			get { return idiomas[columna].Split('[', ']')[1]; }
			set { Escoger(Array.FindIndex(idiomas, 1, i => i.EndsWith("[" + value + "]"))); }
		}

		// An unknown language is ignored.
		private static void Escoger(int i)
		{
			if (i > 0) columna = i;
		}

		public static bool HasLanguage(string Language)
		{
			return Array.IndexOf(nombres, Language, 1) > 0;
		}

		// A term that the sheet lacks is shown as its key; {[NAME]} takes the first value that a registered manager gives.
		public static string GetTermTranslation(string Term, bool FixForRTL, int maxLineLengthForRTL)
		{
			string traduccion = terminos.TryGetValue(Term, out string[] fila) && fila.Length > columna ? fila[columna] : Term;
			return Regex.Replace(traduccion, @"\{\[(.+?)\]\}", m => ParamManagers.Select(p => p.GetParameterValue(m.Groups[1].Value)).FirstOrDefault(v => v != null) ?? m.Value);
		}
	}
}
