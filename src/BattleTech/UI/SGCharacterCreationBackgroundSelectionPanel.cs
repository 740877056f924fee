/*
 * Base for the character-creation panel that walks the player through background questions.
 * SetupQuestions must run first: it loads every BackgroundQuestionDef, orders the questions by
 * UIOrdering, records which indices are choice questions and turns off the UI grunge effect, which
 * Cancel turns back on. Reset, called from OnAddedToHierarchy, creates the playerBackground list
 * that ClearPlayerSelections empties. Subclasses drive the flow through questionIdx,
 * choiceQuestionIdx and choices, and Done fires onComplete.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Rendering;
using BattleTech.Rendering.Mood;
using ZENVORIA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace BattleTech.UI
{
	public abstract class SGCharacterCreationBackgroundSelectionPanel : UIModule
	{
		public List<BackgroundDef> playerBackground { get; private set; }

		public List<SimGameEventResult> results { get; protected set; }

		/// <summary>
		/// Holds indices into questions of entries whose isQuestion flag is set, in UI order. The
		/// choices array holds one slot per entry.
		/// </summary>
		protected List<int> choiceQuestions;

		protected int questionIdx = -1, choiceQuestionIdx = -1;

		protected int[] choices;

		public UnityAction Close;

		protected bool isUltraWide;

		/// <summary>
		/// True once the questions array has been assigned, as LoadQuestions does.
		/// </summary>
		public bool Initialized => questions != null;

		public BackgroundQuestion[] questions;

		public Sprite completionBackground;

		public Sprite completionBackgroundWide;

		public UnityEvent onComplete;

		public Image background;

		protected DataManager dataManager;

		protected float oldGrungeValue;

		private void LoadQuestions()
		{
			var defDictionary = BattleTechResourceLoader.PopulateDefDictionary<BackgroundQuestionDef>(BattleTechResourceType.BackgroundQuestionDef);
			// Keyed by UIOrdering, so the resulting array is sorted ascending by that value. When
			// two defs share an ordering, the one met first in the dictionary is kept and the
			// other is logged and dropped.
			var questionsDict = new SortedList<int, BackgroundQuestion>();
			foreach (var pair in defDictionary)
			{
				var def = pair.Value;
				def.DataManager = dataManager;
				if (questionsDict.ContainsKey(def.UIOrdering))
				{
					Debug.LogError("Question list already contains an entry for UI order " + def.UIOrdering);
				}
				else
				{
					questionsDict.Add(def.UIOrdering, new BackgroundQuestion(def));
				}
			}

			questions = new BackgroundQuestion[questionsDict.Values.Count];
			questionsDict.Values.CopyTo(questions, 0);
		}

		public virtual void SetupQuestions(DataManager dataManager)
		{
			this.dataManager = dataManager;
			LoadQuestions();
			choiceQuestions = new List<int>();
			for (int index = 0; index < questions.Length; ++index)
			{
				if (questions[index].isQuestion)
				{
					choiceQuestions.Add(index);
				}
			}

			if (postProcess != null)
			{
				postProcess.useUIGrunge = false;
			}
		}

		protected void SetupBackground()
		{
			var simGameSpaceController = FindObjectOfType<SimGameSpaceController>();
			if (simGameSpaceController != null)
			{
				simGameSpaceController.argoAnimator.ResetTrigger("orbit");
				simGameSpaceController.argoAnimator.SetTrigger("setmenu");
				
				if(MoodController.HasInstance)
					MoodController.Instance.SetMoodByName("SimGame/SpaceStart", true);
			}
		}

		private BTPostProcess _postProcess;

		protected BTPostProcess postProcess
		{
			get
			{
				// Looked up lazily: the main camera's BTPostProcess, else one under the object
				// tagged SpaceCamera. A null result is not cached, so the search repeats on each
				// access until one is found.
				if (_postProcess == null)
				{
					if (Camera.main != null)
					{
						_postProcess = Camera.main.GetComponent<BTPostProcess>();
					}
					else
					{
						var space = GameObject.FindGameObjectWithTag("SpaceCamera");
						if (space != null)
						{
							_postProcess = space.GetComponentInChildren<BTPostProcess>();
						}
					}
				}

				return _postProcess;
			}
		}

		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();
			Reset();
			isUltraWide = AdvancedGraphicsSettings.IsCurrentResolutionSupportedUltraWide();
		}

		public virtual void ClearPlayerSelections()
		{
			// Needs SetupQuestions for choiceQuestions and Reset for playerBackground. Every
			// choice resets to 0.
			choices = new int[choiceQuestions.Count];
			playerBackground.Clear();
		}

		public void Reset()
		{
			playerBackground = new List<BackgroundDef>();
		}

		protected void Cancel()
		{
			// The grunge effect is restored only when a Close handler exists; with none, Cancel
			// does nothing.
			if (Close != null)
			{
				if (postProcess != null)
				{
					postProcess.useUIGrunge = true;
				}
				Close();
			}
		}

		public virtual void Done()
		{
			onComplete.Invoke();
		}

		/// <summary>
		/// Returns the position in that question's choices whose BackgroundDef has the given
		/// UIOrdering, or choices.Count when none match.
		/// </summary>
		protected int FindOptionByUIIndex(int questionIdx, int index)
		{
			int result;
			for (result = 0; result < questions[questionIdx].choices.Count; ++result)
			{
				if (questions[questionIdx].choices[result].bgDef.UIOrdering == index)
				{
					break;
				}
			}

			return result;
		}

		public override void OnPooled()
		{
			base.OnPooled();
			background.sprite = null;
		}
	}
}
