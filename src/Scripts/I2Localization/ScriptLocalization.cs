/*
 * Looks up term translations. The shorter overloads default the right-to-left fix to the current
 * language's direction and the line length to 0.
 */
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get (string Term)
		{
			return Get(Term, LocalizationManager.IsRight2Left);
		}

		public static string Get (string Term, bool FixForRTL)
		{
			return Get(Term, FixForRTL, 0);
		}

		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL)
		{
			return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL);
		}
	}
}
