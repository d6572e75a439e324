// Stand-in for Fungus's SayDialog: a dialog box that says a line: shows it in its Text without its
// {w} and {w=N} wait tags, waits the seconds they ask for (1 for a bare {w}), then for a click when
// asked, then calls back.
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
	public class SayDialog : MonoBehaviour
	{
		protected static readonly Regex waitTag = new Regex(@"\{w(?:=([0-9.]+))?\}");

		protected bool clicked;

		public virtual void Say(string text, bool waitForClick, Action onComplete)
		{
			gameObject.SetActive(true);
			StartCoroutine(DoSay(text, waitForClick, onComplete));
		}

		protected virtual IEnumerator DoSay(string text, bool waitForClick, Action onComplete)
		{
			float seconds = 0;
			foreach (Match tag in waitTag.Matches(text))
			{
				seconds += tag.Groups[1].Success ? float.Parse(tag.Groups[1].Value, CultureInfo.InvariantCulture) : 1f;
			}
			GetComponentInChildren<Text>().text = waitTag.Replace(text, "");
			if (seconds > 0)
				yield return new WaitForSeconds(seconds);
			if (waitForClick)
			{
				clicked = false;
				while (!clicked)
					yield return null;
			}
			onComplete();
		}

		/// <summary>What the dialog's click-to-continue button calls.</summary>
		public virtual void NextLine()
		{
			clicked = true;
		}
	}
}
