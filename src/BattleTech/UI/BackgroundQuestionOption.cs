/*
 * Wraps one BackgroundDef as an answer to a character-creation background question, holding its
 * display text, description, logo and music trigger. ApplyTo writes the chosen definition into a
 * player's background list, leaving one entry for that definition's section.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
	public class BackgroundQuestionOption : IDisposable
	{
		public BackgroundQuestionOption()
		{
		}

		public BackgroundQuestionOption(BackgroundDef bg, DataManager dataManager)
		{
			text = bg.OptionName;
			bgDef = bg;
			description = bg.OptionDescription;

			if (dataManager != null)
			{
				logoSprite = bg.GetLogoSprite(dataManager);
			}

			responseMusicTrigger = bg.OptionMusicTrigger;
		}

		public void Dispose()
		{
			backgroundImage = null;
			logoSprite = null;
		}

		public void PlayQuestionChoiceMusicTrigger()
		{
			if (!string.IsNullOrEmpty(responseMusicTrigger))
			{
				// The trigger string must name an AudioTriggerList member, since Enum.Parse throws
				// otherwise. A null or empty trigger posts nothing.
				WwiseManager.PostTrigger((AudioTriggerList)Enum.Parse(typeof(AudioTriggerList), responseMusicTrigger), WwiseManager.MusicAudioObject);
			}
		}

		public void ApplyTo(List<BackgroundDef> playerBackground)
		{
			bool removed;
			// Removes every entry in the same section, restarting the scan after each removal,
			// then appends this one. For example, [A(s1), B(s2), C(s1)] applied with D(s1) gives
			// [B, D].
			do
			{
				removed = false;
				for (int index = 0; index < playerBackground.Count; ++index)
				{
					var bg = playerBackground[index];
					if (bg.BackgroundSection != bgDef.BackgroundSection)
					{
						continue;
					}

					playerBackground.RemoveAt(index);
					removed = true;
					break;
				}
			}
			while (removed);

			playerBackground.Add(bgDef);
		}

		public string text;

		public BackgroundDef bgDef;

		public Sprite backgroundImage;

		public string description;

		public Sprite logoSprite;

		public string responseMusicTrigger;
	}
}
