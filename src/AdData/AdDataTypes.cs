using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;
using Malee;

namespace AdData
{
    /// <summary>
    /// What every network's ad-code table offers the editor.
    /// </summary>
    public interface IAdData
    {
        void Editor_AdCodeAllDelete();
    }

    public enum BannerPoint
    {
        TOP_CENTER,
        BOTTOM_CENTER,
        MIDDLE_CENTER,
        BOTTOM_CENTER_HALF,
    }

    public enum BannerSize
    {
        SIZE_320x50,
        SIZE_300x250,
    }

    public enum SwitchType
    {
        OFF,
        ON,
    }

    [Serializable]
    public class StringList : ReorderableArray<string> { }

    // Networks whose tables are downloaded but hold no unit the game reads yet.
    public class NendData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
    public class ZucksData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
    public class WebViewData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
    public class MaioData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
    public class VungleData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
    public class FiveData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
    public class CrewData : ScriptableObject, IAdData { public void Editor_AdCodeAllDelete() { } }
}

namespace AdExtension
{
    public static class AdExtensions
    {
        public static string StringBuild(object[] parts)
        {
            var sb = new StringBuilder();
            foreach (var part in parts) sb.Append(part);
            return sb.ToString();
        }
    }

    public static class AdDebug
    {
        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }
    }
}

namespace AdDataExtension
{
    public static class StringExtension
    {
        public static bool IsMatch(this string text, string pattern)
        {
            return Regex.IsMatch(text, pattern);
        }
    }
}
