/*
 * Shows chat messages in a list view by passing each ChatMessage to its ChatListViewItem row's own
 * SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BattleTech.UI {
  public class ActiveChatListView : ZENVORIAListViewCustom<ChatListViewItem, ChatMessage> {
    [SerializeField]
    private RectTransform containerTransform;

    protected override void SetData(ChatListViewItem component, ChatMessage item) {
      component.SetData(item);
    }
  }
}
