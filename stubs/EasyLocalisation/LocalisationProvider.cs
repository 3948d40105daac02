// Stand-in for the EasyLocalisation package (EasyLocalisation: LocalisationProvider,
// LocalisedTextData): texts held per language, English being the one shipped here.
using System;
using UnityEngine;

namespace EasyLocalisation
{
    [Serializable]
    public class LocalisedTextData
    {
        public string English;
    }

    public static class LocalisationProvider
    {
        /// <summary>The fonts of the language: its main one and its secondary one.</summary>
        public static Font primaryFont = new Font { name = "Primary" };
        public static Font secondaryFont = new Font { name = "Secondary" };

        public static string GetString(LocalisedTextData data) => data.English;
        public static Font GetFont(bool useSecondaryFont) => useSecondaryFont ? secondaryFont : primaryFont;
    }
}
