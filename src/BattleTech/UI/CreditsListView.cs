/*
 * Builds a credits list from delimited rows, one ProcessCSVLine call per row. Each row spawns an
 * entry under creditsContainer or adds a name to the current grouped entry. currentTitleItem is
 * the state shared across calls, so rows must be fed in file order for names to group under the
 * right title. The title can be enlarged, or replaced by one or more sprites through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;

namespace BattleTech.UI
{
    public class CreditsListView : MonoBehaviour
    {
        public RectTransform creditsContainer;
        public LocalizableText title;
        public CreditsListViewItem creditEntryTemplate;
        public CreditsListViewItem messageEntryTemplate;
        public Transform[] brackets;

        /// <summary>
        /// Entry that following name-only rows are appended to; a message row clears it.
        /// </summary>
        CreditsListViewItem currentTitleItem;

        /// <summary>
        /// Counts every processed row, including names added to an existing entry, not only new
        /// titles.
        /// </summary>
        int _numTitles;
        public int numTitles { get { return _numTitles; } }


        public void HideBrackets()
        {
            if (brackets == null)
            {
                return;
            }

            foreach (var br in brackets)
            {
                br.gameObject.SetActive(false);
            }
        }

        

        /// <summary>
        /// Scales the title's maximum font size and its height while keeping its width: a scale of
        /// 1.5 on a height of 40 gives 60.
        /// </summary>
        public void MakeTheTitleTextBigger(float scale)
        {
            title.fontSizeMax *= scale;
            var rt = title.GetComponent<RectTransform>();
            var oldSize = rt.sizeDelta;
            rt.sizeDelta = new Vector2(oldSize.x, oldSize.y * scale);
        }

        /// <summary>
        /// cultureColumn picks the column with the localized title text. Column 1 is the name, with
        /// literal \n sequences turned into line breaks, and column 2 is the job title. A row with
        /// both a localized title and a name starts a new grouped entry. A row with no job title
        /// adds its name to the current entry, or starts an untitled one. Any other row is a
        /// standalone message showing the localized text, or the job title when that text is empty.
        /// </summary>
        public void ProcessCSVLine(string csvLine, int cultureColumn)
        {
            // Carriage-return characters at either end are removed before splitting.
            var columns = csvLine.Trim(new[] { '\r' }).Split(delimiter);

            // Fewer than 9 columns only logs a warning; processing goes on.
            if (columns.Length < 9)
            {
                Debug.LogWarning($"Only found {columns.Length} columns. Please make sure the CSV has 9 columns, so that all the languages are covered.");
            }

            var nameOfPerson = columns[1].Replace("\\n", "\n");
            var jobTitle = columns[2];


            string nameForThisCulture = columns[cultureColumn];

            if (nameForThisCulture != "" && nameOfPerson != "") //both populated == person & title
            {
                currentTitleItem = CreditsListViewItem.Spawn(nameForThisCulture, nameOfPerson, creditsContainer, creditEntryTemplate.gameObject);
            }
            else if (jobTitle == "") //name no title, group with current
            {
                if (currentTitleItem)
                {
                    currentTitleItem.AddName(nameOfPerson);
                }
                else
                {
                    currentTitleItem = CreditsListViewItem.Spawn("", nameOfPerson, creditsContainer, creditEntryTemplate.gameObject);
                }
            }
            else //just a job title, no name
            {
                currentTitleItem = null; //current list is finished, next entry is by itself
                CreditsListViewItem.Spawn(string.IsNullOrEmpty(nameForThisCulture) ? jobTitle : nameForThisCulture, "", creditsContainer, messageEntryTemplate.gameObject);
            }

            _numTitles++;
        }

        const float imageGetWaitDelay = .01f;

        /// <summary>
        /// Runs as a coroutine because the title component is destroyed and replaced over several
        /// frames.
        /// </summary>
        internal void SetTitleImage(Sprite[] resources)
        {
            StartCoroutine(_SetTitleImage(resources));
        }

        /// <summary>
        /// Replaces the text title with images, one per sprite, each as wide as the title was. The
        /// first sprite reuses the title object. Each later one clones the previous image object,
        /// reparents it under this view at sibling index i, and waits until its Image is available.
        /// Height keeps the sprite's aspect ratio: a 400×100 sprite at width 800 gets height 200.
        /// Nothing happens when title is already null.
        /// </summary>
        IEnumerator _SetTitleImage(Sprite[] resources)
        {
            if (title != null)
            {
                var titleObj = title.gameObject;
                var width = titleObj.GetComponent<RectTransform>().sizeDelta.x;
                titleObj.GetComponent<LayoutElement>().ignoreLayout = false;
                DestroyImmediate(title);
                // Waits until the destroyed component reads as null before adding the Image to the
                // same object.
                while (title != null)
                {
                    yield return null;
                }

                var image = titleObj.AddComponent<Image>();
                while(image == null)
                {
                    yield return new WaitForSeconds(imageGetWaitDelay);
                    image = titleObj.GetComponent<Image>();
                }

                for (int i = 0; i < resources.Length; i++)
                {
                    if (i > 0)
                    {
                        // Clones the previous object, so the copy already has an Image whose
                        // sprite is overwritten below.
                        titleObj = Instantiate(titleObj);
                        titleObj.transform.SetParent(this.transform);
                        titleObj.transform.SetSiblingIndex(i);
                        image = titleObj.GetComponent<Image>();
                        while (image == null)
                        {
                            yield return new WaitForSeconds(imageGetWaitDelay);
                            image = titleObj.GetComponent<Image>();
                        }
                    }

                    image.sprite = resources[i];

                    var layout = titleObj.GetComponent<RectTransform>();
                    var newHeight = image.sprite.rect.height * (width / image.sprite.rect.width);
                    layout.sizeDelta = new Vector2(width, newHeight);
                }

            }
        }

        /// <summary>
        /// Split character for ProcessCSVLine; it is public, so each instance can change it.
        /// </summary>
        public char delimiter = '\t';
       
    }
}
