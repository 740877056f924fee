/*
 * Shows the combat sequence stack as a column of debug rows, with one child Image and its Text for
 * each stack entry. Awake pairs each Image with the Text beneath it, and Init supplies the
 * StackManager. Update then redraws the rows every frame from DEBUG_SequenceStack until
 * OnCombatGameDestroyed clears the manager. Each row's label comes from GetStackEntryText, which
 * trims type names with AfterLastPeriod and marks camera ownership with GetCamString.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatDebugStackDisplay : MonoBehaviour
    {
        /// <summary>
        /// Null until Init runs and again after OnCombatGameDestroyed; Update does nothing while it
        /// is null.
        /// </summary>
        StackManager stackManager;
        Image[] stackItemObjects;
        Text[] stackItemTexts;

        public void Init(CombatGameState combat)
        {
            stackManager = combat.StackManager;
        }

        private void Awake()
        {
            // Inactive children are included so hidden rows are still found, and the number of
            // Images found is the number of rows available.
            stackItemObjects = GetComponentsInChildren<Image>(true);
            stackItemTexts = new Text[stackItemObjects.Length];
            for(int i = 0; i < stackItemObjects.Length; i++)
            {
                // stackItemTexts is index-aligned with stackItemObjects, so row i always writes
                // into the Text under Image i.
                stackItemTexts[i] = stackItemObjects[i].GetComponentInChildren<Text>(true);
            }
        }

        void Update()
        {
            if (stackManager == null)
            {
                return;
            }

            for (int i = 0; i < stackManager.DEBUG_SequenceStack.Count; i++)
            {
                // The last row is held back for the overflow warning: with 5 rows, entries 0 to 3
                // are drawn, and a stack of 5 or more puts the warning in row 4.
                if(i < stackItemObjects.Length - 1)
                {
                    DisplaySequence(stackItemTexts[i], stackManager.DEBUG_SequenceStack[i]);
                    stackItemObjects[i].gameObject.SetActive(true);
                }
                else if(i == stackItemObjects.Length - 1)
                {
                    stackItemTexts[i].text = "STACK TOO LARGE TO DISPLAY!";
                    stackItemTexts[i].color = Color.red;
                    stackItemObjects[i].gameObject.SetActive(true);
                }
            }

            // Starts at the stack count, so only rows past the drawn entries are hidden; when the
            // stack is at least as large as the row count the loop does not run.
            for (int i = stackManager.DEBUG_SequenceStack.Count; i < stackItemObjects.Length; i++)
            {
                stackItemObjects[i].gameObject.SetActive(false);
            }
        }

        private void DisplaySequence(Text text, IStackSequence sequence)
        {
            string stackEntryText = CombatDebugStackDisplay.GetStackEntryText(sequence);
            text.text = stackEntryText;
            text.color = UnityEngine.Color.red;
        }

        public static string GetStackEntryText(IStackSequence sequence)
        {
            // Read once so every child and the outer sequence are compared against the same active
            // camera.
            CameraSequence activeCam = CameraControl.Instance.GetCameraSequence();
            string stackinfoText = AfterLastPeriod(sequence.GetType().ToString());
            MultiSequence multiSequence = sequence as MultiSequence;
            if(multiSequence != null)
            {
                // A multi-sequence lists its children in brackets after its own name, e.g. "Outer
                // [ChildA[C], ChildB]", followed by the outer sequence's own camera marker.
                stackinfoText = $"{stackinfoText} [";
                for (int i = 0; i < multiSequence.childSequences.Count; i++)
                {
                    if(i > 0)
                    {
                        stackinfoText = $"{stackinfoText}, ";
                    }
                    string childText = AfterLastPeriod(multiSequence.childSequences[i].GetType().ToString());
                    // The cast yields null for children that are not MultiSequence, and
                    // GetCamString turns that into an empty string.
                    string childCamString = GetCamString(multiSequence.childSequences[i] as MultiSequence, activeCam);
                    stackinfoText = $"{stackinfoText}{childText}{childCamString}";
                }
                stackinfoText = $"{stackinfoText}]";
            }

            string camString = CombatDebugStackDisplay.GetCamString(sequence as MultiSequence, activeCam);
            stackinfoText = $"{stackinfoText}{camString}";
            return stackinfoText;
        }

        public static string GetCamString(MultiSequence sequence, CameraSequence activeCam)
        {
            string camText = "";
            // The result is empty when there is no multi-sequence or it has no camera; otherwise
            // "[C]" marks the camera currently active and "[c]" one that is not.
            if (sequence != null && sequence.cameraSequence != null)
            {
                if(sequence.cameraSequence == activeCam)
                {
                    camText = "[C]";
                }
                else
                {
                    camText = "[c]";
                }
            }
            return camText;
        }

        public static string AfterLastPeriod(string input)
        {
            // With no period, LastIndexOf gives -1 and the increment makes it 0, so the whole
            // string is returned; for "BattleTech.Foo" the period is at 10, the substring starts
            // at 11 and yields "Foo".
            int index = input.LastIndexOf('.');
            index++;
            return input.Substring(index, input.Length - index);
        }

        public void ToggleDisplayed()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }

        public void OnCombatGameDestroyed()
        {
            stackManager = null;
        }
    }
}
