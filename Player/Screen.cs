// The Player's renderer: `screen` prints every active label's text, indented by hierarchy, and the
// active popups.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
	public static class Screen
	{
		public static string Render()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in Engine.SceneObjects())
				if ((object)go.transform.parent == null && go.activeSelf) Write(go.transform, 0, sb);
			List<string> popups = new List<string>();
			foreach (GameObject go in Engine.SceneObjects())
				if ((object)go.transform.parent == null && go.activeSelf) FindPopups(go.transform, popups);
			if (popups.Count > 0) sb.AppendLine("popups: " + string.Join(", ", popups));
			return sb.ToString();
		}

		/// <summary>A popup: the innermost active object named as a popup or an alert that shows some
		/// text; returns whether one was found at or below t.</summary>
		static bool FindPopups(Transform t, List<string> popups)
		{
			bool found = false;
			foreach (Transform child in t)
				if (child.gameObject.activeSelf) found |= FindPopups(child, popups);
			string name = t.name.ToLowerInvariant();
			if (found || !(name.Contains("popup") || name.Contains("alert")) || name.Contains("button") || !ShowsText(t)) return found;
			popups.Add(t.name);
			return true;
		}

		static bool ShowsText(Transform t)
		{
			foreach (UILabel label in t.GetComponentsInChildren<UILabel>())
				if (label.text.Length > 0) return true;
			return false;
		}

		/// <summary>Writes the object if a label lies at or below it; returns whether one did.</summary>
		static bool Write(Transform t, int depth, StringBuilder sb)
		{
			StringBuilder own = new StringBuilder();
			UILabel label = t.GetComponent<UILabel>();
			bool shown = label != null && label.text.Length > 0;
			foreach (Transform child in t)
				if (child.gameObject.activeSelf) shown |= Write(child, depth + 1, own);
			if (!shown) return false;
			sb.Append(' ', depth * 2).Append(t.name);
			if (label != null && label.text.Length > 0) sb.Append(": ").Append(label.text.Replace("\n", " / "));
			sb.AppendLine().Append(own);
			return true;
		}
	}
}
