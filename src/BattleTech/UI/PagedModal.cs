/*
 * Shows a modal that walks through a list of BaseDescriptionDef pages, one title, body and icon at
 * a time. DisplayPages stores the pages and queues a sprite load for every icon.
 * LoadPagesByAddendum does the same after first resolving the addendum's entry IDs into pages.
 * Nothing is shown until that load request calls back: ResetAndDisplay then shows page zero, makes
 * the modal visible and fades in the popup backdrop. Buttons, Enter and Escape then move
 * currentPageIndex or dismiss, and both Dismiss and OnPooled run OnClose at most once per
 * assignment.
 */
using ZENVORIA;
using System;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_pagedModalPopup")]
    public class PagedModal : UIModule
    {
        public override void Init()
        {
            base.Init();
            // Starts hidden; it becomes visible only once the page icons have loaded in
            // ResetAndDisplay.
            Visible = false;
        }

        [SerializeField]
        private Image _image;
        public Sprite ImageSprite { get { return _image.sprite; } set { _image.sprite = value; } }

        [SerializeField]
        private LocalizableText _titleText;
        public string TitleText { get { return _titleText.text; } set { _titleText.SetText(value); } }

        [SerializeField]
        private LocalizableText _contentText;
        public string BodyText { get { return _contentText.text; } set { _contentText.SetText(value); } }

        public Action OnClose;
        public void SetOnClose(Action p) { OnClose = p; }

        /// <summary>
        /// Pages in display order; DisplayPages replaces the whole list, and CurrentPage indexes it
        /// with currentPageIndex.
        /// </summary>
        private List<BaseDescriptionDef> ActivePageDefs = new List<BaseDescriptionDef>();
        private BattleTech.Data.DataManager dataManager { get { return uiManager.dataManager; } }

        public void LoadPagesByAddendum(VersionManifestAddendum addendum)
        {
            if(addendum == null)
            {
                Debug.LogWarning("Invalid addendum for loading pages");
                // A null addendum leaves the current pages and visibility untouched.
                return;
            }

            List<BaseDescriptionDef> pageDefs = new List<BaseDescriptionDef>();

            foreach(VersionManifestEntry entry in addendum.Entries)
            {
                // Entry order in the addendum becomes page order.
                pageDefs.Add(dataManager.BaseDescriptionDefs.Get(entry.Id));
            }

            DisplayPages(pageDefs);
        }

        public void DisplayPages(List<BaseDescriptionDef> pageDefs)
        {
            // Clearing before AddRange replaces any earlier set of pages instead of appending to
            // it.
            ActivePageDefs.Clear();
            ActivePageDefs.AddRange(pageDefs);

            RequestResources();
        }

        private void RequestResources()
        {
            // ResetAndDisplay is the completion callback, so nothing is shown until the load
            // request finishes.
            Data.LoadRequest loadRequest = uiManager.dataManager.CreateLoadRequest(ResetAndDisplay, false);

            ActivePageDefs.ForEach((def => {
                // Icons are loaded blind into the sprite cache, where DisplayPage later looks them
                // up by the same Icon ID.
                loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, def.Icon, false);
            }));

            loadRequest.ProcessRequests(10u);
        }

        //Display the first one. It will automatically follow through with any additional pages. This also handles the fade operation.
        private void ResetAndDisplay(Data.LoadRequest loadRequest)
        {
            // CurrentPage reads index 0 here, so at least one page must be set by this point.
            currentPageIndex = 0;
            DisplayPage(CurrentPage);

            Visible = true;
            uiManager.FaderController.SetFaderColor(uiManager.UILookAndColorConstants.PopupBackfill,
                UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            // Button names other than these three only reach the base handler.
            switch (button)
            {
                case "Previous":
                    PreviousPage();
                    break;
                case "Next":
                    NextPage();
                    break;
                case "Exit":
                    Dismiss();
                    break;
            }
        }

        //Go to the previous page, or do nothing if we're already at the first page.
        public void PreviousPage()
        {
            currentPageIndex = Mathf.Clamp(currentPageIndex - 1, 0, ActivePageDefs.Count);
            DisplayPage(CurrentPage);
        }

        //Go to the next page, or dismiss this modal if we were on the final page.
        public void NextPage()
        {
            // Example with three pages: from index 2 this becomes 3, which is not below Count, so
            // the modal closes instead of reading past the end.
            currentPageIndex++;

            if (currentPageIndex >= ActivePageDefs.Count)
            {
                Dismiss();
            }
            else
            {
                DisplayPage(CurrentPage);
            }
        }

        //Display the page using the given definition
        private void DisplayPage(BaseDescriptionDef pageDef)
        {
            // If neither the page icon nor the placeholder portrait is cached, the image keeps the
            // previous page's sprite.
            if (uiManager.dataManager.SpriteCache.Contains(pageDef.Icon))
            {
                ImageSprite = uiManager.dataManager.SpriteCache.GetSprite(pageDef.Icon);
            }
            else
            {
                if (uiManager.dataManager.SpriteCache.Contains("uixTxrIcon_portrait_Temp"))
                {
                    ImageSprite = uiManager.dataManager.SpriteCache.GetSprite("uixTxrIcon_portrait_Temp");
                }
            }

            // With three pages, index 2 is the last (2 >= 3 - 1), so the Next button reads Done
            // and one more press dismisses.
            bool isLastPage = (currentPageIndex >= (ActivePageDefs.Count - 1));
            bool isFirstPage = (currentPageIndex == 0);

            GameContext ctx = LazySingletonBehavior<UnityGameInstance>.Instance.Game.GetActiveContext();

            // Tokens in the page name and details are resolved against the active game context.
            var title = StringInterpolation.Interpolator.Interpolate(pageDef.Name, ctx, true);
            var body = StringInterpolation.Interpolator.Interpolate(pageDef.Details, ctx, true);
            TitleText = title;
            BodyText = body;

            BtnPrevious.gameObject.SetActive(!isFirstPage);
            BtnNext.SetText(isLastPage ? "Done" : "Next");
        }

        public void Dismiss()
        {
            // OnClose is cleared after running, so a later OnPooled does not invoke it a second
            // time.
            if (OnClose != null)
            {
                OnClose();
                OnClose = null;
            }
            Visible = false;
            uiManager.FaderController.ResetFader(UIManagerRootType.PopupRoot);
        }

        public override bool HandleEscapeKeypress()
        {
            // Escape is only consumed while the modal is showing.
            if (Visible)
            {
                Dismiss();
                return true;
            }
            return false;
        }

        public override bool HandleEnterKeypress()
        {
            // Enter always reports the key as handled and acts as Next/Done when that button is
            // visible.
            ClickButtonIfVisible(BtnNext);
            return true;
        }

        private int currentPageIndex = 0;

        [SerializeField]
        private ZENVORIAButton BtnPrevious;

        [SerializeField]
        private ZENVORIAButton BtnNext;

        public override void OnPooled()
        {
            // A modal pooled without being dismissed still runs its pending close callback.
            if (OnClose != null)
            {
                OnClose();
                OnClose = null;
            }
            base.OnPooled();
            ImageSprite = null;
        }

        private BaseDescriptionDef CurrentPage { get { return ActivePageDefs[currentPageIndex]; } }
    }

}
